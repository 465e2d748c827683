using System;
using VALRELIO.Runtime.DataObject.Entity;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 布局列
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Entity)]
	[Generated]
	[Version("1.0.0.0")]
	public class LayoutColumn : BaseEntity
	{
		#region 字段

		public const string P_LayoutcolumnId = "LayoutcolumnId";
		public const string P_ColumnWidth = "ColumnWidth";
		public const string P_Rowspan = "Rowspan";
		public const string P_Colspan = "Colspan";
		public const string P_OrderNo = "OrderNo";
		public const string P_LayoutId = "LayoutId";

		#endregion
		public const string METADATA_NAME = "VALRELIO.Portal.LayoutColumn";

		/// <summary>
		/// 构造一个新的LayoutColumn
		/// </summary>
		#if Client
		public LayoutColumn() : base(METADATA_NAME){}
		#else
		public LayoutColumn( string typeName ) : base( typeName ){}
		public LayoutColumn() : base( METADATA_NAME ){}
		#endif

		protected LayoutColumn( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
		#region 基本属性

		public LongKey EntityKey
		{
			get
			{ 
				LongKey e = new LongKey(this.GetTypeName());
		        e.Value	= this.LayoutcolumnId;
		        return e;
			}
		}
		public System.Int64 LayoutcolumnId
		{
			get{ return this.GetLong( P_LayoutcolumnId ); }
			set{ this.SetLong( P_LayoutcolumnId, value ); }
		}
		/// <summary>
		///列宽
		/// </summary>
		public System.Decimal ColumnWidth
		{
			get{ return this.GetDecimal( P_ColumnWidth ); }
			set{ this.SetDecimal( P_ColumnWidth, value ); }
		}
		/// <summary>
		///行合并数
		/// </summary>
		public System.Int32 Rowspan
		{
			get{ return this.GetInteger( P_Rowspan ); }
			set{ this.SetInteger( P_Rowspan, value ); }
		}
		/// <summary>
		///列合并数
		/// </summary>
		public System.Int32 Colspan
		{
			get{ return this.GetInteger( P_Colspan ); }
			set{ this.SetInteger( P_Colspan, value ); }
		}
		/// <summary>
		///排序
		/// </summary>
		public System.Int32 OrderNo
		{
			get{ return this.GetInteger( P_OrderNo ); }
			set{ this.SetInteger( P_OrderNo, value ); }
		}
		/// <summary>
		///布局
		/// </summary>
		public Layout LayoutId
		{
			get{ return ( Layout )this.GetEntity( P_LayoutId ) ; }
			set{ this.SetEntity<Layout >( P_LayoutId , value ); }
		}

		#endregion
	}
}
