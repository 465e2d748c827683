/*
 * Runs requests through a hosted copy of the site. The constructor copies Web.config, the upload
 * config and every file of web/bin into a temp folder, then points Database.File at that copy's
 * App_Data and creates the host, so test code and host share one database. Call posts JSON to an
 * action as a chosen user and parses the reply.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using VALRELIO.Host;
using VALRELIO.Runtime.Persistence;
using Xunit;

namespace Tests
{
    /// <summary>Calls through the host: System.Web, the site's Web.config and the UI-action handler, on a copy of the site
    /// whose database the test shares.</summary>
    public abstract class SiteTest : PortalTest, IDisposable
    {
        protected readonly string site = Path.Combine(Path.GetTempPath(), "portal-site-" + Guid.NewGuid().ToString("N"));
        private readonly SiteHost host;

        protected SiteTest()
        {
            string web = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web");
            foreach (string file in new[] { "Web.config", "Portal/Manage/FileManage/UpLoadConfig.xml" }.Concat(Directory.GetFiles(Path.Combine(web, "bin")).Select(f => "bin/" + Path.GetFileName(f))))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(site, file)));
                File.Copy(Path.Combine(web, file), Path.Combine(site, file));
            }
            // This replaces the temp file chosen by the base constructor, so the base Dispose
            // deletes this database instead.
            Database.File = Path.Combine(site, "App_Data", "Portal.db");
            host = SiteHost.Create(site);
        }

        /// <summary>
        /// Listing IDisposable again on this class maps the interface to this method, so disposing
        /// through IDisposable removes the whole site folder, not only the database.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(site, true);
        }

        public JToken Call(string action, string json, string user = "0", int status = 200)
        {
            // The user id goes in a UserID header alongside a fixed Host header for port 8080.
            SiteResponse r = host.Process("POST", "/" + action, "", new[] { new[] { "UserID", user }, new[] { "Host", "127.0.0.1:8080" } }, Encoding.UTF8.GetBytes(json), 8080);
            // On a status mismatch, the response body becomes the failure message.
            Assert.True(status == r.Status, Encoding.UTF8.GetString(r.Body));
            return JToken.Parse(Encoding.UTF8.GetString(r.Body));
        }
    }
}
