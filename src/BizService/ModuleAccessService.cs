/*
 * Writes one module access log row for the current user, and the IModuleAccessService call is
 * forwarded to AccessPage. AccessPage builds an INSERT into the module access table, using a key
 * drawn from the sequence of the table mapped to the ModuleAccess metadata. When the caller gives
 * no module code, the module's code, name, link and business code are copied from the module
 * table; otherwise the caller's values are inserted. Text values travel as named parameters, while
 * the key, module id, user id and time are formatted into the SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Util;
using VALRELIO.Portal.Biz.WebUI.Manage.FrameManage;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.DataService;

namespace VALRELIO.Portal.Services
{
    [Version("1.0.0.0")]
    [Generated]
    public abstract class AbstractModuleAccessService : BaseEntityService<long, ModuleAccess>, IModuleAccessService
    {
        protected const string METADATA_NAME = "VALRELIO.Portal.ModuleAccess";

        [Generated]
        protected abstract void AccessPage(ModuleAccessTypes.AccessPageArgs Args);

        protected AbstractModuleAccessService(string entityName) : base(entityName)
        {
        }

        [Generated]
        void IModuleAccessService.AccessPage(ModuleAccessTypes.AccessPageArgs Args)
        {
            AccessPage(Args);
        }
    }

    ///<summary>
    ///业务服务类的实现部分
    ///</summary>
    [Business("VALRELIO.Portal.ModuleAccess", MetadataRuntimeType.Service)]
    public class ModuleAccessService : AbstractModuleAccessService
    {
        #region    IModuleAccess
        /// <summary>
        /// 保存模块访问日志
        /// </summary>
        /// <param name="Args"></param>
        protected override void AccessPage(ModuleAccessTypes.AccessPageArgs Args)
        {
            // Without a signed-in user or a positive module id nothing is logged and no sequence
            // value is drawn.
            if (VALRELIOUser.CurrentUser == null || Args.ModuleId <= 0)
            {
                return;
            }

            string tbName = MetadataHelper.Instance.GetPersistentEntityInfo(METADATA_NAME).Table.FullName;
            // The sequence is keyed by the table name resolved from metadata, while the INSERT
            // names the table directly.
            long Id = GSqlDataAccess.GetNextSequence(tbName);
            string sql = @"INSERT INTO T_PTL_MODULE_ACCESS(F_ID,F_MODULE_ID,F_MODULE_CODE,F_MODULE_NAME,F_LINK_URL,F_BIZ_FULLCODE,F_USER_ID,F_USER_NAME,F_ACCESS_TIME)";
            List<DataParameter> dataParams = new List<DataParameter>();
            if (string.IsNullOrEmpty(Args.ModuleCode))
            {
                DataParameter usrParam = new DataParameter();
                usrParam.ParameterName = ":UsrName";
                usrParam.Value = VALRELIOUser.CurrentUser.Name;
                dataParams.Add(usrParam);
                // This is an INSERT ... SELECT, so if no T_PTL_MODULE row has the given id, the
                // SELECT yields no rows and nothing is inserted.
                sql += @"SELECT {0},{1},F_MODULE_CODE,F_MODULE_NAME,F_LINK_URL,F_BIZ_FULLCODE,{2}," + usrParam.ParameterName + ",TO_DATE('{3}','YYYY-MM-DD HH24:MI:SS') FROM T_PTL_MODULE WHERE F_MODULE_ID={1}";
                // The placeholders are filled in order: {0} the new key, {1} the module id (used
                // twice), {2} the user id, and {3} the local time in a format matching the TO_DATE
                // mask. For example, key 501, module 12 and user 7 give SELECT
                // 501,12,...,7,:UsrName,... WHERE F_MODULE_ID=12.
                sql = string.Format(sql, Id, Args.ModuleId, VALRELIOUser.CurrentUser.UserId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            }
            else
            {
                DataParameter codeParam = new DataParameter();
                codeParam.ParameterName = ":ModuleCode";
                codeParam.Value = Args.ModuleCode;
                dataParams.Add(codeParam);

                DataParameter nameParam = new DataParameter();
                nameParam.ParameterName = ":ModuleName";
                nameParam.Value = Args.ModuleName;
                dataParams.Add(nameParam);

                DataParameter urlParam = new DataParameter();
                urlParam.ParameterName = ":ModuleUrl";
                urlParam.Value = Args.ModuleUrl;
                dataParams.Add(urlParam);

                DataParameter fullCodeParam = new DataParameter();
                fullCodeParam.ParameterName = ":BizFullCode";
                fullCodeParam.Value = Args.BizFullCode;
                dataParams.Add(fullCodeParam);

                DataParameter usrParam = new DataParameter();
                usrParam.ParameterName = ":UsrName";
                usrParam.Value = VALRELIOUser.CurrentUser.Name;
                dataParams.Add(usrParam);
                // Uses the same placeholder layout as the other branch, but here the module fields
                // come from the caller's Args rather than the module table.
                sql += @"VALUES({0},{1}," + codeParam.ParameterName + "," + nameParam.ParameterName + "," + urlParam.ParameterName + "," + fullCodeParam.ParameterName + ",{2}," + usrParam.ParameterName + ",TO_DATE('{3}','YYYY-MM-DD HH24:MI:SS'))";
                sql = string.Format(sql, Id, Args.ModuleId, VALRELIOUser.CurrentUser.UserId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            GSqlDataAccess.ExecuteNonQuery("default", sql, dataParams.ToArray());
        }
        #endregion

        protected ModuleAccessService() : base("VALRELIO.Portal.ModuleAccess")
        {
        }

        protected ModuleAccessService(string entityName) : base(entityName)
        {
        }
    }

    /// <summary>
    /// Nests the argument type for AccessPage, where ModuleCode decides which insert form is used.
    /// </summary>
    public class ModuleAccessTypes
    {
        public class AccessPageArgs
        {
            public long ModuleId { get; set; }
            public string ModuleCode { get; set; }
            public string ModuleName { get; set; }
            public string ModuleUrl { get; set; }
            public string BizFullCode { get; set; }
        }
    }
}
