using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace ZenveFen.Tests
{
    /// <summary>
    /// Every test that touches BannerStore's file or static state, so none runs beside another.
    /// </summary>
    [CollectionDefinition("BannerStore", DisableParallelization = true)]
    public class BannerStoreCollection { }

    [Collection("BannerStore")]
    public class BannerStoreTests
    {
        /// <summary>
        /// Drops banners_data.json and loads again, so the store holds its seed banners.
        /// </summary>
        internal static void Seed()
        {
            BannerStore.CarouselIntervalSeconds = 5;
            BannerStore.BroadcastMessage = "";
            File.Delete(Path.Combine(AppContext.BaseDirectory, "banners_data.json"));
            Reload();
        }

        internal static void Reload() =>
            typeof(BannerStore).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, null);

        [Fact]
        public void SeededStore_GivesAnalyticsAndActiveBannersInOrder()
        {
            Seed();

            Assert.Equal((135, 15, 11.11, 3, 3), BannerStore.GetAnalyticsSummary());
            Assert.Equal(new[] { "Banners/banner1.jpg", "Banners/banner2.jpg", "Banners/banner3.jpg" },
                BannerStore.GetActiveBanners().Select(b => b.ImageUrl));
        }

        [Fact]
        public void AddUpdateAndDelete_PersistThroughTheDataFile()
        {
            Seed();
            var added = BannerStore.AddBanner("Fonts", "art.png", "https://fonts.example");
            Assert.Equal(4, added.Order);

            Assert.True(BannerStore.UpdateBanner(added.Id, title: "Fonts Pack", isActive: false));
            Reload();
            var stored = BannerStore.GetById(added.Id);
            Assert.Equal("Fonts Pack", stored.Title);
            Assert.Equal("art.png", stored.ImageUrl);
            Assert.False(stored.IsActive);
            Assert.DoesNotContain(BannerStore.GetActiveBanners(), b => b.Id == added.Id);

            Assert.True(BannerStore.DeleteBanner(added.Id));
            Reload();
            Assert.Null(BannerStore.GetById(added.Id));
            Assert.False(BannerStore.UpdateBanner("missing", title: "x"));
            Assert.False(BannerStore.DeleteBanner("missing"));
        }

        [Fact]
        public void CarouselInterval_ClampsToTwoThroughSixty()
        {
            Seed();
            BannerStore.CarouselIntervalSeconds = 1;
            Assert.Equal(2, BannerStore.CarouselIntervalSeconds);
            BannerStore.CarouselIntervalSeconds = 90;
            Assert.Equal(60, BannerStore.CarouselIntervalSeconds);
        }

        [Fact]
        public async Task RemoteSync_ReplacesBannersAndKeepsCountersOfMatchingIds()
        {
            Seed();
            var seeded = BannerStore.GetAllBanners()[0];
            string feed = "{\"banners\":[" +
                "{\"id\":\"" + seeded.Id + "\",\"title\":\"Synced\",\"imageUrl\":\"a.jpg\",\"order\":1}," +
                "{\"id\":\"blank\",\"title\":\"\",\"imageUrl\":\"b.jpg\"}," +
                "{\"id\":\"fresh\",\"title\":\"Fresh\",\"imageUrl\":\"c.jpg\",\"isActive\":false,\"order\":2}]," +
                "\"carouselIntervalSeconds\":90,\"broadcastMessage\":\"Diwali offers\"}";
            int updates = 0;
            Action onUpdate = () => updates++;

            BannerStore.BannersUpdated += onUpdate;
            string? path;
            try
            {
                path = await SyncFrom(200, feed);
            }
            finally
            {
                BannerStore.BannersUpdated -= onUpdate;
            }

            Assert.Equal("/api/banners", path);
            Assert.Equal(1, updates);
            var all = BannerStore.GetAllBanners();
            Assert.Equal(new[] { "Synced", "Fresh" }, all.Select(b => b.Title));
            Assert.Equal((50, 6), (all[0].Impressions, all[0].Clicks));
            Assert.Equal(0, all[1].Impressions);
            Assert.Equal(5, BannerStore.CarouselIntervalSeconds);
            Assert.Equal("Diwali offers", BannerStore.BroadcastMessage);
        }

        [Fact]
        public async Task RemoteSync_AfterAFeedWithARepeatedId_StillApplies()
        {
            Seed();
            string twice = "{\"id\":\"same\",\"title\":\"T\",\"imageUrl\":\"i.jpg\"}";
            await SyncFrom(200, "{\"banners\":[" + twice + "," + twice + "]}");
            await SyncFrom(200, "{\"banners\":[{\"id\":\"next\",\"title\":\"Next\",\"imageUrl\":\"n.jpg\"}]}");

            Assert.Equal(new[] { "Next" }, BannerStore.GetAllBanners().Select(b => b.Title));
        }

        [Fact]
        public void Load_OfAnUnreadableFile_LeavesItAsItWas()
        {
            Seed();
            string file = Path.Combine(AppContext.BaseDirectory, "banners_data.json");
            File.WriteAllText(file, "{\"banners\":[{\"title\":");
            Reload();

            Assert.Equal("{\"banners\":[{\"title\":", File.ReadAllText(file));
        }

        [Fact]
        public async Task RemoteSync_WithAFailingStatus_LeavesTheStoreAsItWas()
        {
            Seed();
            string? path = await SyncFrom(500, "{\"banners\":[{\"title\":\"T\",\"imageUrl\":\"i.jpg\"}]}");

            Assert.Equal("/api/banners", path);
            Assert.Equal((135, 15, 11.11, 3, 3), BannerStore.GetAnalyticsSummary());
        }

        /// <summary>
        /// Runs one sync against a feed that answers with this status and body, its base URL given
        /// with a trailing slash, and gives the path the sync asked for.
        /// </summary>
        private static async Task<string?> SyncFrom(int status, string feed)
        {
            using var server = new StubServer(status, feed);
            Environment.SetEnvironmentVariable("TD_API_BASE_URL", server.BaseUrl + "/");
            try
            {
                await BannerStore.FetchRemoteBannersAsync();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TD_API_BASE_URL", null);
            }
            return server.LastPath;
        }
    }
}
