/*
 * Entity for a column authorization record of metadata type VALRELIO.Portal.ModuleAuthPermission.
 * It builds on BizObjPermission and adds a long ID and a FilerKey string. Both properties read and
 * write through inherited typed accessors keyed by the P_ name constants. The parameterless
 * constructor binds the instance to METADATA_NAME.
 */
using System;
using System.Text;
using System.Data;
using System.Runtime.Serialization;

using VALRELIO.Runtime.Client;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Linq;
using VALRELIO.Runtime.DataObject.Expression;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Auth.Biz.Entities;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 栏目授权实体类
	/// </summary>
	[Serializable][Version("1.0.0.0")][Business("VALRELIO.Portal.ModuleAuthPermission", MetadataRuntimeType.Basic)]
	[Generated]
	public class ModuleAuthPermission : BizObjPermission
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="typeName">实体类型名称</param>
		public ModuleAuthPermission(string typeName) : base(typeName){}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ModuleAuthPermission():base(METADATA_NAME)
		{
		}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">流环境</param>
        protected ModuleAuthPermission(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion
		#region 实体主键
		///<summary>
		///实体主键
		///</summary>
		public new LongKey EntityKey {
			// A fresh LongKey is built on every read from the runtime TypeName and the current ID,
			// so a key taken before ID is assigned keeps the earlier value. Because it is declared
			// with new, it hides the base EntityKey only when the object is used through a
			// ModuleAuthPermission-typed reference.
			get { LongKey key = new LongKey(this.TypeName); key.Value=this.ID; return key; }
		}
		#endregion

		#region 基本属性定义
		/// <summary>
		/// 属性名称：ID
		/// </summary>
		public const string P_ID = "ID";
		
		/// <summary>
		/// 属性名称：FilerKey
		/// </summary>
		public const string P_FilerKey = "FilerKey";

		/// <summary>
		/// 元数据名称
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.ModuleAuthPermission";
		#endregion

		#region 属性定义

		
		
		/// <summary>
		/// ID
		/// </summary>
		public long ID
		{
			get {
				// The string passed must equal the metadata property name "ID"; changing P_ID
				// points both accessors at a different stored property.
				return this.GetLong(P_ID);
			} 
			set {
				this.SetLong(P_ID, value);
			}
		}
		
		/// <summary>
		/// 实例化过滤条件的Json序列化后的文本
		/// </summary>
		public string FilerKey
		{
			get {
				// Returns the stored text unchanged; nothing here parses or checks the JSON, so
				// any deserializing happens outside this property.
				return this.GetString(P_FilerKey);
			} 
			set {
				// Null or malformed text goes straight to SetString, with no validation at this
				// level.
				this.SetString(P_FilerKey, value);
			}
		}
		#endregion
	}
}
