/*
 * Declares the Banner service contract on top of the generic entity and query services. It adds
 * loading by criteria or key, deletion and modification of Banner entities.
 */
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// Banner自定义服务接口，实现Banner服务的自定义操作
	/// </summary>
	[BusinessAttribute("VALRELIO.Portal.Banner", MetadataRuntimeType.Service)]
	[GeneratedAttribute]
	[VersionAttribute("1.0.0.0")]
	public interface IBannerService : IBaseEntityService<long, Banner>, IQueryService<long, Banner>
	{
		#region 窗体逻辑自动生成区域
		#region Service窗体逻辑代码块定义
		/// <summary>
		/// LoadList and Load carry TransactionType.Required, while Delete and Modify below carry
		/// TransactionType.Supports.
		/// </summary>
		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		Banner[] LoadList(Criteria criteria);

		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		Banner  Load(KeyCriteria<long> keyCriteria);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		bool Delete(Banner entity);

		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		Banner Modify(Banner entity);
		#endregion
		#endregion
	}
}
