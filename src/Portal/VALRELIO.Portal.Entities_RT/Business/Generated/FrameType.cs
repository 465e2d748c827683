/*
 * Declares the frame-type enumeration as three fixed items, each registered under one metadata
 * name with a name and a value string. The string conversions and lookups pass that metadata name
 * with the given text to EnumFactory and cast its result back to FrameType.
 */
using System;
using System.Linq;
using VALRELIO.Runtime.DataObject.Entity;
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Enums;

namespace VALRELIO.Portal.Entities
{
	/// <summary>
	/// 栏目类型表枚举xml配置
	/// </summary>
	[Serializable]
	[Business(METADATA_NAME, MetadataRuntimeType.Enum)]
	[Generated]
	[Version("1.0.0.0")]
	public class FrameType : VALRELIOEnum
	{
		public const string METADATA_NAME = "VALRELIO.Portal.FrameType";

		/// <summary>
		/// The second argument is the value string, which the string casts and ValueOf take; Parser
		/// takes the first, the name.
		/// </summary>
		public static readonly FrameType SystemFrame = new FrameType( "SystemFrame", "1");
		public static readonly FrameType UserFrame = new FrameType( "UserFrame", "2");
		public static readonly FrameType OrgFrame = new FrameType( "OrgFrame", "3");

		/// <summary>
		/// Private, so only the three static items are built in this class.
		/// </summary>
		private FrameType(string name, string value)
		 : base(METADATA_NAME, name, value, false)
		{
		}

		protected FrameType( SerializationInfo info, StreamingContext context ) : base( info, context ) {}

		public static explicit operator FrameType( string value )
		{
			return (FrameType)EnumFactory.ValueOf( METADATA_NAME, value );
		}

		public static explicit operator string( FrameType e )
		{
			// A null FrameType throws NullReferenceException here rather than yielding null.
			return e.Value;
		}

		public static FrameType[] GetEnumItems()
		{
			return (FrameType[])InnerGetEnumItems(METADATA_NAME).ToArray(typeof(FrameType));
		}

		public static FrameType Parser( string name )
		{
			return (FrameType)EnumFactory.Parse( METADATA_NAME, name );
		}

		public static FrameType ValueOf( string value )
		{
			return (FrameType)EnumFactory.ValueOf( METADATA_NAME, value );
		}
	}
}
