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
	/// 菜单
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Entity)]
	[Generated]
	[Version("1.0.0.0")]
	public class Menu : BaseEntity
	{
		#region 字段

		public const string P_ID = "ID";
		public const string P_Name = "Name";
		public const string P_MenuItems = "MenuItems";
		public const string P_Creator = "Creator";

		#endregion
		public const string METADATA_NAME = "VALRELIO.Portal.Menu";

		/// <summary>
		/// 构造一个新的Menu
		/// </summary>
		#if Client
		public Menu() : base(METADATA_NAME){}
		#else
		public Menu( string typeName ) : base( typeName ){}
		public Menu() : base( METADATA_NAME ){}
		#endif

		protected Menu( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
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
		///名称
		/// </summary>
		public System.String Name
		{
			get{ return this.GetString( P_Name ); }
			set{ this.SetString( P_Name, value ); }
		}
		/// <summary>
		///菜单项
		/// </summary>
		public IList<VALRELIO.Portal.Entities.MenuItem > MenuItems
		{
			get { return this.GetList<VALRELIO.Portal.Entities.MenuItem >( P_MenuItems ); }
		}
		/// <summary>
		///创建者
		/// </summary>
		public VALRELIO.Org.Entities.User Creator
		{
			get{ return ( VALRELIO.Org.Entities.User )this.GetEntity( P_Creator ) ; }
			set{ this.SetEntity<VALRELIO.Org.Entities.User >( P_Creator , value ); }
		}

		#endregion
	}
}
