using System;
using System.Collections.Generic;

namespace VALRELIO.Portal.DTO
{
    /// <summary>
    /// 组件信息,用于组件在门户面板上展示,用于生成指定位置的HTML片段。
    /// 生成片段时,这个对象最终会被序列化为javascript object。
    /// </summary>
    [Serializable]
    public class WidgetDisplayInfo<T>
    {
        /// <summary>
        /// 默认构造器
        /// </summary>
        public WidgetDisplayInfo()
        {
            // The file lists and script strings start empty rather than null. data is not
            // initialized and stays null until set.
            scriptFiles = new List<string>();
            cssFiles = new List<string>();
            scriptFragment = "";
            template = "";
        }
        /// <summary>
        /// 界面显示数据
        /// </summary>
        public IList<T> data { get; set; }

        /// <summary>
        /// 注入的javascript文件的url
        /// </summary>
        public IList<string> scriptFiles { get; set; }

        /// <summary>
        /// 注入的stylesheet文件的url
        /// </summary>
        public IList<string> cssFiles { get; set; }

        /// <summary>
        /// 注入的js脚本片段,运行时会调用scriptFragment生成html片段
        /// </summary>
        public string scriptFragment { get; set; }

        /// <summary>
        /// 模板片段,运行时会调用scriptFragment生成html片段
        /// </summary>
        public string template { get; set; }
    }
}
