/*
 * Describes a module record whose identity, code, name, link, ordering, flags and dates live in
 * the name-keyed store of SimpleEntity. Each property reads and writes through a typed base helper
 * keyed by its P_ constant, so the object keeps no state of its own beyond that store. The
 * BusinessAttribute marks it with MetadataRuntimeType.Template. Unlike TWidget and UserDefDefine
 * it defines no EntityKey, so no key object is built from ModuleId here.
 */
using System;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Core.Serialization;
using System.Runtime.Serialization;


namespace VALRELIO.Portal.Entities
{
#region 实体类型组件

	/// <summary>
	/// QueryModule组件
	/// </summary>
	[VersionAttribute("1.0.0.0")]
	[GeneratedAttribute]
	[BusinessAttribute("VALRELIO.Portal.QueryModule", MetadataRuntimeType.Template)]
	[Serializable]
	public class QueryModule : SimpleEntity
	{
		public QueryModule(string typeName) : base(typeName)
		{
		}
		
		/// <summary>
		/// Binds the instance to the same name as METADATA_NAME and the BusinessAttribute.
		/// </summary>
		public QueryModule() : base("VALRELIO.Portal.QueryModule")
		{
		}
		
		protected QueryModule(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#region 属性定义

		/// <summary>
		/// The key strings are what the store looks up, so they must match the stored field names
		/// exactly.
		/// </summary>
		public const string P_ModuleId = "ModuleId";
		public long ModuleId
		{
			get
			{
				return this.GetLong(P_ModuleId);
			}
			set
			{
				this.SetLong(P_ModuleId, value);
			}
		}
		public const string P_ModuleCode = "ModuleCode";
		public string ModuleCode
		{
			get
			{
				return this.GetString(P_ModuleCode);
			}
			set
			{
				this.SetString(P_ModuleCode, value);
			}
		}
		public const string P_ModuleName = "ModuleName";
		public string ModuleName
		{
			get
			{
				return this.GetString(P_ModuleName);
			}
			set
			{
				this.SetString(P_ModuleName, value);
			}
		}
		public const string P_LinkUrl = "LinkUrl";
		public string LinkUrl
		{
			get
			{
				return this.GetString(P_LinkUrl);
			}
			set
			{
				this.SetString(P_LinkUrl, value);
			}
		}
		public const string P_OrderNo = "OrderNo";
		public int OrderNo
		{
			get
			{
				return this.GetInteger(P_OrderNo);
			}
			set
			{
				this.SetInteger(P_OrderNo, value);
			}
		}
		public const string P_Enabled = "Enabled";
		/// <summary>
		/// Enabled, Deleted, IsCustom and PermissionControl are independent booleans; nothing in
		/// this class keeps them consistent with each other or with DeleteDate.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.GetBoolean(P_Enabled);
			}
			set
			{
				this.SetBoolean(P_Enabled, value);
			}
		}
		public const string P_Deleted = "Deleted";
		public bool Deleted
		{
			get
			{
				return this.GetBoolean(P_Deleted);
			}
			set
			{
				this.SetBoolean(P_Deleted, value);
			}
		}
		public const string P_IsCustom = "IsCustom";
		public bool IsCustom
		{
			get
			{
				return this.GetBoolean(P_IsCustom);
			}
			set
			{
				this.SetBoolean(P_IsCustom, value);
			}
		}
		public const string P_DeleteDate = "DeleteDate";
		/// <summary>
		/// DateTime values pass straight through GetDateTime and SetDateTime, so any time-zone or
		/// empty-date handling comes from the base helpers.
		/// </summary>
		public DateTime DeleteDate
		{
			get
			{
				return this.GetDateTime(P_DeleteDate);
			}
			set
			{
				this.SetDateTime(P_DeleteDate, value);
			}
		}
		public const string P_CreateDate = "CreateDate";
		public DateTime CreateDate
		{
			get
			{
				return this.GetDateTime(P_CreateDate);
			}
			set
			{
				this.SetDateTime(P_CreateDate, value);
			}
		}
		public const string P_BizFullcode = "BizFullcode";
		public string BizFullcode
		{
			get
			{
				return this.GetString(P_BizFullcode);
			}
			set
			{
				this.SetString(P_BizFullcode, value);
			}
		}
		public const string P_Trustsetting = "Trustsetting";
		public string Trustsetting
		{
			get
			{
				return this.GetString(P_Trustsetting);
			}
			set
			{
				this.SetString(P_Trustsetting, value);
			}
		}
		public const string P_PermissionControl = "PermissionControl";
		public bool PermissionControl
		{
			get
			{
				return this.GetBoolean(P_PermissionControl);
			}
			set
			{
				this.SetBoolean(P_PermissionControl, value);
			}
		}

		#endregion
		
		/// <summary>
		/// Mirrors the BusinessAttribute name so callers can name this metadata without repeating
		/// the literal.
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.QueryModule";
		
		
	}
#endregion
}
