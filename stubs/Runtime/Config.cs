// Stand-ins for the VALRELIO runtime's settings (from the site's Web.config appSettings), SystemInfo and its business exception.
using System;
using System.Configuration;

namespace VALRELIO.Runtime.Config
{
    public static class VALRELIOConfigurationManager
    {
        public static T GetSection<T>() where T : new()
        {
            return new T();
        }
    }
}

namespace VALRELIO.Runtime.Config.Runtime
{
    public class SystemConfigSection
    {
        public SettingCollection AppSettings { get { return new SettingCollection(); } }
    }

    public class SettingCollection
    {
        /// <summary>The setting of that key; its Value is null when the key is not set.</summary>
        public SettingElement this[string key]
        {
            get { return new SettingElement { Value = ConfigurationManager.AppSettings[key] }; }
        }
    }

    public class SettingElement
    {
        public string Value { get; set; }
    }
}

namespace VALRELIO.Runtime.Core
{
    public class SystemInfo
    {
        public static readonly SystemInfo Instance = new SystemInfo();

        public string GetDefine(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }
    }
}

namespace VALRELIO.Runtime.Common
{
    public class VALRELIOBizException : Exception
    {
        public VALRELIOBizException(string message) : base(message) { }
        public VALRELIOBizException(string message, Exception innerException) : base(message, innerException) { }
    }
}
