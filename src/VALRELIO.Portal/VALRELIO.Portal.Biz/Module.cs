using System;
using System.Text;
using System.Data;
using System.Runtime.Serialization;

using VALRELIO.Runtime.Client;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Linq;
using VALRELIO.Runtime.DataObject.Expression;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Org.Entities;
using VALRELIO.Services.Common.Entities;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 动态栏目表实体类
	/// </summary>
	[Serializable][Version("1.0.0.0")][Business("VALRELIO.Portal.Module", MetadataRuntimeType.Basic)]
	[Generated]
	public class Module : BaseEntity
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="typeName">实体类型名称</param>
		public Module(string typeName) : base(typeName){}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public Module():base(METADATA_NAME)
		{
		}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">流环境</param>
        protected Module(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion
		#region 实体主键
		///<summary>
		///实体主键
		///</summary>
		public new LongKey EntityKey {
			// The key is rebuilt on every read from GetTypeName() and the current ModuleId, so a
			// key taken before ModuleId changes keeps the old value. Because it is declared with
			// new rather than override, code holding this object as BaseEntity gets the base
			// EntityKey, not this one.
			get { LongKey key = new LongKey(this.GetTypeName()); key.Value=this.ModuleId; return key; }
		}
		#endregion

		#region 基本属性定义
		/// <summary>
		/// 属性名称：ModuleId
		/// </summary>
		public const string P_ModuleId = "ModuleId";
		
		/// <summary>
		/// 属性名称：ModuleCode
		/// </summary>
		public const string P_ModuleCode = "ModuleCode";
		
		/// <summary>
		/// 属性名称：ModuleName
		/// </summary>
		public const string P_ModuleName = "ModuleName";
		
		/// <summary>
		/// 属性名称：LinkUrl
		/// </summary>
		public const string P_LinkUrl = "LinkUrl";
		
		/// <summary>
		/// 属性名称：OrderNo
		/// </summary>
		public const string P_OrderNo = "OrderNo";
		
		/// <summary>
		/// 属性名称：ModuleType
		/// </summary>
		public const string P_ModuleType = "ModuleType";
		
		/// <summary>
		/// 属性名称：Enabled
		/// </summary>
		public const string P_Enabled = "Enabled";
		
		/// <summary>
		/// 属性名称：Deleted
		/// </summary>
		public const string P_Deleted = "Deleted";
		
		/// <summary>
		/// 属性名称：Description
		/// </summary>
		public const string P_Description = "Description";
		
		/// <summary>
		/// 属性名称：IsCustom
		/// </summary>
		public const string P_IsCustom = "IsCustom";
		
		/// <summary>
		/// 属性名称：ModuleCategory
		/// </summary>
		public const string P_ModuleCategory = "ModuleCategory";
		
		/// <summary>
		/// 属性名称：DeleteDate
		/// </summary>
		public const string P_DeleteDate = "DeleteDate";
		
		/// <summary>
		/// 属性名称：CreateDate
		/// </summary>
		public const string P_CreateDate = "CreateDate";
		
		/// <summary>
		/// 属性名称：CreateUser
		/// </summary>
		public const string P_CreateUser = "CreateUser";
		
		/// <summary>
		/// 属性名称：BizFullcode
		/// </summary>
		public const string P_BizFullcode = "BizFullcode";
		
		/// <summary>
		/// 属性名称：Trustsetting
		/// </summary>
		public const string P_Trustsetting = "Trustsetting";
		/// <summary>
		/// 属性名称：PermissionControl
		/// </summary>
		public const string P_PermissionControl = "PermissionControl";

		/// <summary>
		/// 元数据名称
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.Module";
		#endregion

		#region 属性定义

		
		
		/// <summary>
		/// 栏目ID
		/// </summary>
		public long ModuleId
		{
			get {
				// Reads and writes go through the name in P_ModuleId, so the getter and setter
				// must use the same constant or the value is stored under one name and read from
				// another.
				return this.GetLong(P_ModuleId);
			} 
			set {
				this.SetLong(P_ModuleId, value);
			}
		}
		
		/// <summary>
		/// 栏目编号
		/// </summary>
		public string ModuleCode
		{
			get {
				return this.GetString(P_ModuleCode);
			} 
			set {
				this.SetString(P_ModuleCode, value);
			}
		}
		
		/// <summary>
		/// 栏目名称
		/// </summary>
		public string ModuleName
		{
			get {
				return this.GetString(P_ModuleName);
			} 
			set {
				this.SetString(P_ModuleName, value);
			}
		}
		
		/// <summary>
		/// 栏目链接
		/// </summary>
		public string LinkUrl
		{
			get {
				return this.GetString(P_LinkUrl);
			} 
			set {
				this.SetString(P_LinkUrl, value);
			}
		}
		
		/// <summary>
		/// 排序号
		/// </summary>
		public int OrderNo
		{
			get {
				return this.GetInteger(P_OrderNo);
			} 
			set {
				this.SetInteger(P_OrderNo, value);
			}
		}
		
		/// <summary>
		/// 栏目类型
		/// </summary>
		public ModuleType ModuleType
		{
			get {
				// If the stored entity is null, the cast returns null. If the stored entity is of
				// any other type, the cast throws InvalidCastException.
				return (ModuleType)this.GetEntity(P_ModuleType);
			} 
			set {
				this.SetEntity<ModuleType>(P_ModuleType, value);
			}
		}
		
		/// <summary>
		/// 是否可用
		/// </summary>
		public bool Enabled
		{
			get {
				return this.GetBoolean(P_Enabled);
			} 
			set {
				this.SetBoolean(P_Enabled, value);
			}
		}
		
		/// <summary>
		/// 是否已删除
		/// </summary>
		public bool Deleted
		{
			get {
				return this.GetBoolean(P_Deleted);
			} 
			set {
				this.SetBoolean(P_Deleted, value);
			}
		}
		
		/// <summary>
		/// 描述
		/// </summary>
		public string Description
		{
			get {
				return this.GetString(P_Description);
			} 
			set {
				this.SetString(P_Description, value);
			}
		}
		
		/// <summary>
		/// 是否为自定义栏目
		/// </summary>
		public bool IsCustom
		{
			get {
				return this.GetBoolean(P_IsCustom);
			} 
			set {
				this.SetBoolean(P_IsCustom, value);
			}
		}
		
		/// <summary>
		/// 栏目类别
		/// </summary>
		public VALRELIO.Services.Common.Entities.ModuleTree ModuleCategory
		{
			get {
				// The type is fully qualified here, so this property always resolves to the
				// ModuleTree in VALRELIO.Services.Common.Entities.
				return (VALRELIO.Services.Common.Entities.ModuleTree)this.GetEntity(P_ModuleCategory);
			} 
			set {
				this.SetEntity<VALRELIO.Services.Common.Entities.ModuleTree>(P_ModuleCategory, value);
			}
		}
		
		/// <summary>
		/// 删除时间
		/// </summary>
		public DateTime DeleteDate
		{
			get {
				// This is a non-nullable DateTime, so this getter cannot report an unset delete
				// time as null.
				return this.GetDateTime(P_DeleteDate);
			} 
			set {
				this.SetDateTime(P_DeleteDate, value);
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
		public VALRELIO.Org.Entities.User CreateUser
		{
			get {
				return (VALRELIO.Org.Entities.User)this.GetEntity(P_CreateUser);
			} 
			set {
				this.SetEntity<VALRELIO.Org.Entities.User>(P_CreateUser, value);
			}
		}
		
		/// <summary>
		/// 业务编码
		/// </summary>
		public string BizFullcode
		{
			// The stored name is "BizFullcode" with a lowercase c, while ModuleAccess uses
			// "BizFullCode". Code that copies between the two must use each class's own constant.
			get {
				return this.GetString(P_BizFullcode);
			} 
			set {
				this.SetString(P_BizFullcode, value);
			}
		}
		
		/// <summary>
		/// 授权配置JSON序列化
		/// </summary>
		public string Trustsetting
		{
			get {
				// The JSON text is kept as a plain string. It is not parsed or validated here, so
				// malformed text is stored as given.
				return this.GetString(P_Trustsetting);
			} 
			set {
				this.SetString(P_Trustsetting, value);
			}
		}
		/// <summary>
		/// 是否启用权限控制
		/// </summary>
		public bool PermissionControl
		{
			get {
				return this.GetBoolean(P_PermissionControl);
			} 
			set {
				this.SetBoolean(P_PermissionControl, value);
			}
		}
		#endregion
	}
}
