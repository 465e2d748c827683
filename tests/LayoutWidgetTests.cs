/*
 * Tests the layout, widget catalog, widget and widget template controllers against the portal
 * store. Small helpers build each entity through its controller, and Refused checks that a
 * business exception carries an exact message. The tests check ordering, trimmed-name uniqueness,
 * toggling between usable and forbidden, refusing to delete rows still referenced (by desktop
 * pages, widgets or widget instances), and paging. A few rows are inserted through the services or
 * with SQL so a test can set up references or values the controllers do not expose.
 */
using System;
using System.Linq;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Controllers;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Persistence;
using Xunit;

namespace Tests
{
    public class LayoutWidgetTests : PortalTest
    {
        private readonly LayoutController layouts = new LayoutController();
        private readonly WidgetController widgets = new WidgetController();
        private readonly WidgetCatalogController catalogs = new WidgetCatalogController();
        private readonly TWidetController templates = new TWidetController();

        /// <summary>
        /// Builds one column per entry in columnOrders, each as wide as ten times its order, so
        /// orders 3,1,2 give widths 30,10,20. IsForbidden "1" is what the tests use for a usable
        /// layout.
        /// </summary>
        private long NewLayout(string title, int order = 0, string enabled = "1", params int[] columnOrders)
        {
            return layouts.InsertLayout(new LayoutInfo { Title = title, OrderNo = order, IsForbidden = enabled, Columns = columnOrders.Length,
                LayoutColumn = columnOrders.Select(o => new ColumnInfo { ColumnOrder = o, ColumWidth = o * 10 }).ToArray() }).LayoutId;
        }

        private long NewCatalog(string name, int order = 0)
        {
            // The catalog controller returns its new ID as a string, so it is parsed back to long.
            return long.Parse(catalogs.InsertWidgetCatalog(new WidgetCatalog { WidgetTypeName = name, OrderNo = order }).WidgetTypeId);
        }

        private long NewWidget(string title, long catalog, bool unlocked = true, int order = 0)
        {
            // IsLocked is set from unlocked. True is what puts the widget into the catalog palette
            // in the palette test.
            return widgets.InsertWidget(new Widget { Title = title, WidgetTypeId = new WidgetCatalog { WidgetTypeID = catalog }, IsLocked = unlocked, OrderNo = order }).WidgetId;
        }

        /// <summary>
        /// Asserts that job throws a business exception with exactly this message.
        /// </summary>
        private static void Refused(string message, Action job)
        {
            Assert.Equal(message, Assert.Throws<VALRELIOPortalBizException>(job).Message);
        }

        [Fact]
        public void InsertedLayoutsListInOrderWithTheirColumnsSorted()
        {
            long two = NewLayout("Two", 2, "1", 3, 1, 2);
            NewLayout("One", 1, "1", 1);
            LayoutInfoResult all = layouts.GetLayouts();
            Assert.Equal(new[] { "One", "Two" }, all.ResultData.Select(l => l.Title));
            // Columns come back sorted by ColumnOrder, and layouts by OrderNo.
            Assert.Equal(new[] { 1, 2, 3 }, all.ResultData[1].LayoutColumn.Select(c => c.ColumnOrder));
            Layout layout = layouts.GetLayout(two);
            // The widths 10, 20 and 30 come from the helper, compared as decimals.
            Assert.Equal(new[] { 10m, 20m, 30m }, layout.LayoutColumn.Select(c => c.ColumnWidth));
            Assert.Equal("管理员", layout.CreateUser.Name);
        }

        [Fact]
        public void LayoutTitlesMustBeUniqueAndEditReplacesColumns()
        {
            long a = NewLayout("A", 0, "1", 1, 2);
            NewLayout("B");
            // Titles are compared after trimming, so " B " and "B " both clash with B, on insert
            // as on edit.
            Refused("名称已存在！", () => NewLayout(" B "));
            Refused("名称已存在！", () => layouts.EditLayout(new LayoutInfo { LayoutId = a, Title = "B ", LayoutColumn = new ColumnInfo[0] }));

            layouts.EditLayout(new LayoutInfo { LayoutId = a, Title = "A", OrderNo = 7, IsForbidden = "1", LayoutColumn = new[] { new ColumnInfo { ColumnOrder = 1, ColumWidth = 100 } } });
            Layout edited = layouts.GetLayout(a);
            Assert.Equal(7, edited.OrderNo);
            Assert.Equal(100m, edited.LayoutColumn.Single().ColumnWidth);
            // The edit replaced A's two columns with one, and B has none, so a single column row
            // is left.
            Assert.Equal(1, ServiceFactory.GetService<ILayoutColumnService>().GetEntityListCount(null));
        }

        [Fact]
        public void OnlyEnabledLayoutsAreUsableAndOperateTogglesThem()
        {
            long on = NewLayout("On", 0, "1", 2, 1);
            long off = NewLayout("Off", 0, "0");
            // Only enabled layouts are usable. Their columns come back with OrderNo set from
            // ColumnOrder, sorted.
            Assert.Equal(new[] { 1, 2 }, layouts.GetIsUserLayouts().Single().LayoutColumn.Select(c => c.OrderNo));

            layouts.LayoutOperate(new[] { on.ToString() }, "forbidden");
            layouts.LayoutOperate(new[] { off.ToString() }, "reuse");
            // "forbidden" disables and "reuse" enables, so the two layouts swap places.
            Assert.Equal(new[] { "Off" }, layouts.GetIsUserLayouts().Select(l => l.Title));
        }

        [Fact]
        public void RemoveLayoutIsRefusedWhileADesktopPageUsesIt()
        {
            long used = NewLayout("Used", 0, "1", 1);
            long free = NewLayout("Free", 0, "1", 1);
            // A desktop page referencing the layout is what blocks its removal.
            ServiceFactory.GetService<IPortalPageService>().InsertEntity(new PortalPage { LayoutID = used });
            Refused("不能删除正在使用的布局。", () => layouts.RemoveLayout(new[] { used.ToString() }));

            layouts.RemoveLayout(new[] { free.ToString() });
            Assert.Equal(new[] { used }, layouts.GetLayouts().ResultData.Select(l => l.LayoutId));
            // Removing Free also removed its column, so only Used's column remains.
            Assert.Equal(1, ServiceFactory.GetService<ILayoutColumnService>().GetEntityListCount(null));
        }

        [Fact]
        public void CatalogsListInOrderAndNamesMustBeUnique()
        {
            long b = NewCatalog("B", 2);
            long a = NewCatalog("A", 1);
            Refused("分类已存在！", () => NewCatalog(" A "));
            Refused("分类已存在！", () => catalogs.EditWidgetCatalog(new WidgetCatalog { WidgetTypeID = b, WidgetTypeName = "A" }));

            // Backdates every catalog's create date so the check below shows that an edit keeps
            // it.
            Database.ExecuteSql("UPDATE T_PTL_WIDGET_CATALOG SET F_CREATE_DATE = '2020-01-02 03:04:05'", null);
            catalogs.EditWidgetCatalog(new WidgetCatalog { WidgetTypeID = b, WidgetTypeName = "C", OrderNo = 0 });
            // Catalogs sort by OrderNo. Renaming B to C with order 0 puts it before A.
            Assert.Equal(new[] { "C", "A" }, catalogs.GetWidgetCatalogs().ResultData.Select(c => c.WidgetTypeName));
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), catalogs.GetWidgetCatalog(b).CreateDate);
            Assert.Equal(1, catalogs.GetWidgetCatalog(a).OrderNo);
        }

        [Fact]
        public void RemoveCatalogIsRefusedWhileWidgetsUseIt()
        {
            long used = NewCatalog("Used");
            long free = NewCatalog("Free");
            NewWidget("W", used);
            // A widget in the catalog blocks its removal. Only the free catalog goes.
            Refused("分类正在使用中，不能删除。", () => catalogs.RemoveWidgetCatalog(new[] { used.ToString() }));
            catalogs.RemoveWidgetCatalog(new[] { free.ToString() });
            Assert.Equal(new[] { "Used" }, catalogs.GetWidgetCatalogs().ResultData.Select(c => c.WidgetTypeName));
        }

        [Fact]
        public void InsertWidgetStampsCreatorAndDropsTheTemplateWhenNotMadeFromOne()
        {
            SignIn("2");
            long t = templates.InsertTWidget(new TWidget { Tcode = "t", Tname = "T" }).Id;
            // With CreateType 0 the template link is dropped on insert. With CreateType 1 it is
            // kept.
            long id = widgets.InsertWidget(new Widget { Title = "W", CreateType = 0, TWidget = new TWidget { Id = t }, DefaultSettings = "{n:5}" }).WidgetId;
            long made = widgets.InsertWidget(new Widget { Title = "M", CreateType = 1, TWidget = new TWidget { Id = t } }).WidgetId;
            // Widget titles are also compared after trimming.
            Refused("门户组件名称已存在！", () => widgets.InsertWidget(new Widget { Title = " W " }));

            Widget w = widgets.GetWidget(id);
            // The creator is user 2, who was signed in, and the create date is set at insert time.
            Assert.Equal("李四", w.CreateUser.Name);
            Assert.True(w.CreateDate > DateTime.Now.AddMinutes(-1));
            Assert.Null(w.TWidget);
            Assert.Equal("T", widgets.GetWidget(made).TWidget.Tname);
            Assert.Equal("{n:5}", widgets.GetWidgetSetting(id).DefaultSettings);
        }

        [Fact]
        public void EditWidgetSavesWhatIsSentAndRefusesAnotherWidgetsTitle()
        {
            long cat = NewCatalog("C");
            long a = NewWidget("A", cat, order: 3);
            NewWidget("B", cat);
            // The title clash is checked against other widgets only, so A can keep its own title.
            Refused("门户组件名称已存在！", () => widgets.EditWidget(new Widget { WidgetId = a, Title = "B" }));

            widgets.EditWidget(new Widget { WidgetId = a, Title = "A", Url = "/a" });
            Widget w = widgets.GetWidget(a);
            Assert.Equal("/a", w.Url);
            // OrderNo stays 3, although the edit DTO leaves it at its default.
            Assert.Equal(3, w.OrderNo);
        }

        [Fact]
        public void PageListFiltersByTitleAndTypesAndPagesFromZero()
        {
            long c1 = NewCatalog("C1"), c2 = NewCatalog("C2"), c3 = NewCatalog("C3");
            NewWidget("news 1", c1);
            NewWidget("news 2", c2);
            NewWidget("news 3", c3);
            NewWidget("todo", c1);

            // Title matches by substring, and WidgetTypeId takes a comma-separated list of catalog
            // IDs. PageIndex 0 is the first page.
            IPagedList<Widget> page = widgets.GetPageListWidgets(new WidgetInfo { Title = "news", WidgetTypeId = c1 + "," + c2, PageIndex = 0, PageSize = 10 }).ResultData;
            Assert.Equal(new[] { "news 1", "news 2" }, page.Entities.Select(w => w.Title));
            // Empty filters match all four widgets. With three per page, page index 1 holds only
            // the fourth, and the page count is 2.
            page = widgets.GetPageListWidgets(new WidgetInfo { Title = "", WidgetTypeId = "", PageIndex = 1, PageSize = 3 }).ResultData;
            Assert.Equal(new[] { "todo" }, page.Entities.Select(w => w.Title));
            Assert.Equal(4, page.TotalCount);
            Assert.Equal(2, page.PageCount);
        }

        [Fact]
        public void PaletteShowsOnlyUnlockedWidgetsByCatalogAndOperateTogglesThem()
        {
            long office = NewCatalog("Office", 2), news = NewCatalog("News", 1);
            long todo = NewWidget("Todo", office, order: 2);
            NewWidget("Mail", office, order: 1);
            long flash = NewWidget("Flash", news, unlocked: false);

            Assert.Equal(new[] { "Mail", "Todo" }, widgets.GetWidgetByCatalog(office).Select(w => w.Title));
            Assert.Equal(new[] { "Office" }, widgets.GetWidgetsByCatalog().Select(c => c.WidgetTypeName));

            widgets.WidgetOperate(new[] { todo.ToString() }, "forbidden");
            widgets.WidgetOperate(new[] { flash.ToString() }, "reuse");
            var palette = widgets.GetWidgetsByCatalog();
            Assert.Equal(new[] { "Mail" }, palette.Single(c => c.WidgetTypeName == "Office").Widgets.Select(w => w.Title));
            // Once Flash is back, News appears with its catalog order of 1.
            Assert.Equal(1, palette.Single(c => c.WidgetTypeName == "News").Order);
        }

        [Fact]
        public void RemoveWidgetIsRefusedWhileAnInstanceUsesIt()
        {
            long cat = NewCatalog("C");
            long used = NewWidget("Used", cat), free = NewWidget("Free", cat);
            // A widget instance referencing the widget is what blocks its removal.
            ServiceFactory.GetService<IWidgetInstanceService>().InsertEntity(new WidgetInstance { WidgetID = new Widget { WidgetId = used } });
            Refused("不能删除正在使用的门户组件!", () => widgets.RemoveWidget(new[] { used.ToString() }));
            widgets.RemoveWidget(new[] { free.ToString() });
            Assert.Null(widgets.GetWidget(free));
            Assert.NotNull(widgets.GetWidget(used));
        }

        [Fact]
        public void TemplatesAreStampedAndFoundByIdCodeAndName()
        {
            long b = templates.InsertTWidget(new TWidget { Tcode = "news", Tname = "新闻模板", DefaultSetting = "{a:1}" }).Id;
            long a = templates.InsertTWidget(new TWidget { Tcode = "todo", Tname = "待办模板" }).Id;
            // Templates list in insert order.
            Assert.Equal(new[] { b, a }, templates.GetTWidgets().ResultData.Select(t => t.Id));
            // Tname is matched as a pattern, so % on both sides finds names that contain the text.
            Assert.Equal(new[] { a }, templates.GetWidgetsByParam(new TWidgetInfo { Tname = "%待办%" }).ResultData.Select(t => t.Id));
            Assert.Equal("新闻模板", templates.GetTWidgetbyCode("news").Tname);
            // A missing code does not throw. It returns an object whose ErrorMsg carries the
            // message.
            Assert.Equal("获取门户组件模板信息错误:门户组件不存在", templates.GetTWidgetbyCode("nope").ErrorMsg);

            TWidgetInfo info = templates.GetTWidget(b);
            Assert.Equal("{a:1}", info.DefaultSetting);
            Assert.True(info.Createdate > DateTime.Now.AddMinutes(-1));
            // A missing ID likewise comes back with IsError set instead of null.
            info = templates.GetTWidget(99);
            Assert.True(info.IsError);
            Assert.Equal("获取门户组件模板信息错误:门户组件不存在", info.ErrorMsg);
        }

        [Fact]
        public void TemplatesAreEditedToggledAndRemoved()
        {
            long a = templates.InsertTWidget(new TWidget { Tcode = "a", Tname = "A", Isused = true }).Id;
            long b = templates.InsertTWidget(new TWidget { Tcode = "b", Tname = "B", Isused = true }).Id;
            SignIn("1");
            // Only Tname is sent. Tcode stays as it was, and User becomes user 1, who made the
            // edit.
            templates.EditTWidget(new TWidget { Id = a, Tname = "A2" });
            TWidget edited = ServiceFactory.GetService<ITWidgetService>().GetEntity(a);
            Assert.Equal("A2", edited.Tname);
            Assert.Equal("a", edited.Tcode);
            Assert.Equal("张三", edited.User.Name);

            templates.TWidgetOperate(new[] { a.ToString(), b.ToString() }, "forbidden");
            templates.TWidgetOperate(new[] { b.ToString() }, "reuse");
            // "forbidden" clears Isused on both. "reuse" sets it again on b only.
            Assert.Equal(new[] { false, true }, templates.GetTWidgets().ResultData.Select(t => t.Isused));

            templates.RemoveTWidget(new[] { a.ToString() });
            Assert.Equal(new[] { b }, templates.GetTWidgets().ResultData.Select(t => t.Id));
        }
    }
}
