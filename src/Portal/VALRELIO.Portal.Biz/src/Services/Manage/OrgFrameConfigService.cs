/*
 * Reads and writes frame settings per organization unit. Load lists child or root departments from
 * IDeptService and pairs each with its stored configuration, or with an unsaved one whose Frame is
 * null; Modify walks the given array and inserts or updates one configuration per department. Both
 * find stored rows through getOrgFrameConfigByDept, which also replaces the frame's Menu and
 * Banner with full entities.
 */
using System;
using System.Collections.Generic; 
using System.Collections;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Core.DataAdapter;
using VALRELIO.Runtime.Core.DataSource;
using VALRELIO.Runtime.Biz;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Org.Entities;
using VALRELIO.Org.Services;
using VALRELIO.Services.Common.Services;

namespace VALRELIO.Portal.Services
{
	/// <summary>
	/// 机构门户框架配置
	/// </summary>
	[VALRELIO.Runtime.Core.Loaders.Business("VALRELIO.Portal.OrgFrameConfig" , VALRELIO.Runtime.Core.Loaders.MetadataRuntimeType.Biz)]
	public class OrgFrameConfigService : AbstractOrgFrameConfigService
	{
		protected OrgFrameConfigService() : base(METADATA_NAME)
		{
		}

		protected OrgFrameConfigService(string entityName) : base(entityName)
		{
		}

		/// <summary>
		/// 加载机构列表.
		/// </summary>
		/// <param name="pId">机构id</param>
		/// <returns>返回当前机构下的机构列表.</returns>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected override VALRELIO.Portal.Entities.OrgFrameConfig[] Load(long pId)
		{
			List<OrgFrameConfig> configList = new List<OrgFrameConfig>();
			
			Org.Services.IDeptService organService = ServiceFactory.GetService<Org.Services.IDeptService>(); 
			Org.Entities.Dept[] deptList;
			// A positive pId lists that department's children; zero or negative lists the root
			// departments, with empty strings for both arguments.
			if (pId > 0)
			{
				deptList = organService.GetChildDepts(pId, true, true, false);
			}
			else
			{
				deptList = organService.GetRootDepts("", "");
			}

			// A null department array gives an empty result, not null.
			if (deptList != null)
			{
				OrgFrameConfig config;
				foreach (Dept dept in deptList)
				{
					config = this.getOrgFrameConfigByDept(dept.DeptId);

					// Every department appears once in the result, in department order, even
					// without a stored configuration; the new configuration is not saved here.
					if (config == null)
					{ 
						config = new OrgFrameConfig();
						config.Dept = dept;
						config.Frame = null;
					}
					configList.Add(config);
				}
			}
			return configList.ToArray();
		}

		/// <summary>
		/// 修改机构配置信息.
		/// </summary>
		[VALRELIO.Runtime.Core.Loaders.Generated]
		protected override void Modify(VALRELIO.Portal.Entities.OrgFrameConfig[] entityArray)
		{
			modify(entityArray);
		}

		private void modify(OrgFrameConfig[] entityArray)
		{
			OrgFrameConfig config;
			// entityArray and each element's Dept must be non-null. The lookup is by Dept.DeptId,
			// so a department with id 0 or less never finds a stored row and is inserted again on
			// each call.
			foreach (OrgFrameConfig oc in entityArray)
			{
				config = this.getOrgFrameConfigByDept(oc.Dept.DeptId);
				if (config == null)
				{
					config = new OrgFrameConfig();
					// The new row starts with ID -1 before insert; Creator is set to the current
					// user both on insert and on every update.
					config.ID = -1;
					config.Dept = oc.Dept;
					config.Creator = Portal.Util.VALRELIOUser.CurrentUser;
					config.Frame = oc.Frame; 
					(this.ServiceInstance as IOrgFrameConfigService).InsertEntity(config);
				}
				else
				{
					config.Frame = oc.Frame;
					config.Creator = Portal.Util.VALRELIOUser.CurrentUser;
					(this.ServiceInstance as IOrgFrameConfigService).SaveChanges(config);
				}
			} 
		}

		/// <summary>
		/// 根据机构id获取框架配置对象
		/// </summary>
		/// <param name="deptId">机构Id</param>
		/// <returns>框架配置对象</returns>
		private OrgFrameConfig getOrgFrameConfigByDept(long deptId)
		{
			// Ids of zero or less return null without a query, which callers treat as no stored
			// configuration.
			if (deptId <= 0) { return null; }

			Criteria crit = new Criteria();
			Org.Entities.Dept dept = new Org.Entities.Dept();
			dept.DeptId = deptId;
			// The filter compares the Dept field to a Dept carrying only DeptId.
			Filter filter = Filter.New("Dept", OperatorType.Equal, dept);
			crit.SetFilter(filter);
 
			// The as-cast needs a List<OrgFrameConfig>; any other list type becomes null and is
			// treated like no match. With several rows the first is used.
			List<OrgFrameConfig> ocList = this.GetEntityList(crit) as List<OrgFrameConfig>;
            if (ocList == null || ocList.Count <= 0)
            {
                return null;
            }

			OrgFrameConfig result = ocList[0];
			// The stored frame's Menu and Banner are replaced by entities fetched again by their
			// IDs, so callers get what the menu and banner services return rather than the objects
			// that came with the row.
			if (result.Frame != null)
			{
				if (result.Frame.Menu != null)
				{
					IMenuService menuService = ServiceFactory.GetService<IMenuService>();
					result.Frame.Menu = menuService.GetEntity(result.Frame.Menu.ID);
				}
				if (result.Frame.Banner != null)
				{
					IBannerService bannerService = ServiceFactory.GetService<IBannerService>();
					result.Frame.Banner = bannerService.GetEntity(result.Frame.Banner.ID);
				}
			}
			return result;
		}

		private bool ContainDept(OrgFrameConfig[] entityList, long deptId)
		{
			if (entityList == null) return false;
			foreach (OrgFrameConfig item in entityList)
			{
				if (item.Dept.DeptId == deptId)
				{
					return true;
				}
			}
			return false;
		}
 
		/// <summary>
		/// 验证
		/// </summary>
		private void Validate(OrgFrameConfig[] entityArray)
		{
			Hashtable ht = new Hashtable();
			this.validate(entityArray, ref ht);
			IList<OrgFrameConfig> configList = this.GetEntityList(null) as List<OrgFrameConfig>;
			long frameId;
			foreach (OrgFrameConfig config in configList)
			{
				if (this.ContainDept(entityArray, config.Dept.DeptId)) continue;
				if (config.Frame == null) continue;
				if (config.Frame.ID <= 0) continue;
				frameId = config.Frame.ID;
				if (ht.ContainsKey(frameId))
				{ 
					throw new VALRELIOPortalBizException("门户“" + config.Frame.Name + "”在组织“" + config.Dept.Name + "”中已经配置"); 
				}
				else
				{
					ht.Add(frameId, config.Dept.DeptId);
				}
			}
		}

		private void validate(OrgFrameConfig[] entityArray, ref Hashtable ht)
		{
			if (ht == null) ht = new Hashtable();
			foreach (OrgFrameConfig config in entityArray)
			{
				if (config.Frame == null) continue;
				if (ht.ContainsKey(config.Frame.ID))
				{
					Org.Services.IDeptService organService = ServiceFactory.GetService<Org.Services.IDeptService>();
					long deptId = ht[config.Frame.ID].ToLong(0);
					Org.Entities.Dept org = organService.GetDeptByDeptId(deptId);
					if (org != null)
						throw new VALRELIOPortalBizException("门户“" + config.Frame.Name + "”在组织“" + org.Name + "”中已经配置");
				}
				else
				{
					ht.Add(config.Frame.ID, config.Dept.DeptId);
				}
			}
		}
	}
}
