namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// A flat menu item record with its frame, URL and department IDs, and no tree links.
    /// </summary>
    public class SimpleMenuItem
    {   
        public long MenuItemId { get; set; }
        public string MenuItemName { get; set; }

        public string ModuleBizFullName { get; set; }

        public long FrameId { get; set; }

        public string Url { get; set; }

        public long[] DeptIds { get; set; }
    }
}
