using System;
using System.Text.Json.Serialization;

namespace ZenveFen
{
    /// <summary>
    /// One sponsor banner of the carousel. The JSON names are the remote feed's fields, so
    /// banners_data.json reads like the feed.
    /// </summary>
    public class BannerItem
    {
        /// <summary>
        /// A new item gets a fresh id, since AddBanner and the seed banners set none.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; } = Guid.NewGuid().ToString("N");
        [JsonPropertyName("title")]
        public string Title { get; set; } = "";
        [JsonPropertyName("imageUrl")]
        public string ImageUrl { get; set; } = "";
        [JsonPropertyName("targetUrl")]
        public string TargetUrl { get; set; } = "";
        [JsonPropertyName("isActive")]
        public bool IsActive { get; set; } = true;
        [JsonPropertyName("order")]
        public int Order { get; set; }
        [JsonPropertyName("createdAt")]
        public DateTime CreatedAt { get; set; } = DateTime.Now;
        [JsonPropertyName("impressions")]
        public int Impressions { get; set; }
        [JsonPropertyName("clicks")]
        public int Clicks { get; set; }
    }
}
