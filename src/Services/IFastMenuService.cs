/*
 * Declares the FastMenu service contract over the generic entity and query services. It adds one
 * lookup returning a FastMenu for a given criteria, frame, user and department.
 */
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// FastMenu自定义服务接口，实现FastMenu服务的自定义操作
	/// </summary>
	[BusinessAttribute("VALRELIO.Portal.FastMenu", MetadataRuntimeType.Service)]
	[GeneratedAttribute]
	[VersionAttribute("1.0.0.0")]
	public interface IFastMenuService : IBaseEntityService<long, FastMenu>, IQueryService<long, FastMenu>
	{
		#region 窗体逻辑自动生成区域
		#region Service窗体逻辑代码块定义
		[TransactionAttribute(TransactionType.Required)]
		[GeneratedAttribute]
		FastMenu GetFastMenu(Criteria criteria, long frameId, long usrId, long deptId);
		#endregion
		#endregion
	}
}
