/*
 * Defines the widget catalog entity, a named, ordered group that lists Widget objects through
 * LinkProperty while each Widget refers to its catalog through its WidgetTypeId property. Its
 * properties are stored in the base entity under the P_ key names via EntityExtensions, and
 * EntityKey wraps WidgetTypeID in a LongKey.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Portal.Entities
{
    [Serializable]
    [GeneratedAttribute]
    [VersionAttribute("1.0.0.0")]
    [BusinessAttribute("VALRELIO.Portal.WidgetCatalog", MetadataRuntimeType.Entity)]
    public class WidgetCatalog : BaseEntity
    {
        /// <summary>
        /// Key names for the properties below; note the capital ID here, which differs from the
        /// WidgetTypeId key in Widget, so the two keys are not interchangeable.
        /// </summary>
        public const string P_WidgetTypeID = "WidgetTypeID";
        public const string P_WidgetTypeName = "WidgetTypeName";
        public const string P_OrderNo = "OrderNo";
        public const string P_CreateDate = "CreateDate";
        public const string P_CreateUser = "CreateUser";
        public const string P_LinkProperty = "LinkProperty";
        public const string METADATA_NAME = "VALRELIO.Portal.WidgetCatalog";

        public WidgetCatalog(string typeName)
            : base(typeName)
        {
        }

        public WidgetCatalog()
            : base(METADATA_NAME)
        {
        }

        protected WidgetCatalog(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Creates a fresh LongKey on each read from TypeName and the current WidgetTypeID.
        /// </summary>
        public LongKey EntityKey
        {
            get
            {
                LongKey key = new LongKey(TypeName);
                key.Value = WidgetTypeID;
                return key;
            }
        }

        public long WidgetTypeID
        {
            get { return EntityExtensions.GetLong(this, P_WidgetTypeID); }
            set { EntityExtensions.SetLong(this, P_WidgetTypeID, value); }
        }

        public string WidgetTypeName
        {
            get { return EntityExtensions.GetString(this, P_WidgetTypeName); }
            set { EntityExtensions.SetString(this, P_WidgetTypeName, value); }
        }

        public int OrderNo
        {
            get { return EntityExtensions.GetInteger(this, P_OrderNo); }
            set { EntityExtensions.SetInteger(this, P_OrderNo, value); }
        }

        public DateTime CreateDate
        {
            get { return EntityExtensions.GetDateTime(this, P_CreateDate); }
            set { EntityExtensions.SetDateTime(this, P_CreateDate, value); }
        }

        /// <summary>
        /// Creator reference, stored and cast as a User entity from the Org entities.
        /// </summary>
        public VALRELIO.Org.Entities.User CreateUser
        {
            get { return (VALRELIO.Org.Entities.User)EntityExtensions.GetEntity(this, P_CreateUser); }
            set { EntityExtensions.SetEntity<VALRELIO.Org.Entities.User>(this, P_CreateUser, value); }
        }

        /// <summary>
        /// Read-only list of Widget entities fetched by key; there is no setter.
        /// </summary>
        public IList<Widget> LinkProperty
        {
            get { return EntityExtensions.GetList<Widget>(this, P_LinkProperty); }
        }
    }
}
