/*
 * Abstract base for the shortcut menu item service. It inherits FastMenuItem storage with Int64
 * keys from BaseEntityService and fulfils IFastMenuItemService through explicit interface members,
 * each forwarding straight to a protected abstract method. A subclass overrides the five methods,
 * and outside code reaches them only through the interface because the overrides stay protected.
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

	using VALRELIO.Portal.Biz.DTO;
	using VALRELIO.Portal.Biz.Exceptions;
	using VALRELIO.Portal.Entities;
	using VALRELIO.Portal.Services;

	#endregion
	
	/// <summary>
	/// AbstractFastMenuItemService 的摘要说明
	/// </summary>
	///<remarks>由<see cref="AbstractFastMenuItemService"/>作为基类生成</remarks>
	[GeneratedAttribute]
		[VersionAttribute("1.0.0.0")]
		public abstract class
			AbstractFastMenuItemService : 
			BaseEntityService<Int64, Portal.Entities.FastMenuItem>,
			IFastMenuItemService
	{
		/// <summary>
		/// 元数据名称
		/// </summary>
		protected const string METADATA_NAME = "VALRELIO.Portal.FastMenuItem";

		#region 构造函数
		/// <summary>
		/// 默认构造函数
		/// </summary>
		protected AbstractFastMenuItemService(string entityName) : base(entityName) { }
		#endregion

		#region IFastMenuItemService成员

		/// <summary>
		/// 获取快捷菜单项列表
		/// </summary>
		/// <param name="criteria">条件</param>
		/// <param name="frameId">幕帐ID</param>
		/// <param name="usrId">用户ID</param>
		/// <param name="deptId">部门ID</param>
		/// <returns>快捷菜单项实体列表</returns>
		[GeneratedAttribute]
			protected abstract VALRELIO.Portal.Entities.FastMenuItem[] GetFastMenuItem(VALRELIO.Runtime.Biz.Query.Criteria criteria, long frameId, long usrId, long deptId);
		/// <summary>
		/// 获取快捷菜单列表
		/// </summary>
		/// <param name="frameId">幕帐ID</param>
		/// <param name="deptId">部门ID</param>
		/// <returns>菜单实体</returns>
		[GeneratedAttribute]
			protected abstract VALRELIO.Portal.Biz.DTO.MenuDTO LoadFastMenu(long frameId, long deptId);
		/// <summary>
		/// 修改快捷菜单
		/// </summary>
		/// <param name="dto">菜单数据包</param>
		/// <param name="deptId">部门ID</param>
		/// <returns>菜单数据包</returns>
		[GeneratedAttribute]
			protected abstract VALRELIO.Portal.Biz.DTO.MenuDTO ModifyFastMenu(VALRELIO.Portal.Biz.DTO.MenuDTO dto, long deptId);
		/// <summary>
		/// 增加快捷菜单项
		/// </summary>
		/// <param name="menuItemId">菜单项ID</param>
		/// <param name="frameId">幕帐ID</param>
		/// <param name="deptId">部门ID</param>
		/// <returns>快捷菜单项数据包</returns>
		[GeneratedAttribute]
			protected abstract VALRELIO.Portal.Biz.DTO.FastMenuItemDTO AddFastMenuItem(long menuItemId, long frameId, long deptId);
		/// <summary>
		/// 删除快捷菜单项
		/// </summary>
		/// <param name="menuItemId">菜单ID</param>
		/// <param name="frameId">幕账ID</param>
		/// <param name="deptId">部门ID</param>
		[GeneratedAttribute]
			protected abstract void RemoveFastMenuItem(long menuItemId, long frameId, long deptId);

		#region IFastMenuItemService的实体方法

		/// <summary>
		/// Forwards the criteria and ids unchanged, so filtering, ordering and module checks depend
		/// entirely on the override.
		/// </summary>
		[GeneratedAttribute]
		VALRELIO.Portal.Entities.FastMenuItem[] IFastMenuItemService.GetFastMenuItem (VALRELIO.Runtime.Biz.Query.Criteria criteria, long frameId, long usrId, long deptId)
		{
			return GetFastMenuItem(criteria, frameId, usrId, deptId);
		} 

		/// <summary>
		/// Passes both ids straight through. The override resolves the current user itself, since
		/// no user id is part of this call.
		/// </summary>
		[GeneratedAttribute]
		VALRELIO.Portal.Biz.DTO.MenuDTO IFastMenuItemService.LoadFastMenu (long frameId, long deptId)
		{
			return LoadFastMenu(frameId, deptId);
		} 

		/// <summary>
		/// Forwards the DTO and department id. The override decides whether and how the stored
		/// items are replaced, and its returned DTO goes back as is.
		/// </summary>
		[GeneratedAttribute]
		VALRELIO.Portal.Biz.DTO.MenuDTO IFastMenuItemService.ModifyFastMenu (VALRELIO.Portal.Biz.DTO.MenuDTO dto, long deptId)
		{
			return ModifyFastMenu(dto, deptId);
		} 

		/// <summary>
		/// Forwards unchanged. Exceptions thrown by the override, such as the duplicate-item error,
		/// propagate to the caller.
		/// </summary>
		[GeneratedAttribute]
		VALRELIO.Portal.Biz.DTO.FastMenuItemDTO IFastMenuItemService.AddFastMenuItem (long menuItemId, long frameId, long deptId)
		{
			return AddFastMenuItem(menuItemId, frameId, deptId);
		} 

		/// <summary>
		/// Forwards unchanged and returns nothing, so the caller cannot tell whether anything was
		/// deleted.
		/// </summary>
		[GeneratedAttribute]
		void IFastMenuItemService.RemoveFastMenuItem (long menuItemId, long frameId, long deptId)
		{
			RemoveFastMenuItem(menuItemId, frameId, deptId);
		} 
		
		#endregion
#endregion

	}
}
#pragma warning restore 1591
