/*
 * Defines a placed widget instance on a portal page, holding layout state such as order, expanded
 * and resized flags, width and height, plus links to its Widget, Column, PortalPage and a parent
 * instance of the same type. Every property is kept in the base entity under the P_ key names
 * through EntityExtensions, and EntityKey wraps WInstanceId in a LongKey. Widget.LinkProperty
 * lists these instances from the widget side.
 */
using System;
using System.Runtime.Serialization;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Portal.Entities
{
    [Serializable]
    [GeneratedAttribute]
    [BusinessAttribute("VALRELIO.Portal.WidgetInstance", MetadataRuntimeType.Entity)]
    [VersionAttribute("1.0.0.0")]
    public class WidgetInstance : BaseEntity
    {
        /// <summary>
        /// Key names used by the accessors; spellings such as Createdate and Updatedate differ in
        /// case from the CreateDate and UpdateDate keys of Widget, so each entity must use its own
        /// constants.
        /// </summary>
        public const string P_WInstanceId = "WInstanceId";
        public const string P_Title = "Title";
        public const string P_OrderNo = "OrderNo";
        public const string P_Expanded = "Expanded";
        public const string P_Resized = "Resized";
        public const string P_Maximized = "Maximized";
        public const string P_Width = "Width";
        public const string P_Height = "Height";
        public const string P_Createdate = "Createdate";
        public const string P_Updatedate = "Updatedate";
        public const string P_Inherit = "Inherit";
        public const string P_WidgetID = "WidgetID";
        public const string P_Column = "Column";
        public const string P_PortalPage = "PortalPage";
        public const string P_ParentInstance = "ParentInstance";
        public const string P_Settings = "Settings";
        /// <summary>
        /// Type name passed to the base by the parameterless constructor, equal to the
        /// BusinessAttribute name.
        /// </summary>
        public const string METADATA_NAME = "VALRELIO.Portal.WidgetInstance";

        public WidgetInstance(string typeName)
            : base(typeName)
        {
        }

        public WidgetInstance()
            : base(METADATA_NAME)
        {
        }

        protected WidgetInstance(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Built anew on each read; for WInstanceId 7 the key's Value is 7 and its type name is
        /// this entity's TypeName.
        /// </summary>
        public LongKey EntityKey
        {
            get
            {
                LongKey key = new LongKey(TypeName);
                key.Value = WInstanceId;
                return key;
            }
        }

        public long WInstanceId
        {
            get { return EntityExtensions.GetLong(this, P_WInstanceId); }
            set { EntityExtensions.SetLong(this, P_WInstanceId, value); }
        }

        public string Title
        {
            get { return EntityExtensions.GetString(this, P_Title); }
            set { EntityExtensions.SetString(this, P_Title, value); }
        }

        public int OrderNo
        {
            get { return EntityExtensions.GetInteger(this, P_OrderNo); }
            set { EntityExtensions.SetInteger(this, P_OrderNo, value); }
        }

        public bool Expanded
        {
            get { return EntityExtensions.GetBoolean(this, P_Expanded); }
            set { EntityExtensions.SetBoolean(this, P_Expanded, value); }
        }

        public bool Resized
        {
            get { return EntityExtensions.GetBoolean(this, P_Resized); }
            set { EntityExtensions.SetBoolean(this, P_Resized, value); }
        }

        /// <summary>
        /// Unlike Expanded and Resized this value is stored as a string, so it goes through
        /// GetString and SetString rather than the boolean accessors.
        /// </summary>
        public string Maximized
        {
            get { return EntityExtensions.GetString(this, P_Maximized); }
            set { EntityExtensions.SetString(this, P_Maximized, value); }
        }

        /// <summary>
        /// Width and Height are decimals, read and written with the decimal accessors.
        /// </summary>
        public decimal Width
        {
            get { return EntityExtensions.GetDecimal(this, P_Width); }
            set { EntityExtensions.SetDecimal(this, P_Width, value); }
        }

        public decimal Height
        {
            get { return EntityExtensions.GetDecimal(this, P_Height); }
            set { EntityExtensions.SetDecimal(this, P_Height, value); }
        }

        public DateTime Createdate
        {
            get { return EntityExtensions.GetDateTime(this, P_Createdate); }
            set { EntityExtensions.SetDateTime(this, P_Createdate, value); }
        }

        public DateTime Updatedate
        {
            get { return EntityExtensions.GetDateTime(this, P_Updatedate); }
            set { EntityExtensions.SetDateTime(this, P_Updatedate, value); }
        }

        public bool Inherit
        {
            get { return EntityExtensions.GetBoolean(this, P_Inherit); }
            set { EntityExtensions.SetBoolean(this, P_Inherit, value); }
        }

        /// <summary>
        /// Holds the Widget entity itself, not its numeric id, despite the name.
        /// </summary>
        public Widget WidgetID
        {
            get { return (Widget)EntityExtensions.GetEntity(this, P_WidgetID); }
            set { EntityExtensions.SetEntity<Widget>(this, P_WidgetID, value); }
        }

        public Column Column
        {
            get { return (Column)EntityExtensions.GetEntity(this, P_Column); }
            set { EntityExtensions.SetEntity<Column>(this, P_Column, value); }
        }

        public PortalPage PortalPage
        {
            get { return (PortalPage)EntityExtensions.GetEntity(this, P_PortalPage); }
            set { EntityExtensions.SetEntity<PortalPage>(this, P_PortalPage, value); }
        }

        /// <summary>
        /// Self-reference to another WidgetInstance, so instances can form a parent chain; it is
        /// read and cast the same way as the other references.
        /// </summary>
        public WidgetInstance ParentInstance
        {
            get { return (WidgetInstance)EntityExtensions.GetEntity(this, P_ParentInstance); }
            set { EntityExtensions.SetEntity<WidgetInstance>(this, P_ParentInstance, value); }
        }

        /// <summary>
        /// Settings text for this instance, kept apart from the DefaultSettings string on Widget.
        /// </summary>
        public string Settings
        {
            get { return EntityExtensions.GetString(this, P_Settings); }
            set { EntityExtensions.SetString(this, P_Settings, value); }
        }
    }
}
