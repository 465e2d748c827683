using System;
using System.Collections.Generic;
using VALRELIO.Runtime.DataObject.Entity;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 快速菜单
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Entity)]
	[Generated]
	[Version("1.0.0.0")]
	public class FastMenu : BaseEntity
	{
		#region 字段

		public const string P_ID = "ID";
		public const string P_User = "User";
		public const string P_FastMenuItem = "FastMenuItem";
		public const string P_MenuID = "MenuID";
		public const string P_Frame = "Frame";
		public const string P_Dept = "Dept";

		#endregion
		public const string METADATA_NAME = "VALRELIO.Portal.FastMenu";

		/// <summary>
		/// 构造一个新的FastMenu
		/// </summary>
		#if Client
		public FastMenu() : base(METADATA_NAME){}
		#else
		public FastMenu( string typeName ) : base( typeName ){}
		public FastMenu() : base( METADATA_NAME ){}
		#endif

		protected FastMenu( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
		#region 基本属性

		public LongKey EntityKey
		{
			get
			{ 
				LongKey e = new LongKey(base.TypeName);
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
		///用户
		/// </summary>
		public VALRELIO.Org.Entities.User User
		{
			get{ return ( VALRELIO.Org.Entities.User )this.GetEntity( P_User ) ; }
			set{ this.SetEntity<VALRELIO.Org.Entities.User >( P_User , value ); }
		}
		/// <summary>
		///快速菜单项
		/// </summary>
		public IList<VALRELIO.Portal.Entities.FastMenuItem > FastMenuItem
		{
			get { return this.GetList<VALRELIO.Portal.Entities.FastMenuItem >( P_FastMenuItem ); }
		}
		/// <summary>
		///菜单编号
		/// </summary>
		public System.Int64 MenuID
		{
			get{ return this.GetLong( P_MenuID ); }
			set{ this.SetLong( P_MenuID, value ); }
		}
		/// <summary>
		///框架
		/// </summary>
		public Frame Frame
		{
			get{ return ( Frame )this.GetEntity( P_Frame ) ; }
			set{ this.SetEntity<Frame >( P_Frame , value ); }
		}
		/// <summary>
		///部门
		/// </summary>
		public VALRELIO.Org.Entities.Dept Dept
		{
			get{ return ( VALRELIO.Org.Entities.Dept )this.GetEntity( P_Dept ) ; }
			set{ this.SetEntity<VALRELIO.Org.Entities.Dept >( P_Dept , value ); }
		}

		#endregion
	}
}
