// Stand-in for VALRELIO.Runtime.Core.Loaders (metadata attributes of the VALRELIO runtime).
using System;

namespace VALRELIO.Runtime.Core.Loaders
{
    /// <summary>Kinds of metadata a business type registers as; src spells some two ways.</summary>
    public enum MetadataRuntimeType
    {
        None, Entity, Memory, Basic, Enum, Template, BizStructure, Biz, Client, WinWeb, DataService,
        Service, SERVICE = Service,
        UIController, UICONTROLLER = UIController,
        Controller, CONTROLLER = Controller
    }

    /// <summary>Short name src uses for <see cref="MetadataRuntimeType"/> values.</summary>
    public static class RT
    {
        public const MetadataRuntimeType Service = MetadataRuntimeType.Service;
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BusinessAttribute : Attribute
    {
        public BusinessAttribute(string name, MetadataRuntimeType type = MetadataRuntimeType.None)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public MetadataRuntimeType Type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GeneratedAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class VersionAttribute : Attribute
    {
        public VersionAttribute(string version) { }
    }
}

namespace VALRELIO.Runtime.Metadata.Common
{
    /// <summary>Transaction kinds; src spells Required/Requires and Supports/Supported.</summary>
    public enum TransactionType
    {
        Required, Requires = Required,
        Supports, Supported = Supports
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionType type) { }
    }
}
