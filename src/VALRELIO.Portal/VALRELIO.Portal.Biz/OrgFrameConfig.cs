/*
 * Entity linking an organization department to a personalized Frame and recording who created the
 * link. The long ID supplies EntityKey. Dept, Frame and Creator are entity references read by
 * casting GetEntity results and written with the typed SetEntity<T>. Property names resolve
 * through the P_ constants, and the parameterless constructor binds the instance to METADATA_NAME.
 */
using System;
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
	/// 组织关联个性化框架实体类
	/// </summary>
	[Serializable][Version("1.0.0.0")][Business("VALRELIO.Portal.OrgFrameConfig", MetadataRuntimeType.Basic)]
	[Generated]
	public class OrgFrameConfig : BaseEntity
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="typeName">实体类型名称</param>
		public OrgFrameConfig(string typeName) : base(typeName){}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public OrgFrameConfig():base(METADATA_NAME)
		{
		}
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">流环境</param>
        protected OrgFrameConfig(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion
		#region 实体主键
		///<summary>
		///实体主键
		///</summary>
		public new LongKey EntityKey {
			// Same key pattern as ModuleType and ModuleAuthPermission: a new LongKey per read,
			// built from TypeName and the current ID.
			get { LongKey key = new LongKey(this.TypeName); key.Value=this.ID; return key; }
		}
		#endregion

		#region 基本属性定义
		/// <summary>
		/// 属性名称：ID
		/// </summary>
		public const string P_ID = "ID";
		
		/// <summary>
		/// 属性名称：Dept
		/// </summary>
		public const string P_Dept = "Dept";
		
		/// <summary>
		/// 属性名称：Frame
		/// </summary>
		public const string P_Frame = "Frame";
		
		/// <summary>
		/// 属性名称：Creator
		/// </summary>
		public const string P_Creator = "Creator";

		/// <summary>
		/// 元数据名称
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.OrgFrameConfig";
		#endregion

		#region 属性定义

		
		
		/// <summary>
		/// 主键
		/// </summary>
		public long ID
		{
			get {
				return this.GetLong(P_ID);
			} 
			set {
				this.SetLong(P_ID, value);
			}
		}
		
		/// <summary>
		/// 部门
		/// </summary>
		public VALRELIO.Org.Entities.Dept Dept
		{
			get {
				// The explicit cast yields null when GetEntity returns null and throws
				// InvalidCastException if the stored object is not a Dept.
				return (VALRELIO.Org.Entities.Dept)this.GetEntity(P_Dept);
			} 
			set {
				// The generic argument is the fully qualified VALRELIO.Org.Entities.Dept, matching
				// the type the getter casts to.
				this.SetEntity<VALRELIO.Org.Entities.Dept>(P_Dept, value);
			}
		}
		
		/// <summary>
		/// 框架
		/// </summary>
		public Frame Frame
		{
			get {
				// Frame is the same type that PortalPage.Frame holds, so configurations and pages
				// refer to one kind of frame entity.
				return (Frame)this.GetEntity(P_Frame);
			} 
			set {
				this.SetEntity<Frame>(P_Frame, value);
			}
		}
		
		/// <summary>
		/// 创建人
		/// </summary>
		public VALRELIO.Org.Entities.User Creator
		{
			get {
				// Creator uses the org User entity, the same type that Module.CreateUser holds; a
				// null result passes through the cast unchanged.
				return (VALRELIO.Org.Entities.User)this.GetEntity(P_Creator);
			} 
			set {
				this.SetEntity<VALRELIO.Org.Entities.User>(P_Creator, value);
			}
		}
		#endregion
	}
}
