namespace VALRELIO.Portal.Biz.DTO
{
    using System;
    using System.Collections.Generic;
    using VALRELIO.Org.Entities;
    using VALRELIO.Portal.Entities;
    using VALRELIO.Portal.Util;
    using VALRELIO.Services.TrustManagement.Biz;

    /// <summary>
    /// 版式设置Biz传输对象
    /// </summary>
    [Serializable]
    public class LayoutInfo : BaseDTO
    {
        /// <summary>
        /// 版式编号
        /// </summary>
        public long LayoutId { get; set; }

        /// <summary>
        /// 版式title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 版式类型
        /// </summary>
        public int LayoutType { get; set; }

        /// <summary>
        /// 版式列数
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// 每列宽度
        /// </summary>
        public decimal[] Column { get; set; }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public string IsForbidden { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public User CreateUser { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public int OrderNo { get; set; }

        /// <summary>
        /// 列数据
        /// </summary>
        public ColumnInfo[] LayoutColumn { get; set; }
    }

    /// <summary>
    /// 版式结果类
    /// </summary>
    [Serializable]
    public class LayoutInfoResult
    {
        /// <summary>
        /// 结果对象
        /// </summary>
        public IList<LayoutInfo> ResultData { get; set; }

        /// <summary>
        /// 失败结果
        /// </summary>
        public BaseDTO ResultInfo { get; set; }
    }
}
