/*
 * Reads and edits a user's shortcut menu: a FastMenu record matched by frame, by user (or by a
 * null user) and optionally by department, plus the FastMenuItem rows that belong to it.
 * GetFastMenuItem is the shared reader. It takes the first matching FastMenu, loads that menu's
 * items ordered on OrderNo, and drops any item whose module is missing or disabled. LoadFastMenu
 * and ModifyFastMenu build a MenuDTO and refill its FastMenuList through GetFastMenuItem.
 * AddFastMenuItem and RemoveFastMenuItem find the FastMenu from the menu item's own Menu and the
 * current user, and AddFastMenuItem creates that FastMenu when none matches.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Org.Entities;
using VALRELIO.Org.Services;

using VALRELIO.Portal.Services;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Portal.Biz.WebUI.Manage.MenuManage;
using VALRELIO.Portal.Util;

namespace VALRELIO.Portal.Services
{
    #region Using directives



    #endregion

    /// <summary>
    /// FastMenuItemService 的摘要说明
    /// </summary>
    ///<remarks>由<see cref="AbstractFastMenuItemService"/>作为基类生成</remarks>
    [Business("VALRELIO.Portal.FastMenuItem", MetadataRuntimeType.Service)]
    public class FastMenuItemService : AbstractFastMenuItemService
    {
        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        protected FastMenuItemService() : base(METADATA_NAME) { }

        /// <summary>
        /// 按实体名构造
        /// </summary>
        protected FastMenuItemService(string entityName) : base(entityName) { }
        #endregion

        #region IFastMenuItemService成员

        /// <summary>
        /// 获取快捷菜单项列表
        /// </summary>
        /// <param name="criteria">条件</param>
        /// <param name="frameId">幕帐ID</param>
        /// <param name="usrId">用户ID</param>
        /// <param name="deptId">部门ID</param>
        /// <returns>快捷菜单项实体列表</returns>
        [GeneratedAttribute]
        protected override VALRELIO.Portal.Entities.FastMenuItem[] GetFastMenuItem(VALRELIO.Runtime.Biz.Query.Criteria criteria, long frameId, long usrId, long deptId)
        {
            // Collects the items that pass the module check. It comes back as an empty array when
            // no FastMenu matches.
            List<FastMenuItem> list = new List<FastMenuItem>();

            IFastMenuService fMenuService = ServiceFactory.GetService<IFastMenuService>();

            IFrameService frameService = ServiceFactory.GetService<IFrameService>();
            // The loaded Frame entity goes into the Frame condition. If GetEntity finds nothing,
            // frame is null, null is passed to that condition, and the department step below is
            // skipped.
            Frame frame = frameService.GetEntity(frameId);

            VALRELIO.Runtime.Biz.Query.Filter filter = VALRELIO.Runtime.Biz.Query.Filter.New("Frame", OperatorType.Equal, frame);
            // A negative usrId (callers in this file pass -1 when nobody is signed in) matches
            // only FastMenu rows whose User is null. Any id of 0 or more builds a bare User with
            // just UserId set, which is enough for the equality condition.
            User user = null;
            if (usrId >= 0)
            {
                user = new User();
                user.UserId = usrId;
            }
            if (user != null)
            {
                filter &= VALRELIO.Runtime.Biz.Query.Filter.New("User", OperatorType.Equal, user);
            }
            else
            {
                filter &= VALRELIO.Runtime.Biz.Query.Filter.IsNull("User");
            }

            // Here the department narrows the query only for OrgFrame frames, so for other frame
            // types deptId is ignored. FastMenuService.GetFastMenu and the other methods in this
            // file apply the department for any frame.
            if (frame != null && frame.FrameType == FrameType.OrgFrame)
            {
                if (deptId >= 0)
                {
                    IDeptService deptService = ServiceFactory.GetService<IDeptService>();
                    Dept dept = deptService.GetEntity(deptId);
                    // An unknown deptId adds no condition, so the query falls back to frame and
                    // user alone.
                    if (dept != null)
                    {
                        filter &= VALRELIO.Runtime.Biz.Query.Filter.New("Dept",OperatorType.Equal, dept);
                    }
                }
            }
            // The caller's criteria object carries this filter into the FastMenu query. Every
            // caller in this file passes a fresh Criteria.
            criteria.SetFilter(filter);

            // The as cast gives null if the service returns another collection type, and the next
            // check treats that the same as no match.
            List<FastMenu> menuList = fMenuService.GetEntityList(criteria) as List<FastMenu>;
            if (menuList == null || menuList.Count <= 0)
            {
                return list.ToArray();
            }

            // Only the first matching FastMenu is used. Any further matches are ignored.
            FastMenu fmenu = menuList[0];
            // A new Criteria replaces the caller's, so the item query is filtered only by this
            // FastMenu and ordered on OrderNo.
            criteria = new Criteria();
            criteria.SetFilter(Filter.New("FastMenu", OperatorType.Equal, fmenu));
            criteria.AddSort("OrderNo", false);
            List<FastMenuItem> menuitemList = this.GetEntityList(criteria) as List<FastMenuItem>;
            foreach (FastMenuItem item in menuitemList)
            {
                // An item that points to a menu item with a Module is kept only if that module
                // still loads and is Enabled. Items with no MenuItem or no Module are always kept.
                // Example: three items whose modules are enabled, disabled and absent return the
                // first and the third.
                if (item.MenuItem != null && item.MenuItem.Module != null)
                {
                    IModuleService mService = ServiceFactory.GetService<IModuleService>();
                    Module module = mService.GetEntity(item.MenuItem.Module.ModuleId);
                    if (module == null || !module.Enabled)
                    {
                        continue;
                    }
                }
                list.Add(item);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 获取快捷菜单列表
        /// </summary>
        /// <param name="frameId">幕帐ID</param>
        /// <param name="deptId">部门ID</param>
        /// <returns>菜单实体</returns>
        [GeneratedAttribute]
        protected override MenuDTO LoadFastMenu(long frameId, long deptId)
        {
            // This instance is replaced by the result of MenuUIController.Load below.
            MenuDTO dto = new MenuDTO();
            // Stays -1 when the frame cannot be loaded, and that -1 is then passed to
            // MenuUIController.Load.
            long topMenuId = -1;

            //获取幕帐的菜单编码
            FrameUIController fctrl = new FrameUIController();
            // The frame's MenuID chooses which menu is loaded into the DTO.
            FrameInfoDTO fdto = fctrl.Load(frameId);
            if (fdto != null)
            {
                topMenuId = fdto.MenuID;
            }

            MenuUIController ctrl = new MenuUIController();
            dto = ctrl.Load(topMenuId);
            // Frame id, name and release flag are copied only when the frame loaded. Otherwise the
            // DTO keeps what MenuUIController.Load set.
            if (fdto != null)
            {
                dto.FrameID = fdto.ID;
                dto.FrameName = fdto.Name;
                dto.FrameReleased = fdto.Released;
            }
            // A department that loads overrides FrameName with the department's name and stores
            // its id in RelationDept.
            if (deptId >= 0)
            {
                IDeptService deptService = ServiceFactory.GetService<IDeptService>();
                Dept dept = deptService.GetEntity(deptId);
                if (dept != null)
                {
                    dto.FrameName = dept.Name;
                    dto.RelationDept = dept.DeptId;
                }
            }
            //获取快捷菜单列表
            if (dto != null)
            {
                VALRELIO.Portal.Entities.FastMenuItem[] items;
                // A signed-in user gets their own items. Without one, -1 selects the FastMenu
                // whose User is null.
                if (VALRELIOUser.CurrentUser != null)
                {
                    items = GetFastMenuItem(new Criteria(), frameId, VALRELIOUser.CurrentUser.UserId, deptId);
                }
                else
                {
                    items = GetFastMenuItem(new Criteria(), frameId, -1, deptId);
                }
                // FastMenuList is rebuilt from scratch, each entity converted with
                // FastMenuItemDTO.Convert in the order GetFastMenuItem returned.
                dto.FastMenuList = new List<FastMenuItemDTO>();
                foreach (VALRELIO.Portal.Entities.FastMenuItem item in items)
                {
                    dto.FastMenuList.Add(FastMenuItemDTO.Convert(item));
                }
            }
            return dto;
        }

        /// <summary>
        /// 修改快捷菜单
        /// </summary>
        /// <param name="dto">菜单数据包</param>
        /// <param name="deptId">部门ID</param>
        /// <returns>菜单数据包</returns>
        [GeneratedAttribute]
        protected override MenuDTO ModifyFastMenu(MenuDTO dto, long deptId)
        {
            // A null FastMenuList returns the DTO untouched with nothing saved. An empty list goes
            // on and leaves the FastMenu with no items.
            if (dto.FastMenuList == null)
            {
                return dto;
            }

            Dept dept = null;
            IFastMenuService fmenuService = ServiceFactory.GetService<IFastMenuService>();
            Criteria criteria = new Criteria();
            // The FastMenu is matched on dto.ID as its MenuID, plus the current user (or a null
            // user), the frame and, if it loads, the department. There is no frame-type check
            // here.
            Filter filter = Filter.New("MenuID", OperatorType.Equal, dto.ID);
            User user = VALRELIOUser.CurrentUser;
            if (user != null)
            {
                filter &= Filter.New("User",OperatorType.Equal, user);
            }
            else
            {
                filter &= Filter.IsNull("User");
            }
            // A bare Frame carrying only the id serves both the equality condition and the Frame
            // reference of a newly created FastMenu.
            Frame f = new Frame();
            f.ID = dto.FrameID;
            filter &= Filter.New("Frame", OperatorType.Equal, f);
            if (deptId >= 0)
            {
                IDeptService deptService = ServiceFactory.GetService<IDeptService>();
                dept = deptService.GetEntity(deptId);
                if (dept != null)
                {
                    filter &= Filter.New("Dept",OperatorType.Equal,dept);
                }
            }
            criteria.SetFilter(filter);

            FastMenu menu;
            List<FastMenu> menulist = fmenuService.GetEntityList(criteria) as List<FastMenu>;
            // With no match, a FastMenu is created with ID -1 and inserted. The id returned by
            // InsertEntity is stored back so the new items can reference it.
            if (menulist == null || menulist.Count <= 0)
            {
                menu = new FastMenu();
                menu.ID = -1;
                menu.MenuID = dto.ID;
                menu.User = VALRELIOUser.CurrentUser;
                menu.Frame = f;
                menu.Dept = dept;
                menu.ID = fmenuService.InsertEntity(menu);
            }
            else
            {
                menu = menulist[0];
            }

            // Existing items are cleared and replaced by the DTO's list, so the list sent in
            // becomes the whole shortcut set rather than being merged.
            if (menu.FastMenuItem != null)
            {
                menu.FastMenuItem.Clear();
            }

            // OrderNo follows list position, so the DTO's order is the saved order. Example:
            // MenuItemIDs 12, 7 and 30 get OrderNo 0, 1 and 2. Each MenuItem is a bare object
            // holding only its ID.
            for (int i = 0; i < dto.FastMenuList.Count; i++)
            {
                FastMenuItemDTO itemdto = dto.FastMenuList[i];
                FastMenuItem item = new FastMenuItem();
                MenuItem mitem = new MenuItem();
                mitem.ID = itemdto.MenuItemID;
                item.MenuItem = mitem;
                item.OrderNo = i;
                item.FastMenu = menu;
                menu.FastMenuItem.Add(item);
            }
            // The FastMenu is saved once, after its item collection has been rebuilt.
            fmenuService.UpdateEntity(menu);

            // Items are read back through GetFastMenuItem, so the returned list follows stored
            // OrderNo and leaves out items whose module is missing or disabled. That read uses the
            // OrgFrame-only department rule.
            VALRELIO.Portal.Entities.FastMenuItem[] items;
            if (user != null)
            {
                items = this.GetFastMenuItem(new Criteria(), dto.FrameID, user.UserId, deptId);
            }
            else
            {
                items = this.GetFastMenuItem(new Criteria(), dto.FrameID, -1, deptId);
            }

            dto.FastMenuList = new List<FastMenuItemDTO>();
            foreach (VALRELIO.Portal.Entities.FastMenuItem mi in items)
            {
                dto.FastMenuList.Add(FastMenuItemDTO.Convert(mi));
            }

            return dto;
        }

        /// <summary>
        /// 增加快捷菜单项
        /// </summary>
        /// <param name="menuItemId">菜单项ID</param>
        /// <param name="frameId">幕帐ID</param>
        /// <param name="deptId">部门ID</param>
        /// <returns>快捷菜单项数据包</returns>
        [GeneratedAttribute]
        protected override FastMenuItemDTO AddFastMenuItem(long menuItemId, long frameId, long deptId)
        {
            // If menuItemId does not load, nothing is inserted and the result carries only what
            // Init sets.
            FastMenuItemDTO result = new FastMenuItemDTO();
            Dept dept = null;

            IMenuItemService menuItemService = ServiceFactory.GetService<IMenuItemService>();
            VALRELIO.Portal.Entities.MenuItem menuItem = menuItemService.GetEntity(menuItemId);
            if (menuItem != null)
            {
                result.MenuItemName = menuItem.Name;
                result.MenuItemID = menuItem.ID;
                result.FrameID = frameId;

                IFastMenuService fmenuService = ServiceFactory.GetService<IFastMenuService>();
                Criteria criteria = new Criteria();
                // The FastMenu is found through the menu item's own Menu. An item is therefore
                // filed under the FastMenu for the menu it belongs to.
                Filter filter = Filter.New("MenuID", OperatorType.Equal, menuItem.Menu.ID);
                User user = VALRELIOUser.CurrentUser;
                if (user != null)
                {
                    filter &= Filter.New("User", OperatorType.Equal, user);
                }
                else
                {
                    filter &= Filter.IsNull("User");
                }
                // Frame is matched only when frameId is positive, so 0 or less matches any frame.
                // A FastMenu created below still stores that frameId.
                if (frameId > 0)
                {
                    Frame f = new Frame();
                    f.ID = frameId;
                    filter &= Filter.New("Frame",OperatorType.Equal, f);
                }
                if (deptId >= 0)
                {
                    IDeptService deptService = ServiceFactory.GetService<IDeptService>();
                    dept = deptService.GetEntity(deptId);
                    if (dept != null)
                    {
                        filter &= Filter.New("Dept", OperatorType.Equal, dept);
                    }
                }

                criteria.SetFilter(filter);
                List<FastMenu> menulist = fmenuService.GetEntityList(criteria) as List<FastMenu>;
                if (menulist != null && menulist.Count > 0)
                {
                    FastMenu fmenu = menulist[0];
                    criteria = new Criteria();
                    criteria.SetFilter(Filter.New("FastMenu", OperatorType.Equal, fmenu));
                    criteria.AddSortsAsc(new string[] { "OrderNo" });
                    List<FastMenuItem> itemlist = this.GetEntityList(criteria) as List<FastMenuItem>;
                    // Adding a menu item already in this FastMenu throws
                    // VALRELIOPortalBizException, so this method never adds a duplicate.
                    foreach (FastMenuItem mItem in itemlist)
                    {
                        if (mItem.MenuItem.ID == menuItem.ID)
                        {
                            throw new VALRELIOPortalBizException("当前页面已收藏");
                        }
                    }

                    // The new item goes last because its OrderNo equals the current item count.
                    // Example: three existing items give the new one OrderNo 3.
                    FastMenuItem item = new FastMenuItem();
                    item.ID = -1;
                    item.FastMenu = fmenu;
                    item.MenuItem = menuItem;
                    item.OrderNo = itemlist.Count;
                    // base.InsertEntity returns the new row's id, which becomes the returned DTO's
                    // ID.
                    result.ID = base.InsertEntity(item);
                }
                else
                {
                    // No FastMenu yet for this menu, user, frame and department. It is inserted
                    // first so its id exists before the item refers to it, and the item starts at
                    // OrderNo 0.
                    FastMenu fmenu = new FastMenu();
                    fmenu.ID = -1;
                    fmenu.MenuID = menuItem.Menu.ID;
                    fmenu.User = VALRELIOUser.CurrentUser;
                    Frame f = new Frame();
                    f.ID = frameId;
                    fmenu.Frame = f;
                    fmenu.Dept = dept;
                    fmenu.ID = fmenuService.InsertEntity(fmenu);

                    FastMenuItem item = new FastMenuItem();
                    item.MenuItem = menuItem;
                    item.OrderNo = 0;
                    item.FastMenu = fmenu;

                    result.ID = base.InsertEntity(item);

                }
            }

            // Init runs on every path, including when the menu item was not found.
            result.Init();
            return result;
        }

        /// <summary>
        /// 删除快捷菜单项
        /// </summary>
        /// <param name="menuItemId">菜单ID</param>
        /// <param name="frameId">幕账ID</param>
        /// <param name="deptId">部门ID</param>
        protected override void RemoveFastMenuItem(long menuItemId, long frameId, long deptId)
        {
            IMenuItemService menuItemService = ServiceFactory.GetService<IMenuItemService>();
            VALRELIO.Portal.Entities.MenuItem menuItem = menuItemService.GetEntity(menuItemId);
            // An unknown menu item returns quietly, with nothing deleted and no error.
            if (menuItem == null)
            {
                return;
            }

            Dept dept = null;
            IFastMenuService fmenuService = ServiceFactory.GetService<IFastMenuService>();
            Criteria criteria = new Criteria();
            // Builds the same FastMenu lookup as AddFastMenuItem, so a removal finds the menu that
            // an add created for the same arguments.
            Filter filter = Filter.New("MenuID", OperatorType.Equal, menuItem.Menu.ID);
            User user = VALRELIOUser.CurrentUser;
            if (user != null)
            {
                filter &= Filter.New("User", OperatorType.Equal, user);
            }
            else
            {
                filter &= Filter.IsNull("User");
            }

            if (frameId > 0)
            {
                Frame f = new Frame();
                f.ID = frameId;
                filter &= Filter.New("Frame", OperatorType.Equal, f);
            }
            if (deptId >= 0)
            {
                IDeptService deptService = ServiceFactory.GetService<IDeptService>();
                dept = deptService.GetEntity(deptId);
                if (dept != null)
                {
                    filter &= Filter.New("Dept", OperatorType.Equal, dept);
                }
            }

            criteria.SetFilter(filter);
            List<FastMenu> menulist = fmenuService.GetEntityList(criteria) as List<FastMenu>;
            // With no matching FastMenu, nothing is deleted.
            if (menulist != null && menulist.Count > 0)
            {
                FastMenu fmenu = menulist[0];
                criteria = new Criteria();
                criteria.SetFilter(Filter.New("FastMenu", OperatorType.Equal, fmenu));
                criteria.AddSortsAsc(new string[] { "OrderNo" });
                List<FastMenuItem> itemlist = this.GetEntityList(criteria) as List<FastMenuItem>;
                // Every item pointing to the menu item is deleted, duplicates included. The
                // remaining items keep their OrderNo, which leaves a gap, but the readers sort on
                // OrderNo, so the order still holds.
                foreach (FastMenuItem item in itemlist)
                {
                    if (item.MenuItem.ID == menuItem.ID)
                    {
                        this.DeleteEntity(item.ID);
                    }
                }
            }
        }
        #endregion
    }
}
