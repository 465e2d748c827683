/*
 * Tests the frame controller's rules for creating, copying, releasing, re-pointing and deleting
 * frames. New frames are made through Modify with ID -1, and each one gets its own menu named
 * after the frame. Release and delete are checked against the guards the controller enforces: a
 * banner and a menu before release, and no release or org config before deletion. Copying is
 * checked down to the rebuilt menu tree and its full codes.
 */
using System.Linq;
using VALRELIO.Org.Entities;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Biz.WebUI.Manage.BannerManage;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;
using Xunit;

namespace Tests
{
    public class FrameTests : PortalTest
    {
        private readonly FrameUIController frames = new FrameUIController();

        /// <summary>
        /// Makes a banner through the banner controller and returns its new ID.
        /// </summary>
        private long NewBanner(string name)
        {
            return new BannerUIController().Modify(new BannerInfoDTO { ID = -1, Name = name }).ID;
        }

        /// <summary>
        /// A bannerId of -1 leaves the frame without a banner, which is what
        /// ReleaseNeedsBannerAndMenu relies on.
        /// </summary>
        private FrameInfoDTO NewFrame(string name, string type, long bannerId = -1, int order = 0)
        {
            return frames.Modify(new FrameInfoDTO { ID = -1, Name = name, Type = type, BannerID = bannerId, OrderNo = order });
        }

        [Fact]
        public void NewFrameGetsItsOwnMenuAndListsByTypeInOrder()
        {
            // Frames are inserted out of order so the list check proves LoadList sorts by OrderNo
            // (A with 1 before B with 2).
            NewFrame("B", "1", order: 2);
            FrameInfoDTO a = NewFrame("A", "1", order: 1);
            NewFrame("P", "2");
            Assert.Equal("A菜单", a.MenuName);
            Assert.Equal(new[] { "A", "B" }, frames.LoadList(1).Select(f => f.Name));
            // Type 0 lists all types. Type 1 lists only the two system frames.
            Assert.Equal(3, frames.LoadList(0).Count);
            Assert.Equal("系统门户", frames.Load(a.ID).TypeName);
        }

        [Fact]
        public void CopyMenuCopiesBannerAndMenuWithItsTree()
        {
            FrameInfoDTO source = NewFrame("Src", "1", NewBanner("Logo"));
            IMenuItemService items = ServiceFactory.GetService<IMenuItemService>();
            Menu menu = new Menu { ID = source.MenuID };
            MenuItem parent = new MenuItem { Code = "p", Name = "Parent", Menu = menu, IsCategory = true };
            items.InsertEntity(parent);
            items.InsertEntity(new MenuItem { PID = parent.ID, Code = "c", Name = "Child", Menu = menu });

            // CopyMenu with the source's banner and menu IDs creates new copies of both instead of
            // sharing them.
            FrameInfoDTO copy = frames.Modify(new FrameInfoDTO { ID = -1, Name = "Copy", Type = "1", BannerID = source.BannerID, MenuID = source.MenuID, CopyMenu = true });

            Assert.NotEqual(source.MenuID, copy.MenuID);
            Assert.NotEqual(source.BannerID, copy.BannerID);
            Menu copied = ServiceFactory.GetService<IMenuService>().Load(copy.MenuID);
            MenuItem newParent = copied.MenuItems.Single(i => i.Name == "Parent");
            MenuItem newChild = copied.MenuItems.Single(i => i.Name == "Child");
            // The copied child points at the copied parent, not at the source item.
            Assert.Equal(newParent.ID, newChild.PID);
            // FullCode joins ancestor names, each suffixed with "$" and the new menu ID, with dots
            // in between. Here that gives "Parent$<menuId>.Child$<menuId>".
            Assert.Equal("Parent$" + copy.MenuID + ".Child$" + copy.MenuID, newChild.FullCode);
        }

        [Fact]
        public void ReleaseNeedsBannerAndMenu()
        {
            FrameInfoDTO noBanner = NewFrame("NoBanner", "1");
            // Release checks the banner first and throws a business exception for the whole call.
            var e = Assert.Throws<VALRELIOPortalBizException>(() => frames.ModifyRelease(new System.Collections.Generic.List<long> { noBanner.ID }, true));
            Assert.Equal("门户没有设置标题区，启用失败", e.Message);

            FrameInfoDTO noMenu = frames.Modify(new FrameInfoDTO { ID = -1, Name = "NoMenu", Type = "1", BannerID = NewBanner("B") });
            // Pointing the frame at menu 99 makes release fail with the no-menu message. Menu 1
            // passes afterwards.
            frames.ModifyMenu(noMenu.ID, 99);
            e = Assert.Throws<VALRELIOPortalBizException>(() => frames.ModifyRelease(new System.Collections.Generic.List<long> { noMenu.ID }, true));
            Assert.Equal("门户没有设置菜单，启用失败", e.Message);

            frames.ModifyMenu(noMenu.ID, 1);
            frames.ModifyRelease(new System.Collections.Generic.List<long> { noMenu.ID }, true);
            Assert.True(frames.Load(noMenu.ID).Released);
            Assert.Equal(1, frames.Load(noMenu.ID).MenuID);
        }

        [Fact]
        public void ModifyBannerSetsTheFramesBanner()
        {
            FrameInfoDTO frame = NewFrame("F", "1");
            long banner = NewBanner("New");
            // ModifyBanner changes only the banner link. Load then reports the new banner's name.
            frames.ModifyBanner(frame.ID, banner);
            Assert.Equal("New", frames.Load(frame.ID).BannerName);
        }

        [Fact]
        public void DeleteRemovesUnsharedMenuAndBannerAndRefusesReleasedFrames()
        {
            long banner = NewBanner("Shared");
            FrameInfoDTO a = NewFrame("A", "1", banner);
            FrameInfoDTO b = NewFrame("B", "1", banner);
            IFastMenuService fastMenus = ServiceFactory.GetService<IFastMenuService>();
            // A fast menu row tied to frame a, so the test can check that deletion removes it.
            fastMenus.InsertEntity(new FastMenu { MenuID = a.MenuID, Frame = new Frame { ID = a.ID } });

            // Deleting a removes its own menu and its fast menus, but keeps the banner because b
            // still uses it.
            frames.Delete(new[] { a.ID });

            Assert.Null(ServiceFactory.GetService<IMenuService>().GetEntity(a.MenuID));
            Assert.NotNull(ServiceFactory.GetService<IBannerService>().GetEntity(banner));
            Assert.Equal(0, fastMenus.GetEntityListCount(null));

            frames.ModifyRelease(new System.Collections.Generic.List<long> { b.ID }, true);
            // Once released, b cannot be deleted. The message names the frame.
            var e = Assert.Throws<VALRELIOPortalBizException>(() => frames.Delete(new[] { b.ID }));
            Assert.Equal("当前门户【B】已经启用，无法删除", e.Message);
        }

        [Fact]
        public void OrgFrameInUseCanNeitherChangeTypeNorBeDeleted()
        {
            FrameInfoDTO org = NewFrame("Org", "3");
            // Configuring department 2 for the org frame locks its type and blocks deletion, as
            // the two refusals below show.
            ServiceFactory.GetService<IOrgFrameConfigService>().InsertEntity(new OrgFrameConfig { Dept = new Dept { DeptId = 2 }, Frame = new Frame { ID = org.ID } });

            org.Type = "1";
            var e = Assert.Throws<VALRELIOPortalBizException>(() => frames.Modify(org));
            Assert.Contains("已经配置了组织门户类型无法更改", e.Message);
            e = Assert.Throws<VALRELIOPortalBizException>(() => frames.Delete(new[] { org.ID }));
            Assert.Contains("已经配置了组织门户类型无法删除", e.Message);
        }
    }
}
