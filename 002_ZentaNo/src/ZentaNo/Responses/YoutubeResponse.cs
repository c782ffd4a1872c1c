/*
 * Maps a YouTube playlist item snippet: title, description, channel, playlist position, the
 * video's resource id and up to five thumbnail sizes. The five size classes are identical url,
 * width and height triples kept as separate types.
 */
using System;

namespace ZentaNo.Responses
{
    public class Snippet
    {
        /// <summary>
        /// publishedAt is parsed into a DateTime, unlike the string fields around it.
        /// </summary>
        public DateTime publishedAt { get; set; }
        public string channelId { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public Thumbnails thumbnails { get; set; }
        public string channelTitle { get; set; }
        public string playlistId { get; set; }
        public int position { get; set; }
        /// <summary>
        /// resourceId holds the kind and videoId of the item.
        /// </summary>
        public Resourceid resourceId { get; set; }
    }

    public class Thumbnails
    {
        /// <summary>
        /// Prefixed with an underscore because default is a reserved C# keyword.
        /// </summary>
        public Default _default { get; set; }
        public Medium medium { get; set; }
        public High high { get; set; }
        public Standard standard { get; set; }
        public Maxres maxres { get; set; }
    }

    public class Default
    {
        public string url { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Medium
    {
        public string url { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }

    public class High
    {
        public string url { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Standard
    {
        public string url { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Maxres
    {
        public string url { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Resourceid
    {
        public string kind { get; set; }
        public string videoId { get; set; }
    }
}
