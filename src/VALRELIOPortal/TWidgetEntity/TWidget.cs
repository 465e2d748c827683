/*
 * Defines a widget record built on BaseEntity, holding its code, name, two URLs, default template
 * and setting text, a use flag, a creation date, an order number and a User reference. Scalar
 * properties go through typed Get and Set helpers keyed by P_ constants. The User property goes
 * through GetEntity and SetEntity instead. EntityKey turns the stored Id into a LongKey, so a key
 * reflects Id as it stands when the property is read.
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
	/// TWidget组件
	/// </summary>
	[VersionAttribute("1.0.0.0")]
	[GeneratedAttribute]
	[BusinessAttribute("VALRELIO.Portal.TWidget", MetadataRuntimeType.Template)]
	[Serializable]
	public class TWidget : BaseEntity
	{
		public TWidget(string typeName) : base(typeName)
		{
		}
		
		public TWidget() : base("VALRELIO.Portal.TWidget")
		{
		}
		
		protected TWidget(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#region 属性定义

		public const string P_Id = "Id";
		public long Id
		{
			get
			{
				return this.GetLong(P_Id);
			}
			set
			{
				this.SetLong(P_Id, value);
			}
		}
		public const string P_Tcode = "Tcode";
		public string Tcode
		{
			get
			{
				return this.GetString(P_Tcode);
			}
			set
			{
				this.SetString(P_Tcode, value);
			}
		}
		public const string P_Tname = "Tname";
		public string Tname
		{
			get
			{
				return this.GetString(P_Tname);
			}
			set
			{
				this.SetString(P_Tname, value);
			}
		}
		public const string P_TwidgetUrl = "TwidgetUrl";
		public string TwidgetUrl
		{
			get
			{
				return this.GetString(P_TwidgetUrl);
			}
			set
			{
				this.SetString(P_TwidgetUrl, value);
			}
		}
		public const string P_TwidgetEditurl = "TwidgetEditurl";
		public string TwidgetEditurl
		{
			get
			{
				return this.GetString(P_TwidgetEditurl);
			}
			set
			{
				this.SetString(P_TwidgetEditurl, value);
			}
		}
		public const string P_DefaultTemplate = "DefaultTemplate";
		public string DefaultTemplate
		{
			get
			{
				return this.GetString(P_DefaultTemplate);
			}
			set
			{
				this.SetString(P_DefaultTemplate, value);
			}
		}
		public const string P_DefaultSetting = "DefaultSetting";
		public string DefaultSetting
		{
			get
			{
				return this.GetString(P_DefaultSetting);
			}
			set
			{
				this.SetString(P_DefaultSetting, value);
			}
		}
		public const string P_Isused = "Isused";
		public bool Isused
		{
			get
			{
				return this.GetBoolean(P_Isused);
			}
			set
			{
				this.SetBoolean(P_Isused, value);
			}
		}
		public const string P_Createdate = "Createdate";
		public DateTime Createdate
		{
			get
			{
				return this.GetDateTime(P_Createdate);
			}
			set
			{
				this.SetDateTime(P_Createdate, value);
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
		public const string P_User = "User";
		/// <summary>
		/// Stores a reference to another entity instead of a scalar; the getter casts the result of
		/// GetEntity, so a stored object that is not a User makes the cast throw
		/// InvalidCastException.
		/// </summary>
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

		#endregion
		
		/// <summary>
		/// Each read builds a new LongKey from GetTypeName() and the current Id, so a key taken
		/// earlier keeps its old value if Id is changed afterwards.
		/// </summary>
		public LongKey EntityKey
		{
			get
			{
				LongKey key = new LongKey(this.GetTypeName());
				key.Value = this.Id;
				return key;
			}
		}
		
		/// <summary>
		/// Same string as the BusinessAttribute and the default constructor argument; keep the
		/// three in step.
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.TWidget";
		
		
	}
#endregion
}
