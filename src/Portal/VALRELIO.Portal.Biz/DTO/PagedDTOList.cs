using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Service;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// Holds the figures as set. Nothing here keeps PageCount, IsFirstPage, IsLastPage or Entities
    /// consistent with TotalCount and PageSize. EntityDTO must derive from BaseDTO.
    /// </summary>
    public class PagedDTOList<EntityDTO> where EntityDTO : BaseDTO
    {
        /// <summary>
        /// 记录列表
        /// </summary>
        public IList<EntityDTO> Entities { get; set; }
        /// <summary>
        /// 是否在第一页。
        /// </summary>
        public bool IsFirstPage { get; set; }
        /// <summary>
        /// 是否在最后一页。
        /// </summary>
        public bool IsLastPage { get; set; }
        /// <summary>
        /// 总页数。
        /// </summary>
        public int PageCount { get; set; }
        /// <summary>
        /// 当前页码。
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// 每页大小。
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 总记录数。
        /// </summary>
        public int TotalCount { get; set; }
    }
}
