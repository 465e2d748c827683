/*
 * Defines the portal widget entity, whose typed properties read and write values held by the
 * BaseEntity under string keys through EntityExtensions. The P_ constants are those keys,
 * METADATA_NAME is the type name the parameterless constructor passes on, and EntityKey wraps
 * WidgetId in a LongKey. A widget points to its catalog entry through WidgetTypeId and to its
 * creator, and lists WidgetInstance records through LinkProperty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Portal.Entities
{
    /// <summary>
    /// Marked Serializable, so the protected SerializationInfo constructor below is needed to
    /// rebuild instances; the BusinessAttribute carries the same name as METADATA_NAME.
    /// </summary>
    [Serializable]
    [VersionAttribute("1.0.0.0")]
    [GeneratedAttribute]
    [BusinessAttribute("VALRELIO.Portal.Widget", MetadataRuntimeType.Entity)]
    public class Widget : BaseEntity
    {
        /// <summary>
        /// Property key names; each accessor below passes one of these, so renaming a constant
        /// changes which stored value the property reaches.
        /// </summary>
        public const string P_WidgetId = "WidgetId";
        public const string P_Title = "Title";
        public const string P_Url = "Url";
        public const string P_Icon = "Icon";
        public const string P_SmallIcon = "SmallIcon";
        public const string P_IsLocked = "IsLocked";
        public const string P_CreateDate = "CreateDate";
        public const string P_CreateUser = "CreateUser";
        public const string P_UpdateDate = "UpdateDate";
        public const string P_OrderNo = "OrderNo";
        public const string P_LinkProperty = "LinkProperty";
        public const string P_WidgetTypeId = "WidgetTypeId";
        public const string P_CreateType = "CreateType";
        public const string P_DefaultSettings = "DefaultSettings";
        public const string P_TWidget = "TWidget";
        public const string P_EditUrl = "EditUrl";
        public const string P_TemplateContent = "TemplateContent";
        /// <summary>
        /// Type name handed to the base by the parameterless constructor; it matches the name in
        /// the BusinessAttribute above.
        /// </summary>
        public const string METADATA_NAME = "VALRELIO.Portal.Widget";

        /// <summary>
        /// Lets a caller supply a type name other than METADATA_NAME; EntityKey then carries that
        /// name.
        /// </summary>
        public Widget(string typeName)
            : base(typeName)
        {
        }

        public Widget()
            : base(METADATA_NAME)
        {
        }

        /// <summary>
        /// Deserialization constructor needed for the Serializable attribute; all state is restored
        /// by the base.
        /// </summary>
        protected Widget(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Builds a new LongKey on every read from the current TypeName and WidgetId, so a later
        /// change to WidgetId shows in the next key; WidgetId 42 gives a key whose Value is 42.
        /// </summary>
        public LongKey EntityKey
        {
            get
            {
                LongKey key = new LongKey(TypeName);
                key.Value = WidgetId;
                return key;
            }
        }

        public long WidgetId
        {
            get { return EntityExtensions.GetLong(this, P_WidgetId); }
            set { EntityExtensions.SetLong(this, P_WidgetId, value); }
        }

        public string Title
        {
            get { return EntityExtensions.GetString(this, P_Title); }
            set { EntityExtensions.SetString(this, P_Title, value); }
        }

        public string Url
        {
            get { return EntityExtensions.GetString(this, P_Url); }
            set { EntityExtensions.SetString(this, P_Url, value); }
        }

        public string Icon
        {
            get { return EntityExtensions.GetString(this, P_Icon); }
            set { EntityExtensions.SetString(this, P_Icon, value); }
        }

        public string SmallIcon
        {
            get { return EntityExtensions.GetString(this, P_SmallIcon); }
            set { EntityExtensions.SetString(this, P_SmallIcon, value); }
        }

        public bool IsLocked
        {
            get { return EntityExtensions.GetBoolean(this, P_IsLocked); }
            set { EntityExtensions.SetBoolean(this, P_IsLocked, value); }
        }

        public DateTime CreateDate
        {
            get { return EntityExtensions.GetDateTime(this, P_CreateDate); }
            set { EntityExtensions.SetDateTime(this, P_CreateDate, value); }
        }

        /// <summary>
        /// Reference property: the stored value is fetched as an entity and cast to User, so a
        /// value of another type under this key would fail the cast.
        /// </summary>
        public VALRELIO.Org.Entities.User CreateUser
        {
            get { return (VALRELIO.Org.Entities.User)EntityExtensions.GetEntity(this, P_CreateUser); }
            set { EntityExtensions.SetEntity<VALRELIO.Org.Entities.User>(this, P_CreateUser, value); }
        }

        public DateTime UpdateDate
        {
            get { return EntityExtensions.GetDateTime(this, P_UpdateDate); }
            set { EntityExtensions.SetDateTime(this, P_UpdateDate, value); }
        }

        public int OrderNo
        {
            get { return EntityExtensions.GetInteger(this, P_OrderNo); }
            set { EntityExtensions.SetInteger(this, P_OrderNo, value); }
        }

        /// <summary>
        /// Getter only: the related WidgetInstance list is read by key, and there is no setter to
        /// replace it.
        /// </summary>
        public IList<WidgetInstance> LinkProperty
        {
            get { return EntityExtensions.GetList<WidgetInstance>(this, P_LinkProperty); }
        }

        /// <summary>
        /// Despite the Id name this holds the WidgetCatalog entity itself; WidgetCatalog in turn
        /// lists Widget objects under its own LinkProperty.
        /// </summary>
        public WidgetCatalog WidgetTypeId
        {
            get { return (WidgetCatalog)EntityExtensions.GetEntity(this, P_WidgetTypeId); }
            set { EntityExtensions.SetEntity<WidgetCatalog>(this, P_WidgetTypeId, value); }
        }

        public int CreateType
        {
            get { return EntityExtensions.GetInteger(this, P_CreateType); }
            set { EntityExtensions.SetInteger(this, P_CreateType, value); }
        }

        public string DefaultSettings
        {
            get { return EntityExtensions.GetString(this, P_DefaultSettings); }
            set { EntityExtensions.SetString(this, P_DefaultSettings, value); }
        }

        /// <summary>
        /// Reference to a TWidget entity under its own key, typed and cast like the other entity
        /// references.
        /// </summary>
        public TWidget TWidget
        {
            get { return (TWidget)EntityExtensions.GetEntity(this, P_TWidget); }
            set { EntityExtensions.SetEntity<TWidget>(this, P_TWidget, value); }
        }

        public string EditUrl
        {
            get { return EntityExtensions.GetString(this, P_EditUrl); }
            set { EntityExtensions.SetString(this, P_EditUrl, value); }
        }

        public string TemplateContent
        {
            get { return EntityExtensions.GetString(this, P_TemplateContent); }
            set { EntityExtensions.SetString(this, P_TemplateContent, value); }
        }
    }
}
