using System;

namespace VALRELIO.Portal.Biz.DTO
{

    /// <summary>
    /// 菜单指向 菜单项 信息类。
    /// </summary>
    [Serializable]
    public class MenuPortalPageInfo
    {
        /// <summary>
        /// 当前菜单Id
        /// </summary>
        public long MenuId { get; set; }
        /// <summary>
        /// 当前框架Id
        /// </summary>
        public long FrameId { get; set; }
        /// <summary>
        /// 当前页面Id
        /// </summary>
        public long PageId { get; set; }
        /// <summary>
        /// 当前菜单名称
        /// </summary>
        public string MenuName { get; set; }
        /// <summary>
        /// 默认构造器
        /// </summary>
        public MenuPortalPageInfo()
        {
        }
    }
}
