/*
 * Entity for a portal page identified by PageId. It ties a page to a MenuItem, a Frame, a
 * department, a layout number and a list of linked Column entities. Scalar fields use inherited
 * typed getters and setters keyed by the P_ constants, entity references are cast from GetEntity,
 * and the column collection comes from GetList<Column>. The parameterless constructor binds the
 * instance to METADATA_NAME, and EntityKey derives from PageId.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;

using VALRELIO.Runtime.Client;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Linq;
using VALRELIO.Runtime.DataObject.Expression;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 门户页实体类
	/// </summary>
	[Serializable][Version("1.0.0.0")][Business("VALRELIO.Portal.PortalPage", MetadataRuntimeType.Basic)]
	[Generated]
	public class PortalPage : BaseEntity
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="typeName">实体类型名称</param>
		public PortalPage(string typeName) : base(typeName){}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public PortalPage():base(METADATA_NAME)
		{
		}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">流环境</param>
        protected PortalPage(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion
		#region 实体主键
		///<summary>
		///实体主键
		///</summary>
		public new LongKey EntityKey {
			// Like Module and ModuleAccess, this key takes its type name from GetTypeName() rather
			// than TypeName. A new LongKey is built on each read and holds the PageId of that
			// moment.
			get { LongKey key = new LongKey(this.GetTypeName()); key.Value=this.PageId; return key; }
		}
		#endregion

		#region 基本属性定义
		/// <summary>
		/// 属性名称：PageId
		/// </summary>
		public const string P_PageId = "PageId";
		
		/// <summary>
		/// 属性名称：CreateDate
		/// </summary>
		public const string P_CreateDate = "CreateDate";
		
		/// <summary>
		/// 属性名称：CreateUser
		/// </summary>
		public const string P_CreateUser = "CreateUser";
		
		/// <summary>
		/// 属性名称：LinkPageToColumn
		/// </summary>
		public const string P_LinkPageToColumn = "LinkPageToColumn";
		
		/// <summary>
		/// 属性名称：MenuItemId
		/// </summary>
		public const string P_MenuItemId = "MenuItemId";
		
		/// <summary>
		/// 属性名称：LayoutID
		/// </summary>
		public const string P_LayoutID = "LayoutID";
		
		/// <summary>
		/// 属性名称：Frame
		/// </summary>
		public const string P_Frame = "Frame";
		
		/// <summary>
		/// 属性名称：Dept
		/// </summary>
		public const string P_Dept = "Dept";

		/// <summary>
		/// 元数据名称
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.PortalPage";
		#endregion

		#region 属性定义

		
		
		/// <summary>
		/// 页ID
		/// </summary>
		public long PageId
		{
			get {
				// PageId is the value EntityKey copies, so a key taken before PageId is set holds
				// the earlier value.
				return this.GetLong(P_PageId);
			} 
			set {
				this.SetLong(P_PageId, value);
			}
		}
		
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime CreateDate
		{
			get {
				return this.GetDateTime(P_CreateDate);
			} 
			set {
				this.SetDateTime(P_CreateDate, value);
			}
		}
		
		/// <summary>
		/// 创建用户
		/// </summary>
		public decimal CreateUser
		{
			get {
				// CreateUser is read with GetDecimal, so it holds a number rather than a User
				// reference as Module.CreateUser does.
				return this.GetDecimal(P_CreateUser);
			} 
			set {
				this.SetDecimal(P_CreateUser, value);
			}
		}
		
		/// <summary>
		/// 链接栏目
		/// </summary>
		public IList<Column> LinkPageToColumn
		{
			get {
				// The property has no setter, so the list reference cannot be replaced through it;
				// callers work with the IList that GetList<Column> returns.
				return this.GetList<Column>(P_LinkPageToColumn);
			} 
		}
		
		/// <summary>
		/// 菜单ID
		/// </summary>
		public MenuItem MenuItemId
		{
			get {
				// The value is a MenuItem entity, not a number: the cast gives null when GetEntity
				// returns null and throws InvalidCastException if another type is stored.
				return (MenuItem)this.GetEntity(P_MenuItemId);
			} 
			set {
				this.SetEntity<MenuItem>(P_MenuItemId, value);
			}
		}
		
		/// <summary>
		/// 布局ID
		/// </summary>
		public long LayoutID
		{
			get {
				// LayoutID is a plain long, unlike Frame and MenuItemId, so reading it returns a
				// number with no entity cast.
				return this.GetLong(P_LayoutID);
			} 
			set {
				this.SetLong(P_LayoutID, value);
			}
		}
		
		/// <summary>
		/// 页面框架
		/// </summary>
		public Frame Frame
		{
			get {
				return (Frame)this.GetEntity(P_Frame);
			} 
			set {
				this.SetEntity<Frame>(P_Frame, value);
			}
		}
		
		/// <summary>
		/// 部门对象
		/// </summary>
		public VALRELIO.Org.Entities.Dept Dept
		{
			get {
				// Dept is the org department type, the same one that OrgFrameConfig.Dept holds,
				// and the cast returns null when GetEntity does.
				return (VALRELIO.Org.Entities.Dept)this.GetEntity(P_Dept);
			} 
			set {
				this.SetEntity<VALRELIO.Org.Entities.Dept>(P_Dept, value);
			}
		}
		#endregion
	}
}
