/*
 * Declares a flat record whose values for page, layout, frame, column, zone and widget fields are
 * all stored in the entity store inherited from SimpleEntity. Every property delegates to a typed
 * Get or Set helper of the base class, keyed by its matching P_ constant, so the class holds no
 * fields of its own. Callers set or read values by property or by the constant. The same key
 * string is used on both the read and the write side. The BusinessAttribute declares
 * MetadataRuntimeType.None, unlike the Template marking used by the other entities here.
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
	/// SimplePageInfo组件
	/// </summary>
	[VersionAttribute("1.0.0.0")]
	[GeneratedAttribute]
	[BusinessAttribute("VALRELIO.Portal.SimplePageInfo", MetadataRuntimeType.None)]
	[Serializable]
	public class SimplePageInfo : SimpleEntity
	{
		/// <summary>
		/// Passes any type name through to the base store, so the same property layout can be
		/// created under a metadata name other than the default.
		/// </summary>
		public SimplePageInfo(string typeName) : base(typeName)
		{
		}
		
		/// <summary>
		/// Uses the same literal as METADATA_NAME and the BusinessAttribute, so an instance built
		/// this way is tied to that metadata entry.
		/// </summary>
		public SimplePageInfo() : base("VALRELIO.Portal.SimplePageInfo")
		{
		}
		
		/// <summary>
		/// Standard deserialization constructor with the SerializationInfo and StreamingContext
		/// signature; all restoring of values is left to SimpleEntity.
		/// </summary>
		protected SimplePageInfo(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#region 属性定义

		/// <summary>
		/// Each P_ constant is the exact key used for storage, so renaming the string changes which
		/// stored value the property reads and writes, while renaming only the property leaves
		/// stored data reachable.
		/// </summary>
		public const string P_PageId = "PageId";
		/// <summary>
		/// Identifier values such as this one are read and written as 64-bit longs through GetLong
		/// and SetLong, while counts, order and type codes use GetInteger with 32-bit ints.
		/// </summary>
		public long PageId
		{
			get
			{
				return this.GetLong(P_PageId);
			}
			set
			{
				this.SetLong(P_PageId, value);
			}
		}
		public const string P_LayoutId = "LayoutId";
		public long LayoutId
		{
			get
			{
				return this.GetLong(P_LayoutId);
			}
			set
			{
				this.SetLong(P_LayoutId, value);
			}
		}
		public const string P_LayoutType = "LayoutType";
		public int LayoutType
		{
			get
			{
				return this.GetInteger(P_LayoutType);
			}
			set
			{
				this.SetInteger(P_LayoutType, value);
			}
		}
		public const string P_MenuItemID = "MenuItemID";
		public long MenuItemID
		{
			get
			{
				return this.GetLong(P_MenuItemID);
			}
			set
			{
				this.SetLong(P_MenuItemID, value);
			}
		}
		public const string P_FrameID = "FrameID";
		public long FrameID
		{
			get
			{
				return this.GetLong(P_FrameID);
			}
			set
			{
				this.SetLong(P_FrameID, value);
			}
		}
		public const string P_ColumnCount = "ColumnCount";
		public int ColumnCount
		{
			get
			{
				return this.GetInteger(P_ColumnCount);
			}
			set
			{
				this.SetInteger(P_ColumnCount, value);
			}
		}
		public const string P_FrameType = "FrameType";
		public int FrameType
		{
			get
			{
				return this.GetInteger(P_FrameType);
			}
			set
			{
				this.SetInteger(P_FrameType, value);
			}
		}
		public const string P_ColumnID = "ColumnID";
		public long ColumnID
		{
			get
			{
				return this.GetLong(P_ColumnID);
			}
			set
			{
				this.SetLong(P_ColumnID, value);
			}
		}
		public const string P_ColumWidth = "ColumWidth";
		/// <summary>
		/// Stored as decimal, as Height is, so fractional widths keep their exact value instead of
		/// being rounded by a binary floating-point type.
		/// </summary>
		public decimal ColumWidth
		{
			get
			{
				return this.GetDecimal(P_ColumWidth);
			}
			set
			{
				this.SetDecimal(P_ColumWidth, value);
			}
		}
		public const string P_ColumnOrder = "ColumnOrder";
		public int ColumnOrder
		{
			get
			{
				return this.GetInteger(P_ColumnOrder);
			}
			set
			{
				this.SetInteger(P_ColumnOrder, value);
			}
		}
		public const string P_Rowspans = "Rowspans";
		public int Rowspans
		{
			get
			{
				return this.GetInteger(P_Rowspans);
			}
			set
			{
				this.SetInteger(P_Rowspans, value);
			}
		}
		public const string P_Colspans = "Colspans";
		public int Colspans
		{
			get
			{
				return this.GetInteger(P_Colspans);
			}
			set
			{
				this.SetInteger(P_Colspans, value);
			}
		}
		public const string P_ZoneID = "ZoneID";
		public long ZoneID
		{
			get
			{
				return this.GetLong(P_ZoneID);
			}
			set
			{
				this.SetLong(P_ZoneID, value);
			}
		}
		public const string P_Title = "Title";
		public string Title
		{
			get
			{
				return this.GetString(P_Title);
			}
			set
			{
				this.SetString(P_Title, value);
			}
		}
		public const string P_Height = "Height";
		public decimal Height
		{
			get
			{
				return this.GetDecimal(P_Height);
			}
			set
			{
				this.SetDecimal(P_Height, value);
			}
		}
		public const string P_WidgetID = "WidgetID";
		public long WidgetID
		{
			get
			{
				return this.GetLong(P_WidgetID);
			}
			set
			{
				this.SetLong(P_WidgetID, value);
			}
		}
		public const string P_WidgetZoneIndex = "WidgetZoneIndex";
		public int WidgetZoneIndex
		{
			get
			{
				return this.GetInteger(P_WidgetZoneIndex);
			}
			set
			{
				this.SetInteger(P_WidgetZoneIndex, value);
			}
		}
		public const string P_Url = "Url";
		public string Url
		{
			get
			{
				return this.GetString(P_Url);
			}
			set
			{
				this.SetString(P_Url, value);
			}
		}
		public const string P_EditUrl = "EditUrl";
		public string EditUrl
		{
			get
			{
				return this.GetString(P_EditUrl);
			}
			set
			{
				this.SetString(P_EditUrl, value);
			}
		}
		public const string P_SmallIcon = "SmallIcon";
		public string SmallIcon
		{
			get
			{
				return this.GetString(P_SmallIcon);
			}
			set
			{
				this.SetString(P_SmallIcon, value);
			}
		}
		public const string P_Inherit = "Inherit";
		/// <summary>
		/// Goes through GetBoolean and SetBoolean, so what a missing value reads as is decided by
		/// the base class, not here.
		/// </summary>
		public bool Inherit
		{
			get
			{
				return this.GetBoolean(P_Inherit);
			}
			set
			{
				this.SetBoolean(P_Inherit, value);
			}
		}
		public const string P_ParentInstanceID = "ParentInstanceID";
		public long ParentInstanceID
		{
			get
			{
				return this.GetLong(P_ParentInstanceID);
			}
			set
			{
				this.SetLong(P_ParentInstanceID, value);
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
		public const string P_Settings = "Settings";
		/// <summary>
		/// Settings and TemplateContent are kept as raw strings; any structure inside them is not
		/// parsed by this class.
		/// </summary>
		public string Settings
		{
			get
			{
				return this.GetString(P_Settings);
			}
			set
			{
				this.SetString(P_Settings, value);
			}
		}
		public const string P_TemplateContent = "TemplateContent";
		public string TemplateContent
		{
			get
			{
				return this.GetString(P_TemplateContent);
			}
			set
			{
				this.SetString(P_TemplateContent, value);
			}
		}
		public const string P_DeptID = "DeptID";
		public long DeptID
		{
			get
			{
				return this.GetLong(P_DeptID);
			}
			set
			{
				this.SetLong(P_DeptID, value);
			}
		}

		#endregion
		
		/// <summary>
		/// Lets other code refer to this entity's metadata name without repeating the literal; it
		/// must stay equal to the BusinessAttribute name and the default constructor argument.
		/// </summary>
		public const string METADATA_NAME = "VALRELIO.Portal.SimplePageInfo";
		
		
	}
#endregion
}
