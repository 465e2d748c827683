/*
 * Declares the Column service contract over the generic entity and query services. It adds a
 * lookup of one column by page ID and order number, and a delete driven by a Filter.
 */
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// Column自定义服务接口，实现Column服务的自定义操作
	/// </summary>
	[BusinessAttribute("VALRELIO.Portal.Column", MetadataRuntimeType.Service)]
	[GeneratedAttribute]
	[VersionAttribute("1.0.0.0")]
	public interface IColumnService : IBaseEntityService<long, Column>, IQueryService<long, Column>
	{
		#region 窗体逻辑自动生成区域
		#region Service窗体逻辑代码块定义
		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		Column GetColumnByPageIDOrder(long PageId, int OrderNo);
		
		/// <summary>
		/// Unlike the lookup, the filtered delete carries TransactionType.Supports and returns an
		/// int.
		/// </summary>
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		int DeleteColumnByFilter(Filter filter);
		#endregion
		#endregion
	}
}
