/*
 * Serves the menu-tree editing screen: each UI action gets the menu item service from
 * ServiceFactory and either reads tree nodes into flat MenuItemData records or changes items by id
 * or full code. Both insert actions go through CreateMenuItemByData, which picks an order number
 * when none is given. InsertNodeList also numbers a batch in memory and, for category items that
 * ask for children, copies the nodes of a module tree into new menu items by calling itself once
 * per level. Deletion removes the fast-menu entries of the node and its descendants before the
 * node itself, and UpdateMenuItemModule changes only the fields the caller marks for change.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Services;
using static VALRELIO.Portal.Services.ModuleService;
using VALRELIO.Portal.Biz.Exceptions;

namespace VALRELIO.Portal.Biz.WebUI.Manage.MenuManage
{
    /// <summary>
    /// 系统菜单节点管理界面控制器设计说明：
    /// 1、实现系统菜单管理节点界面的一些HTTP请求与以及其树形结构的处理；
    /// 2、支持异步请求所有接口的检索及处理；
    /// </summary>
    [Business("VALRELIO.Portal.Biz.WebUI.Manage.MenuItemManage", MetadataRuntimeType.Client)]
    public class MenuItemUIController
    {
        #region DataBind

        /// <summary>
        /// 设置上树组件，这是结构类(非实体)，比较简单，不需要序列化
        /// </summary>
        public class MenuItemData
        {
            /// <summary>
            /// Id of the item; InsertNodeList returns it, set to -1 when creating that item failed.
            /// </summary>
            public long ItemID { get; set; }

            /// <summary>
            /// Id of the parent item; new items are numbered among siblings that share this PID and
            /// MenuId.
            /// </summary>
            public long PID { get; set; }

            public string Code { get; set; }

            public string Name { get; set; }

            public string FullCode { get; set; }

            public bool IsCategory { get; set; }

            public bool IsLeaf { get; set; }

            public int Level { get; set; }

            public int OrderNo { get; set; }

            public bool IsFastMenu { get; set; }

            /// <summary>
            /// Menu the item belongs to; a value of zero or below leaves the new item without a
            /// menu.
            /// </summary>
            public long MenuId { get; set; }

            /// <summary>
            /// Module linked to the item; only values above zero are looked up on insert.
            /// </summary>
            public long ModuleId { get; set; }
            /// <summary>
            /// Module tree node whose children InsertNodeList copies; it is read only when
            /// ContainChild and IsCategory are both set.
            /// </summary>
            public long ModulePID { get; set; }

            public string ModuleFullCode { get; set; }
            public bool ContainChild { get; set; }
            /// <summary>
            /// Placement hint used only when OrderNo is zero or less: above zero numbers the item
            /// after that sibling, zero after the highest sibling, and below zero puts it first.
            /// </summary>
            public long AfterID { get; set; }
        }

        #endregion

        #region Method

        [UIAction]
        public IList<MenuItemData> QueryNodeByFilter(string fullCode, int queryLevel, long menuID)
        {
            var treeService = ServiceFactory.GetService<IMenuItemService>();
            // Restricts the service query to items of the given menu.
            Filter filter = Filter.Equal("Menu", menuID);

            //根据服务端的服务结点加载上树组件数据源
            var treeEntities = treeService.QueryNodeByFilter(fullCode, queryLevel, filter);
            IList<MenuItemData> retTreeNodes = new List<MenuItemData>();
            // Copies each entity into a flat record; MenuId and the module tree fields stay at
            // their defaults.
            for (int i = 0; i <= treeEntities.Count - 1; i++)
            {
                MenuItemData treeNode = new MenuItemData();
                treeNode.ItemID = treeEntities[i].ID;
                treeNode.PID = treeEntities[i].PID;
                treeNode.Code = treeEntities[i].Code;
                treeNode.Name = treeEntities[i].Name;
                treeNode.FullCode = treeEntities[i].FullCode;
                treeNode.IsCategory = treeEntities[i].IsCategory;
                treeNode.IsLeaf = treeEntities[i].IsLeaf;
                treeNode.Level = treeEntities[i].Level;
                treeNode.OrderNo = treeEntities[i].OrderNo;
                treeNode.IsFastMenu = treeEntities[i].IsFastMenu;
                // Items without a module keep ModuleId 0.
                if (treeEntities[i].Module != null)
                {
                    treeNode.ModuleId = treeEntities[i].Module.ModuleId;
                }
                retTreeNodes.Add(treeNode);
            }
            return retTreeNodes;
        }

        [UIAction]
        public bool MoveNode(long id, long pid, long targetId)
        {
            var treeService = ServiceFactory.GetService<IMenuItemService>();
            treeService.MoveNode(id, pid, targetId);
            // Returns true whenever the service call completes without throwing.
            return true;
        }

        [UIAction]
        public bool DeleteNode(string fullCode)
        {
            var treeService = ServiceFactory.GetService<IMenuItemService>();
            var fastMenuItemService = ServiceFactory.GetService<IFastMenuItemService>();
            // Loads every menu item with an empty criteria, then picks out the node and its
            // descendants by full code.
            foreach (MenuItem menuItem in treeService.GetEntityList(new Criteria()))
            {
                // Ordinal prefix test with a trailing dot: for fullCode "sys.user", the codes
                // "sys.user" and "sys.user.add" match but "sys.username" does not.
                if (menuItem.FullCode != fullCode && !menuItem.FullCode.StartsWith(fullCode + ".", StringComparison.Ordinal)) continue;
                Criteria criteria = new Criteria();
                criteria.SetFilter(Filter.New("MenuItem", OperatorType.Equal, menuItem));
                // Removes every fast-menu entry that points at the matched item before the tree
                // node is deleted below.
                foreach (FastMenuItem entity in fastMenuItemService.GetEntityList(criteria))
                {
                    fastMenuItemService.DeleteEntity(entity.ID);
                }
            }
            treeService.DeleteNode(fullCode);
            return true;
        }

        [UIAction]
        public long InsertNode(MenuItemData menuItemData)
        {
            var treeService = ServiceFactory.GetService<IMenuItemService>();
            var menuService = ServiceFactory.GetService<IMenuService>();
            var moduleService = ServiceFactory.GetService<IModuleService>();
            Menu menu = null;
            // A MenuId of zero or below leaves menu null, so the new item gets no menu.
            if (menuItemData.MenuId > 0)
            {
                menu = menuService.GetEntity(menuItemData.MenuId);
            }
            return CreateMenuItemByData(menuItemData, menu, treeService, moduleService);
        }

        /// <summary>
        /// Builds and inserts one MenuItem from the record and returns the ID the entity holds
        /// after InsertEntity. When OrderNo is zero or less it computes an order number and writes
        /// it back into menuItemData, so the caller's record changes too.
        /// </summary>
        private long CreateMenuItemByData(MenuItemData menuItemData, Menu menu, IMenuItemService menuItemService, IModuleService moduleService)
        {
            if (menuItemData.OrderNo <= 0)
            {
                if (menuItemData.AfterID >= 0)
                {
                    // Matches siblings under the same parent in the same menu; when AfterID is
                    // above zero, only that sibling is matched.
                    Filter filter = Filter.Equal("PID", menuItemData.PID);
                    filter &= Filter.Equal("Menu", menuItemData.MenuId);
                    if (menuItemData.AfterID > 0)
                    {
                        filter &= Filter.Equal("ID", menuItemData.AfterID);
                    }
                    Criteria newCriteria = new Criteria();
                    newCriteria.SetFilter(filter);
                    // The descending sort puts the highest-numbered match first. Example: with
                    // siblings numbered 1, 2 and 5, AfterID 0 gives 6, and the AfterID of the
                    // sibling numbered 2 gives 3.
                    newCriteria.AddSortsDesc("OrderNo");
                    MenuItem lastObj = null;
                    IPagedList<MenuItem> pageList = menuItemService.GetPagedEntityList(newCriteria, 1, 0, false);
                    if (pageList.Entities.Count > 0)
                    {
                        lastObj = pageList.Entities[0];
                    }
                    // No sibling, or no item with the given AfterID, starts the numbering at 1.
                    if (lastObj == null)
                    {
                        menuItemData.OrderNo = 1;
                    }
                    else
                    {
                        menuItemData.OrderNo = lastObj.OrderNo + 1;
                    }
                }
                else
                {
                    // An AfterID below zero puts the item at 1 whatever numbers already exist.
                    menuItemData.OrderNo = 1;
                }
            }
            MenuItem newItem = new MenuItem();
            newItem.PID = menuItemData.PID;
            newItem.Code = menuItemData.Code;
            newItem.Name = menuItemData.Name;
            newItem.IsCategory = menuItemData.IsCategory;
            newItem.OrderNo = menuItemData.OrderNo;
            newItem.IsFastMenu = menuItemData.IsFastMenu;
            // Every new item starts with fast-menu order 0.
            newItem.FastMenuOrder = 0;
            if (menu != null)
            {
                newItem.Menu = menu;
            }
            if (menuItemData.ModuleId > 0)
            {
                newItem.Module = moduleService.GetEntity(menuItemData.ModuleId);
            }
            menuItemService.InsertEntity(newItem);
            return newItem.ID;
        }

        [UIAction]
        public List<MenuItemData> InsertNodeList(List<MenuItemData> listMenuItemData)
        {
            var treeService = ServiceFactory.GetService<IMenuItemService>();
            var menuService = ServiceFactory.GetService<IMenuService>();
            var moduleService = ServiceFactory.GetService<IModuleService>();

            // Caches menus by id for the whole batch, so each MenuId is loaded only once.
            Dictionary<long, Menu> menusById = new Dictionary<long, Menu>();
            // Last order number handed out per parent, menu and AfterID key within this call.
            Dictionary<string, int> currOrderNum = new Dictionary<string, int>();
            List<MenuItemData> listRet = new List<MenuItemData>();
            for (int i = 0; i < listMenuItemData.Count; i++)
            {
                //取操作对象
                Menu menu = null;
                if (listMenuItemData[i].MenuId > 0)
                {
                    if (menusById.ContainsKey(listMenuItemData[i].MenuId))
                    {
                        menu = menusById[listMenuItemData[i].MenuId];
                    }
                    else
                    {
                        menu = menuService.GetEntity(listMenuItemData[i].MenuId);
                        menusById.Add(listMenuItemData[i].MenuId, menu);
                    }
                }

                //算序号
                int orderNo = listMenuItemData[i].OrderNo;
                if (orderNo <= 0)
                {
                    // Items that share parent, menu and AfterID continue from the previous number
                    // instead of querying again. Example: three items with AfterID -1 get 1, 2 and
                    // 3; three with AfterID pointing at a sibling numbered 4 get 5, 6 and 7, where
                    // a fresh query for each would give 5 every time.
                    string keyOrderNum = listMenuItemData[i].PID + "|" + listMenuItemData[i].MenuId + "|" + listMenuItemData[i].AfterID;
                    if (currOrderNum.ContainsKey(keyOrderNum))
                    {
                        orderNo = currOrderNum[keyOrderNum] + 1;
                        currOrderNum[keyOrderNum] = orderNo;
                    }
                    else
                    {
                        //如果是大于等于0，获取最后一个菜单项排序号
                        if (listMenuItemData[i].AfterID >= 0)
                        {
                            Filter filter = Filter.Equal("PID", listMenuItemData[i].PID);
                            filter &= Filter.Equal("Menu", listMenuItemData[i].MenuId);
                            if (listMenuItemData[i].AfterID > 0)
                            {
                                filter &= Filter.Equal("ID", listMenuItemData[i].AfterID);
                            }
                            Criteria newCriteria = new Criteria();
                            newCriteria.SetFilter(filter);
                            newCriteria.AddSortsDesc("OrderNo");
                            MenuItem lastObj = null;
                            IPagedList<MenuItem> pageList = treeService.GetPagedEntityList(newCriteria, 1, 0, false);
                            if (pageList.Entities.Count > 0)
                            {
                                lastObj = pageList.Entities[0];
                            }
                            if (lastObj == null)
                            {
                                orderNo = 1;
                            }
                            else
                            {
                                orderNo = lastObj.OrderNo + 1;
                            }
                        }
                        else //否则是-1，不管原来多少，全部排在第一位(最前面)
                        {
                            orderNo = 1;
                        }

                        currOrderNum[keyOrderNum] = orderNo;
                    }
                    // Writing the number back makes CreateMenuItemByData keep it rather than
                    // compute its own.
                    listMenuItemData[i].OrderNo = orderNo;
                }

                //取模块树的所有子目录
                IList<ModuleTreeData> moduleChild = null;
                // Only categories that ask for children read module tree nodes, found by ModulePID
                // and ModuleFullCode with level argument 1.
                if (listMenuItemData[i].ContainChild && listMenuItemData[i].IsCategory)
                {
                    moduleChild = moduleService.QueryNodeByFilter(listMenuItemData[i].ModulePID, listMenuItemData[i].ModuleFullCode, 1);
                }

                //创建菜单对象
                long itemID = -1;
                // A failed insert is swallowed; itemID stays -1, which is returned to the caller
                // and stops child creation for this item.
                try
                {
                    itemID = CreateMenuItemByData(listMenuItemData[i], menu, treeService, moduleService);
                }
                catch { }

                //返回数据列表
                MenuItemData currMenuItemData = new MenuItemData();
                currMenuItemData.ItemID = itemID;
                // Reports the item as a non-leaf only when the caller marked it a leaf and module
                // children were found; in every other case IsLeaf is true.
                currMenuItemData.IsLeaf = (listMenuItemData[i].IsLeaf && moduleChild != null && moduleChild.Count > 0) ? false : true;
                listRet.Add(currMenuItemData);

                //循环自动创建子目录
                if (itemID > 0 && moduleChild != null)
                {
                    List<MenuItemData> listChild = new List<MenuItemData>();
                    List<string> childCode = new List<string>();
                    for (int j = 0; j < moduleChild.Count; j++)
                    {
                        try
                        {
                            // The module node's name becomes both code and display name, with a
                            // fixed default when the name is empty.
                            string currCode = moduleChild[j].Name;
                            if (string.IsNullOrEmpty(currCode))
                            {
                                currCode = "新建节点";
                            }
                            // Repeated names within this batch get a numeric suffix: the second
                            // "Report" becomes "Report1" and the third becomes "Report2".
                            int codeNum = GetCodeNum(childCode, currCode, 0);
                            if (codeNum > 0)
                            {
                                currCode = currCode + codeNum;
                            }

                            MenuItemData d = new MenuItemData();
                            d.PID = itemID;
                            // The code carries the menu id after a "$" separator.
                            d.Code = currCode + "$" + listMenuItemData[i].MenuId;
                            d.Name = currCode;
                            // Portal modules become non-category items linked to their module; all
                            // other nodes become categories.
                            d.IsCategory = !moduleChild[j].IsPortalModule;
                            // The order follows the position in the module list, so a child that
                            // fails here leaves a gap in the numbers.
                            d.OrderNo = j + 1;
                            d.MenuId = listMenuItemData[i].MenuId;
                            if (moduleChild[j].IsPortalModule)
                            {
                                d.ModuleId = moduleChild[j].ModuleId;
                            }
                            // With ContainChild set, each category child expands its own module
                            // children in the recursive call; non-category children end the
                            // descent there.
                            d.ContainChild = true;
                            d.ModuleFullCode = moduleChild[j].FullCode;
                            d.ModulePID = moduleChild[j].ModuleId;

                            childCode.Add(currCode);
                            listChild.Add(d);
                        }
                        catch { }
                    }
                    // Recurses one level down with fresh caches; the returned list is discarded,
                    // so only the top-level records reach the caller.
                    InsertNodeList(listChild);
                }
            }
            return listRet;
        }

        /// <summary>
        /// Returns the first suffix number, counting up from iNum, whose code is absent from
        /// listCode, with 0 meaning no suffix. Example: with list "A", "A1" and code "A", it tests
        /// "A", then "A1", then "A2", and returns 2.
        /// </summary>
        private int GetCodeNum(List<string> listCode, string code, int iNum)
        {
            if (!listCode.Contains(code + (iNum <= 0 ? "" : iNum.ToString())))
            {
                return iNum;
            }
            iNum++;
            return GetCodeNum(listCode, code, iNum);
        }

        [UIAction]
        public bool UpdateMenuItemModule(long id, long moduleId, string newCode, string newName, int isFastMenu)
        {
            var treeService = ServiceFactory.GetService<IMenuItemService>();
            MenuItem entity = treeService.GetEntity(id);
            if (entity != null)
            {
                //模块
                if (moduleId > 0)
                {
                    // A moduleId above zero sets the module, one below zero clears it, and zero
                    // leaves it unchanged.
                    var moduleService = ServiceFactory.GetService<IModuleService>();
                    entity.Module = moduleService.GetEntity(moduleId);
                }
                else if (moduleId < 0)
                {
                    entity.Module = null;
                }

                //节点名称
                if (!string.IsNullOrEmpty(newCode))
                {
                    // Builds the full code the item would have after renaming, to check that it is
                    // unique. Example: FullCode "sys.user" with Code "user" and newCode "acct"
                    // gives "sys.acct"; a root item whose Code equals its FullCode gives just
                    // newCode.
                    string fullCode = entity.FullCode;
                    if (entity.Code == entity.FullCode)
                    {
                        fullCode = newCode;
                    }
                    else
                    {
                        int ind = fullCode.LastIndexOf("." + entity.Code);
                        if (ind > -1)
                        {
                            fullCode = fullCode.Substring(0, ind) + "." + newCode;
                        }
                    }
                    Filter filter = Filter.Equal("FullCode", fullCode);
                    // Excludes the item itself, so keeping its current code does not count as a
                    // clash.
                    filter &= Filter.NotEqual("ID", id);
                    Criteria criteria = new Criteria();
                    criteria.SetFilter(filter);
                    if (treeService.ExistByCriteria(criteria))
                    {
                        throw new VALRELIOPortalBizException("同一个父结点下不允许有重复的节点名称");
                    }
                    // Only Code is assigned here; this method does not set FullCode on the entity.
                    entity.Code = newCode;
                }

                //显示名称
                if (!string.IsNullOrEmpty(newName))
                {
                    entity.Name = newName;
                }

                //是否快捷菜单
                if (isFastMenu > 0)
                {
                    // isFastMenu works like moduleId: above zero sets the flag, below zero clears
                    // it, and zero keeps it.
                    entity.IsFastMenu = true;
                }
                else if (isFastMenu < 0)
                {
                    entity.IsFastMenu = false;
                }

                treeService.SaveChanges(entity);
                return true;
            }
            // Returns false only when GetEntity finds no item for the id.
            return false;
        }

        #endregion
    }
}
