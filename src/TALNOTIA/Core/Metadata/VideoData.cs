using Newtonsoft.Json;

namespace TALNOTIA.Core.Metadata
{
    /// <summary>
    /// A video or a playlist as yt-dlp describes it with -J (one JSON object).
    /// </summary>
    public class VideoData
    {
        [JsonProperty("entries")]
        public VideoData[] Entries { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("ext")]
        public string Extension { get; set; }

        /// <summary>
        /// The chosen format, "ID - description".
        /// </summary>
        [JsonProperty("format")]
        public string Format { get; set; }

        /// <summary>
        /// Empty where yt-dlp gives the video's one format in the object itself.
        /// </summary>
        [JsonProperty("formats")]
        public FormatData[] Formats { get; set; } = new FormatData[0];

        /// <summary>
        /// 0 where yt-dlp does not know it (null in the JSON).
        /// </summary>
        [JsonProperty("filesize", NullValueHandling = NullValueHandling.Ignore)]
        public long Filesize { get; set; }

        [JsonProperty("extractor")]
        public string Extractor { get; set; }
    }

    public class FormatData
    {
        [JsonProperty("format_id")]
        public string FormatId { get; set; }

        [JsonProperty("ext")]
        public string Extension { get; set; }
    }
}
