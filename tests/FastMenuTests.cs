/*
 * Covers favourite (fast) menus, the portal page each user gets, and the per-user default frame
 * and layout. The constructor builds a shared fixture: a banner, one system frame, one org frame
 * configured for departments 2 and 3, an unreleased draft, and user 1's own frame. It then adds
 * four modules that differ in Enabled and PermissionControl, and menu items for them, so each test
 * can switch users with SignIn and check which items, frames and favourites that user sees. Tests
 * read results only through the portal, menu and frame controllers, plus the fast-menu service
 * where a raw row is checked.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Org.Entities;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.DTO.Manage;
using VALRELIO.Portal.Biz.WebUI.Manage.BannerManage;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Portal.Biz.WebUI.Manage.MenuManage;
using VALRELIO.Portal.Biz.WebUI.Portal;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;
using Xunit;

namespace Tests
{
    /// <summary>Favourite menus, the user's portal and the user's defaults.</summary>
    public class FastMenuTests : PortalTest
    {
        /// <summary>
        /// Module code that GetMenuItemByFrameId selects on. The Home and OrgHome items both use
        /// the module created with this code.
        /// </summary>
        private const string DefaultPage = "VALRELIO.Portal.PortalPageManage$VALRELIO.Portal.PortalPageManage.DefaultPage";
        private readonly DefaultFrameUIController portal = new DefaultFrameUIController();
        private readonly MenuUIController menus = new MenuUIController();
        private readonly FrameUIController frames = new FrameUIController();
        private readonly FrameInfoDTO sys, org;
        /// <summary>
        /// All of these are menu item IDs except mine, which is the ID of user 1's personal frame.
        /// </summary>
        private readonly long mine, open, off, auth, home, orgHome, orgOpen;

        public FastMenuTests()
        {
            long banner = new BannerUIController().Modify(new BannerInfoDTO { ID = -1, Name = "B" }).ID;
            sys = frames.Modify(new FrameInfoDTO { ID = -1, Name = "Sys", Type = "1", BannerID = banner });
            org = frames.Modify(new FrameInfoDTO { ID = -1, Name = "Org", Type = "3", BannerID = banner });
            // Left unreleased, so it never appears in any frame list the tests check.
            frames.Modify(new FrameInfoDTO { ID = -1, Name = "Draft", Type = "1", BannerID = banner });
            SignIn("1");
            // Created while user 1 is signed in. It is a type "2" frame, and it is listed for user
            // 1 but not for the anonymous user.
            mine = frames.Modify(new FrameInfoDTO { ID = -1, Name = "Mine", Type = "2", BannerID = banner }).ID;
            SignIn("0");
            // Only these three frames are released. The Draft frame stays out.
            frames.ModifyRelease(new List<long> { sys.ID, org.ID, mine }, true);
            foreach (long dept in new long[] { 2, 3 })
                ServiceFactory.GetService<IOrgFrameConfigService>().InsertEntity(new OrgFrameConfig { Dept = new Dept { DeptId = dept }, Frame = new Frame { ID = org.ID } });

            // Off is disabled. Auth needs a permission grant. Home uses DefaultPage, so it is the
            // frame's default page.
            long mOpen = NewModule("m.open", true, false), mOff = NewModule("m.off", false, false), mAuth = NewModule("m.auth", true, true), mHome = NewModule(DefaultPage, true, false);
            // The only grant for the permission-controlled module. It lets user 1 see Auth while
            // user 2 does not.
            ServiceFactory.GetService<IModuleAuthPermissionService>().InsertEntity(new ModuleAuthPermission { OrgUnitType = 5, OrgUnitID = 2, TargetID = mAuth });
            // A and E are categories with no module. Off2 is E's only child, so E turns into an
            // empty category for users who cannot see Off.
            long a = Item(sys.MenuID, "A", 0, 0, true), e = Item(sys.MenuID, "E", 0, 0, true);
            open = Item(sys.MenuID, "Open", a, mOpen);
            off = Item(sys.MenuID, "Off", a, mOff);
            auth = Item(sys.MenuID, "Auth", a, mAuth);
            Item(sys.MenuID, "Off2", e, mOff);
            home = Item(sys.MenuID, "Home", 0, mHome);
            orgHome = Item(org.MenuID, "OrgHome", 0, mHome);
            orgOpen = Item(org.MenuID, "OrgOpen", 0, mOpen);
        }

        /// <summary>
        /// Inserts a module whose link URL is "/code.aspx" and whose business full code is
        /// "biz.code". It returns the ID the service gives back.
        /// </summary>
        private static long NewModule(string code, bool enabled, bool permissionControl)
        {
            Module m = new Module { ModuleCode = code, ModuleName = code, LinkUrl = "/" + code + ".aspx", Enabled = enabled, PermissionControl = permissionControl, BizFullcode = "biz." + code };
            return ServiceFactory.GetService<IModuleService>().InsertEntity(m);
        }

        /// <summary>
        /// Inserts a menu item under pid (0 for top level). It attaches a module only when module
        /// is positive, which is how category items are made.
        /// </summary>
        private static long Item(long menuId, string name, long pid, long module, bool category = false)
        {
            MenuItem item = new MenuItem { PID = pid, Code = name, Name = name, Menu = new Menu { ID = menuId }, IsCategory = category };
            if (module > 0) item.Module = new Module { ModuleId = module };
            ServiceFactory.GetService<IMenuItemService>().InsertEntity(item);
            return item.ID;
        }

        /// <summary>
        /// Flattens a menu tree into a string for compact assertions. A root R with children A
        /// (holding X) and B gives "R(A(X),B)".
        /// </summary>
        private static string Tree(MenuItemDTO node)
        {
            return node.Name + (node.ChildItem.Count > 0 ? "(" + string.Join(",", node.ChildItem.Select(Tree)) + ")" : "");
        }

        private static string[] Names(IEnumerable<FastMenuItemDTO> items)
        {
            return items.Select(i => i.MenuItemName).ToArray();
        }

        [Fact]
        public void AddFastMenuCreatesTheUsersFastMenuOnceAndRemoveTakesAnItemOut()
        {
            SignIn("1");
            // The first favourite also creates the user's fast menu row for this frame. Adding
            // Home next reuses that row, and the raw row check further down confirms there is only
            // one.
            Assert.Equal("Open", portal.AddFastMenu(open, sys.ID).MenuItemName);
            Assert.False(portal.AddFastMenu(home, sys.ID).IsError);
            // A duplicate favourite does not throw. It comes back with IsError set and a message.
            FastMenuItemDTO again = portal.AddFastMenu(open, sys.ID);
            Assert.True(again.IsError);
            Assert.Equal("当前页面已收藏", again.ErrorMsg);
            FastMenu fastMenu = ServiceFactory.GetService<IFastMenuService>().GetEntityList(null).Single();
            Assert.Equal(1, fastMenu.User.UserId);
            Assert.Equal(sys.ID, fastMenu.Frame.ID);
            Assert.Equal(new[] { "Open", "Home" }, Names(menus.LoadFastMenu(sys.ID).FastMenuList));

            portal.RemoveFastMenuItem(open, sys.ID);
            Assert.Equal(new[] { "Home" }, Names(menus.LoadFastMenu(sys.ID).FastMenuList));
            // A frame ID with no fast menu yields an empty list rather than null.
            Assert.Empty(menus.LoadFastMenu(999).FastMenuList);
        }

        [Fact]
        public void DeleteNodeTakesTheFavouritesOfItsSubtree()
        {
            SignIn("1");
            portal.AddFastMenu(open, sys.ID);
            portal.AddFastMenu(home, sys.ID);
            // Deleting category A removes the favourites of items beneath it (Open) and leaves
            // Home untouched.
            new MenuItemUIController().DeleteNode("A");
            Assert.Equal(new[] { "Home" }, Names(menus.LoadFastMenu(sys.ID).FastMenuList));
        }

        [Fact]
        public void ModifyFastMenuReplacesTheListSkipsDisabledPagesAndKeepsToItsFrame()
        {
            SignIn("1");
            portal.AddFastMenu(open, sys.ID);
            // ModifyFastMenu replaces the whole list, so the earlier Open favourite is gone
            // afterwards.
            MenuDTO dto = new MenuDTO { ID = sys.MenuID, FrameID = sys.ID, FastMenuList = new[] { home, off, auth }.Select(i => new FastMenuItemDTO { MenuItemID = i }).ToList() };
            // Off is dropped because its module is disabled. Auth stays because user 1 holds the
            // grant.
            Assert.Equal(new[] { "Home", "Auth" }, Names(menus.ModifyFastMenu(dto).FastMenuList));
            // Order keeps each item's position in the list that was sent. Skipping Off at index 1
            // leaves Home at 0 and Auth at 2.
            Assert.Equal(new[] { 0, 2 }, menus.LoadFastMenu(sys.ID).FastMenuList.Select(i => i.Order));

            FrameInfoDTO shared = frames.Modify(new FrameInfoDTO { ID = -1, Name = "Shared", Type = "1" });
            // Shared now uses sys's menu. Favourites are still kept per frame, so saving for
            // Shared leaves sys's list as it was.
            frames.ModifyMenu(shared.ID, sys.MenuID);
            dto = new MenuDTO { ID = sys.MenuID, FrameID = shared.ID, FastMenuList = new List<FastMenuItemDTO> { new FastMenuItemDTO { MenuItemID = open } } };
            Assert.Equal(new[] { "Open" }, Names(menus.ModifyFastMenu(dto).FastMenuList));
            Assert.Equal(new[] { "Home", "Auth" }, Names(menus.LoadFastMenu(sys.ID).FastMenuList));
        }

        [Fact]
        public void FastMenuFrameListGivesEachOrgConfigOnceNamedAfterItsDepartment()
        {
            SignIn("1");
            portal.AddFastMenu(open, sys.ID);
            // The third argument is the department. Favourites on the org frame are stored
            // separately for departments 2 and 3.
            portal.AddFastMenu(orgHome, org.ID, 2);
            portal.AddFastMenu(orgOpen, org.ID, 3);
            // With 0 the list holds the system frame and then one entry for each org department
            // that has favourites, each named after its department.
            Assert.Equal(new[] { "Sys", "技术部", "市场部" }, frames.LoadFastMenuFrameList(0).Select(f => f.Name));
            // With 3 the list holds only the two org entries, for departments 2 then 3.
            Assert.Equal(new long[] { 2, 3 }, frames.LoadFastMenuFrameList(3).Select(f => f.RelationDept));
            Assert.Equal(new[] { "OrgOpen" }, Names(menus.LoadFastMenu(org.ID, 3).FastMenuList));
            Assert.Equal("市场部", menus.LoadFastMenu(org.ID, 3).FrameName);

            // An empty user ID signs in anonymously. That user has no favourites until one is
            // added, and the list then shows only Sys.
            SignIn("");
            Assert.Empty(frames.LoadFastMenuFrameList(0));
            portal.AddFastMenu(home, sys.ID);
            Assert.Equal(new[] { "Sys" }, frames.LoadFastMenuFrameList(0).Select(f => f.Name));
        }

        [Fact]
        public void PortalMenuDropsDisabledUngrantedPagesAndEmptyCategoriesForNonAdmins()
        {
            // The base class's default user sees every item, including disabled Off and its
            // category E. User 1 loses Off and the now-empty E. User 2 also loses Auth, for lack
            // of the grant.
            Assert.Equal("我的桌面(A(Open,Off,Auth),E(Off2),Home)", Tree(portal.LoadFrameByUser(sys.ID).FrameInfo.MenuInfo.MenuItem));
            SignIn("1");
            Assert.Equal("我的桌面(A(Open,Auth),Home)", Tree(portal.LoadFrameByUser(sys.ID).FrameInfo.MenuInfo.MenuItem));
            SignIn("2");
            Assert.Equal("我的桌面(A(Open),Home)", Tree(portal.LoadFrameByUser(sys.ID).FrameInfo.MenuInfo.MenuItem));
        }

        [Fact]
        public void PortalListsSystemOwnAndOrgFramesAndAnonymousGetsNoPersonalFrames()
        {
            // A config for department 99 is added, yet neither frame list below shows an entry for
            // it.
            ServiceFactory.GetService<IOrgFrameConfigService>().InsertEntity(new OrgFrameConfig { Dept = new Dept { DeptId = 99 }, Frame = new Frame { ID = org.ID } });
            SignIn("1");
            // With 0, user 1 opens Mine, and their own frame is listed before the system frame and
            // the org departments.
            AssertPage(portal.LoadFrameByUser(0), "张三", "Mine", "Mine,Sys,技术部,市场部");
            SignIn("");
            // The anonymous user opens the org frame for department 3 and gets no personal frames
            // in the list.
            AssertPage(portal.LoadFrameByUser(org.ID, 3), "未登陆用户", "市场部", "Sys,技术部,市场部");
        }

        private static void AssertPage(PortalPageDTO page, string user, string current, string list)
        {
            Assert.Equal(user, page.CurrentUser.Name);
            Assert.Equal(current, page.FrameInfo.Name);
            Assert.Equal("B", page.FrameInfo.BannerInfo.Name);
            Assert.Equal(list, string.Join(",", page.FrameList.Select(f => f.Name)));
        }

        [Fact]
        public void PortalOpensTheSavedDefaultOrTheFirstDepartmentWithItsFastMenus()
        {
            SignIn("1");
            portal.AddFastMenu(open, sys.ID);
            portal.AddFastMenu(orgOpen, org.ID, 3);
            // Setting the org frame as default works once a department is given.
            Assert.False(portal.SetUserDefaultFrame(org.ID, 3).IsError);
            // With 0 the saved default opens, including its department and that department's
            // favourites. TotalFastMenu lists the default frame's favourites before the others.
            PortalPageDTO page = portal.LoadFrameByUser(0);
            Assert.Equal(3, page.FrameInfo.RelationDept);
            Assert.Equal(new[] { "OrgOpen" }, Names(page.FastMenuList));
            Assert.Equal(new[] { "市场部", "Sys" }, page.TotalFastMenu.Select(m => m.Frame.Name));

            // Asking for the org frame without a department opens its first configured department
            // (2), which has no favourites. The remaining fast menus follow.
            page = portal.LoadFrameByUser(org.ID);
            Assert.Equal("技术部", page.FrameInfo.Name);
            Assert.Empty(page.FastMenuList);
            Assert.Equal(new[] { "Sys", "市场部" }, page.TotalFastMenu.Select(m => m.Frame.Name));
        }

        [Fact]
        public void DefaultsKeepFrameAndLayoutPerUserAndRefuseOrgFrameWithoutDepartment()
        {
            SignIn("1");
            // Without a department the org frame is refused, with IsError set rather than an
            // exception.
            BaseDTO refused = portal.SetUserDefaultFrame(org.ID);
            Assert.True(refused.IsError);
            Assert.Equal("组织界面对应的组织不能为空", refused.ErrorMsg);
            // With nothing saved the layout falls back to LayoutB. A layout saved by user 1 does
            // not carry over to user 2.
            Assert.Equal("LayoutB", portal.GetUserDefaultLayout().Code);
            portal.SetUserDefaultLayout("LayoutC");
            Assert.Equal("LayoutC", portal.GetUserDefaultLayout().Name);
            SignIn("2");
            Assert.Equal("LayoutB", portal.GetUserDefaultLayout().Name);
            Assert.Equal("VALRELIO 门户", portal.GetHtmlTitle());
        }

        [Fact]
        public void MenuItemsByFrameAreItsDefaultPagesWithTheOrgFramesDepartments()
        {
            // Only items whose module has the DefaultPage code are returned. URL and business name
            // come from that module's LinkUrl and BizFullcode.
            SimpleMenuItem item = portal.GetMenuItemByFrameId(sys.ID).Single();
            Assert.Equal(home, item.MenuItemId);
            Assert.Equal("/" + DefaultPage + ".aspx", item.Url);
            Assert.Equal("biz." + DefaultPage, item.ModuleBizFullName);
            // DeptIds stays null for a system frame. For an org frame it lists the configured
            // departments.
            Assert.Null(item.DeptIds);
            Assert.Equal(new long[] { 2, 3 }, portal.GetMenuItemByFrameId(org.ID).Single().DeptIds);
            // A frame with no default page item yields null, not an empty list.
            Assert.Null(portal.GetMenuItemByFrameId(mine));
        }
    }
}
