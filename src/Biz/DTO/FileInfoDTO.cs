/*
 * Serializable record of one file: its name, relative URL, full URL, thumbnail URL, size and
 * last-modified time.
 */
using System;

namespace VALRELIO.Portal.Biz.DTO
{
    [Serializable]
    public class FileInfoDTO
    {
        public string Name { get; set; }
        public string RelativeUrl { get; set; }
        public string Url { get; set; }
        public string ThumbUrl { get; set; }
        public int Size { get; set; }
        public DateTime Lastmod { get; set; }
    }
}
