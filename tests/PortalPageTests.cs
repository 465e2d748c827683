/*
 * Exercises the portal page controller against a fresh database. Each test builds frames with one
 * menu item, layouts and widgets through the other controllers. It then saves pages with
 * InsertPortalPage and reads them back with GetPortalPageByMenuID. The constructor creates two
 * layouts and two widgets before every test, and helpers wrap the repeated requests so that each
 * test reads as save, then show. Department tests map type 3 frames to department ids with Config,
 * so that inherited instances can flow from one department's page to another's.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.DTO.Manage;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Portal.Controllers;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;
using Xunit;

namespace Tests
{
    public class PortalPageTests : PortalTest
    {
        private readonly PortalPageController pages = new PortalPageController();
        private readonly long two, one, news, todo;

        /// <summary>
        /// The base constructor has already pointed the database at a new file and signed in user
        /// 0, so these inserts land in this test's own database.
        /// </summary>
        public PortalPageTests()
        {
            two = Layout("两栏", 30, 70);
            one = Layout("一栏", 100);
            news = new WidgetController().InsertWidget(new Widget { Title = "新闻", Url = "/news", EditUrl = "/news/edit", TemplateContent = "<ul/>", DefaultSettings = "d1" }).WidgetId;
            todo = new WidgetController().InsertWidget(new Widget { Title = "待办", Url = "/todo", DefaultSettings = "d2" }).WidgetId;
        }

        /// <summary>
        /// Builds one column per width, with 1-based ColumnOrder and single spans, and returns the
        /// layout id; Layout(title, 30, 70) gives order 1 width 30 and order 2 width 70.
        /// </summary>
        private static long Layout(string title, params int[] widths)
        {
            return new LayoutController().InsertLayout(new LayoutInfo { Title = title, Columns = widths.Length, LayoutType = 1,
                LayoutColumn = widths.Select((w, i) => new ColumnInfo { ColumnOrder = i + 1, ColumWidth = w, Rowspans = 1, Colspans = 1 }).ToArray() }).LayoutId;
        }

        /// <summary>A frame of the type with one menu item; answers (frame, item).</summary>
        private static long[] Frame(string type)
        {
            // ID -1 asks Modify for a new frame; the returned DTO carries the new ID and the
            // MenuID that the item below attaches to.
            FrameInfoDTO f = new FrameUIController().Modify(new FrameInfoDTO { ID = -1, Name = "F" + type, Type = type });
            MenuItem item = new MenuItem { Code = "i", Name = "首页", Menu = new Menu { ID = f.MenuID } };
            ServiceFactory.GetService<IMenuItemService>().InsertEntity(item);
            // Callers index the pair as [0] frame id and [1] menu item id throughout.
            return new[] { f.ID, item.ID };
        }

        private static void Config(long dept, long frame)
        {
            // Links a department id to a frame, which is how the department tests tie a frame's
            // page to a department.
            ServiceFactory.GetService<IOrgFrameConfigService>().InsertEntity(new OrgFrameConfig { Dept = new VALRELIO.Org.Entities.Dept { DeptId = dept }, Frame = new Frame { ID = frame } });
        }

        private static WidgetInstanceInfo Ins(long widget, int column, int order, string title, bool inherit = false, long zone = 0)
        {
            // Every instance gets height 100, which the clone test reads back; zone 0 means a new
            // instance, while a ZoneID from an earlier Show makes a resave update that instance.
            return new WidgetInstanceInfo { WidgetID = widget, WidgetZoneIndex = column, OrderNo = order, Title = title, Height = 100, Inherit = inherit, ZoneID = zone };
        }

        private PageDTO Save(long[] fi, long layout, long dept, params WidgetInstanceInfo[] ins)
        {
            // Ids travel as strings, and Settable is 1, so a save as user 0 writes to the given
            // frame rather than a personal one.
            return pages.InsertPortalPage(new PortalPageInfo { FrameID = fi[0].ToString(), MenuID = fi[1].ToString(), DeptID = dept.ToString(), LayoutID = layout, Settable = 1, Instances = ins.ToList() });
        }

        private PortalPageDetailInfo Show(long[] fi, long dept = -1)
        {
            // Dept -1 means no department; the department tests pass one to get inherited
            // instances.
            return pages.GetPortalPageByMenuID(fi[1], fi[0], dept);
        }

        private static string[] Titles(PortalPageDetailInfo p)
        {
            return p.Instances.Select(i => i.Title).ToArray();
        }

        [Fact]
        public void ShowsThePageOfAMenuItemWithColumnsAndInstancesInOrder()
        {
            long[] f = Frame("1");
            // Instances are passed out of order; the page is expected to sort by column and then
            // by OrderNo, giving N (column 1), then A and B (column 2, orders 1 and 2).
            Save(f, two, -1, Ins(todo, 2, 2, "B"), Ins(todo, 2, 1, "A"), Ins(news, 1, 1, "N"));
            PortalPageDetailInfo p = Show(f);
            Assert.Equal(two, p.LayoutId);
            Assert.Equal(new[] { 30m, 70m }, p.Columns.Select(c => c.ColumWidth));
            Assert.Equal(new[] { "N", "A", "B" }, Titles(p));
            WidgetInstanceInfo n = p.Instances[0];
            // The shown instance carries the widget's Url, EditUrl and template and the id of the
            // column it sits in, and it is not marked as inherited.
            Assert.Equal(new object[] { news, "/news", "/news/edit", "<ul/>", p.Columns[0].ColumnID, false }, new object[] { n.WidgetID, n.Url, n.EditUrl, n.TemplateContent, n.ColumnID, n.IsFromParent });
            Assert.Equal("", p.Instances[1].EditUrl);
            // A column equals any column with the same ColumnID, and an instance equals one that
            // shares only WidgetZoneIndex, so each HashSet collapses to one element; the next
            // check expects the two types never to compare equal.
            Assert.Single(new HashSet<ColumnInfo> { p.Columns[0], new ColumnInfo { ColumnID = p.Columns[0].ColumnID } });
            Assert.Single(new HashSet<WidgetInstanceInfo> { n, new WidgetInstanceInfo { WidgetZoneIndex = n.WidgetZoneIndex } });
            Assert.False(p.Columns[0].Equals(n) || n.Equals(p.Columns[0]));

            // A missing menu item and a missing frame each give their own error text, while a
            // frame with a menu item but no page is not an error and simply has no columns.
            Assert.Equal("没有配置菜单项", pages.GetPortalPageByMenuID(-1, f[0], -1).ErrorMsg);
            Assert.Equal("没有对应界面信息", pages.GetPortalPageByMenuID(f[1], -1, -1).ErrorMsg);
            PortalPageDetailInfo none = Show(Frame("1"));
            Assert.False(none.IsError);
            Assert.Null(none.Columns);
        }

        [Fact]
        public void EmptyOrgPageShowsInheritedInstancesOfTheNearestAncestorWithAPage()
        {
            long[] hq = Frame("3"), tech = Frame("3"), dev = Frame("3");
            Config(1, hq[0]); Config(2, tech[0]); Config(4, dev[0]);
            // Department 1 shares only the instance flagged Inherit; Own stays on department 1's
            // page.
            Save(hq, two, 1, Ins(news, 1, 1, "Shared", true), Ins(todo, 2, 1, "Own"));
            Save(dev, one, 4);

            // Department 4's own page is empty, so department 1's page stands in: its layout,
            // frame type 3 and only the shared instance, marked IsFromParent with ParentInstanceID
            // equal to its ZoneID.
            PortalPageDetailInfo p = Show(dev, 4);
            Assert.Equal(two, p.LayoutId);
            Assert.Equal(3, p.FrameType);
            WidgetInstanceInfo shared = p.Instances.Single();
            Assert.True(shared.IsFromParent);
            Assert.Equal(shared.ZoneID, shared.ParentInstanceID);
            Assert.Equal("Shared", shared.Title);
            // Without a department, dev's empty page shows as it is; department 2 has no page at
            // all and still gets the shared instance.
            Assert.Empty(Show(dev).Instances);
            Assert.Equal("Shared", Show(tech, 2).Instances.Single().Title);
        }

        [Fact]
        public void CurrentUserIsAdminOnlyForUserZero()
        {
            // The base class signs in user 0, the only id expected to be admin; an empty id yields
            // UserId -1.
            Assert.True(pages.GetCurrentUser().IsAdmin);
            SignIn("2");
            Assert.Equal(new object[] { 2L, false }, new object[] { pages.GetCurrentUser().UserId, pages.GetCurrentUser().IsAdmin });
            SignIn("");
            Assert.Equal(-1, pages.GetCurrentUser().UserId);
        }

        [Fact]
        public void WidgetInstanceSettingsFallBackToTheWidgetDefaults()
        {
            long[] f = Frame("1");
            Save(f, one, -1, Ins(news, 1, 1, "N"));
            long zone = Show(f).Instances[0].ZoneID;
            Assert.False(pages.UpdateInstanceContent(zone, "mine").IsError);
            TWidetController t = new TWidetController();
            Assert.Equal("mine", t.GetWidgetInstance(news, zone).Settings);
            Assert.Equal("d2", t.GetWidgetInstance(todo, 999).Settings);
            Assert.True(t.GetWidgetInstance(999, 999).IsError);
            Assert.True(pages.UpdateInstanceContent(999, "x").IsError);
        }

        [Fact]
        public void SaveIgnoresLayoutZeroAndRefusesADeletedLayout()
        {
            long[] f = Frame("1");
            // Layout 0 saves nothing and answers pageId 0, while a layout id that does not exist
            // throws the message checked below.
            Assert.Equal(0, Save(f, 0, -1).pageId);
            Assert.Empty(pages.GetPortalPages());
            var e = Assert.Throws<VALRELIOPortalBizException>(() => Save(f, 999, -1));
            Assert.Equal("保存失败：所选布局已被删除，请刷新网站重新选择！", e.Message);
        }

        [Fact]
        public void ResaveKeepsThePageRebuildsColumnsAndDropsMissingInstances()
        {
            long[] f = Frame("1");
            // Show orders by column, so old[0] is T in column 1 and old[1] is N in column 2; the
            // resave keeps only N's zone, moves it into the single column of the one-column layout
            // and retitles it N2.
            PageDTO first = Save(f, two, -1, Ins(news, 2, 1, "N"), Ins(todo, 1, 1, "T"));
            WidgetInstanceInfo[] old = Show(f).Instances.ToArray();
            PageDTO again = Save(f, one, -1, Ins(news, 1, 1, "N2", zone: old[1].ZoneID));

            // The page id stays the same, the columns become just [100], and T's instance is gone
            // because its ZoneID was not resent.
            Assert.Equal(first.pageId, again.pageId);
            PortalPageDetailInfo p = Show(f);
            Assert.Equal(new[] { 100m }, p.Columns.Select(c => c.ColumWidth));
            Assert.Equal(new[] { old[1].ZoneID }, p.Instances.Select(i => i.ZoneID));
            Assert.Equal("N2", p.Instances[0].Title);
        }

        [Fact]
        public void NonAdminWithoutSettableSavesIntoAPersonalFrame()
        {
            long[] f = Frame("1");
            // User 1 is not admin and Settable is 0, so the save goes into a new frame of type
            // UserFrame, reached with the same menu item id; the shared frame gets no page.
            SignIn("1");
            PageDTO saved = pages.InsertPortalPage(new PortalPageInfo { FrameID = f[0].ToString(), MenuID = f[1].ToString(), DeptID = "-1", LayoutID = one, Settable = 0, Instances = new[] { Ins(news, 1, 1, "Mine") } });
            Assert.NotEqual(f[0], saved.frameId);
            Assert.Equal(FrameType.UserFrame, ServiceFactory.GetService<IFrameService>().GetEntity(saved.frameId).FrameType);
            Assert.Equal(new[] { "Mine" }, Titles(Show(new[] { saved.frameId, f[1] })));
            Assert.Null(Show(f).Columns);
        }

        [Fact]
        public void InheritCopiesIntoChildDepartmentPagesAndClearingItRemovesThem()
        {
            long[] hq = Frame("3"), dev = Frame("3");
            Config(1, hq[0]); Config(2, dev[0]);
            // Dev's page exists before hq shares an instance, so the shared instance is expected
            // to be copied into it, linked by ParentInstanceID to hq's zone.
            Save(dev, one, 2, Ins(todo, 1, 1, "DevOwn"));
            Save(hq, two, 1, Ins(news, 1, 1, "Shared", true));
            long zone = Show(hq).Instances[0].ZoneID;
            WidgetInstanceInfo copy = Show(dev, 2).Instances.Single(i => i.IsFromParent);
            Assert.Equal(zone, copy.ParentInstanceID);

            // The array holds the instance key (the zone id after the w_1_ prefix), title, height
            // and inherit flag; turning inherit off drops the copy from dev, while the new height
            // 120 is kept on hq.
            Assert.False(pages.UpdateInstanceSetting(new[] { "w_1_" + zone, "Renamed", "120", "false" }).IsError);
            Assert.Equal(new[] { "DevOwn" }, Titles(Show(dev, 2)));
            Assert.Equal(120m, Show(hq).Instances[0].Height);
            Assert.Equal("没有相应实体！", pages.UpdateInstanceSetting(new[] { "w_1_999", "x", "1", "true" }).ErrorMsg);

            // Turning inherit back on restores the copy, and a resave of hq that leaves the shared
            // instance out removes it from dev again.
            pages.UpdateInstanceSetting(new[] { "w_1_" + zone, "Renamed", "120", "true" });
            Assert.Equal(2, Show(dev, 2).Instances.Count);
            Save(hq, two, 1, Ins(todo, 1, 1, "Other"));
            Assert.Equal(new[] { "DevOwn" }, Titles(Show(dev, 2)));
        }

        [Fact]
        public void ListsPagesAndOtherMenusPages()
        {
            long[] a = Frame("1"), b = Frame("1");
            Save(a, one, -1);
            long pb = Save(b, two, -1).pageId;
            // GetPortalPage returns null for an unknown id, while GetMenuPortalPages throws for
            // one; for a known menu item it lists the pages of the other menu items, here only
            // b's, with the item name set in Frame.
            Assert.Equal(2, pages.GetPortalPages().Count);
            Assert.Equal(two, pages.GetPortalPage(pb).LayoutID);
            Assert.Null(pages.GetPortalPage(999));
            MenuPortalPageInfo other = pages.GetMenuPortalPages(a[1]).Single();
            Assert.Equal(new object[] { pb, b[0], "首页" }, new object[] { other.PageId, other.FrameId, other.MenuName });
            Assert.Equal("菜单项ID不存在", Assert.Throws<VALRELIOPortalBizException>(() => pages.GetMenuPortalPages(999)).Message);
        }

        [Fact]
        public void CloneReplacesTheTargetPageWithACopyThatCanBeSavedAgain()
        {
            long[] src = Frame("1"), dst = Frame("1");
            // src holds N in column 1 and A, T in column 2; only N gets its own settings (s1).
            long source = Save(src, two, -1, Ins(news, 1, 1, "N"), Ins(todo, 2, 2, "T"), Ins(todo, 2, 1, "A")).pageId;
            pages.UpdateInstanceContent(Show(src).Instances[0].ZoneID, "s1");
            Save(dst, one, -1, Ins(news, 1, 1, "Old"));

            Assert.True(pages.ClonePortalPage(new MenuPortalPageInfo { PageId = source, MenuId = dst[1], FrameId = dst[0] }));
            Assert.Equal(2, pages.GetPortalPages().Count);
            PortalPageDetailInfo copy = Show(dst);
            Assert.Equal(two, copy.LayoutId);
            Assert.Equal(new[] { 30m, 70m }, copy.Columns.Select(c => c.ColumWidth));
            Assert.Equal(new[] { "1x1", "1x1" }, copy.Columns.Select(c => c.Colspans + "x" + c.Rowspans));
            Assert.Equal(new[] { "N", "A", "T" }, Titles(Show(src)));
            Assert.Equal(new[] { "N100s1", "A100d2", "T100d2" }, copy.Instances.Select(i => i.Title + i.Height + ServiceFactory.GetService<IWidgetInstanceService>().GetEntity(i.ZoneID).Settings));

            // The copy's zones behave like saved ones, so resending the first keeps just N2;
            // cloning an unknown page id throws.
            Save(dst, two, -1, Ins(news, 2, 1, "N2", zone: copy.Instances[0].ZoneID));
            Assert.Equal(new[] { "N2" }, Titles(Show(dst)));
            var e = Assert.Throws<VALRELIOPortalBizException>(() => pages.ClonePortalPage(new MenuPortalPageInfo { PageId = 999, MenuId = dst[1], FrameId = dst[0] }));
            Assert.Equal("要复制的首页不存在！", e.Message);
        }

        [Fact]
        public void RemoveDeletesPagesWithColumnsAndInstances()
        {
            long[] a = Frame("1"), b = Frame("1");
            // Removing a's page deletes its columns and instances; the single column and single
            // instance left belong to b's one-column page.
            long pa = Save(a, two, -1, Ins(news, 1, 1, "N")).pageId;
            Save(b, one, -1, Ins(todo, 1, 1, "T"));
            Assert.False(pages.RemovePortalPage(new[] { pa.ToString() }).IsError);
            Assert.Null(Show(a).Columns);
            Assert.Equal(1, ServiceFactory.GetService<IWidgetInstanceService>().GetEntityListCount(null));
            Assert.Equal(1, ServiceFactory.GetService<IColumnService>().GetEntityListCount(null));
        }
    }
}
