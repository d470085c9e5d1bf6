using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.Json.Serialization;

namespace ZenveFen
{
    /// <summary>
    /// Thread-safe local JSON storage backend for promotional banners, carousel frame-rate settings,
    /// and dynamic broadcast overlay marquee messages.
    /// Supports cloud sync from a remote backend.
    /// </summary>
    public static class BannerStore
    {
        // --- Data Models & Cloud Settings ---
        private static string ApiBaseUrl => (Environment.GetEnvironmentVariable("TD_API_BASE_URL") ?? "https://portal.example").TrimEnd('/');
        // Change base URL dynamically when local testing.

        // --- Paths & Properties ---

        private static readonly string DataFile = Path.Combine(System.AppContext.BaseDirectory, "banners_data.json");
        private static readonly object SyncLock = new object();

        private static List<BannerItem> _banners = new List<BannerItem>();
        private static int _carouselIntervalSeconds = 5;
        private static string _broadcastMessage = "";
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        /// <summary>
        /// Asynchronously fetch the latest promotions from the cloud backend and update local cache/UI.
        /// </summary>
        public static async Task FetchRemoteBannersAsync()
        {
            try
            {
                string url = ApiBaseUrl + "/api/banners";
                // Both this token and the client Timeout are 5 s. Whichever fires first cancels
                // the request, and the catch below ends the sync quietly.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                var res = await _httpClient.GetAsync(url, cts.Token);
                // A non-success status leaves the banners, interval and message exactly as they
                // were.
                if (!res.IsSuccessStatusCode) return;

                var json = await res.Content.ReadAsStringAsync();
                using var doc = JsonDocument.Parse(json);
                var root = doc.RootElement;

                if (root.TryGetProperty("banners", out var bannersArr) && bannersArr.ValueKind == JsonValueKind.Array)
                {
                    var newList = new List<BannerItem>();
                    foreach (var b in bannersArr.EnumerateArray())
                    {
                        var remoteId = b.TryGetProperty("id", out var idE) ? (idE.GetString() ?? "") : "";
                        var title = b.TryGetProperty("title", out var titleE) ? (titleE.GetString() ?? "") : "";
                        var img = b.TryGetProperty("imageUrl", out var imgE) ? (imgE.GetString() ?? "") : "";
                        var targetUrl = b.TryGetProperty("targetUrl", out var targetE) ? (targetE.GetString() ?? "") : "";
                        // A missing isActive counts as true. A non-boolean value throws, and the
                        // catch then drops the whole sync.
                        bool isActive = !b.TryGetProperty("isActive", out var actE) || actE.GetBoolean();
                        // GetInt32 throws on a non-number or a value outside int range, which also
                        // abandons the whole sync.
                        int order = b.TryGetProperty("order", out var ordE) ? ordE.GetInt32() : 0;

                        // Entries without a title or image are skipped rather than rejecting the
                        // response.
                        if (!string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(img))
                        {
                            // A banner with no remote id gets a fresh GUID on every sync. Its
                            // counters therefore never match below and restart at zero each time.
                            newList.Add(new BannerItem
                            {
                                Id = string.IsNullOrWhiteSpace(remoteId) ? Guid.NewGuid().ToString("N") : remoteId,
                                Title = title,
                                ImageUrl = img,
                                TargetUrl = string.IsNullOrWhiteSpace(targetUrl) ? "https://portal.example" : targetUrl,
                                IsActive = isActive,
                                Order = order,
                                CreatedAt = DateTime.Now
                            });
                        }
                    }

                    // An empty or all-invalid remote list keeps the local banners. It also leaves
                    // the interval and message untouched, because both are applied only inside
                    // this block.
                    if (newList.Count > 0)
                    {
                        lock (SyncLock)
                        {
                            // A feed may repeat an Id, so only the first banner with each Id gives
                            // the counters.
                            var currentMap = _banners.DistinctBy(x => x.Id).ToDictionary(x => x.Id, x => (x.Impressions, x.Clicks));
                            foreach (var nb in newList)
                            {
                                if (currentMap.TryGetValue(nb.Id, out var existing))
                                {
                                    nb.Impressions = existing.Impressions;
                                    nb.Clicks = existing.Clicks;
                                }
                            }
                            // The list is replaced wholesale. Local banners absent from the
                            // response are gone, along with their counters.
                            _banners = newList;

                            if (root.TryGetProperty("carouselIntervalSeconds", out var intervalE))
                            {
                                // Out-of-range and non-numeric values are ignored, not clamped. For
                                // example, 90 keeps the current value, while the setter would store 60.
                                if (intervalE.TryGetInt32(out int interval) && interval >= 2 && interval <= 60) _carouselIntervalSeconds = interval;
                            }
                            if (root.TryGetProperty("broadcastMessage", out var bcastE))
                            {
                                _broadcastMessage = bcastE.GetString() ?? "";
                            }
                            Save();
                        }
                        // Raised outside the lock. It may run on whichever thread resumes after
                        // the awaits, so UI handlers must marshal themselves.
                        BannersUpdated?.Invoke();
                    }
                }
            }
            catch { /* Cloud sync failures are non-fatal. Local cache or JSON fallback is used. */ }
        }

        /// <summary>
        /// Delay in seconds between billboard slide rotations (2–60). Default: 5.
        /// </summary>
        public static int CarouselIntervalSeconds
        {
            get { return _carouselIntervalSeconds; }
            set
            {
                // Clamped to 2–60. For example, 1 becomes 2 and 90 becomes 60.
                lock (SyncLock)
                {
                    _carouselIntervalSeconds = Math.Max(2, Math.Min(60, value));
                    Save();
                }
            }
        }

        /// <summary>
        /// Broadcast overlay marquee text. When empty, overlay is hidden.
        /// </summary>
        public static string BroadcastMessage
        {
            get { return _broadcastMessage; }
            set
            {
                // Null is stored as empty, which hides the overlay.
                lock (SyncLock)
                {
                    _broadcastMessage = value ?? "";
                    Save();
                }
                BannersUpdated?.Invoke();
            }
        }

        /// <summary>
        /// Fires after any banner mutation (add/update/delete/reorder) or global setting change.
        /// </summary>
        public static event Action BannersUpdated;

        /// <summary>
        /// Runs on first use of any member. Load takes the lock itself.
        /// </summary>
        static BannerStore()
        {
            Load();
        }

        #region Public API

        /// <summary>
        /// Get all banners sorted by Order ascending, then by CreatedAt descending.
        /// </summary>
        public static List<BannerItem> GetAllBanners()
        {
            lock (SyncLock)
            {
                // The list is new, but its items are the stored instances. Changing them bypasses
                // the lock and is not saved.
                return _banners
                    .OrderBy(b => b.Order)
                    .ThenByDescending(b => b.CreatedAt)
                    .ToList();
            }
        }

        /// <summary>
        /// Get only active banners for carousel display, sorted by Order ascending.
        /// </summary>
        public static List<BannerItem> GetActiveBanners()
        {
            lock (SyncLock)
            {
                return _banners
                    .Where(b => b.IsActive)
                    .OrderBy(b => b.Order)
                    .ThenByDescending(b => b.CreatedAt)
                    .ToList();
            }
        }

        /// <summary>
        /// Get a single banner by Id, or null if not found.
        /// </summary>
        public static BannerItem GetById(string id)
        {
            lock (SyncLock)
            {
                return _banners.FirstOrDefault(b => b.Id == id);
            }
        }

        /// <summary>
        /// Add a new banner and save. Returns the created item.
        /// </summary>
        public static BannerItem AddBanner(string title, string imageUrl, string targetUrl, bool isActive = true)
        {
            lock (SyncLock)
            {
                var item = new BannerItem
                {
                    Title = title,
                    ImageUrl = imageUrl,
                    TargetUrl = targetUrl,
                    IsActive = isActive,
                    Order = _banners.Count + 1,
                    CreatedAt = DateTime.Now
                };

                _banners.Add(item);
                Save();
                // Handlers run while SyncLock is held.
                BannersUpdated?.Invoke();
                return item;
            }
        }

        /// <summary>
        /// Update an existing banner. Only non-null properties are applied.
        /// Returns true if the banner was found and updated.
        /// </summary>
        public static bool UpdateBanner(string id, string title = null, string imageUrl = null,
            string targetUrl = null, bool? isActive = null, int? order = null)
        {
            lock (SyncLock)
            {
                var banner = _banners.FirstOrDefault(b => b.Id == id);
                if (banner == null) return false;

                if (title != null) banner.Title = title;
                if (imageUrl != null) banner.ImageUrl = imageUrl;
                if (targetUrl != null) banner.TargetUrl = targetUrl;
                if (isActive.HasValue) banner.IsActive = isActive.Value;
                if (order.HasValue) banner.Order = order.Value;

                Save();
                BannersUpdated?.Invoke();
                return true;
            }
        }

        /// <summary>
        /// Delete a banner by Id. Returns true if found and deleted.
        /// </summary>
        public static bool DeleteBanner(string id)
        {
            lock (SyncLock)
            {
                // Removes every banner sharing the Id, not just the first.
                int removed = _banners.RemoveAll(b => b.Id == id);
                if (removed > 0)
                {
                    Save();
                    BannersUpdated?.Invoke();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Increment the impression counter for a banner.
        /// </summary>
        public static void RecordImpression(string id)
        {
            lock (SyncLock)
            {
                var banner = _banners.FirstOrDefault(b => b.Id == id);
                if (banner != null)
                {
                    banner.Impressions++;
                    // Every single impression rewrites the whole JSON file.
                    Save();
                }
            }
        }

        /// <summary>
        /// Increment the click counter for a banner.
        /// </summary>
        public static void RecordClick(string id)
        {
            lock (SyncLock)
            {
                var banner = _banners.FirstOrDefault(b => b.Id == id);
                if (banner != null)
                {
                    banner.Clicks++;
                    Save();
                }
            }
        }

        /// <summary>
        /// Get total analytics summary across all banners.
        /// </summary>
        public static (int TotalImpressions, int TotalClicks, double CTR, int ActiveCount, int TotalCount) GetAnalyticsSummary()
        {
            lock (SyncLock)
            {
                int totalImp = _banners.Sum(b => b.Impressions);
                int totalClk = _banners.Sum(b => b.Clicks);
                // CTR is a percentage rounded to 2 places. With the seed data, 15 clicks / 135
                // impressions gives 11.11, and no impressions gives 0.
                double ctr = totalImp > 0 ? Math.Round((double)totalClk / totalImp * 100, 2) : 0;
                int activeCount = _banners.Count(b => b.IsActive);
                return (totalImp, totalClk, ctr, activeCount, _banners.Count);
            }
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Property names match the fields read from the remote response.
        /// </summary>
        private class BannerDataPayload
        {
            [JsonPropertyName("banners")]
            public List<BannerItem> Banners { get; set; } = new List<BannerItem>();
            [JsonPropertyName("carouselIntervalSeconds")]
            public int CarouselIntervalSeconds { get; set; } = 5;
            [JsonPropertyName("broadcastMessage")]
            public string BroadcastMessage { get; set; } = "";
            [JsonPropertyName("lastUpdated")]
            public DateTime LastUpdated { get; set; } = DateTime.Now;
        }

        private static void Load()
        {
            lock (SyncLock)
            {
                try
                {
                    if (File.Exists(DataFile))
                    {
                        var json = File.ReadAllText(DataFile);
                        var data = JsonSerializer.Deserialize<BannerDataPayload>(json);
                        // A file whose banners are null is treated like a missing file.
                        if (data != null && data.Banners != null)
                        {
                            _banners = data.Banners;
                            // Only non-positive values fall back to 5. Any positive stored value
                            // is kept as read.
                            _carouselIntervalSeconds = data.CarouselIntervalSeconds > 0 ? data.CarouselIntervalSeconds : 5;
                            _broadcastMessage = data.BroadcastMessage ?? "";
                            return;
                        }
                    }
                }
                // An unreadable or partly written file is left as it is, and nothing is seeded
                // over it.
                catch { return; }

                // Reached when the file is missing or holds no banners. The Save that follows
                // writes the seed data.
                SeedDefaults();
                Save();
            }
        }

        private static void Save()
        {
            try
            {
                var data = new BannerDataPayload
                {
                    Banners = _banners,
                    CarouselIntervalSeconds = _carouselIntervalSeconds,
                    BroadcastMessage = _broadcastMessage,
                    LastUpdated = DateTime.Now
                };

                var json = JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true });
                // Overwrites the file in place with the full current state.
                File.WriteAllText(DataFile, json);
            }
            catch { /* Silently handle write failures to avoid crashing the UI */ }
        }

        #endregion

        #region Seed Defaults

        private static void SeedDefaults()
        {
            // Sample analytics are included so the default view shows figures.
            _banners = new List<BannerItem>
            {
                new BannerItem
                {
                    Title = "Telugu Premium Fonts Pack",
                    ImageUrl = "Banners/banner1.jpg",
                    TargetUrl = "https://www.google.com/search?q=telugu+premium+fonts",
                    IsActive = true,
                    Order = 1,
                    Impressions = 50,
                    Clicks = 6
                },
                new BannerItem
                {
                    Title = "Wedding PSD Albums & Flex Templates",
                    ImageUrl = "Banners/banner2.jpg",
                    TargetUrl = "https://www.google.com/search?q=photoshop+psd+templates",
                    IsActive = true,
                    Order = 2,
                    Impressions = 45,
                    Clicks = 5
                },
                new BannerItem
                {
                    Title = "Photoshop Direct Telugu DTP Masterclass",
                    ImageUrl = "Banners/banner3.jpg",
                    TargetUrl = "https://www.google.com/search?q=photoshop+dtp+training",
                    IsActive = true,
                    Order = 3,
                    Impressions = 40,
                    Clicks = 4
                }
            };
        }

        #endregion
    }
}
