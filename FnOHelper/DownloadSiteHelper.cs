/*
 * Fetches a URL over HTTP with gzip and deflate decompression and blocks until the body arrives.
 * It returns the body either as raw text or as a parsed HtmlAgilityPack document with "&nbsp;"
 * entities and HTML comments stripped. Both public methods build and dispose their own HttpClient
 * on each call and turn any failure into a null result, so callers must check for null.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http;

namespace FnOHelper
{
    class DownloadSiteHelper
    {
        /// <summary>
        /// Holds the document from the latest successful getSite call; each such call replaces it,
        /// so an instance keeps only the most recent page.
        /// </summary>
        private HtmlDocument doc;
        WebClient livewebClientObj = new WebClient();
        HttpWebRequest reqObj;

        public DownloadSiteHelper()
        {
        }

        /// <summary>
        /// Used to download given site and provide it as an HTML document structure.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public HtmlDocument getSite(string url)
        {
            string responseBody = string.Empty;

            try
            {
                responseBody = null;

                var httpClientHandler = new HttpClientHandler()
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate

                };
    
                using (var httpClient = new HttpClient(httpClientHandler))
                {
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));

                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // .Result blocks the calling thread; a network error or non-success status
                    // comes out as an exception, which the catch below turns into a null return.
                    responseBody = httpClient.GetStringAsync(url).Result;
                    httpClient.Dispose();
                }
            }
            catch(Exception ex)
            {
                return null;
            }


            // A body that is empty or only whitespace counts as a failure and also yields null.
            if (!string.IsNullOrWhiteSpace(responseBody))
            {
                // The entity is deleted outright, not turned into a space, so "1,234&nbsp;"
                // becomes "1,234".
                doc = new HtmlDocument();
                /* 
                Load page contents in private doc variable and remove "&nbsp;" values.
                */
                 doc.LoadHtml(responseBody.Replace("&nbsp;", ""));

                 // SelectNodes gives null rather than an empty collection when nothing matches, so
                 // the test must come before the loop. Each comment node is detached from its
                 // parent, leaving the returned tree without comments.
                 if(doc.DocumentNode.SelectNodes("//comment()") != null)
                {
                    foreach (HtmlNode node in doc.DocumentNode.SelectNodes("//comment()"))
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }

                 return doc;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same request setup as getSite but returns the body unparsed. A failure gives
        /// null, while an empty body comes back as an empty string rather than null.
        /// </summary>
        public string getSiteText(string url)
        {
            string responseBody = string.Empty;

            try
            {
                responseBody = null;

                var httpClientHandler = new HttpClientHandler()
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate

                };

                using (var httpClient = new HttpClient(httpClientHandler))
                {
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));

                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    responseBody = httpClient.GetStringAsync(url).Result;
                    httpClient.Dispose();
                }
            }
            catch (Exception ex)
            {
                return null;
            }

            return responseBody;
        }

    }
}
