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
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 栏目访问统计实体类
	/// </summary>
	[Serializable][Version("1.0.0.0")][Business("VALRELIO.Portal.ModuleAccess", MetadataRuntimeType.Basic)]
	[Generated]
	public class ModuleAccess : BaseEntity
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="typeName">实体类型名称</param>
		public ModuleAccess(string typeName) : base(typeName){}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ModuleAccess():base(METADATA_NAME)
		{
		}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">流环境</param>
        protected ModuleAccess(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion
		#region 实体主键
		///<summary>
		///实体主键
		///</summary>
		public new LongKey EntityKey {
			// The key comes from Id, not ModuleId. Many access rows can share one ModuleId, but
			// each row has its own Id. Because of new, a BaseEntity reference sees the base key
			// instead.
			get { LongKey key = new LongKey(this.GetTypeName()); key.Value=this.Id; return key; }
		}
		#endregion

		#region 基本属性定义
		/// <summary>
		/// 属性名称：Id
		/// </summary>
		public const string P_Id = "Id";
		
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
		/// 属性名称：BizFullCode
		/// </summary>
		public const string P_BizFullCode = "BizFullCode";
		
		/// <summary>
		/// 属性名称：UserID
		/// </summary>
		public const string P_UserID = "UserID";
		
		/// <summary>
		/// 属性名称：UserName
		/// </summary>
		public const string P_UserName = "UserName";
		
		/// <summary>
		/// 属性名称：AccessTime
		/// </summary>
		public const string P_AccessTime = "AccessTime";

		/// <summary>
		/// 元数据名称
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.ModuleAccess";
		#endregion

		#region 属性定义

		
		
		/// <summary>
		/// 主键
		/// </summary>
		public long Id
		{
			get {
				return this.GetLong(P_Id);
			} 
			set {
				this.SetLong(P_Id, value);
			}
		}
		
		/// <summary>
		/// 栏目ID
		/// </summary>
		public long ModuleId
		{
			// The module is held as a bare long, not a Module reference, so reading it loads no
			// Module entity.
			get {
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
			// ModuleCode, ModuleName and LinkUrl are separate fields of this entity. They are not
			// read through the Module that ModuleId points to.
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
		/// 业务全编码
		/// </summary>
		public string BizFullCode
		{
			get {
				// The stored name is "BizFullCode" with a capital C, unlike Module's
				// "BizFullcode".
				return this.GetString(P_BizFullCode);
			} 
			set {
				this.SetString(P_BizFullCode, value);
			}
		}
		
		/// <summary>
		/// 用户ID
		/// </summary>
		public long UserID
		{
			// The user is kept as a plain long, and UserName is a separate string. Setting one
			// does not update the other.
			get {
				return this.GetLong(P_UserID);
			} 
			set {
				this.SetLong(P_UserID, value);
			}
		}
		
		/// <summary>
		/// 用户名称
		/// </summary>
		public string UserName
		{
			get {
				return this.GetString(P_UserName);
			} 
			set {
				this.SetString(P_UserName, value);
			}
		}
		
		/// <summary>
		/// 访问时间
		/// </summary>
		public DateTime AccessTime
		{
			get {
				return this.GetDateTime(P_AccessTime);
			} 
			set {
				this.SetDateTime(P_AccessTime, value);
			}
		}
		#endregion
	}
}
