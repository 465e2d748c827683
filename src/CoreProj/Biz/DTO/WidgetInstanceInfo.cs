/*
 * Describes one widget placed on a portal page: its zone, column and page, its size, urls, icon,
 * settings and view text, and whether it is inherited and from which parent instance. Equality and
 * hashing rest on WidgetZoneIndex alone.
 */
using System;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// widget实例对象，用于个人配置的widget传递到前台
    /// </summary>
    [Serializable]
    public class WidgetInstanceInfo:BaseDTO
    {
        public long ZoneID { get; set; }
        public string Title { get; set; }
        public decimal Height { get; set; }
        public long WidgetID { get; set; }
        public int WidgetZoneIndex { get; set; }
        public string Url { get; set; }
        public string EditUrl { get; set; }
        public string SmallIcon { get; set; }
        public long ColumnID { get; set; }
        public bool Inherit { get; set; }
        public long PortalPageId { get; set; }
        public bool IsFromParent { get; set; }
        public long ParentInstanceID { get; set; }
        public int OrderNo { get; set; }

        /// <summary>
        /// 部件配置信息
        /// </summary>
        public string Settings { get; set; }

        /// <summary>
        /// 部件视图
        /// </summary>
        public string TemplateContent { get; set; }

        /// <summary>
        /// Two instances with WidgetZoneIndex 3 compare equal even with different WidgetID or
        /// Title, so sets, dictionaries and Contains treat them as one.
        /// </summary>
        public override bool Equals(object o) {
            if (!(o is WidgetInstanceInfo)) {
                return false;
            }
            return this.WidgetZoneIndex == ((WidgetInstanceInfo)o).WidgetZoneIndex;
        }
        /// <summary>
        /// Hashes the same single member Equals compares, keeping equal instances in the same hash
        /// bucket.
        /// </summary>
        public override int GetHashCode() {
            return this.WidgetZoneIndex.GetHashCode();
        }

    }
}
