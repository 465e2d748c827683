/*
 * Defines the layout column entity as a property bag on BaseEntity, storing each value under the
 * key in its P_ constant through typed getters and setters. The type name comes from
 * METADATA_NAME, the same string as the Business attribute, unless the string constructor is given
 * another. Column_Id is the value EntityKey wraps. Despite its name, PortalPageId holds the owning
 * PortalPage entity rather than a number.
 */
using System;
using System.Runtime.Serialization;

using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Portal.Entities
{
    /// <summary>
    /// 列	
    /// </summary>
    [Serializable]
    [Business("VALRELIO.Portal.Column", MetadataRuntimeType.Memory)]
    [Generated]
    [Version("1.0.0.0")]
    public class Column : BaseEntity
    {  
        #region Constants for Properties

        /// <summary>
        /// 属性“Column_Id”的名称。
        /// </summary>
        public const string P_Column_Id = "Column_Id";
        /// <summary>
        /// 属性“Column_width”的名称。
        /// </summary>
        public const string P_Column_width = "Column_width";
        /// <summary>
        /// 属性“Rowspan”的名称。
        /// </summary>
        public const string P_Rowspan = "Rowspan";
        /// <summary>
        /// 属性“Colspan”的名称。
        /// </summary>
        public const string P_Colspan = "Colspan";
        /// <summary>
        /// 属性“OrderNo”的名称。
        /// </summary>
        public const string P_OrderNo = "OrderNo";
        /// <summary>
        /// 属性“PortalPageId”的名称。
        /// </summary>
        public const string P_PortalPageId = "PortalPageId";
        #endregion

        #region Constants for Entity

        /// <summary>
        /// The parameterless constructor passes this to BaseEntity as the type name.
        /// </summary>
        public const string METADATA_NAME = "VALRELIO.Portal.Column";
        #endregion

        #region Constructors

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Column(string typeName)
            : base(typeName)
        {
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Column()
            : base(METADATA_NAME)
        {
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 <see cref="System.Runtime.Serialization.SerializationInfo"></see>。</param>
        /// <param name="context">此序列化的目标。</param>
        protected Column(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// 获取实体的主键。
        /// </summary>
        public LongKey EntityKey
        {
            get
            {
                // Built fresh on each read from GetTypeName() and the current Column_Id, so it
                // follows later changes to Column_Id.
                return new LongKey(this.GetTypeName()) { Value = this.Column_Id };
            }
        }

        /// <summary>
        /// Column_Id	
        /// </summary>
        public Int64 Column_Id
        {
            get
            {
                // Column_Id is the column's key value, stored as Int64 through GetLong and
                // SetLong.
                return this.GetLong(P_Column_Id);
            }
            set
            {
                this.SetLong(P_Column_Id, value);
            }
        }
        /// <summary>
        /// Column_width	
        /// </summary>
        public Decimal Column_width
        {
            get
            {
                // Width is kept as Decimal through GetDecimal and SetDecimal, so fractional widths
                // are stored as given.
                return this.GetDecimal(P_Column_width);
            }
            set
            {
                this.SetDecimal(P_Column_width, value);
            }
        }
        /// <summary>
        /// Rowspan	
        /// </summary>
        public Int32 Rowspan
        {
            get
            {
                // Rowspan and Colspan are plain Int32 values stored under their own keys.
                return this.GetInteger(P_Rowspan);
            }
            set
            {
                this.SetInteger(P_Rowspan, value);
            }
        }
        /// <summary>
        /// Colspan	
        /// </summary>
        public Int32 Colspan
        {
            get
            {
                return this.GetInteger(P_Colspan);
            }
            set
            {
                this.SetInteger(P_Colspan, value);
            }
        }
        /// <summary>
        /// 顺序号	
        /// </summary>
        public Int32 OrderNo
        {
            get
            {
                // OrderNo is stored as Int32 under P_OrderNo.
                return this.GetInteger(P_OrderNo);
            }
            set
            {
                this.SetInteger(P_OrderNo, value);
            }
        }
        /// <summary>
        ///  页面ID对应Frame中PageLayoutId
        /// </summary>
        public PortalPage PortalPageId
        {
            get
            {
                // Returns the referenced PortalPage, cast from GetEntity. The result is null when
                // no page is set, so callers check it before reading its members.
                return (PortalPage)(this.GetEntity(P_PortalPageId));
            }
            set
            {
                // Takes a PortalPage entity, not an id, and stores it as a typed entity reference.
                this.SetEntity<PortalPage>(P_PortalPageId, value);
            }
        }
        #endregion
    }
}
