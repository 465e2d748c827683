/*
 * Exercises the menu and menu-item UI controllers against the test database that the PortalTest
 * base prepares. Whole menu trees are saved through MenuUIController.Modify, and single items are
 * inserted, moved, queried and deleted through MenuItemUIController. Other tests copy a menu into
 * a frame or delete menus. Trees are built in memory with Node and Tree, and results are read back
 * through the controllers or straight from IMenuItemService with Item. Expected codes follow the
 * pattern name$menuId, and full codes join the codes along the path with dots, so "Deep" three
 * levels down in menu 7 reads Cat$7.Sub$7.Deep$7.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Portal.Biz.WebUI.Manage.MenuManage;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Persistence;
using VALRELIO.Services.Common.Entities;
using Xunit;
using Data = VALRELIO.Portal.Biz.WebUI.Manage.MenuManage.MenuItemUIController.MenuItemData;

namespace Tests
{
    public class MenuTests : PortalTest
    {
        /// <summary>
        /// xUnit creates a new test-class instance for each test, so these controllers are never
        /// shared between tests.
        /// </summary>
        private readonly MenuUIController menus = new MenuUIController();
        private readonly MenuItemUIController items = new MenuItemUIController();

        /// <summary>
        /// IsChanged is set to true so that Modify saves the node. The Modify test clears the flag
        /// on one node to show that such a node's own fields are skipped while its children are
        /// still processed.
        /// </summary>
        private static MenuItemDTO Node(string id, string name, params MenuItemDTO[] children)
        {
            MenuItemDTO node = new MenuItemDTO { ID = id, Name = name, IsChanged = true };
            foreach (MenuItemDTO child in children) node.ChildItem.Add(child);
            return node;
        }

        /// <summary>
        /// The root node "0" only carries the top-level items, and its name never appears among the
        /// saved items in the assertions.
        /// </summary>
        private static MenuDTO Tree(long id, params MenuItemDTO[] top) => new MenuDTO { ID = id, Name = "M", MenuItem = Node("0", "root", top) };

        /// <summary>
        /// Returns null when the menu has no item of that name, which the deletion tests rely on.
        /// It throws if two items in the menu share the name.
        /// </summary>
        private static MenuItem Item(long menuId, string name) =>
            ServiceFactory.GetService<IMenuItemService>().GetEntityList(new Criteria().SetFilter(Filter.Equal("Menu", menuId) & Filter.Equal("Name", name))).SingleOrDefault();

        /// <summary>
        /// The code is name + "$" + menu, so Insert("A") in menu 1 gets code "A$1". A pid of 0 puts
        /// the item at the top level, and the method returns the new item's ID.
        /// </summary>
        private long Insert(string name, long after = 0, long pid = 0, long menu = 1) =>
            items.InsertNode(new Data { PID = pid, Code = name + "$" + menu, Name = name, MenuId = menu, AfterID = after });

        /// <summary>
        /// Bypasses the controllers and inserts an enabled, undeleted module straight into the
        /// given module category. It returns the id from InsertEntity.
        /// </summary>
        private static long NewModule(string name, long category)
        {
            Module module = new Module { ModuleCode = name, ModuleName = name, Enabled = true, Deleted = false, ModuleCategory = new ModuleTree { ID = category } };
            return ServiceFactory.GetService<IModuleService>().InsertEntity(module);
        }

        [Fact]
        public void LoadListAnswersEveryMenuOrOneErrorItem()
        {
            // An ID of -1 makes Modify create a menu, which is listed after the menu that is
            // already there.
            menus.Modify(new MenuDTO { ID = -1, Name = "Other" });
            Assert.Equal(new[] { "系统菜单", "Other" }, menus.LoadList().Select(m => m.Name));
            // Overwriting the database file with text makes the next read fail. The assertions
            // expect LoadList to turn that failure into a single DTO with IsError and a message
            // instead of throwing.
            System.IO.File.WriteAllText(Database.File, "not a database");
            MenuDTO error = Assert.Single(menus.LoadList());
            Assert.True(error.IsError);
            Assert.NotEmpty(error.ErrorMsg);
        }

        [Fact]
        public void ModifyInsertsANewMenuOfTheSignedInUserWithItsTree()
        {
            // With user 1 signed in, loading menu -1 gives a blank menu whose creator name is
            // filled in from that user.
            SignIn("1");
            Assert.Equal("张三", menus.Load(-1).CreatorName);
            // IDs such as "ext-1" and "-1" are not stored ids, so every node in this tree is
            // inserted. Duplicate "-1" ids are allowed and still end up as separate parent and
            // child.
            MenuDTO saved = menus.Modify(Tree(-1, Node("ext-1", "Cat", Node("ext-2", "Leaf"), Node("-1", "Sub", Node("-1", "Deep"))), Node("ext-3", "Top")));
            long id = saved.ID;
            Assert.Equal(1, saved.Creator);
            MenuItem cat = Item(id, "Cat"), sub = Item(id, "Sub"), deep = Item(id, "Deep");
            Assert.Equal("Cat$" + id, cat.Code);
            Assert.Equal(cat.ID, sub.PID);
            Assert.Equal(sub.ID, deep.PID);
            Assert.Equal($"Cat${id}.Sub${id}.Deep${id}", deep.FullCode);
            Assert.Equal(3, deep.Level);
            Assert.False(cat.IsLeaf);
            Assert.True(deep.IsLeaf);

            // The saved tree is read back through MenuDTO.Convert. Siblings come back in the order
            // they were sent: Cat before Top, and Leaf before Sub.
            SignIn("0");
            MenuItemDTO root = MenuDTO.Convert(ServiceFactory.GetService<IMenuService>().GetEntity(id), true).MenuItem;
            Assert.Equal(new[] { "Cat", "Top" }, root.ChildItem.Select(c => c.Name));
            Assert.Equal(new[] { "Leaf", "Sub" }, root.ChildItem[0].ChildItem.Select(c => c.Name));
        }

        [Fact]
        public void ModifySavesOnlyMarkedNodesAndDeletesSubtreesWithTheirFastMenuItems()
        {
            long id = menus.Modify(Tree(-1, Node("a", "Top", Node("b", "Kid")), Node("c", "Cat", Node("d", "Leaf"), Node("e", "Sub", Node("f", "Deep"))))).ID;
            MenuItem top = Item(id, "Top"), cat = Item(id, "Cat"), leaf = Item(id, "Leaf"), sub = Item(id, "Sub"), deep = Item(id, "Deep");
            // Fast-menu entries are made for Deep and Leaf, so the test can see that only the
            // entry of a deleted item goes away.
            FastMenu fast = new FastMenu { MenuID = id };
            fast.FastMenuItem.Add(new FastMenuItem { MenuItem = deep, OrderNo = 1 });
            fast.FastMenuItem.Add(new FastMenuItem { MenuItem = leaf, OrderNo = 2 });
            ServiceFactory.GetService<IFastMenuService>().InsertEntity(fast);

            // Top is flagged for deletion, and its child Kid goes with it without being flagged
            // itself.
            MenuItemDTO deleted = Node(top.ID + "", "Top", Node(Item(id, "Kid").ID + "", "Kid"));
            deleted.IsDelete = true;
            // Sub is renamed to Sub2 while its only child Deep is deleted, so Sub2 must become a
            // leaf.
            MenuItemDTO changedSub = Node(sub.ID + "", "Sub2", Node(deep.ID + "", "Deep"));
            changedSub.ChildItem[0].IsDelete = true;
            // Cat is not marked changed, so its name "Ignored" is not saved. Its children are
            // still handled: Leaf is renamed, Sub2 is processed, and New with NewKid is inserted.
            // The two "new" ids still become a parent and child pair, with NewKid's full code
            // built under Cat and New.
            MenuItemDTO unchangedCat = Node(cat.ID + "", "Ignored", Node(leaf.ID + "", "Leaf2"), changedSub, Node("new", "New", Node("new", "NewKid")));
            unchangedCat.IsChanged = false;
            menus.Modify(Tree(id, deleted, unchangedCat));

            // The expected item set covers every change above. Top and Kid are gone, and Deep is
            // gone along with its fast-menu entry, leaving only Leaf's entry.
            Assert.Equal(new[] { "Cat", "Leaf2", "New", "NewKid", "Sub2" }, ServiceFactory.GetService<IMenuService>().GetEntity(id).MenuItems.Select(i => i.Name).OrderBy(n => n));
            Assert.True(Item(id, "Sub2").IsLeaf);
            Assert.Equal(Item(id, "New").ID, Item(id, "NewKid").PID);
            Assert.Equal($"Cat${id}.New${id}.NewKid${id}", Item(id, "NewKid").FullCode);
            Assert.Equal(leaf.ID, ServiceFactory.GetService<IFastMenuItemService>().GetEntityList(new Criteria()).Single().MenuItem.ID);
        }

        [Fact]
        public void InsertNodeOrdersBySiblingAndQueryStaysInTheMenu()
        {
            // A second menu is created so the test can check that queries in menu 1 do not pick up
            // item O.
            long other = menus.Modify(new MenuDTO { ID = -1, Name = "Other" }).ID;
            long a = Insert("A"), b = Insert("B"), afterA = Insert("C", a), first = Insert("F", -1);
            Insert("K", pid: a);
            Insert("O", menu: other);
            // A and B are appended in turn (orders 1 and 2). C is inserted after A and F is
            // inserted with AfterID -1, and the test expects orders 2 and 1 for them.
            Assert.Equal(new[] { 1, 2, 2, 1 }, new[] { a, b, afterA, first }.Select(id => items.QueryNodeByFilter("", 1, 1).Single(n => n.ItemID == id).OrderNo));
            // With an empty full code, depth 2 returns the top level as A, F, B, C, followed by
            // A's child K.
            Assert.Equal(new[] { "A", "F", "B", "C", "K" }, items.QueryNodeByFilter("", 2, 1).Select(n => n.Name));
            // Filtering by A's full code returns only K, A's child, with a full code of two codes
            // and level 2. The same filter in the other menu returns nothing.
            Data k = Assert.Single(items.QueryNodeByFilter("A$1", 1, 1));
            Assert.Equal("A$1.K$1", k.FullCode);
            Assert.Equal(2, k.Level);
            Assert.Empty(items.QueryNodeByFilter("A$1", 1, other));
        }

        [Fact]
        public void InsertNodeListBuildsACategoryFromTheModuleTree()
        {
            // Modules are placed in categories 3 and 5 so that the category item below has modules
            // to draw in.
            long home = NewModule("首页", 3);
            NewModule("公告", 5);
            // The first entry asks for a category item that takes its children from the module
            // tree under ModulePID 1. The second entry is a plain item. Both use AfterID -1 and
            // end up with orders 1 and 2 in list order.
            List<Data> answer = items.InsertNodeList(new List<Data>
            {
                new Data { Code = "平台$1", Name = "平台", MenuId = 1, IsCategory = true, IsLeaf = true, ContainChild = true, ModulePID = 1, ModuleFullCode = "VALRELIO", AfterID = -1 },
                new Data { Code = "X$1", Name = "X", MenuId = 1, AfterID = -1 },
            });
            // The category is sent with IsLeaf true but comes back as not a leaf, because it
            // gained children.
            Assert.Equal(new[] { false, true }, answer.Select(d => d.IsLeaf));
            Assert.Equal(new[] { 1, 2 }, answer.Select(d => items.QueryNodeByFilter("", 1, 1).Single(n => n.ItemID == d.ItemID).OrderNo));
            // Below the category come the module-tree categories first and then the module items,
            // two levels deep in total.
            Assert.Equal(new[] { "门户", "办公", "首页", "公告" }, items.QueryNodeByFilter("平台$1", 2, 1).Select(n => n.Name));
            // The module item sits two levels under the new category, is linked to the module
            // created above, and is not a category itself.
            MenuItem page = Item(1, "首页");
            Assert.Equal("平台$1.门户$1.首页$1", page.FullCode);
            Assert.Equal(home, page.Module.ModuleId);
            Assert.False(page.IsCategory);
        }

        [Fact]
        public void MoveNodeCarriesTheSubtreeAndDeleteNodeTakesIt()
        {
            long other = menus.Modify(new MenuDTO { ID = -1, Name = "Other" }).ID;
            long a = Insert("A"), b = Insert("B"), k = Insert("K", pid: a), o = Insert("O", menu: other);
            Insert("BK", pid: b);

            // Here K leaves A and goes to the top level right after A. O's order in the other menu
            // is untouched, and A becomes a leaf again.
            items.MoveNode(k, 0, a);
            Assert.Equal(new[] { "A", "K", "B" }, items.QueryNodeByFilter("", 1, 1).Select(n => n.Name));
            Assert.Equal(1, Item(other, "O").OrderNo);
            Assert.True(Item(1, "A").IsLeaf);

            // Here B moves under A and carries its child BK along, so BK's full code and level are
            // recomputed to three levels.
            items.MoveNode(b, a, 0);
            Assert.Equal("A$1.B$1.BK$1", Item(1, "BK").FullCode);
            Assert.Equal(3, Item(1, "BK").Level);
            Assert.False(Item(1, "A").IsLeaf);

            // Deleting by A's full code takes A, B and BK. Only K is left within three levels of
            // menu 1.
            items.DeleteNode("A$1");
            Assert.Equal(new[] { "K" }, items.QueryNodeByFilter("", 3, 1).Select(n => n.Name));
        }

        [Fact]
        public void SubtreesTakeTheFullCodeLiterally()
        {
            // The three codes differ only by "_" versus "x" and by letter case. In a SQL LIKE
            // pattern "_" matches any single character, so these codes check that full codes are
            // compared as written.
            long u = Insert("H_D"), x = Insert("HxD"), l = Insert("h_D");
            Insert("U1", pid: u); Insert("X1", pid: x); Insert("L1", pid: l);
            // Only the child of H_D matches, not the children of HxD or h_D.
            Assert.Equal(new[] { "U1" }, items.QueryNodeByFilter("H_D$1", 1, 1).Select(n => n.Name));
            items.DeleteNode("H_D$1");
            Assert.Equal(new[] { "HxD", "h_D", "X1", "L1" }, items.QueryNodeByFilter("", 2, 1).Select(n => n.Name));
        }

        [Fact]
        public void MoveNodeRefusesToPutANodeUnderItself()
        {
            // The chain is A > B > K, so K is a descendant of A.
            long a = Insert("A"), k = Insert("K", pid: Insert("B", pid: a));
            // Moving A under itself, or under its own descendant K, throws
            // InvalidOperationException. K's full code afterwards shows the tree was left as it
            // was.
            Assert.Contains("under itself", Assert.Throws<System.InvalidOperationException>(() => items.MoveNode(a, a, 0)).Message);
            Assert.Throws<System.InvalidOperationException>(() => items.MoveNode(a, k, 0));
            Assert.Equal("A$1.B$1.K$1", Item(1, "K").FullCode);
        }

        [Fact]
        public void UpdateMenuItemModuleRefusesATakenCode()
        {
            long a = Insert("A"), l = Insert("L", pid: a);
            Insert("K", pid: a);
            long module = NewModule("页", 3);
            // L may not take the code K$1 because its sibling K already uses it, so the business
            // exception carries the duplicate-name message.
            var e = Assert.Throws<VALRELIOPortalBizException>(() => items.UpdateMenuItemModule(l, 0, "K$1", "", 0));
            Assert.Equal("同一个父结点下不允许有重复的节点名称", e.Message);
            // An item id that does not exist makes the update return false instead of throwing.
            Assert.False(items.UpdateMenuItemModule(999, 0, "", "", 0));

            // The new code and name give L the full code A$1.L2$1. The module id links the module,
            // and the last argument 1 sets IsFastMenu.
            Assert.True(items.UpdateMenuItemModule(l, module, "L2$1", "L2", 1));
            MenuItem item = Item(1, "L2");
            Assert.Equal("A$1.L2$1", item.FullCode);
            Assert.Equal(module, item.Module.ModuleId);
            Assert.True(item.IsFastMenu);
        }

        [Fact]
        public void CopyMenuGivesTheFrameACopyOfTheTree()
        {
            long a = Insert("A");
            Insert("K", pid: a);
            FrameUIController frames = new FrameUIController();
            // Type "1" is passed to create a frame, and the copied menu is then attached to it.
            long frame = frames.Modify(new FrameInfoDTO { ID = -1, Name = "F", Type = "1" }).ID;
            // Signing in as user 2 makes that user the creator of the copy.
            SignIn("2");
            // CopyMenu gives the frame a new menu holding a copy of menu 1's tree. Codes in the
            // copy use the new menu id, while menu 1's items keep theirs.
            long copy = menus.CopyMenu(frame, 1);
            Assert.Equal(copy, frames.Load(frame).MenuID);
            Assert.Equal("李四", menus.Load(copy).CreatorName);
            Assert.Equal(Item(copy, "A").ID, Item(copy, "K").PID);
            Assert.Equal($"A${copy}.K${copy}", Item(copy, "K").FullCode);
            Assert.Equal("A$1.K$1", Item(1, "K").FullCode);
        }

        [Fact]
        public void DeleteIsRefusedWhileAFrameUsesTheMenuAndTakesItsFastMenus()
        {
            // Creating a frame gives it a menu through MenuID. That menu counts as in use, so
            // Delete is refused with the in-use message.
            long used = new FrameUIController().Modify(new FrameInfoDTO { ID = -1, Name = "F", Type = "1" }).MenuID;
            var e = Assert.Throws<VALRELIOPortalBizException>(() => menus.Delete(new[] { used }));
            Assert.Equal("当前菜单已经被使用，删除失败", e.Message);

            long id = menus.Modify(Tree(-1, Node("a", "A"))).ID;
            FastMenu fast = new FastMenu { MenuID = id };
            fast.FastMenuItem.Add(new FastMenuItem { MenuItem = Item(id, "A") });
            ServiceFactory.GetService<IFastMenuService>().InsertEntity(fast);
            // Deleting a menu that no frame uses removes the menu, its items, and the fast menu
            // with its items. That is why both fast-menu counts drop to zero.
            menus.Delete(new[] { id });
            Assert.Null(ServiceFactory.GetService<IMenuService>().GetEntity(id));
            Assert.Null(Item(id, "A"));
            Assert.Equal(0, ServiceFactory.GetService<IFastMenuItemService>().GetEntityListCount(null));
            Assert.Equal(0, ServiceFactory.GetService<IFastMenuService>().GetEntityListCount(null));
        }
    }
}
