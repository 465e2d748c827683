/*
 * Entity for a module type lookup record with a long ModuleTypeID key and a ModuleTypeName, the
 * type that Module references through its ModuleType property. Both properties go through the
 * inherited GetLong/SetLong and GetString/SetString accessors keyed by the P_ constants.
 */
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
	/// 栏目类型实体类
	/// </summary>
	[Serializable][Version("1.0.0.0")][Business("VALRELIO.Portal.ModuleType", MetadataRuntimeType.Basic)]
	[Generated]
	public class ModuleType : BaseEntity
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="typeName">实体类型名称</param>
		public ModuleType(string typeName) : base(typeName){}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ModuleType():base(METADATA_NAME)
		{
		}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">流环境</param>
        protected ModuleType(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion
		#region 实体主键
		///<summary>
		///实体主键
		///</summary>
		public new LongKey EntityKey {
			// EntityKey is rebuilt on each read from TypeName and ModuleTypeID. Because it is
			// hidden with new, code holding a BaseEntity reference gets the base member instead of
			// this one.
			get { LongKey key = new LongKey(this.TypeName); key.Value=this.ModuleTypeID; return key; }
		}
		#endregion

		#region 基本属性定义
		/// <summary>
		/// 属性名称：ModuleTypeID
		/// </summary>
		public const string P_ModuleTypeID = "ModuleTypeID";
		
		/// <summary>
		/// 属性名称：ModuleTypeName
		/// </summary>
		public const string P_ModuleTypeName = "ModuleTypeName";

		/// <summary>
		/// 元数据名称
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.ModuleType";
		#endregion

		#region 属性定义

		
		
		/// <summary>
		/// 类型Id
		/// </summary>
		public long ModuleTypeID
		{
			get {
				// ModuleTypeID is the value EntityKey copies, so a key taken earlier does not
				// follow later changes to it.
				return this.GetLong(P_ModuleTypeID);
			} 
			set {
				this.SetLong(P_ModuleTypeID, value);
			}
		}
		
		/// <summary>
		/// 类型名称
		/// </summary>
		public string ModuleTypeName
		{
			get {
				return this.GetString(P_ModuleTypeName);
			} 
			set {
				// No null or length checks happen here; whatever is assigned to ModuleTypeName
				// passes straight to SetString.
				this.SetString(P_ModuleTypeName, value);
			}
		}
		#endregion
	}
}
