/*
 * Each test posts JSON to a controller action through the SiteTest host's Call, as the given user
 * id, and inspects the JSON that comes back. Do lets the JSON be written with single quotes, and
 * Names pulls one string field out of each element of a list. Some tests also write files under
 * the site folder or change database rows directly, to reach branches such as missing images or
 * untrusted platforms.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Runtime.Persistence;
using Xunit;

namespace Tests
{
    /// <summary>Org frames, the image library, trust links and permission checks, through the host.</summary>
    public class OrgTrustTests : SiteTest
    {
        /// <summary>
        /// Address of the OA platform in the site settings. Trust links and platform lookups are
        /// expected to start with it.
        /// </summary>
        private const string OA = "http://127.0.0.1:8081/";

        /// <summary>Call with the JSON written in single quotes.</summary>
        private JToken Do(string action, string json, string user = "0")
        {
            // Every single quote becomes a double quote, so values in these JSON strings cannot
            // contain a literal apostrophe.
            return Call(action, json.Replace('\'', '"'), user);
        }

        /// <summary>
        /// Reads the named property of each element as a string, with null for a missing property.
        /// </summary>
        private static string[] Names(JToken list, string name = "Name")
        {
            return list.Select(t => (string)t[name]).ToArray();
        }

        [Fact]
        public void OrgFramesAreAssignedWalkingTheTreeAndCleared()
        {
            JToken roots = Do("OrgFrameConfigUIController/Load", "{'pId': 0}")["Children"];
            Assert.Equal(new[] { "总公司" }, Names(roots));
            Assert.Equal("Root", (string)roots[0]["NodeType"]);
            // Frames are created as type '3', and each frame comes with a menu, as the MenuName
            // assertion below shows.
            long a = (long)Do("FrameUIController/Modify", "{'dto': {'ID': -1, 'Name': 'A', 'Type': '3'}}")["ID"];
            long b = (long)Do("FrameUIController/Modify", "{'dto': {'ID': -1, 'Name': 'B', 'Type': '3'}}")["ID"];

            // Only departments flagged IsChanged are saved. Department 2 gets frame A and its
            // nested department 4 gets frame B, while department 3 is not flagged and keeps frame
            // ID 0.
            Do("OrgFrameConfigUIController/Modify", "{'dto': {'ID': 1, 'Children': [{'ID': 2, 'IsChanged': true, 'FrameInfo': {'ID': " + a + "}, 'Children': [{'ID': 4, 'IsChanged': true, 'FrameInfo': {'ID': " + b + "}}]}, {'ID': 3, 'FrameInfo': {'ID': " + b + "}}]}}");
            JToken tech = Do("OrgFrameConfigUIController/Load", "{'pId': 1}")["Children"];
            Assert.Equal(new[] { "技术部", "市场部" }, Names(tech));
            Assert.Equal("A", (string)tech.Single(d => (long)d["ID"] == 2)["FrameInfo"]["Name"]);
            Assert.Equal(0, (long)tech.Single(d => (long)d["ID"] == 3)["FrameInfo"]["ID"]);
            JToken dev = Do("OrgFrameConfigUIController/Load", "{'pId': 2}")["Children"].Single();
            Assert.Equal(new object[] { "开发组", 2L, "B", "B菜单" }, new object[] { (string)dev["Name"], (long)dev["PID"], (string)dev["FrameInfo"]["Name"], (string)dev["FrameInfo"]["MenuName"] });

            // Sending FrameInfo ID 0 for department 2 clears its frame. Department 4 below it
            // keeps frame B.
            Do("OrgFrameConfigUIController/Modify", "{'dto': {'ID': 0, 'Children': [{'ID': 2, 'IsChanged': true, 'FrameInfo': {'ID': 0}}]}}");
            Assert.Equal(0, (long)Do("OrgFrameConfigUIController/Load", "{'pId': 1}")["Children"].Single(d => (long)d["ID"] == 2)["FrameInfo"]["ID"]);
            Assert.Equal("B", (string)Do("OrgFrameConfigUIController/Load", "{'pId': 2}")["Children"][0]["FrameInfo"]["Name"]);
            // Convert takes the department id from the model's ID.
            Assert.Equal(2, OrgModel.Convert(new OrgModel { ID = 2 }).Dept.DeptId);
        }

        [Fact]
        public void DeptsAreFoundByName()
        {
            // Any department whose name contains the key is returned. FullName joins the names
            // from the root with "/", and FullPath joins the ids with ".".
            JToken depts = Do("OrgFrameConfigUIController/GetDeptByKey", "{'key': '部'}");
            Assert.Equal(new[] { "技术部", "市场部" }, Names(depts));
            Assert.Equal(new[] { "总公司/技术部", "1.2" }, new[] { (string)depts[0]["FullName"], (string)depts[0]["FullPath"] });
            Assert.Empty(Do("OrgFrameConfigUIController/GetDeptByKey", "{'key': '财务'}"));
        }

        private string Banner(string file = "")
        {
            // Folder under the site root for the Banner key, or a file inside it.
            return Path.Combine(site, "Portal/Manage/FileManage/Images/Banner", file);
        }

        [Fact]
        public void ImagesOfAKeyAreListedFromItsCreatedFolderWithThumbnails()
        {
            // The first listing of Banner creates its folder and the Thumb subfolder, as the check
            // below shows, and returns an empty list. An unconfigured key also gives an empty
            // list.
            Assert.Empty(Do("FileManageUIController/LoadImages", "{'key': 'Banner'}"));
            Assert.Empty(Do("FileManageUIController/LoadImages", "{'key': 'Nope'}"));
            Assert.True(Directory.Exists(Banner("Thumb")));
            File.WriteAllText(Banner("logo.png"), "image");
            File.WriteAllText(Banner("Thumb/logo.png"), "thumb");

            JToken image = Do("FileManageUIController/LoadImages", "{'key': 'Banner'}").Single();
            // The relative URL is joined to a site address for Url and to the Thumb folder for
            // ThumbUrl. Size is 5, the byte length of "image".
            Assert.Equal("Portal/Manage/FileManage/Images/Banner/logo.png", (string)image["RelativeUrl"]);
            Assert.Equal("http://127.0.0.1:8080/Portal/Manage/FileManage/Images/Banner/logo.png", (string)image["Url"]);
            Assert.Equal("http://127.0.0.1:8080/Portal/Manage/FileManage/Images/Banner/Thumb/logo.png", (string)image["ThumbUrl"]);
            Assert.Equal(5, (int)image["Size"]);
        }

        [Fact]
        public void DeleteImagesRemovesTheFileAndItsThumbnailAndRefusesBadNames()
        {
            Do("FileManageUIController/LoadImages", "{'key': 'Banner'}");
            File.WriteAllText(Banner("logo.png"), "image");
            File.WriteAllText(Banner("Thumb/logo.png"), "thumb");

            // A successful delete removes the image and its thumbnail.
            Assert.False((bool)Do("FileManageUIController/DeleteImages", "{'key': 'Banner', 'fileName': 'logo.png'}")["IsError"]);
            Assert.False(File.Exists(Banner("logo.png")) || File.Exists(Banner("Thumb/logo.png")));
            Assert.Equal("删除文件失败：文件名为空", (string)Do("FileManageUIController/DeleteImages", "{'key': 'Banner', 'fileName': ''}")["ErrorMsg"]);
            // A name that climbs out of the folder is refused, and the file it points at is still
            // there afterwards.
            Assert.Equal("删除文件失败：文件名无效", (string)Do("FileManageUIController/DeleteImages", "{'key': 'Banner', 'fileName': '../../UpLoadConfig.xml'}")["ErrorMsg"]);
            Assert.True(File.Exists(Path.Combine(site, "Portal/Manage/FileManage/UpLoadConfig.xml")));
            // A key with no configured folder is refused before any file is touched.
            Assert.Equal("删除文件失败：没有配置该文件夹", (string)Do("FileManageUIController/DeleteImages", "{'key': 'Nope', 'fileName': 'Web.config'}")["ErrorMsg"]);
            Assert.True(File.Exists(Path.Combine(site, "Web.config")));
        }

        [Fact]
        public void TrustLinksAndPlatformsUseTheSettingsAddresses()
        {
            JToken link = Do("TrustController/GetTrustLink", "{'platforCode': 'OA', 'url': '/Home.aspx'}", "1");
            // The link is the platform address plus TrustLogin.aspx with the caller's user id and
            // the URL-encoded return path, so "/Home.aspx" becomes %2fHome.aspx.
            Assert.Equal(OA + "TrustLogin.aspx?UserID=1&ReturnUrl=%2fHome.aspx", (string)link["LinkUrl"]);
            Assert.Equal("获取互信连接页面地址为空", (string)Do("TrustController/GetTrustLink", "{'platforCode': 'XX', 'url': '/'}")["ErrorMsg"]);

            JToken platform = Do("TrustController/GetTrustPlatform", "{'platformInfo': 'OA'}")["Platform"];
            Assert.Equal(new[] { "办公平台", OA }, new[] { (string)platform["PlatformName"], (string)platform["PlatformUrl"] });
            Assert.Equal("无相关的互信平台信息", (string)Do("TrustController/GetTrustPlatform", "{'platformInfo': 'XX'}")["ErrorMsg"]);
        }

        [Fact]
        public void TrustAddressListsOnlyTheTrustedOtherPlatforms()
        {
            Assert.Equal(new[] { "OA" }, Names(Do("TrustController/GetTrustAddress", "{}")["ResultData"], "PlatformCode"));
            // Clearing the trusted flag on every platform row leaves no trusted platform. The
            // action then reports an error and returns null data.
            Database.ExecuteSql("UPDATE T_PTL_PLATFORM SET F_TRUSTED = 0", null);
            JToken none = Do("TrustController/GetTrustAddress", "{}");
            Assert.Equal("没有建立互信关系的平台", (string)none["ResultInfo"]["ErrorMsg"]);
            Assert.Equal(JTokenType.Null, none["ResultData"].Type);
        }

        [Fact]
        public void TreeModelNestsThePlatformsModulesByLevelAndOrder()
        {
            // An address with no platform gives the no-module-information error.
            Assert.Equal("没有获取互信平台的模块信息", (string)Do("TrustController/GetTreeModel", "{'platformUrl': 'http://example.com/'}")["ErrorMsg"]);
            // Adds a category under category 1 and another category beneath it, to show nesting
            // below the top.
            Database.ExecuteSql("INSERT INTO T_MODULE_TREE VALUES (6, 7, 'Log', '日志', 'VALRELIO.Sys.Log', 3, 1, 1, 1), (7, 1, 'Sys', '系统', 'VALRELIO.Sys', 2, 0, 0, 0)", null);

            JToken root = Do("TrustController/GetTreeModel", "{'platformUrl': '" + OA + "'}");
            Assert.Equal("根节点", (string)root["Name"]);
            JToken top = root["Children"].Single();
            // The new category is listed first among the top's children, ahead of the seeded ones,
            // with its own child nested under it.
            Assert.Equal(new[] { "系统", "门户", "办公" }, Names(top["Children"]));
            Assert.Equal(new[] { "日志" }, Names(top["Children"][0]["Children"]));
            Assert.Equal(new[] { "通知公告" }, Names(top["Children"][2]["Children"]));
        }

        [Fact]
        public void AuthItemsAreGrantedToSignedInUsersOnly()
        {
            const string edit = "{'bizFormCode': 'VALRELIO.Portal.Notice', 'authItemCode': 'Edit'}";
            // User 1 holds the Edit item on this form, and user 2 does not. A signed-out call or
            // an empty item code gives false.
            Assert.True((bool)Do("AuthUIController/GetAuth", edit, "1"));
            Assert.False((bool)Do("AuthUIController/GetAuth", edit, "2"));
            Assert.False((bool)Do("AuthUIController/GetAuth", edit, ""));
            Assert.False((bool)Do("AuthUIController/GetAuth", "{'bizFormCode': 'VALRELIO.Portal.Notice', 'authItemCode': ''}", "1"));
        }

        [Fact]
        public void AuthByIdHoldsForTheGrantedObjectOrAllObjects()
        {
            System.Func<string, int, string, bool> auth = (item, id, user) => (bool)Do("AuthUIController/GetAuthById", "{'bizFormCode': 'VALRELIO.Portal.Notice', 'authItemCode': '" + item + "', 'id': " + id + "}", user);
            // User 1 may delete object 5 but not object 6. Edit holds for object 6 as well,
            // matching the test's name about grants that cover all objects.
            Assert.True(auth("Delete", 5, "1"));
            Assert.False(auth("Delete", 6, "1"));
            Assert.True(auth("Edit", 6, "1"));
            Assert.False(auth("Delete", 5, ""));
            Assert.False(auth("", 5, "1"));
        }
    }
}
