// Stand-in for VALRELIO.Services.TrustManagement and TrustLogin, the trust (single sign-on) service:
// platforms in a table of their own, each platform's address the setting TrustPlatform_<code> (Web.config appSettings, pointing at this machine);
// a trust-login address is the target platform's address for the signed-in user. No keys, no tokens.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Persistence;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Entities
{
    [Serializable]
    public class Platform : BaseEntity
    {
        public Platform() : base("VALRELIO.Services.TrustManagement.Platform") { }

        public LongKey EntityKey { get { return new LongKey(TypeName) { Value = ID }; } }
        public long ID { get { return this.GetLong("ID"); } set { this.SetLong("ID", value); } }
        public string PlatformCode { get { return this.GetString("PlatformCode"); } set { this.SetString("PlatformCode", value); } }
        public string PlatformName { get { return this.GetString("PlatformName"); } set { this.SetString("PlatformName", value); } }
        public string PlatformUrl { get { return this.GetString("PlatformUrl"); } set { this.SetString("PlatformUrl", value); } }
        /// <summary>This machine's own platform.</summary>
        public bool IsCurrent { get { return this.GetBoolean("IsCurrent"); } set { this.SetBoolean("IsCurrent", value); } }
        /// <summary>In a trust relation with the current platform.</summary>
        public bool Trusted { get { return this.GetBoolean("Trusted"); } set { this.SetBoolean("Trusted", value); } }

        public IList<Platform> PlatRelationList
        {
            get { return Services.PlatformFactory.Select(Filter.Equal("Trusted", true) & Filter.Equal("IsCurrent", false)); }
        }
    }
}

namespace VALRELIO.Services.TrustManagement.Services
{
    public static class PlatformFactory
    {
        public static Platform GetPlatformByCode(string code)
        {
            return Select(Filter.Equal("PlatformCode", code)).FirstOrDefault();
        }

        public static Platform Current
        {
            get { return Select(Filter.Equal("IsCurrent", true)).FirstOrDefault(); }
        }

        /// <summary>The platforms the filter keeps (null: all), each with its address from its setting.</summary>
        internal static List<Platform> Select(Filter filter)
        {
            List<Platform> list = Database.Select(EntityMeta.Of(typeof(Platform)), new Criteria().SetFilter(filter), -1, 0).Cast<Platform>().ToList();
            foreach (Platform p in list) p.PlatformUrl = ConfigurationManager.AppSettings["TrustPlatform_" + p.PlatformCode];
            return list;
        }
    }
}

namespace VALRELIO.Services.TrustLogin
{
    using VALRELIO.Services.TrustManagement.Services;

    public class TrustLinkManager
    {
        public static readonly TrustLinkManager Instance = new TrustLinkManager();

        /// <summary>The target platform's trust-login address for the signed-in user; "" for an unknown platform.</summary>
        public string MakeTrustLoginUrl(string platformCode, string url)
        {
            Platform platform = PlatformFactory.GetPlatformByCode(platformCode);
            if (platform == null || string.IsNullOrEmpty(platform.PlatformUrl)) return "";
            return platform.PlatformUrl.TrimEnd('/') + "/TrustLogin.aspx?UserID=" + HttpUtility.UrlEncode(Identification.SessionContext.Current.UserID)
                + "&ReturnUrl=" + HttpUtility.UrlEncode(url ?? "");
        }
    }
}
