/*
 * Defines a per-user definition record on BaseEntity that links a User, a Creator (also a User), a
 * Dept and a Frame, and holds a Layout string. The three entity types are read back through
 * GetEntity and a cast and written with SetEntity. ID and Layout go through the typed scalar
 * helpers. EntityKey builds a LongKey from the type name and the current ID.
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
	/// UserDefDefine组件
	/// </summary>
	[VersionAttribute("1.0.0.0")]
	[GeneratedAttribute]
	[BusinessAttribute("VALRELIO.Portal.UserDefDefine", MetadataRuntimeType.Template)]
	[Serializable]
	public class UserDefDefine : BaseEntity
	{
		public UserDefDefine(string typeName) : base(typeName)
		{
		}
		
		public UserDefDefine() : base("VALRELIO.Portal.UserDefDefine")
		{
		}
		
		protected UserDefDefine(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#region 属性定义

		public const string P_ID = "ID";
		public long ID
		{
			get
			{
				return this.GetLong(P_ID);
			}
			set
			{
				this.SetLong(P_ID, value);
			}
		}
		public const string P_User = "User";
		public VALRELIO.Org.Entities.User User
		{
			get
			{
				return (VALRELIO.Org.Entities.User)this.GetEntity(P_User);
			}
			set
			{
				this.SetEntity<VALRELIO.Org.Entities.User>(P_User, value);
			}
		}
		public const string P_Frame = "Frame";
		/// <summary>
		/// Like the User references, the getter casts GetEntity's result, so a stored object of
		/// another type throws InvalidCastException on read.
		/// </summary>
		public Frame Frame
		{
			get
			{
				return (Frame)this.GetEntity(P_Frame);
			}
			set
			{
				this.SetEntity<Frame>(P_Frame, value);
			}
		}
		public const string P_Layout = "Layout";
		public string Layout
		{
			get
			{
				return this.GetString(P_Layout);
			}
			set
			{
				this.SetString(P_Layout, value);
			}
		}
		public const string P_Creator = "Creator";
		public VALRELIO.Org.Entities.User Creator
		{
			get
			{
				return (VALRELIO.Org.Entities.User)this.GetEntity(P_Creator);
			}
			set
			{
				this.SetEntity<VALRELIO.Org.Entities.User>(P_Creator, value);
			}
		}
		public const string P_Dept = "Dept";
		public VALRELIO.Org.Entities.Dept Dept
		{
			get
			{
				return (VALRELIO.Org.Entities.Dept)this.GetEntity(P_Dept);
			}
			set
			{
				this.SetEntity<VALRELIO.Org.Entities.Dept>(P_Dept, value);
			}
		}

		#endregion
		
		/// <summary>
		/// Uses the TypeName property, not GetTypeName() as TWidget does; a new key is built on
		/// every read, so it follows ID's current value.
		/// </summary>
		public LongKey EntityKey
		{
			get
			{
				LongKey key = new LongKey(this.TypeName);
				key.Value = this.ID;
				return key;
			}
		}
		
		public const string METADATA_NAME = "VALRELIO.Portal.UserDefDefine";
		
		
	}
#endregion
}
