using System;
using System.Collections.Generic;
using System.Text;
using VALRELIO.Runtime.DataObject.Entity;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 布局格式
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Entity)]
	[Generated]
	[Version("1.0.0.0")]
	public class Layout : BaseEntity
	{
		#region 字段

		public const string P_LayoutId = "LayoutId";
		public const string P_Title = "Title";
		public const string P_LayoutType = "LayoutType";
		public const string P_ColumnCount = "ColumnCount";
		public const string P_OrderNo = "OrderNo";
		public const string P_IsForbidden = "IsForbidden";
		public const string P_CreateDate = "CreateDate";
		public const string P_CreateUser = "CreateUser";
		public const string P_LayoutColumn = "LayoutColumn";

		#endregion
		public const string METADATA_NAME = "VALRELIO.Portal.Layout";

		/// <summary>
		/// 构造一个新的Layout
		/// </summary>
		#if Client
		public Layout() : base(METADATA_NAME){}
		#else
		public Layout( string typeName ) : base( typeName ){}
		public Layout() : base( METADATA_NAME ){}
		#endif

		protected Layout( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
		#region 基本属性

		public LongKey EntityKey
		{
			get
			{ 
				LongKey e = new LongKey(base.TypeName);
		        e.Value	= this.LayoutId;
		        return e;
			}
		}
		/// <summary>
		///布局Id
		/// </summary>
		public System.Int64 LayoutId
		{
			get{ return this.GetLong( P_LayoutId ); }
			set{ this.SetLong( P_LayoutId, value ); }
		}
		/// <summary>
		///标题
		/// </summary>
		public System.String Title
		{
			get{ return this.GetString( P_Title ); }
			set{ this.SetString( P_Title, value ); }
		}
		/// <summary>
		///布局类型
		/// </summary>
		public System.Int32 LayoutType
		{
			get{ return this.GetInteger( P_LayoutType ); }
			set{ this.SetInteger( P_LayoutType, value ); }
		}
		/// <summary>
		///列数
		/// </summary>
		public System.Int32 ColumnCount
		{
			get{ return this.GetInteger( P_ColumnCount ); }
			set{ this.SetInteger( P_ColumnCount, value ); }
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
		///是否禁用
		/// </summary>
		public System.String IsForbidden
		{
			get{ return this.GetString( P_IsForbidden ); }
			set{ this.SetString( P_IsForbidden, value ); }
		}
		/// <summary>
		///创建日期
		/// </summary>
		public System.DateTime CreateDate
		{
			get{ return this.GetDateTime( P_CreateDate ); }
			set{ this.SetDateTime( P_CreateDate, value ); }
		}
		/// <summary>
		///创建人
		/// </summary>
		public VALRELIO.Org.Entities.User CreateUser
		{
			get{ return ( VALRELIO.Org.Entities.User )this.GetEntity( P_CreateUser ) ; }
			set{ this.SetEntity<VALRELIO.Org.Entities.User >( P_CreateUser , value ); }
		}
		/// <summary>
		///布局列集合
		/// </summary>
		public IList<VALRELIO.Portal.Entities.LayoutColumn > LayoutColumn
		{
			get { return this.GetList<VALRELIO.Portal.Entities.LayoutColumn >( P_LayoutColumn ); }
		}

		#endregion
	}
}
