using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using VALRELIO.Host;
using Xunit;

namespace Tests
{
    /// <summary>Calls through the host: System.Web, the site's Web.config and the UI-action handler, on a copy of the site.</summary>
    public class HostTests : IDisposable
    {
        private readonly string site = Path.Combine(Path.GetTempPath(), "portal-site-" + Guid.NewGuid().ToString("N"));
        private readonly SiteHost host;

        public HostTests()
        {
            string web = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web");
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            File.Copy(Path.Combine(web, "Web.config"), Path.Combine(site, "Web.config"));
            foreach (string file in Directory.GetFiles(Path.Combine(web, "bin"))) File.Copy(file, Path.Combine(site, "bin", Path.GetFileName(file)));
            host = SiteHost.Create(site);
        }

        public void Dispose()
        {
            Directory.Delete(site, true);
        }

        public JToken Call(string action, string json, string user = "0", int status = 200)
        {
            SiteResponse r = host.Process("POST", "/" + action, "", new[] { new[] { "UserID", user }, new[] { "Host", "127.0.0.1:8080" } }, Encoding.UTF8.GetBytes(json), 8080);
            Assert.True(status == r.Status, Encoding.UTF8.GetString(r.Body));
            return JToken.Parse(Encoding.UTF8.GetString(r.Body));
        }

        [Fact]
        public void ActionsBindNamedArgumentsAndAnswerJson()
        {
            JToken banner = Call("BannerUIController/Modify", "{\"dto\": {\"ID\": -1, \"Name\": \"Top\", \"Height\": 60}}");
            Assert.Equal("管理员", (string)banner["CreatorName"]);
            JToken frame = Call("FrameUIController/Modify", "{\"dto\": {\"ID\": -1, \"Name\": \"Main\", \"Type\": \"1\", \"BannerID\": " + banner["ID"] + "}}");
            Assert.Equal("Main菜单", (string)frame["MenuName"]);
            Assert.Single(Call("FrameUIController/LoadList", "{\"type\": 1}"));
        }

        [Fact]
        public void ErrorsAndUnknownActionsAnswerWithAMessage()
        {
            Assert.Equal("门户没有设置标题区，启用失败", (string)Call("FrameUIController/ModifyRelease", "{\"frameList\": [" + Call("FrameUIController/Modify", "{\"dto\": {\"ID\": -1, \"Name\": \"F\", \"Type\": \"1\"}}")["ID"] + "], \"released\": true}", status: 500)["Message"]);
            Call("FrameUIController/IsRefrence", "{}", status: 404);
            Call("NoSuchController/Load", "{}", status: 404);
        }
    }
}
