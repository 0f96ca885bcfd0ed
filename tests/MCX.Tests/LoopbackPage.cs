using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// downloadSiteCls hands its result over through the test's synchronization context, which has as
// many threads as cores: tests running side by side could hold them all.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MCX.Tests
{
    /// <summary>Serves one fixed body on a free loopback port until disposed.</summary>
    sealed class LoopbackPage : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public string LastRequest;

        public LoopbackPage(string body, int status = 200)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        var context = listener.GetContext();
                        LastRequest = context.Request.Url.PathAndQuery;
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.StatusCode = status;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { listener.Close(); }
    }
}
