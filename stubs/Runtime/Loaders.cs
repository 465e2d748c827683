// Stand-in for VALRELIO.Runtime.Core.Loaders (metadata attributes of the VALRELIO runtime).
using System;

namespace VALRELIO.Runtime.Core.Loaders
{
    /// <summary>Kinds of metadata a business type registers as.</summary>
    public enum MetadataRuntimeType
    {
        None, Entity, Memory, Basic, Enum, Template, BizStructure, Biz, Client, WinWeb, DataService,
        Service, UIController, Controller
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
    /// <summary>Transaction kinds.</summary>
    public enum TransactionType
    {
        Required, Supports
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionType type) { }
    }
}
