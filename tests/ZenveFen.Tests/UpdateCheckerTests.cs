/*
 * Points UpdateChecker.CheckForUpdatesAsync at a StubServer with the full check URL and checks
 * that a newer version comes back with its download URL. Older versions, missing fields and bodies
 * that are not JSON are expected to give null.
 */
using System.Threading.Tasks;
using Xunit;

namespace ZenveFen.Tests
{
    public class UpdateCheckerTests
    {
        [Fact]
        public async Task NewerVersion_GivesTheUpdateWithItsDownloadUrl()
        {
            using var server = new StubServer(200,
                "{\"latest_version\":\"v9.0.0\",\"download_url\":\"https://downloads.example/zenvefen.exe\"}");

            var update = await UpdateChecker.CheckForUpdatesAsync(server.BaseUrl + "/api/version/check");

            Assert.NotNull(update);
            Assert.True(update.HasUpdate);
            // The leading "v" is expected to be kept in LatestVersion.
            Assert.Equal("v9.0.0", update.LatestVersion);
            Assert.Equal("https://downloads.example/zenvefen.exe", update.DownloadUrl);
        }

        [Theory]
        [InlineData("{\"latest_version\":\"0.9.0\"}")]
        [InlineData("{\"download_url\":\"https://downloads.example/zenvefen.exe\"}")]
        [InlineData("<html>maintenance</html>")]
        public async Task OlderOrMissingVersionOrABodyThatIsNotJson_GivesNull(string body)
        {
            using var server = new StubServer(200, body);

            // Each of these bodies is expected to give null rather than an exception.
            Assert.Null(await UpdateChecker.CheckForUpdatesAsync(server.BaseUrl + "/api/version/check"));
        }
    }
}
