/*
 * Declares the FastMenuItem service contract: reading fast-menu items for a frame, user and
 * department, loading or saving a whole fast menu as a MenuDTO, and adding or removing single
 * items. MenuUIController passes its LoadFastMenu and ModifyFastMenu actions straight to this
 * service, with a deptId that defaults to -1 there.
 */
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.DTO;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// FastMenuItem自定义服务接口，实现FastMenuItem服务的自定义操作
	/// </summary>
	[BusinessAttribute("VALRELIO.Portal.FastMenuItem", MetadataRuntimeType.Service)]
	[GeneratedAttribute]
	[VersionAttribute("1.0.0.0")]
	public interface IFastMenuItemService : IBaseEntityService<long, FastMenuItem>, IQueryService<long, FastMenuItem>
	{
		#region 窗体逻辑自动生成区域
		#region Service窗体逻辑代码块定义
		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		FastMenuItem[] GetFastMenuItem(Criteria criteria, long frameId, long usrId, long deptId);
		
		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		MenuDTO LoadFastMenu(long frameId, long deptId);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		MenuDTO ModifyFastMenu(MenuDTO dto, long deptId);
		
		/// <summary>
		/// Adding and removing a single item are both keyed by menu item, frame and department.
		/// Only adding returns a result, a FastMenuItemDTO.
		/// </summary>
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		FastMenuItemDTO AddFastMenuItem(long menuItemId, long frameId, long deptId);
		
		[TransactionAttribute(TransactionType.Supports)]
		[GeneratedAttribute]
		void RemoveFastMenuItem(long menuItemId, long frameId, long deptId);
		#endregion
		#endregion
	}
}
