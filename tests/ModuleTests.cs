/*
 * Drives ModuleController and IModuleService over the seeded module categories. The tests cover
 * the category tree, module queries and paging, code checks on add and save, state flags, junking
 * and restoring, moving, deleting, access logging, per-module authorization, and registering
 * modules from outside, which also places them into menu 1. Modules are added through the
 * controller by NewModule, which picks the business full code that matches the chosen category.
 * PutInMenu1 and Menu1Items link modules to menu 1 and read its items back through the services,
 * so a test can see how module changes reach the menu.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Controllers;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.WebUI.Query;
using Xunit;
using static VALRELIO.Portal.Controllers.ModuleController;
using static VALRELIO.Portal.Services.ModuleAccessTypes;

namespace Tests
{
    public class ModuleTests : PortalTest
    {
        private readonly ModuleController modules = new ModuleController();
        private readonly IModuleService service = ServiceFactory.GetService<IModuleService>();

        private const string Notice = "VALRELIO.Office.Notice", Pages = "VALRELIO.Portal.PortalPageManage"; // categories 5 (under 4 办公) and 3
        /// <summary>
        /// Any category other than 5 gets the Pages code, so callers pass only 5 or 3. The link URL
        /// is "/" plus the code, and the name defaults to the code.
        /// </summary>
        private long NewModule(string code, long category = 5, int order = 0, long type = 1, bool enabled = true, string name = null)
        {
            return modules.Add(new ModuleInfo { ModuleCode = code, ModuleName = name ?? code, LinkUrl = "/" + code, OrderNo = order, Enabled = enabled,
                ModuleType = new ModuleType { ModuleTypeID = type }, CategoryId = category,
                BizFullcode = category == 5 ? Notice : Pages }).ModuleId;
        }

        /// <summary>
        /// Adds a bare item, named "m" + module id, to menu 1 for the module. This is what makes
        /// the module count as used.
        /// </summary>
        private static void PutInMenu1(long moduleId) =>
            ServiceFactory.GetService<IMenuItemService>().InsertEntity(new MenuItem { Name = "m" + moduleId, Menu = new Menu { ID = 1 }, Module = new Module { ModuleId = moduleId } });

        /// <summary>
        /// Loads menu 1 again on each call, so every assertion sees the items as they are at that
        /// moment.
        /// </summary>
        private static List<MenuItem> Menu1Items() => ServiceFactory.GetService<IMenuService>().Load(1).MenuItems.ToList();

        private static string[] Codes(IEnumerable<ModuleInfo> list) => list.Select(m => m.ModuleCode).ToArray();

        [Fact]
        public void CategoryTreeNestsPlainCategoriesAndListsComponentsApart()
        {
            // The JSON holds a single root with two child categories. The second child reports its
            // category code and that it is not a business component. GetALLCategory gives ids 3
            // and 5 instead.
            JToken root = JArray.Parse(modules.GetCategoryNodes()).Single();
            Assert.Equal("平台", (string)root["text"]);
            Assert.Equal(new[] { "2", "4" }, root["children"].Select(n => (string)n["id"]));
            Assert.Equal("VALRELIO.Office|False", root["children"][1]["categoryCode"] + "|" + root["children"][1]["isBizComponent"]);
            Assert.Equal(new long[] { 3, 5 }, modules.GetALLCategory().Select(c => c.ID));
        }

        [Fact]
        public void QueryNodeByFilterGivesChildCategoriesAndLiveModulesOfCategoryAndChildren()
        {
            NewModule("a", order: 2);
            NewModule("b", order: 1);
            NewModule("off", enabled: false);
            modules.Junk(new[] { NewModule("junk") });
            NewModule("elsewhere", 3);

            // From category 4 with the Office code, only b and a come back, ordered by OrderNo 1
            // then 2. Disabled, junked and other-category modules are left out.
            Assert.Equal(new[] { "b", "a" }, modules.QueryNodeByFilter(4, "VALRELIO.Office", 1).Select(n => n.Code));
            // From the root code with parent 0, the child category codes come back.
            Assert.Equal(new[] { "Portal", "Office" }, modules.QueryNodeByFilter(0, "VALRELIO", 1).Select(n => n.Code));
        }

        [Fact]
        public void AddRecordsTheCreatorAndRefusesAUsedCodeEvenOfADeletedModule()
        {
            // The signed-in user becomes CreateUser. Modules added this way are marked custom and
            // keep category 5.
            SignIn("1");
            long id = NewModule("p");
            ModuleInfo view = modules.View(id);
            Assert.Equal("张三 True 5", view.CreateUser.Name + " " + view.IsCustom + " " + view.CategoryId);

            modules.Junk(new[] { id });
            // Junking the module does not free its code, so adding "p" again is refused.
            var e = Assert.Throws<VALRELIOPortalBizException>(() => NewModule("p"));
            Assert.Equal("页面编码已经存在", e.Message);
        }

        [Fact]
        public void SaveRefusesAnotherModulesCodeAndKeepsTheCategory()
        {
            long id = NewModule("p");
            NewModule("q");
            // Saving module p with q's code is refused, and the message names the code.
            var e = Assert.Throws<VALRELIOPortalBizException>(() => modules.Save(new ModuleInfo { ModuleId = id, ModuleCode = "q" }));
            Assert.Equal("页面编码[q]已经存在", e.Message);

            // CategoryId 3 is passed, but the assertion expects category 5 to stay. Only the name
            // changes.
            modules.Save(new ModuleInfo { ModuleId = id, ModuleCode = "p", ModuleName = "New", CategoryId = 3, ModuleType = new ModuleType { ModuleTypeID = 1 } });
            Assert.Equal("New 5", modules.View(id).ModuleName + " " + modules.View(id).CategoryId);
        }

        [Fact]
        public void GetPagedModulesFiltersByCategoryKeyAndStateInOrder()
        {
            NewModule("a", order: 2, name: "公告");
            NewModule("b", order: 1);
            NewModule("off", order: 3, enabled: false);
            NewModule("home", 3, order: 5, type: 100);
            modules.Junk(new[] { NewModule("junk") });

            ModuleParamInfo p = new ModuleParamInfo { Categorycode = "Office", PageSize = 10 };
            // Category Office includes the disabled module but not the junked one or "home" in
            // category 3, ordered by OrderNo 1, 2, 3.
            Assert.Equal(new[] { "b", "a", "off" }, Codes(modules.GetPagedModules(p).Entities));
            // KeyValue narrows the list by module name.
            p.KeyValue = "公告";
            Assert.Equal(new[] { "a" }, Codes(modules.GetPagedModules(p).Entities));

            // IsOnlyused with an empty category code drops the disabled module and leaves b and a.
            p = new ModuleParamInfo { Categorycode = "", IsOnlyused = true, PageSize = 10 };
            Assert.Equal(new[] { "b", "a" }, Codes(modules.GetPagedModules(p).Entities));
            // With IsShowPortPage, page size 2 and PageIndex 1, the expected result is the
            // type-100 module "home" alone.
            p = new ModuleParamInfo { Categorycode = "", IsOnlyused = true, IsShowPortPage = true, PageSize = 2, PageIndex = 1 };
            Assert.Equal(new[] { "home" }, Codes(modules.GetPagedModules(p).Entities));

            // SearchModules returns comma-joined category ids holding matching modules: "5,3" with
            // an empty key, and only "3" for "hom", which matches home.
            Assert.Equal("5,3", modules.SearchModules(new ModuleParamInfo { KeyValue = "" }));
            Assert.Equal("3", modules.SearchModules(new ModuleParamInfo { KeyValue = "hom" }));
        }

        [Fact]
        public void SimpleModuleAndTypeOfAModule()
        {
            long id = NewModule("x", type: 2);
            SimpleModule s = modules.GetSimpleModule(id);
            // Type is compared as 2L because SimpleModule.Type holds a long.
            Assert.Equal(new object[] { "x", "/x", 2L }, new object[] { s.Code, s.Link, s.Type });
            Assert.Equal("外部链接", modules.GetModuleType(id).ModuleTypeName);
            // A module id that does not exist gives null rather than throwing.
            Assert.Null(modules.GetModuleType(99));
            Assert.Equal(new long[] { 1, 2, 100 }, new ModuleTypeController().GetModuleTypeList().Select(t => t.ModuleTypeID));
        }

        [Fact]
        public void ChagePageStateSwitchesEachFlag()
        {
            long[] ids = { NewModule("x") };
            // Flags reads the module again on each call and prints Enabled, PermissionControl and
            // Deleted in that order.
            string Flags() { Module m = service.GetEntity(ids[0]); return m.Enabled + " " + m.PermissionControl + " " + m.Deleted; }
            // Disabling returns a DTO whose ErrorMsg carries the page-disabled message.
            Assert.Equal("页面已停用", modules.ChagePageState(ids, EnumPageState.pageDisabled).ErrorMsg);
            modules.ChagePageState(ids, EnumPageState.pageAuthEnabled);
            modules.ChagePageState(ids, EnumPageState.pageDeleted);
            Assert.Equal("False True True", Flags());
            // Each of the three opposite states undoes one flag set above, so all three flags flip
            // back.
            foreach (EnumPageState state in new[] { EnumPageState.pageEnabled, EnumPageState.pageAuthDisabled, EnumPageState.pageunDeleted })
                modules.ChagePageState(ids, state);
            Assert.Equal("True False False", Flags());
        }

        [Fact]
        public void JunkTakesMenuItemsAlongAndRestorePutsItInACategory()
        {
            long page = NewModule("page");
            long portal = NewModule("portal", type: 100);
            PutInMenu1(page);
            PutInMenu1(portal);
            // The page counts as used while a menu 1 item points at it.
            Assert.True(modules.IsPagesUsed(new[] { page }));

            // Junking the page removes its menu item, so it is no longer used. The type-100 portal
            // module is junked too.
            modules.Junk(new[] { page, portal });
            Assert.False(modules.IsPagesUsed(new[] { page }));
            Assert.Null(Menu1Items().Single().Module); // a portal page's item stays, without its module
            // The junk list is filtered by the "pag" key and shows only the junked page.
            Assert.Equal(new[] { "page" }, modules.GetPagedJunkModules(new ModuleParamInfo { KeyValue = "pag", PageSize = 10 }).Entities.Select(m => m.ModuleCode));

            // Restoring clears Deleted and moves the page into category 3 with that category's
            // business full code.
            modules.Restore(new[] { page }, 3, Pages);
            Module restored = service.GetEntity(page);
            Assert.Equal(new object[] { false, 3L, Pages }, new object[] { restored.Deleted, restored.ModuleCategory.ID, restored.BizFullcode });
        }

        [Fact]
        public void MoveAndDeleteForGood()
        {
            long a = NewModule("a"), b = NewModule("b");
            // Move takes ids as strings and changes both category and business full code for a
            // only, so b stays in 5.
            modules.Move(3, new[] { a.ToString() }, Pages);
            Assert.Equal("3 " + Pages + " 5", modules.View(a).CategoryId + " " + modules.View(a).BizFullcode + " " + modules.View(b).CategoryId);

            // Delete removes a from the store, not just flags it, so GetEntity returns null.
            modules.Delete(new[] { a });
            Assert.Null(service.GetEntity(a));
            Assert.NotNull(service.GetEntity(b));
        }

        [Fact]
        public void AccessPageLogsFromModuleOrArgumentsForASignedInUser()
        {
            long id = NewModule("x");
            SignIn("1");
            // With a known ModuleId, the log takes code, link and business full code from the
            // module itself.
            modules.AccessPage(new AccessPageArgs { ModuleId = id });
            // Id 7 is not a created module, so the log takes the values passed in the arguments.
            modules.AccessPage(new AccessPageArgs { ModuleId = 7, ModuleCode = "ext", ModuleName = "Ext", ModuleUrl = "/ext", BizFullCode = "A.B" });
            // Id 0 and the signed-out call below add no log entries, so only two entries are
            // expected, both with user 1.
            modules.AccessPage(new AccessPageArgs { ModuleId = 0, ModuleCode = "none" });
            SignIn("");
            modules.AccessPage(new AccessPageArgs { ModuleId = id });

            List<ModuleAccess> log = ServiceFactory.GetService<IModuleAccessService>().GetEntityList(new Criteria().AddSort("Id", false)).ToList();
            Assert.Equal(new[] { "x|/x|" + Notice + "|1", "ext|/ext|A.B|1" }, log.Select(l => l.ModuleCode + "|" + l.LinkUrl + "|" + l.BizFullCode + "|" + l.UserID));
        }

        [Fact]
        public void ModuleAuthRegistersOnceAndClearsByPage()
        {
            // An empty array gives an error DTO with the empty-content message instead of
            // throwing.
            BaseDTO empty = modules.AddModuleAuth(new ModuleAuth[0]);
            Assert.Equal("True 授权内容为空！", empty.IsError + " " + empty.ErrorMsg);

            ModuleAuth dept = new ModuleAuth { OrgUnitCode = "TECH", OrgUnitID = 2, OrgUnitType = 5, TargetID = 1 };
            modules.AddModuleAuth(new[] { dept, new ModuleAuth { OrgUnitCode = "lisi", OrgUnitID = 2, OrgUnitType = 3, TargetID = 1 }, new ModuleAuth { OrgUnitID = 2, OrgUnitType = 5, TargetID = 2 } });
            // Adding the same department grant for target 1 a second time does not create a second
            // record. Target 1 keeps two grants, type 5 then type 3.
            modules.AddModuleAuth(new[] { dept });
            Assert.Equal(new[] { 5, 3 }, modules.GetModuleAuthInfo(new[] { "1" }).lstModuleAuth.Select(a => a.OrgUnitType));

            // Removing by target id "1" clears both of its grants and leaves target 2's.
            modules.RemoveModuleAuth(new[] { "1" });
            Assert.Equal(new long[] { 2 }, modules.GetModuleAuthInfo(new[] { "1", "2" }).lstModuleAuth.Select(a => a.TargetID));
        }

        [Fact]
        public void NotUsingModulesLeaveOutThoseInTheMenuDisabledAndDeleted()
        {
            long used = NewModule("used");
            NewModule("free");
            NewModule("off", enabled: false);
            modules.Junk(new[] { NewModule("junk") });
            PutInMenu1(used);

            // The Like filter with an empty value matches any name. The Menu filter "1" leaves out
            // modules already placed in menu 1.
            QueryPlan plan = new QueryPlan { PageSize = 10 };
            plan.Filters.Add(new QueryFilter { PropertyName = "ModuleName", Op = OpType.Like, Value = "" });
            plan.Filters.Add(new QueryFilter { PropertyName = "Menu", Value = "1" });
            // Only "free" remains: "used" is in menu 1, and the disabled and junked modules are
            // left out.
            Assert.Equal(new[] { "free" }, modules.GetNotUingModule(plan).Entities.Cast<Module>().Select(m => m.ModuleCode));
        }

        [Fact]
        public void DeletingAHiddenPageTakesItsMenuItemWhoeverCalls()
        {
            // Registering under the Notice code also puts an item for the module into menu 1.
            Assert.True(service.RegistModule(Notice, "r", "通知", "/r", "d", true));
            service.ChangeModuleStatus("r", false);
            // A module that was disabled through ChangeModuleStatus is still deleted by code for
            // an ordinary signed-in user, and its menu item goes with it.
            SignIn("1");
            Assert.Equal(1, service.DeleteModuleByCode("r"));
            Assert.DoesNotContain(Menu1Items(), i => i.Name == "通知");
        }

        [Fact]
        public void RegisteredModuleJoinsMenu1UnderItsCategoryPathUntilDeleted()
        {
            // An unknown category full code is refused, and the message names that code.
            var e = Assert.Throws<VALRELIOPortalBizException>(() => service.RegistModule("No.Such", "r", "R", "/r", "", true));
            Assert.Equal("没有找到[full=No.Such]的页面目录", e.Message);

            // An absolute http URL gives the module type 2, and the module lands in category 5.
            Assert.True(service.RegistModule(Notice, "r", "通知", "http://oa/r", "d", true));
            // A second module with the same display name gets a menu item with "1" appended to its
            // name.
            Assert.True(service.RegistModule(Notice, "r2", "通知", "/r2", "d", true));
            Module r = service.GetModuleByCode("r");
            Assert.Equal(new object[] { 2L, 5L, true, r.ModuleId }, new object[] { r.ModuleType.ModuleTypeID, r.ModuleCategory.ID, service.IsExistMoudle("r"), Menu1Items().Single(i => i.Name == "通知").Module.ModuleId });
            Assert.False(service.IsExistMoudle("nope"));

            List<MenuItem> items = Menu1Items();
            // Registering creates the category items along the category path, three levels, in
            // menu 1.
            Assert.Equal(new[] { "平台", "平台.办公", "平台.办公.通知公告" }, items.Where(i => i.IsCategory).Select(i => i.FullCode.Replace("$1", "")).OrderBy(c => c));
            MenuItem category = items.Single(i => i.Name == "通知公告");
            Assert.Equal(new[] { "通知", "通知1" }, items.Where(i => i.PID == category.ID).OrderBy(i => i.Name).Select(i => i.Name));

            // Registering an existing code again updates the module's name without adding a menu
            // item. Menu 1 stays at five items: three categories and two modules.
            Assert.True(service.RegistModule(Notice, "r", "改名", "/r", "d", true));
            Assert.Equal("改名", service.GetModuleByCode("r").ModuleName);
            Assert.Equal(5, Menu1Items().Count);

            e = Assert.Throws<VALRELIOPortalBizException>(() => service.ChangeModuleStatus("nope", false));
            Assert.Equal("对应的页面不存在！", e.Message);
            service.ChangeModuleStatus("r", false);
            Assert.False(service.GetModuleByCode("r").Enabled);

            // Deleting by code returns 1, removes the module and its menu item, and leaves four
            // items.
            Assert.Equal(1, service.DeleteModuleByCode("r"));
            Assert.Null(service.GetModuleByCode("r"));
            Assert.DoesNotContain(Menu1Items(), i => i.Name == "通知");
            Assert.Equal(4, Menu1Items().Count);
        }
    }
}
