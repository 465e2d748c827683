using System;

namespace VALRELIO.Portal.Biz.DTO
{
    /// <summary>
    /// ModuleMenuItemMappingDTO类
    /// </summary>
    /// <remarks>
    /// 模块菜单条目映射关系DTO
    /// </remarks>
    public class ModuleMenuItemMappingDTO
    {
        /// <summary>
        /// Gets or sets the module ID.
        /// </summary>
        /// <value>The module ID.</value>
        public long ModuleID { get; set; }

        /// <summary>
        /// Gets or sets the name of the module.
        /// </summary>
        /// <value>The name of the module.</value>
        public String ModuleName { get; set; }

        /// <summary>
        /// Gets or sets the name of the menu item.
        /// </summary>
        /// <value>The name of the menu item.</value>
        public String MenuItemName { get; set; }

        /// <summary>
        /// Gets or sets the menu item ID.
        /// </summary>
        /// <value>The menu item ID.</value>
        public long MenuItemID { get; set; }
    }
}
