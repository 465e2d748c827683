/*
 * Runs the named SQL statement that selects portal page info through NamedSqlUtils, using a data
 * source named by the caller or "default". The menu item id and frame id are bound as named
 * parameters, and the rows are mapped to SimplePageInfo objects.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.NamedSql;
using VALRELIO.Runtime.NamedSql.Ibatis;

namespace VALRELIO.Portal.Utils {
    /// <summary>
    /// 门户页面设计SQL工具类。
	/// 使用本工具类执行SQL命令前，必须确保NamedSqlUtils已经配置DataSource和SqlMapResouce。
	/// </summary>
    [Generated]
    [Version("1.0.0.0")]
	internal static class @PortalPageSQLUtils {
	
		/// <summary>
        /// 对应VALRELIO.Portal.PortalPageSQL.selectPortalPageInfo的通用静态方法
		/// </summary>
		[Generated]
		internal static IList<VALRELIO.Portal.Entities.SimplePageInfo> selectPortalPageInfo(long menuItemID,long frameID,string @dsName = "default") {
			// The executor is looked up by data source name and by the fully qualified statement
			// id, which must exist in the configured SQL map.
			ISqlStatementExecutor executor = NamedSqlUtils.GetExecutor(dsName, "VALRELIO.Portal.PortalPageSQL.selectPortalPageInfo");
			// The dictionary keys must match the parameter names that the mapped statement refers
			// to.
			IDictionary<string, object> @params = new Dictionary<string, object>();
			@params.Add("menuItemID", menuItemID);
			@params.Add("frameID", frameID);
			return executor.QueryForList<VALRELIO.Portal.Entities.SimplePageInfo>(@params);
		}
	}
}
