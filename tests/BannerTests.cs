/*
 * Runs the banner controller through insert, update, load, list and delete. Each test starts from
 * the state the PortalTest base prepares, so Assert.Single relies on there being no other banner
 * at that point. The second test shows that a frame pointing at a banner blocks that banner's
 * deletion, while an unreferenced banner in the same table can still be removed.
 */
using System.Linq;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.WebUI.Manage.BannerManage;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Portal.Biz.Exceptions;
using Xunit;

namespace Tests
{
    public class BannerTests : PortalTest
    {
        private readonly BannerUIController banners = new BannerUIController();

        [Fact]
        public void ModifyInsertsWithSignedInCreatorThenSaves()
        {
            // An ID of -1 makes Modify insert. The returned DTO carries the new positive ID and a
            // creator name taken from the user the base class has signed in, since this test never
            // calls SignIn.
            BannerInfoDTO created = banners.Modify(new BannerInfoDTO { ID = -1, Name = "Top", Height = 80 });
            Assert.True(created.ID > 0);
            Assert.Equal("管理员", created.CreatorName);
            created.Title = "Welcome";
            // Sending the DTO back with its real ID updates the same row, so Height stays 80 and
            // the list still holds exactly one banner.
            banners.Modify(created);
            BannerInfoDTO loaded = banners.Load(created.ID);
            Assert.Equal("Welcome", loaded.Title);
            Assert.Equal(80, loaded.Height);
            Assert.Single(banners.LoadList());
        }

        [Fact]
        public void DeleteIsRefusedWhileAFrameUsesTheBanner()
        {
            long id = banners.Modify(new BannerInfoDTO { ID = -1, Name = "Used" }).ID;
            long unused = banners.Modify(new BannerInfoDTO { ID = -1, Name = "Free" }).ID;
            // This frame's BannerID is what makes the first banner count as in use.
            new FrameUIController().Modify(new FrameInfoDTO { ID = -1, Name = "F", Type = "1", BannerID = id });
            var e = Assert.Throws<VALRELIOPortalBizException>(() => banners.Delete(new[] { id }));
            Assert.Equal("当前标题区已经被使用，删除失败", e.Message);
            // The unused banner is deleted without error, leaving only id in the list.
            banners.Delete(new[] { unused });
            Assert.Equal(new[] { id }, banners.LoadList().Select(b => b.ID));
        }
    }
}
