/*
 * Runs the portal inside an ASP.NET application host built over the SiteTest base's site folder.
 * One test creates an object in the site's AppDomain and calls into it outside any request. The
 * others drive controller actions through Call or SiteHost with JSON bodies and read back JSON
 * answers and status codes.
 */
using System;
using System.IO;
using System.Text;
using System.Web.Hosting;
using Newtonsoft.Json.Linq;
using VALRELIO.Host;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;
using Xunit;

namespace Tests
{
    public class HostTests : SiteTest
    {
        /// <summary>A product's code in the site's domain, outside any request.</summary>
        public class Registrar : MarshalByRefObject
        {
            public bool Regist() => ServiceFactory.GetService<IModuleService>().RegistModule("VALRELIO.Office.Notice", "r", "通知", "/r", "", true);
        }

        [Fact]
        public void ProductsRegisterInTheSiteDomainOutsideARequest()
        {
            // The site's domain loads types from its bin folder, so the test assembly must be
            // copied there before Registrar can be created.
            File.Copy(typeof(Registrar).Assembly.Location, Path.Combine(site, "bin", "Tests.dll"));
            Assert.True(((Registrar)ApplicationHost.CreateApplicationHost(typeof(Registrar), "/", site)).Regist());
            // The registration made in the other domain is then read back from the test's own
            // domain.
            Assert.Equal("通知", ServiceFactory.GetService<IModuleService>().GetModuleByCode("r").ModuleName);
        }

        [Fact]
        public void ActionsBindNamedArgumentsAndAnswerJson()
        {
            // JSON property names bind to action parameters by name, here dto and later type.
            JToken banner = Call("BannerUIController/Modify", "{\"dto\": {\"ID\": -1, \"Name\": \"Top\", \"Height\": 60}}");
            Assert.Equal("管理员", (string)banner["CreatorName"]);
            JToken frame = Call("FrameUIController/Modify", "{\"dto\": {\"ID\": -1, \"Name\": \"Main\", \"Type\": \"1\", \"BannerID\": " + banner["ID"] + "}}");
            Assert.Equal("Main菜单", (string)frame["MenuName"]);
            Assert.Single(Call("FrameUIController/LoadList", "{\"type\": 1}"));
        }

        [Fact]
        public void UserDefaultLayoutIsLayoutBWhenTheSiteSetsNone()
        {
            string config = Path.Combine(site, "Web.config");
            // Removes the site's Portal_DefaultLayout setting, so the answer below shows the
            // built-in fallback.
            File.WriteAllText(config, File.ReadAllText(config).Replace("<add key=\"Portal_DefaultLayout\" value=\"LayoutB\" />", ""));
            SiteResponse r = SiteHost.Create(site).Process("POST", "/DefaultFrameUIController/GetUserDefaultLayout", "", new[] { new[] { "UserID", "1" } }, Encoding.UTF8.GetBytes("{}"), 8080);
            Assert.Equal("LayoutB", (string)JToken.Parse(Encoding.UTF8.GetString(r.Body))["Code"]);
        }

        [Fact]
        public void ErrorsAndUnknownActionsAnswerWithAMessage()
        {
            // The inner call creates a frame without a banner. Releasing it then fails with status
            // 500, and the exception text comes back as Message.
            Assert.Equal("门户没有设置标题区，启用失败", (string)Call("FrameUIController/ModifyRelease", "{\"frameList\": [" + Call("FrameUIController/Modify", "{\"dto\": {\"ID\": -1, \"Name\": \"F\", \"Type\": \"1\"}}")["ID"] + "], \"released\": true}", status: 500)["Message"]);
            // An existing controller method that is not served as an action answers 404, the same
            // as an unknown controller.
            Call("FrameUIController/IsReferenced", "{}", status: 404);
            Call("NoSuchController/Load", "{}", status: 404);
        }
    }
}
