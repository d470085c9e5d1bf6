/*
 * Asks a version endpoint whether a newer build exists and returns the answer as an UpdateInfo.
 * CheckForUpdatesAsync fetches JSON, reads three string fields, and passes latest_version and
 * CurrentVersion to IsNewerVersion. Any HTTP error, timeout, parse failure, missing version or
 * non-newer version yields null, so null means both no update and could not check.
 */
using System;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace ZenveFen
{
    public class UpdateInfo
    {
        public bool HasUpdate { get; set; }
        public string LatestVersion { get; set; } = "";
        public string DownloadUrl { get; set; } = "";
        public string ReleaseNotes { get; set; } = "";
    }

    public static class UpdateChecker
    {
        /// <summary>
        /// A single shared client serves every check; its 3-second timeout matches the per-request
        /// cancellation token.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

        public static string CurrentVersion
        {
            get
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
                if (version != null)
                    return $"{version.Major}.{version.Minor}.{version.Build}";
                return "1.0.0";
            }
        }

        /// <summary>
        /// An environment variable overrides the default base, and trailing slashes are trimmed so
        /// appending the path does not double them.
        /// </summary>
        private static string ApiBaseUrl =>
            (Environment.GetEnvironmentVariable("TD_API_BASE_URL") ?? "https://app-updates.example").TrimEnd('/');

        public static async Task<UpdateInfo> CheckForUpdatesAsync(string checkUrl = null)
        {
            try
            {
                var url = checkUrl ?? (ApiBaseUrl + "/api/version/check");
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(3)))
                {
                    var response = await _httpClient.GetAsync(url, cts.Token);
                    if (!response.IsSuccessStatusCode) return null;

                    var jsonStr = await response.Content.ReadAsStringAsync();
                    using (var document = JsonDocument.Parse(jsonStr))
                    {
                        var root = document.RootElement;

                        // GetString throws for a non-string value such as a number, which the
                        // outer catch turns into null; a JSON null becomes "".
                        string latestVersion = root.TryGetProperty("latest_version", out var lv) ? lv.GetString() ?? "" : "";
                        string downloadUrl = root.TryGetProperty("download_url", out var du) ? du.GetString() ?? "" : "";
                        string releaseNotes = root.TryGetProperty("release_notes", out var rn) ? rn.GetString() ?? "" : "";

                        if (string.IsNullOrWhiteSpace(latestVersion)) return null;

                        if (IsNewerVersion(latestVersion, CurrentVersion))
                        {
                            return new UpdateInfo
                            {
                                HasUpdate = true,
                                LatestVersion = latestVersion,
                                DownloadUrl = string.IsNullOrWhiteSpace(downloadUrl) ? "https://app-updates.example" : downloadUrl,
                                ReleaseNotes = releaseNotes
                            };
                        }
                    }
                }
            }
            catch
            {
                // Fail silently if network is unavailable
            }

            return null;
        }

        private static bool IsNewerVersion(string latestStr, string currentStr)
        {
            try
            {
                // A leading v is stripped, so "v1.3.0" against "1.2.9" returns true. A missing
                // component counts as lower, so latest "1.3" is not newer than current "1.3.0".
                // Unparseable strings give false.
                if (Version.TryParse(latestStr.TrimStart('v', 'V'), out var latest) &&
                    Version.TryParse(currentStr.TrimStart('v', 'V'), out var current))
                {
                    return latest > current;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
