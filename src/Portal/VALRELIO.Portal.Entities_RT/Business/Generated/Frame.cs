using System;
using System.Text;
using VALRELIO.Runtime.DataObject.Entity;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 栏目
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Entity)]
	[Generated]
	[Version("1.0.0.0")]
	public class Frame : BaseEntity
	{
		#region 字段

		public const string P_Name = "Name";
		public const string P_OrderNo = "OrderNo";
		public const string P_FrameType = "FrameType";
		public const string P_HideBanner = "HideBanner";
		public const string P_Creator = "Creator";
		public const string P_Released = "Released";
		public const string P_Banner = "Banner";
		public const string P_ID = "ID";
		public const string P_Menu = "Menu";

		#endregion
		public const string METADATA_NAME = "VALRELIO.Portal.Frame";

		/// <summary>
		/// 构造一个新的Frame
		/// </summary>
		#if Client
		public Frame() : base(METADATA_NAME){}
		#else
		public Frame( string typeName ) : base( typeName ){}
		public Frame() : base( METADATA_NAME ){}
		#endif

		protected Frame( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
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
		///名称
		/// </summary>
		public System.String Name
		{
			get{ return this.GetString( P_Name ); }
			set{ this.SetString( P_Name, value ); }
		}
		/// <summary>
		///排序号
		/// </summary>
		public System.Int32 OrderNo
		{
			get{ return this.GetInteger( P_OrderNo ); }
			set{ this.SetInteger( P_OrderNo, value ); }
		}
		/// <summary>
		///栏目类型
		/// </summary>
		public VALRELIO.Portal.Entities.FrameType FrameType
		{
			get{ return ( VALRELIO.Portal.Entities.FrameType )this.Get( P_FrameType ) ; }
			set{ this.Set( P_FrameType , value ); }
		}
		/// <summary>
		///是否隐藏横幅
		/// </summary>
		public System.Boolean HideBanner
		{
			get{ return this.GetBoolean( P_HideBanner ); }
			set{ this.SetBoolean( P_HideBanner, value ); }
		}
		/// <summary>
		///创建者
		/// </summary>
		public VALRELIO.Org.Entities.User Creator
		{
			get{ return ( VALRELIO.Org.Entities.User )this.GetEntity( P_Creator ) ; }
			set{ this.SetEntity<VALRELIO.Org.Entities.User >( P_Creator , value ); }
		}
		/// <summary>
		///是否发布
		/// </summary>
		public System.Boolean Released
		{
			get{ return this.GetBoolean( P_Released ); }
			set{ this.SetBoolean( P_Released, value ); }
		}
		/// <summary>
		///横幅
		/// </summary>
		public Banner Banner
		{
			get{ return ( Banner )this.GetEntity( P_Banner ) ; }
			set{ this.SetEntity<Banner >( P_Banner , value ); }
		}
		/// <summary>
		///栏目Id
		/// </summary>
		public System.Int64 ID
		{
			get{ return this.GetLong( P_ID ); }
			set{ this.SetLong( P_ID, value ); }
		}
		/// <summary>
		///菜单
		/// </summary>
		public Menu Menu
		{
			get{ return ( Menu )this.GetEntity( P_Menu ) ; }
			set{ this.SetEntity<Menu >( P_Menu , value ); }
		}

		#endregion
	}
}
