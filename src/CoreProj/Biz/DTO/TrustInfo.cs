using System;
using System.Collections;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// 信任安全平台乐链接的传输对象
    /// </summary>
    [Serializable]
    public class TrustInfo {
        /// <summary>
        /// 数据体
        /// </summary>
        public System.Collections.Generic.IList<VALRELIO.Services.TrustManagement.Entities.Platform> ResultData { get; set; }

        /// <summary>
        /// 返回结果
        /// </summary>
        public BaseDTO ResultInfo { get; set; }
    }

    /// <summary>
    /// 高可用访问链接的传输对象
    /// </summary>
    [Serializable]
    public class TrustLink:BaseDTO
    {
        /// <summary>
        /// 链接地址
        /// </summary>
        public string LinkUrl { get; set; }
    }

    /// <summary>
    /// 注册时使用的平台信息为平台名称和Code
    /// </summary>
    [Serializable]
    public class PlatFormInfo:BaseDTO
    {
        /// <summary>
        /// Holds the full Platform entity rather than separate name and code fields, so every
        /// platform member travels with it.
        /// </summary>
        public VALRELIO.Services.TrustManagement.Entities.Platform Platform {get;set;}
    }
}
