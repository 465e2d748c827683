using System;
using System.Collections.Generic;

namespace VALRELIO.Portal.Biz.DTO
{

    /// <summary>
    /// ModuleCategory的DTO
    /// </summary>
    [Serializable]
    public class TreeModelInfo:BaseDTO
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string Code{ get; set; }

        /// <summary>
        /// 全路径编码
        /// </summary>
        public string FullCode{ get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public long Id{ get; set; }

        /// <summary>
        /// 是否业务构件
        /// </summary>
        public bool IsBizComponent{ get; set; }

        /// <summary>
        /// 是否叶子节点
        /// </summary>
        public bool IsLeaf{ get; set; }

        /// <summary>
        /// 是否系统内置
        /// </summary>
        public bool IsSystem{ get; set; }

        /// <summary>
        /// 级别
        /// </summary>
        public int Level{ get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name{ get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int OrderNo{ get; set; }

        /// <summary>
        /// 父节点ID
        /// </summary>
        public long PId{ get; set; }

        /// <summary>
        /// 子节点模型
        /// </summary>
        public IList<TreeModelInfo> Children { get; set; }

        public TreeModelInfo()
        {
            // Starts empty so walking or serializing a leaf needs no null check. IsLeaf is set on
            // its own and is never derived from Children being empty.
            Children = new List<TreeModelInfo>();
        }
    }

}
