/*
 * Abstract base for the shortcut menu service. It inherits FastMenu storage with Int64 keys from
 * BaseEntityService and implements IFastMenuService.GetFastMenu explicitly by forwarding to a
 * protected abstract method. A subclass supplies the lookup, and the interface is its only public
 * entry point.
 */
namespace VALRELIO.Portal.Services
{
	#region Using directives

	using System;
	using VALRELIO.Runtime.Biz.Service;
	using VALRELIO.Runtime.Core;
	using VALRELIO.Runtime.Core.Loaders;
	using VALRELIO.Runtime.DataObject;
	using VALRELIO.Runtime.DataObject.Entity;
	using VALRELIO.Runtime.Biz.Query;
	using VALRELIO.Org.Entities;
	using VALRELIO.Org.Services;

	using VALRELIO.Portal.Entities;
	using VALRELIO.Portal.Services;

	#endregion
	
	/// <summary>
	/// AbstractFastMenuService 的摘要说明
	/// </summary>
	///<remarks>由<see cref="AbstractFastMenuService"/>作为基类生成</remarks>
	[GeneratedAttribute]
		[VersionAttribute("1.0.0.0")]
		public abstract class
			AbstractFastMenuService : 
			BaseEntityService<Int64, Portal.Entities.FastMenu>,
			IFastMenuService
	{
		/// <summary>
		/// 元数据名称
		/// </summary>
		protected const string METADATA_NAME = "VALRELIO.Portal.FastMenu";

		#region 构造函数
		/// <summary>
		/// 默认构造函数
		/// </summary>
		protected AbstractFastMenuService(string entityName) : base(entityName) { }
		#endregion

		#region IFastMenuService成员

		/// <summary>
		/// 快捷菜单查询
		/// </summary>
		/// <param name="criteria">查询条件</param>
		/// <param name="frameId">幕帐Id</param>
		/// <param name="usrId">用户Id</param>
		/// <param name="deptId">部门Id</param>
		/// <returns>快捷菜单实体</returns>
		[GeneratedAttribute]
			protected abstract VALRELIO.Portal.Entities.FastMenu GetFastMenu(VALRELIO.Runtime.Biz.Query.Criteria criteria, long frameId, long usrId, long deptId);

		#region IFastMenuService的实体方法

		/// <summary>
		/// Forwards all four arguments unchanged. A null result from the override, meaning no
		/// matching menu, passes straight through to the caller.
		/// </summary>
		[GeneratedAttribute]
		VALRELIO.Portal.Entities.FastMenu IFastMenuService.GetFastMenu (VALRELIO.Runtime.Biz.Query.Criteria criteria, long frameId, long usrId, long deptId)
		{
			return GetFastMenu(criteria, frameId, usrId, deptId);
		} 
		
		#endregion
#endregion

	}
}
#pragma warning restore 1591
