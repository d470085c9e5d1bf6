using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace ZenveFen.Tests
{
    [Collection("BannerStore")]
    public class AdminServerTests : IDisposable
    {
        private readonly HttpClient _client = new HttpClient();
        private readonly int _port = StubServer.FreePort();

        public AdminServerTests()
        {
            BannerStoreTests.Seed();
            AdminServer.Start(_port);
        }

        public void Dispose()
        {
            AdminServer.Stop();
            _client.Dispose();
        }

        private async Task<(HttpStatusCode Status, string Body)> Send(string method, string path, string? body = null)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), $"http://localhost:{_port}{path}");
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            var response = await _client.SendAsync(request);
            return (response.StatusCode, await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task PostedBanner_IsListedAndShownInTheCarousel_AndTheAdminPageIsServed()
        {
            var (status, body) = await Send("POST", "/api/banners",
                "{\"title\":\"Diwali Fonts\",\"imageUrl\":\"https://cdn.example/diwali.png\",\"targetUrl\":\"https://fonts.example\"}");
            Assert.Equal(HttpStatusCode.Created, status);
            string id = JsonDocument.Parse(body).RootElement.GetProperty("id").GetString()!;

            var list = JsonDocument.Parse((await Send("GET", "/api/banners")).Body).RootElement;
            Assert.Contains(list.GetProperty("banners").EnumerateArray(), b => b.GetProperty("id").GetString() == id);
            Assert.Equal(5, list.GetProperty("carouselIntervalSeconds").GetInt32());
            Assert.Contains(BannerStore.GetActiveBanners(), b => b.Id == id && b.Title == "Diwali Fonts");

            var page = await Send("GET", "/admin");
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Contains("/api/banners", page.Body);
        }

        [Fact]
        public async Task PutAndDelete_ReachTheStore_AndAnUnknownIdIsNotFound()
        {
            string id = BannerStore.GetAllBanners()[0].Id;

            var put = await Send("PUT", "/api/banners/" + id, "{\"title\":\"Renamed\",\"isActive\":false}");
            Assert.Equal(HttpStatusCode.OK, put.Status);
            Assert.Equal(("Renamed", false, "Banners/banner1.jpg"),
                (BannerStore.GetById(id).Title, BannerStore.GetById(id).IsActive, BannerStore.GetById(id).ImageUrl));

            Assert.Equal(HttpStatusCode.NoContent, (await Send("DELETE", "/api/banners/" + id)).Status);
            Assert.Null(BannerStore.GetById(id));
            Assert.Equal(HttpStatusCode.NotFound, (await Send("GET", "/api/banners/" + id)).Status);
            Assert.Equal(HttpStatusCode.NotFound, (await Send("PUT", "/api/banners/" + id, "{}")).Status);
            Assert.Equal(HttpStatusCode.NotFound, (await Send("DELETE", "/api/banners/" + id)).Status);
            Assert.Equal(HttpStatusCode.NotFound, (await Send("GET", "/api/unknown")).Status);
        }

        [Theory]
        [InlineData("POST", "/api/banners", "title=Fonts")]                        // not JSON
        [InlineData("POST", "/api/banners", "{\"imageUrl\":\"i.png\"}")]           // no title
        [InlineData("PUT", "/api/settings", "{\"carouselIntervalSeconds\":\"x\"}")] // a field of the wrong type
        public async Task BadBody_IsRejected(string method, string path, string body)
        {
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(method, path, body)).Status);
            Assert.Equal(3, BannerStore.GetAllBanners().Count);
        }

        [Fact]
        public async Task Settings_ClampTheIntervalAndAnswerWhatIsInForce()
        {
            var (status, body) = await Send("PUT", "/api/settings", "{\"carouselIntervalSeconds\":1,\"broadcastMessage\":\"Sale\"}");

            Assert.Equal(HttpStatusCode.OK, status);
            var settings = JsonDocument.Parse(body).RootElement;
            Assert.Equal(2, settings.GetProperty("carouselIntervalSeconds").GetInt32());
            Assert.Equal("Sale", BannerStore.BroadcastMessage);
            var analytics = JsonDocument.Parse((await Send("GET", "/api/analytics")).Body).RootElement;
            Assert.Equal(11.11, analytics.GetProperty("ctr").GetDouble());
        }

        [Fact]
        public async Task StartOnATakenPort_DoesNotThrow_AndStartAfterStopServesAgain()
        {
            AdminServer.Stop();
            var other = new HttpListener();
            other.Prefixes.Add($"http://localhost:{_port}/");
            other.Start();
            AdminServer.Start(_port);
            other.Close();

            AdminServer.Stop();
            AdminServer.Start(_port);
            Assert.Equal(HttpStatusCode.OK, (await Send("GET", "/api/analytics")).Status);
        }
    }
}
