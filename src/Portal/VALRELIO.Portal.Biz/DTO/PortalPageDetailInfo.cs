using System;
using System.Collections.Generic;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// Columns and Instances start null until filled. Their items compare by ColumnID and
    /// WidgetZoneIndex, which matters for Contains and IndexOf on these lists.
    /// </summary>
    [Serializable]
    public class PortalPageDetailInfo : BaseDTO
    {
        /// <summary>
        /// 布局ID
        /// </summary>
        public long LayoutId { get; set; }
        /// <summary>
        /// 布局类型
        /// </summary>
        public int LayoutType { get; set; }
        /// <summary>
        /// 列数
        /// </summary>
        public int ColumnCount { get; set; }
        /// <summary>
        /// 页面类型
        /// </summary>
        public int FrameType { get; set; }
        /// <summary>
        /// 列信息
        /// </summary>
        public IList<ColumnInfo> Columns { get; set; }
        /// <summary>
        /// Widget信息
        /// </summary>
        public IList<WidgetInstanceInfo> Instances { get; set; }
    }
}
