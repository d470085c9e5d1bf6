/*
 * Starts an HttpListener on a loopback port picked by FreePort and runs a background loop that
 * answers each request with the fixed status and UTF-8 body, recording the request's path in
 * LastPath. The port must be found before the prefix is added, and the prefix before Start.
 * Dispose closes the listener, which ends the loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ZenveFen.Tests
{
    /// <summary>
    /// A listener on 127.0.0.1 that answers every request with one status and body, standing in
    /// for the remote banner feed and the update server.
    /// </summary>
    internal sealed class StubServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public string BaseUrl { get; }
        public string? LastPath { get; private set; }

        public StubServer(int status, string body)
        {
            BaseUrl = $"http://127.0.0.1:{FreePort()}";
            // HttpListener only accepts prefixes that end in "/", so the slash is appended here
            // rather than stored in BaseUrl.
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    // Once Dispose closes the listener, the pending GetContextAsync throws, and
                    // returning here stops the loop.
                    try { ctx = await _listener.GetContextAsync(); }
                    catch { return; }
                    LastPath = ctx.Request.Url!.AbsolutePath;
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    ctx.Response.StatusCode = status;
                    await ctx.Response.OutputStream.WriteAsync(bytes);
                    ctx.Response.Close();
                }
            });
        }

        public static int FreePort()
        {
            // Binding to port 0 makes the system choose an unused port, which is read back and
            // released for the HttpListener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose() => _listener.Close();
    }
}
