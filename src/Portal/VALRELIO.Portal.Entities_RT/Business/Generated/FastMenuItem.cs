using System;
using VALRELIO.Runtime.DataObject.Entity;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 快速菜单项
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Entity)]
	[Generated]
	[Version("1.0.0.0")]
	public class FastMenuItem : BaseEntity
	{
		#region 字段

		public const string P_ID = "ID";
		public const string P_FastMenu = "FastMenu";
		public const string P_OrderNo = "OrderNo";
		public const string P_MenuItem = "MenuItem";

		#endregion
		public const string METADATA_NAME = "VALRELIO.Portal.FastMenuItem";

		/// <summary>
		/// 构造一个新的FastMenuItem
		/// </summary>
		#if Client
		public FastMenuItem() : base(METADATA_NAME){}
		#else
		public FastMenuItem( string typeName ) : base( typeName ){}
		public FastMenuItem() : base( METADATA_NAME ){}
		#endif

		protected FastMenuItem( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
		#region 基本属性

		public LongKey EntityKey
		{
			get
			{ 
				LongKey e = new LongKey(this.GetTypeName());
		        e.Value	= this.ID;
		        return e;
			}
		}
		/// <summary>
		///编码
		/// </summary>
		public System.Int64 ID
		{
			get{ return this.GetLong( P_ID ); }
			set{ this.SetLong( P_ID, value ); }
		}
		/// <summary>
		///快速菜单
		/// </summary>
		public VALRELIO.Portal.Entities.FastMenu FastMenu
		{
			get{ return ( VALRELIO.Portal.Entities.FastMenu )this.GetEntity( P_FastMenu ) ; }
			set{ this.SetEntity<VALRELIO.Portal.Entities.FastMenu >( P_FastMenu , value ); }
		}
		/// <summary>
		///排序序号
		/// </summary>
		public System.Int32 OrderNo
		{
			get{ return this.GetInteger( P_OrderNo ); }
			set{ this.SetInteger( P_OrderNo, value ); }
		}
		/// <summary>
		///菜单项
		/// </summary>
		public MenuItem MenuItem
		{
			get{ return ( MenuItem )this.GetEntity( P_MenuItem ) ; }
			set{ this.SetEntity<MenuItem >( P_MenuItem , value ); }
		}

		#endregion
	}
}
