/*
 * Defines the banner entity as a property bag on BaseEntity. Each stored property reads and writes
 * its value by name through the base class's typed getters and setters, using its P_ constant as
 * the key. The type name comes from METADATA_NAME, the same string as the Business attribute,
 * unless a caller passes another to the string constructor. EntityKey wraps ID in a LongKey for
 * that type name. The stored values cover texts, logo size and offsets, background image paths,
 * banner height and right image width, change and delete markers, and the creating user as an
 * entity reference.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Portal.Entities
{
    /// <summary>
    /// 品牌设置	
    /// </summary>
    [Serializable]
    [Business("VALRELIO.Portal.Banner", MetadataRuntimeType.Memory)]
    [Version("1.0.0.0")]
    [Generated]
    public class Banner : BaseEntity
    {  
        #region Constants for Properties

        /// <summary>
        /// 属性“Name”的名称。
        /// </summary>
        public const string P_Name = "Name";
        /// <summary>
        /// 属性“Title”的名称。
        /// </summary>
        public const string P_Title = "Title";
        /// <summary>
        /// 属性“LogoWidth”的名称。
        /// </summary>
        public const string P_LogoWidth = "LogoWidth";
        /// <summary>
        /// 属性“LogoImgUrl”的名称。
        /// </summary>
        public const string P_LogoImgUrl = "LogoImgUrl";
        /// <summary>
        /// 属性“BgImgUrl”的名称。
        /// </summary>
        public const string P_BgImgUrl = "BgImgUrl";
        /// <summary>
        /// 属性“LogoHeight”的名称。
        /// </summary>
        public const string P_LogoHeight = "LogoHeight";
        /// <summary>
        /// 属性“RightBgImgUrl”的名称。
        /// </summary>
        public const string P_RightBgImgUrl = "RightBgImgUrl";
        /// <summary>
        /// 属性“ID”的名称。
        /// </summary>
        public const string P_ID = "ID";
        /// <summary>
        /// 属性“Height”的名称。
        /// </summary>
        public const string P_Height = "Height";
        /// <summary>
        /// 属性“RightBgWidth”的名称。
        /// </summary>
        public const string P_RightBgWidth = "RightBgWidth";
        /// <summary>
        /// 属性“LogoTop”的名称。
        /// </summary>
        public const string P_LogoTop = "LogoTop";
        /// <summary>
        /// 属性“LogoLeft”的名称。
        /// </summary>
        public const string P_LogoLeft = "LogoLeft";
        /// <summary>
        /// 属性“LeftBgImgUrl”的名称。
        /// </summary>
        public const string P_LeftBgImgUrl = "LeftBgImgUrl";
        /// <summary>
        /// 属性“IsChanged”的名称。
        /// </summary>
        public const string P_IsChanged = "IsChanged";
        /// <summary>
        /// 属性“IsDeleted”的名称。
        /// </summary>
        public const string P_IsDeleted = "IsDeleted";
        /// <summary>
        /// 属性“Creator”的名称。
        /// </summary>
        public const string P_Creator = "Creator";
        #endregion

        #region Constants for Entity

        /// <summary>
        /// The parameterless constructor hands this to BaseEntity as the entity's type name.
        /// </summary>
        public const string METADATA_NAME = "VALRELIO.Portal.Banner";
        #endregion

        #region Constructors

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Banner(string typeName)
            : base(typeName)
        {
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Banner()
            : base(METADATA_NAME)
        {
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 <see cref="System.Runtime.Serialization.SerializationInfo"></see>。</param>
        /// <param name="context">此序列化的目标。</param>
        protected Banner(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// 获取实体的主键。
        /// </summary>
        public LongKey EntityKey
        {
            get
            {
                // A new key is built on every read from the current TypeName and ID, so a later
                // change to ID shows up in later keys but not in keys already taken.
                return new LongKey(this.TypeName) { Value = this.ID };
            }
        }

        /// <summary>
        /// 名称	
        /// </summary>
        public string Name
        {
            get
            {
                // The value lives in the base class under the key "Name" from P_Name, not in a
                // field of this class; the other properties follow the same pattern.
                return this.GetString(P_Name);
            }
            set
            {
                // Writes go through SetString with the same key the getter reads, so both must use
                // P_Name for the value to round-trip.
                this.SetString(P_Name, value);
            }
        }
        /// <summary>
        /// logo右侧title部分文字	
        /// </summary>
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
        /// <summary>
        /// logoWitdth	
        /// </summary>
        public Int32 LogoWidth
        {
            get
            {
                // Int32 properties use GetInteger and SetInteger. What an unset value reads as is
                // decided by BaseEntity.
                return this.GetInteger(P_LogoWidth);
            }
            set
            {
                this.SetInteger(P_LogoWidth, value);
            }
        }
        /// <summary>
        /// logo图片路径	
        /// </summary>
        public string LogoImgUrl
        {
            get
            {
                return this.GetString(P_LogoImgUrl);
            }
            set
            {
                this.SetString(P_LogoImgUrl, value);
            }
        }
        /// <summary>
        /// 背景图片	
        /// </summary>
        public string BgImgUrl
        {
            get
            {
                return this.GetString(P_BgImgUrl);
            }
            set
            {
                this.SetString(P_BgImgUrl, value);
            }
        }
        /// <summary>
        /// logo高度	
        /// </summary>
        public Int32 LogoHeight
        {
            get
            {
                return this.GetInteger(P_LogoHeight);
            }
            set
            {
                this.SetInteger(P_LogoHeight, value);
            }
        }
        /// <summary>
        /// 右侧背景图片	
        /// </summary>
        public string RightBgImgUrl
        {
            get
            {
                return this.GetString(P_RightBgImgUrl);
            }
            set
            {
                this.SetString(P_RightBgImgUrl, value);
            }
        }
        public Int64 ID
        {
            get
            {
                return this.GetLong(P_ID);
            }
            set
            {
                // Setting ID changes the value EntityKey wraps from then on.
                this.SetLong(P_ID, value);
            }
        }
        /// <summary>
        /// banner高度	
        /// </summary>
        public Int32 Height
        {
            get
            {
                return this.GetInteger(P_Height);
            }
            set
            {
                this.SetInteger(P_Height, value);
            }
        }
        /// <summary>
        /// banner右侧图片宽度	
        /// </summary>
        public Int32 RightBgWidth
        {
            get
            {
                return this.GetInteger(P_RightBgWidth);
            }
            set
            {
                this.SetInteger(P_RightBgWidth, value);
            }
        }
        /// <summary>
        /// logo的上偏离,用于调整logo相对banner顶部的位置	
        /// </summary>
        public Int32 LogoTop
        {
            get
            {
                return this.GetInteger(P_LogoTop);
            }
            set
            {
                this.SetInteger(P_LogoTop, value);
            }
        }
        /// <summary>
        /// logo左侧偏离,用于调整logo相对banner左侧的位置	
        /// </summary>
        public Int32 LogoLeft
        {
            get
            {
                return this.GetInteger(P_LogoLeft);
            }
            set
            {
                this.SetInteger(P_LogoLeft, value);
            }
        }
        /// <summary>
        /// banner左侧背景图片	
        /// </summary>
        public string LeftBgImgUrl
        {
            get
            {
                return this.GetString(P_LeftBgImgUrl);
            }
            set
            {
                this.SetString(P_LeftBgImgUrl, value);
            }
        }
        public Boolean IsChanged
        {
            get
            {
                // IsChanged is stored through the Boolean accessors.
                return this.GetBoolean(P_IsChanged);
            }
            set
            {
                this.SetBoolean(P_IsChanged, value);
            }
        }
        public System.String IsDeleted
        {
            get
            {
                // Unlike IsChanged, IsDeleted is read and written as a string through GetString
                // and SetString, so callers compare text rather than a bool.
                return this.GetString(P_IsDeleted);
            }
            set
            {
                this.SetString(P_IsDeleted, value);
            }
        }
        public VALRELIO.Org.Entities.User Creator
        {
            get
            {
                // The value from GetEntity is cast to User. A null value stays null, and a value
                // of another type would make the cast throw InvalidCastException.
                return (VALRELIO.Org.Entities.User)(this.GetEntity(P_Creator));
            }
            set
            {
                // The User type is passed explicitly as the generic argument, matching the type
                // the getter casts to.
                this.SetEntity<VALRELIO.Org.Entities.User>(P_Creator, value);
            }
        }
        #endregion
    }
}
