/*
 * Extends IDCodeNameDTO with a module page's status, its category tree node and its full business
 * component code.
 */
using VALRELIO.Services.Common.Entities;

namespace VALRELIO.Portal.Biz.DTO.Manage
{
    public class ModulePageDTO : IDCodeNameDTO
    {
        public ModulePageStatusEnum PageStatus;
        /// <summary>
        /// 模块分类
        /// </summary>
        public ModuleTree ModuleCategory { get; set; }

        /// <summary>
        /// 业务构件全路径编码
        /// </summary>
        public string BizFullCode { get; set; }
    }
}
