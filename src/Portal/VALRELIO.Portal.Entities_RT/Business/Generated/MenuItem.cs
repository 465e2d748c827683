using System;
using VALRELIO.Runtime.DataObject.Entity;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 菜单项
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Entity)]
	[Generated]
	[Version("1.0.0.0")]
	public class MenuItem : BaseTree
	{
		#region 字段

public const string P_IsFastMenu = "IsFastMenu";
public const string P_Module = "Module";
public const string P_Menu = "Menu";
public const string P_IsCategory = "IsCategory";
public const string P_FastMenuOrder = "FastMenuOrder";
public const string P_IsDelete = "IsDelete";
#endregion
		public const string METADATA_NAME = "VALRELIO.Portal.MenuItem";

        /// <summary>
        /// 构造一个新的MenuItem
        /// </summary>
		#if Client
		public MenuItem() : base(METADATA_NAME){}
		#else
        public MenuItem(string typeName) : base(typeName) { }
        public MenuItem() : base(METADATA_NAME) { }
		#endif

        protected MenuItem(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#region 基本属性

		public LongKey EntityKey
		{
			get
			{ 
				LongKey e = new LongKey(this.GetTypeName());
		        e.Value	= this.ID;
		        return e;
			}
		}/// <summary>
///是否快速菜单
/// </summary>
public System.Boolean IsFastMenu
{
get{ return this.GetBoolean( P_IsFastMenu ); }
set{ this.SetBoolean( P_IsFastMenu, value ); }
}
/// <summary>
///功能模块
/// </summary>
public VALRELIO.Portal.Entities.Module Module
{
get{ return ( VALRELIO.Portal.Entities.Module )this.GetEntity( P_Module ) ; }
set{ this.SetEntity<VALRELIO.Portal.Entities.Module >( P_Module , value ); }
}
/// <summary>
///菜单
/// </summary>
public VALRELIO.Portal.Entities.Menu Menu
{
get{ return ( VALRELIO.Portal.Entities.Menu )this.GetEntity( P_Menu ) ; }
set{ this.SetEntity<VALRELIO.Portal.Entities.Menu >( P_Menu , value ); }
}
/// <summary>
///是否分类节点
/// </summary>
public System.Boolean IsCategory
{
get{ return this.GetBoolean( P_IsCategory ); }
set{ this.SetBoolean( P_IsCategory, value ); }
}
/// <summary>
///快速菜单排序
/// </summary>
public System.Int32 FastMenuOrder
{
get{ return this.GetInteger( P_FastMenuOrder ); }
set{ this.SetInteger( P_FastMenuOrder, value ); }
}
    /// <summary>
///是否已删除
/// </summary>
public System.Boolean IsDelete
{
get{ return this.GetBoolean( P_IsDelete ); }
set{ this.SetBoolean( P_IsDelete, value ); }
}

		#endregion
	}
}
