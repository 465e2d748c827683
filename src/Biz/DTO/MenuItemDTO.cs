using System;
using System.Collections.Generic;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;

namespace VALRELIO.Portal.Biz.DTO
{
    using VALRELIO.Portal.Entities;
    using VALRELIO.Portal.Services;
    using VALRELIO.Runtime.Biz.Service;

    /// <summary>
    /// MenuItemDTO类
    /// </summary>
    /// <remarks>
    /// 菜单中每一项的信息传输对象
    /// </remarks>
    public class MenuItemDTO : BaseDTO
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MenuItemDTO()
        {
            // Each item owns a ChildItem list bound to itself, so children added through
            // TreeList.Add get this item as ParentMenuItem.
            ChildItem = new TreeList<MenuItemDTO>(this);
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public String ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the P ID.
        /// </summary>
        /// <value>The P ID.</value>
        public String PID { get; set; }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The level.</value>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets the module.
        /// </summary>
        /// <value>The module.</value>
        public long Module { get; set; }

        /// <summary>
        /// Gets or sets the module code.
        /// </summary>
        /// <value>The module code.</value>
        public string ModuleCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the module.
        /// </summary>
        /// <value>The name of the module.</value>
        public string ModuleName { get; set; }

        /// <summary>
        /// Gets or sets the module URL.
        /// </summary>
        /// <value>The module URL.</value>
        public string ModuleUrl { get; set; }

        /// <summary>
        /// Gets or sets the type of the module.
        /// </summary>
        /// <value>The type of the module.</value>
        public string ModuleType { get; set; }

        /// <summary>
        /// Gets or sets the module biz full name.
        /// </summary>
        /// <value>The module biz full name.</value>
        public string ModuleBizFullName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is leaf.
        /// </summary>
        /// <value><c>true</c> if this instance is leaf; otherwise, <c>false</c>.</value>
        public bool IsLeaf { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is category.
        /// </summary>
        /// <value><c>true</c> if this instance is category; otherwise, <c>false</c>.</value>
        public bool IsCategory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is fast menu.
        /// </summary>
        /// <value><c>true</c> if this instance is fast menu; otherwise, <c>false</c>.</value>
        public bool IsFastMenu { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the full code.
        /// </summary>
        /// <value>The full code.</value>
        public string FullCode { get; set; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the child item.
        /// </summary>
        /// <value>The child item.</value>
        public TreeList<MenuItemDTO> ChildItem { get; set; }

        /// <summary>
        /// Gets or sets the parent menu item.
        /// </summary>
        /// <value>The parent menu item.</value>
        public MenuItemDTO ParentMenuItem { get; set; }

        /// <summary>
        /// Converts the specified dto.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <param name="menuId">The menu id.</param>
        /// <returns>MenuItem.</returns>
        public static MenuItem Convert(MenuItemDTO dto, long menuId)
        {
            // ID and PID must be numeric strings such as "42", which becomes 42L. long.Parse
            // throws on null, non-numeric or out-of-range text.
            MenuItem entity = new MenuItem();
            entity.ID = long.Parse(dto.ID);
            entity.Name = dto.Name;
            // Code is always taken from Name, so whatever dto.Code holds is ignored.
            entity.Code = entity.Name;
            entity.Level = dto.Level;
            // A Module of 0 or below, including the -1 written by the forward Convert, means no
            // module.
            if (dto.Module > 0)
            {
                Module mo = new Module();
                mo.ModuleId = dto.Module;
                entity.Module = mo;
            }
            else
            {
                entity.SetNull("Module");
            }

            entity.PID = long.Parse(dto.PID);
            entity.OrderNo = dto.Order;
            entity.IsLeaf = dto.IsLeaf;
            entity.IsCategory = dto.IsCategory;
            entity.IsFastMenu = dto.IsFastMenu;
            // FullCode and the module details are not carried back; only the delete flag and the
            // fields above are.
            entity.IsDelete = dto.IsDelete;
            // The owning menu comes from the menuId argument, attached as a stub holding only its
            // ID.
            Menu me = new Menu();
            me.ID = menuId;
            entity.Menu = me;
            return entity;
        }

        /// <summary>
        /// Converts the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>MenuItemDTO.</returns>
        public static MenuItemDTO Convert(MenuItem entity)
        {
            MenuItemDTO dto = new MenuItemDTO();
            // IDs become decimal strings, for example 42 becomes "42", which the reverse Convert
            // parses back with long.Parse.
            dto.ID = entity.ID.ToString();
            dto.Name = entity.Name;
            dto.Code = entity.Code;
            dto.FullCode = entity.FullCode;
            if (entity.Module != null)
            {
                dto.Module = entity.Module.ModuleId;
                dto.ModuleCode = entity.Module.ModuleCode;
                dto.ModuleName = entity.Module.ModuleName;
                dto.ModuleUrl = entity.Module.LinkUrl;
                dto.ModuleBizFullName = entity.Module.BizFullcode;
                if (entity.Module.ModuleType != null)
                {
                    // With a module but no module type, ModuleType stays null. With no module at
                    // all it is "-1".
                    dto.ModuleType = entity.Module.ModuleType.ModuleTypeID.ToString();
                }
            }
            else
            {
                // With no module, the ID and type are set to -1 and "-1", and the code and name to
                // string.Empty.
                dto.Module = -1;
                dto.ModuleCode = dto.ModuleName = string.Empty;
                dto.ModuleType = "-1";
            }

            dto.Level = entity.Level;
            dto.PID = entity.PID.ToString();
            dto.Order = entity.OrderNo;
            dto.IsLeaf = entity.IsLeaf;
            dto.IsCategory = entity.IsCategory;
            dto.IsFastMenu = entity.IsFastMenu;
            dto.IsDelete = false;
            dto.IsChanged = false;
            dto.Init();
            return dto;
        }
    }

    /// <summary>
    /// TreeList类
    /// </summary>
    /// <remarks>
    /// 为实现树形结构方便而定义的List形数据结构
    /// </remarks>
    [Serializable]
    public class TreeList<T> : List<T> where T : MenuItemDTO
    {
        /// <summary>
        /// 当前子节点
        /// </summary>
        private T _currentNode;

        /// <summary>
        /// Gets the current node.
        /// </summary>
        /// <value>The current node.</value>
        public T CurrentNode
        {
            get { return _currentNode; }
        }

        /// <summary>
        /// 默认构造器
        /// </summary>
        public TreeList()
        {
            // With no current node, every item added through Add gets a null ParentMenuItem.
            _currentNode = default(T);
        }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="curNode">指定当前子节点</param>
        public TreeList(T curNode)
        {
            _currentNode = curNode;
        }

        /// <summary>
        /// 自定义子节点添加方法
        /// </summary>
        /// <param name="mi">菜单项</param>
        public void Add(T mi)
        {
            // This hides List<T>.Add rather than overriding it. Only calls made through a
            // TreeList<T> reference set ParentMenuItem; Insert, AddRange and calls through List<T>
            // or IList<T> do not. mi must not be null.
            base.Add(mi);
            // This back-reference makes parent and child point at each other.
            mi.ParentMenuItem = _currentNode;
        }
    }
}
