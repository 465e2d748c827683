/*
 * Declares the Frame service contract. Besides generic entity and query operations, it loads
 * frames by criteria and a type code, and loads, modifies, deletes and copies frames. It also
 * reassigns a frame's menu or banner by ID and maps module IDs to menu items for a frame.
 * MenuUIController's CopyMenu calls GetEntity and SaveChanges through this interface.
 */
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// Frame自定义服务接口，实现Frame服务的自定义操作
	/// </summary>
	[BusinessAttribute("VALRELIO.Portal.Frame", MetadataRuntimeType.Service)]
	[GeneratedAttribute]
	[VersionAttribute("1.0.0.0")]
	public interface IFrameService : IBaseEntityService<long, Frame>, IQueryService<long, Frame>
	{
		#region 窗体逻辑自动生成区域
		#region Service窗体逻辑代码块定义
		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		Frame[] LoadList(Criteria criteria, int type);

		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		Frame  Load(KeyCriteria<long> keyCriteria);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		Frame Modify(Frame entity);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		bool Delete(Frame entity);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		void ModifyMenu(Frame entity, long menuID);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		void ModifyBanner(Frame entity, long bannerID);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		Frame Copy(Frame entity);
		
		/// <summary>
		/// Returns an array of ModuleMenuItemMappingDTO for one frame and the given module IDs, and
		/// carries TransactionType.Required like the load methods.
		/// </summary>
		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		ModuleMenuItemMappingDTO[] GetMenuItemByModule(long FrameID, long[] ModuleIDs);
		#endregion
		#endregion
	}
}
