/*
 * Fetches a URL over HTTP and returns either the raw body text or, when the body is not blank, an
 * HtmlAgilityPack document with all comment nodes removed. Both methods ask for gzip or deflate
 * compression and the JSON media type, block until the response arrives, and turn any exception
 * into null, so callers must check for null.
 */
using System;
using HtmlAgilityPack;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace FenriZa
{
    class DownloadSiteHelper
    {
        /// <summary>
        /// Holds the most recent document built by getSite; each successful call replaces it with a
        /// new instance.
        /// </summary>
        HtmlDocument doc;

        public HtmlDocument getSite(string url)
        {
            string content = String.Empty;



            try
            {
                content = null;

                HttpClientHandler httpClientHandler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                };

                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {

                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Result blocks the calling thread until the whole body has been read; a
                    // failed request throws here and is handled by the catch below.
                    content = httpClient.GetStringAsync(url).Result;
                    httpClient.Dispose();
                }


            }
            catch (Exception)
            {
                // Any failure, such as a bad URL or a network error, ends in null instead of an
                // exception.
                return null;
            }

            // An empty or whitespace-only body also gives null, so callers cannot tell it apart
            // from a failed request.
            if (!String.IsNullOrWhiteSpace(content))
            {
                doc = new HtmlDocument();
                // The &nbsp; entities are deleted before parsing, so they disappear instead of
                // becoming spaces.
                doc.LoadHtml(content.Replace("&nbsp;", ""));

                //Remove Comments
                HtmlNodeCollection comments = doc.DocumentNode.SelectNodes("//comment()");
                // SelectNodes returns null rather than an empty collection when nothing matches,
                // hence this check.
                if (comments != null)
                    foreach (HtmlNode comment in comments)
                        comment.ParentNode.RemoveChild(comment);

                return doc;
            }
            else
                return null;


        }

        WebClient livewebClientObj = new WebClient();

        public String getSiteText(string url)
        {
            string content = String.Empty;



            try
            {
                content = null;

                HttpClientHandler httpClientHandler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                };

                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {

                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    content = httpClient.GetStringAsync(url).Result;
                    httpClient.Dispose();
                }


            }
            catch (Exception)
            {
                return null;
            }

           // Unlike getSite, a blank body is returned as it is rather than turned into null.
           return content;


        }

    }

}
