using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Util;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Services;
using VALRELIO.Portal.Biz.Exceptions;
using System.Collections;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Biz.Transaction;
using VALRELIO.Services.Identification;
using VALRELIO.Auth.Biz.Services;

namespace VALRELIO.Portal.Biz.DTO
{
    using System.Collections;
    using VALRELIO.Auth.Biz.Services;
    using VALRELIO.Org.Entities;
    using VALRELIO.Portal.Biz.Exceptions;
    using VALRELIO.Portal.Entities;
    using VALRELIO.Portal.Services;
    using VALRELIO.Portal.Util;
    using VALRELIO.Runtime.Biz.Query;
    using VALRELIO.Runtime.Biz.Service;
    using VALRELIO.Services.Identification;

    /// <summary>
    /// MenuDTO类
    /// </summary>
    /// <remarks>
    /// Portal中菜单的信息传输对象
    /// </remarks>
    [Serializable]
    public class MenuDTO : BaseDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuDTO" /> class.
        /// </summary>
        public MenuDTO()
        {
            // RelationDept stays -1 unless a caller sets it. Nothing in this class assigns it
            // otherwise.
            RelationDept = -1;
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the creator.
        /// </summary>
        /// <value>The creator.</value>
        public long Creator { get; set; }

        /// <summary>
        /// Gets or sets the name of the creator.
        /// </summary>
        /// <value>The name of the creator.</value>
        public string CreatorName { get; set; }

        /// <summary>
        /// Gets or sets the menu item.
        /// </summary>
        /// <value>The menu item.</value>
        public MenuItemDTO MenuItem { get; set; }

        /// <summary>
        /// Gets or sets the fast menu list.
        /// </summary>
        /// <value>The fast menu list.</value>
        public List<FastMenuItemDTO> FastMenuList { get; set; }

        /// <summary>
        /// Gets or sets the frame ID.
        /// </summary>
        /// <value>The frame ID.</value>
        public long FrameID { get; set; }

        /// <summary>
        /// Gets or sets the name of the frame.
        /// </summary>
        /// <value>The name of the frame.</value>
        public String FrameName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [frame released].
        /// </summary>
        /// <value><c>true</c> if [frame released]; otherwise, <c>false</c>.</value>
        public bool FrameReleased { get; set; }


        /// <summary>
        /// Gets or sets the relation dept.
        /// </summary>
        /// <value>The relation dept.</value>
        public long RelationDept { get; set; }

        /// <summary>
        /// Converts the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="IsCard">if set to <c>true</c> [is card].</param>
        /// <param name="IsCollectMenuItem">if set to <c>true</c> [is collect menu item].</param>
        /// <returns>MenuDTO.</returns>
        /// <exception cref="VALRELIOPortalBizException">树形结构出错</exception>
        public static MenuDTO Convert(Menu entity, bool IsCard = false, bool IsCollectMenuItem = false)
        {
            MenuDTO dto = new MenuDTO();
            dto.ID = entity.ID;
            dto.Name = entity.Name;
            // With no creator, Creator is -1 and CreatorName is empty. IsCurrentUser turns false
            // only when a user is logged in and differs from the creator. With nobody logged in it
            // stays true.
            if (entity.Creator != null)
            {
                if ((VALRELIOUser.CurrentUser != null) && (VALRELIOUser.CurrentUser.UserId != entity.Creator.UserId))
                {
                    dto.IsCurrentUser = false;
                }
                dto.Creator = entity.Creator.UserId;
                dto.CreatorName = entity.Creator.Name;
            }
            else
            {
                dto.Creator = -1;
                dto.CreatorName = string.Empty;
            }
            // Menu items are loaded only for the card view. Otherwise MenuItem is left null.
            if (IsCard)
            {
                // Sorting by Level first puts each parent item before its children, which
                // buildDTOTree requires. OrderNo and then ID fix the sibling order.
                List<MenuItem> itemList = entity.MenuItems.OrderBy(item => item.Level).ThenBy(item => item.OrderNo).ThenBy(item => item.ID).ToList<MenuItem>();
                IModuleAuthPermissionService ms = ServiceFactory.GetService<IModuleAuthPermissionService>();
                Criteria ca = new Criteria();
                if (VALRELIOUser.CurrentUser != null)
                {
                    // The permission filter applies only to a logged-in user when the "debug"
                    // define is missing or is not "true" in any letter case. Otherwise every
                    // module is returned and counts as permitted.
                    if (string.IsNullOrEmpty(Runtime.Core.SystemInfo.Instance.GetDefine("debug")) || !Runtime.Core.SystemInfo.Instance.GetDefine("debug").ToLower().Equals("true"))
                    {
                        var permissionFilter = ms.GetPermissionFilter("VALRELIO.Portal.Module");
                        ca.SetFilter(permissionFilter);
                    }
                }
                IModuleService service = ServiceFactory.GetService<IModuleService>();
                List<Module> modules = service.GetEntityList(ca) as List<Module>;

                // The table acts as a set of permitted ModuleIds. When an id repeats, the first
                // module is kept.
                Hashtable ht = new Hashtable();
                if (modules != null)
                {
                    foreach (Module m in modules)
                    {
                        if (!ht.ContainsKey(m.ModuleId))
                        {
                            ht.Add(m.ModuleId, m);
                        }
                    }
                }

                // User id 0 is treated as the administrator and skips all pruning.
                bool isAdmin = (VALRELIOUser.CurrentUser != null) && (VALRELIOUser.CurrentUser.UserId == 0);
                if (!isAdmin)
                {
                    // The loop walks backwards so that RemoveAt does not shift items not yet
                    // visited. Categories and items without a module are always kept. Disabled
                    // modules are dropped. Permission-controlled modules are dropped unless they
                    // are in the permitted set.
                    for (int i = itemList.Count - 1; i >= 0; i--)
                    {
                        var item = itemList[i];
                        if (!item.IsCategory && item.Module != null)
                        {
                            if (!item.Module.Enabled)
                            {
                                itemList.RemoveAt(i);
                            }
                            else if (item.Module.PermissionControl)
                            {
                                if (!ht.ContainsKey(item.Module.ModuleId))
                                {
                                    itemList.RemoveAt(i);
                                }
                            }
                        }
                    }
                }

                // PageAuth is built only once per session, so later calls do not refresh it. Keys
                // are lowercased URLs without the query string: "/A/b.aspx?x=1" becomes
                // "/a/b.aspx".
                if (SessionContext.Current != null && SessionContext.Current["PageAuth"] == null)
                {
                    Hashtable authctrl = new Hashtable();
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        MenuItem item = itemList[i];
                        if (!item.IsCategory && item.Module != null)
                        {
                            string url = item.Module.LinkUrl;
                            if (!string.IsNullOrEmpty(url))
                            {
                                int index = url.IndexOf('?');
                                if (index > -1)
                                {
                                    url = url.Substring(0, index);
                                }
                                url = url.ToLower();
                                if (!authctrl.ContainsKey(url))
                                {
                                    authctrl.Add(url, true);
                                }
                            }
                        }
                    }
                    SessionContext.Current["PageAuth"] = authctrl;
                }

                List<MenuItemDTO> nodeList = new List<MenuItemDTO>();
                // Only non-category items are pruned above, so category parents are still present
                // when the tree is built.
                dto.MenuItem = buildDTOTree(itemList, ref nodeList);
                if (IsCollectMenuItem)
                {
                    collectTree(nodeList);
                }
            }
            // Init clears the status flags set during conversion but keeps IsCurrentUser.
            dto.Init();
            return dto;
        }


        /// <summary>
        /// Collects the tree.
        /// </summary>
        /// <param name="nodeList">The node list.</param>
        private static void collectTree(List<global::VALRELIO.Portal.Biz.DTO.MenuItemDTO> nodeList)
        {
            // nodeList holds categories with parents before children. Reversing it checks the
            // deepest categories first, so an emptied child can make its parent empty before the
            // parent is checked. For example, if A holds only an empty category B, B is removed
            // and then A. The root is not in the list, so it is never removed.
            nodeList.Reverse();
            for (int i = 0; i < nodeList.Count; i++)
            {
                MenuItemDTO item = nodeList[i];
                if (item.ChildItem.Count == 0)
                {
                    item.ParentMenuItem.ChildItem.Remove(item);
                }
            }
        }

        /// <summary>
        /// Converts the specified dto.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <returns>Menu.</returns>
        public static Menu Convert(MenuDTO dto)
        {
            // Only ID and Name are carried back. The current user becomes Creator only for a new
            // menu (ID <= 0).
            Menu entity = new Menu();
            entity.ID = dto.ID;
            entity.Name = dto.Name;
            if (entity.ID <= 0)
            {
                entity.Creator = VALRELIOUser.CurrentUser;
            }
            return entity;
        }
        /// <summary>
        /// Builds the dto tree.
        /// </summary>
        /// <param name="entitys">The entitys.</param>
        /// <param name="nodeList">The node list.</param>
        /// <returns>MenuItemDTO.</returns>
        /// <exception cref="VALRELIOPortalBizException">树形结构出错,节点ID: + dto.ID + 节点名称: + dto.Name</exception>
        internal static MenuItemDTO buildDTOTree(List<MenuItem> entitys, ref List<MenuItemDTO> nodeList)
        {
            // Top-level items must have PID "0" to attach to this root.
            MenuItemDTO rootNode = new MenuItemDTO();
            rootNode.ID = "0";
            rootNode.Name = "我的桌面";
            rootNode.IsLeaf = false;
            Dictionary<string, MenuItemDTO> dt = new Dictionary<string, MenuItemDTO>();
            dt.Add(rootNode.ID, rootNode);
            foreach (var entity in entitys)
            {
                MenuItemDTO dto = MenuItemDTO.Convert(entity);

                //根据父节点在字典中找到父节点对象             
                MenuItemDTO parentNode = null;
                // The parent must already be in the dictionary, so the input must list parents
                // before their children. Otherwise the method throws with the node's ID and name.
                if (dt.ContainsKey(dto.PID))
                {
                    parentNode = dt[dto.PID];
                }
                else
                {
                    throw new VALRELIOPortalBizException("树形结构出错,节点ID:" + dto.ID + "节点名称:" + dto.Name);
                }
                //如果他们有父子关系，将子节点加载入父节点的Children子节点列表中

                parentNode.ChildItem.Add(dto);
                // Dictionary.Add throws on a duplicate ID, including an item whose ID is "0".
                dt.Add(dto.ID, dto);
                // Only categories are collected, because collectTree prunes only categories.
                if (dto.IsCategory)
                {
                    nodeList.Add(dto);
                }
            }

            return rootNode;
        }
    }
}
