using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ZenveFen
{
    /// <summary>
    /// The embedded local admin portal: the page /admin and a JSON API over BannerStore's
    /// management calls, served on http://localhost:{port}/.
    /// </summary>
    public static class AdminServer
    {
        private static HttpListener? _listener;

        /// <summary>
        /// The port last asked for in Start.
        /// </summary>
        public static int Port { get; private set; }

        /// <summary>
        /// Never throws: if the port cannot be taken, the server stays stopped.
        /// </summary>
        public static void Start(int port)
        {
            Stop();
            Port = port;
            var listener = new HttpListener();
            try
            {
                listener.Prefixes.Add($"http://localhost:{port}/");
                listener.Start();
            }
            catch
            {
                listener.Close();
                return;
            }
            _listener = listener;
            _ = Task.Run(() => ListenAsync(listener));
        }

        public static void Stop()
        {
            var listener = _listener;
            _listener = null;
            listener?.Close();
        }

        private static async Task ListenAsync(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await listener.GetContextAsync();
                }
                catch
                {
                    // Stop closed the listener.
                    return;
                }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private static void Handle(HttpListenerContext ctx)
        {
            int status;
            object? body;
            try
            {
                (status, body) = Route(ctx.Request.HttpMethod, ctx.Request.Url!.AbsolutePath.TrimEnd('/'), ctx.Request);
            }
            catch (Exception ex) when (ex is JsonException || ex is InvalidOperationException || ex is FormatException)
            {
                // A body that is not JSON, or a field of the wrong type.
                (status, body) = (400, new { error = "Bad request body" });
            }

            try
            {
                ctx.Response.StatusCode = status;
                if (body is string page)
                {
                    ctx.Response.ContentType = "text/html; charset=utf-8";
                    ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes(page));
                }
                else if (body != null)
                {
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    ctx.Response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(body));
                }
                ctx.Response.Close();
            }
            catch { /* The client went away. */ }
        }

        private static (int, object?) Route(string method, string path, HttpListenerRequest request)
        {
            var notFound = (404, (object?)new { error = "Not found" });
            if (method == "GET" && path == "/admin")
            {
                string pagePath = Path.Combine(AppContext.BaseDirectory, "AdminPortal.html");
                return File.Exists(pagePath) ? (200, File.ReadAllText(pagePath)) : notFound;
            }
            if (method == "GET" && path == "/api/analytics")
            {
                var a = BannerStore.GetAnalyticsSummary();
                return (200, new { totalImpressions = a.TotalImpressions, totalClicks = a.TotalClicks, ctr = a.CTR, activeCount = a.ActiveCount, totalCount = a.TotalCount });
            }
            if (method == "PUT" && path == "/api/settings")
            {
                var json = ReadJson(request);
                if (json.TryGetProperty("carouselIntervalSeconds", out var interval)) BannerStore.CarouselIntervalSeconds = interval.GetInt32();
                if (json.TryGetProperty("broadcastMessage", out var message)) BannerStore.BroadcastMessage = message.GetString()!;
                return (200, new { carouselIntervalSeconds = BannerStore.CarouselIntervalSeconds, broadcastMessage = BannerStore.BroadcastMessage });
            }
            if (path == "/api/banners")
            {
                if (method == "GET")
                {
                    return (200, new { banners = BannerStore.GetAllBanners(), carouselIntervalSeconds = BannerStore.CarouselIntervalSeconds, broadcastMessage = BannerStore.BroadcastMessage });
                }
                if (method == "POST")
                {
                    var json = ReadJson(request);
                    string? title = Text(json, "title"), imageUrl = Text(json, "imageUrl");
                    // The rule the feed sync applies: a banner needs a title and an image.
                    if (string.IsNullOrWhiteSpace(title) || string.IsNullOrWhiteSpace(imageUrl))
                        return (400, new { error = "A banner needs a title and an image" });
                    bool isActive = !json.TryGetProperty("isActive", out var active) || active.GetBoolean();
                    return (201, BannerStore.AddBanner(title, imageUrl, Text(json, "targetUrl") ?? "", isActive));
                }
                return notFound;
            }
            if (!path.StartsWith("/api/banners/")) return notFound;

            string id = Uri.UnescapeDataString(path.Substring("/api/banners/".Length));
            switch (method)
            {
                case "GET":
                    var banner = BannerStore.GetById(id);
                    return banner != null ? (200, banner) : notFound;
                case "PUT":
                    var json = ReadJson(request);
                    bool? isActive = json.TryGetProperty("isActive", out var active) ? active.GetBoolean() : null;
                    int? order = json.TryGetProperty("order", out var ord) ? ord.GetInt32() : null;
                    bool updated = BannerStore.UpdateBanner(id, Text(json, "title"), Text(json, "imageUrl"), Text(json, "targetUrl"), isActive, order);
                    return updated ? (200, BannerStore.GetById(id)) : notFound;
                case "DELETE":
                    return BannerStore.DeleteBanner(id) ? (204, null) : notFound;
                default:
                    return notFound;
            }
        }

        /// <summary>
        /// The request body as a JSON object; anything else throws JsonException.
        /// </summary>
        private static JsonElement ReadJson(HttpListenerRequest request)
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            var root = JsonDocument.Parse(reader.ReadToEnd()).RootElement;
            if (root.ValueKind != JsonValueKind.Object) throw new JsonException("Expected a JSON object");
            return root;
        }

        private static string? Text(JsonElement json, string name) =>
            json.TryGetProperty(name, out var value) ? value.GetString() : null;
    }
}
