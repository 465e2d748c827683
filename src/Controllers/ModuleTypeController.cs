/*
 * Serves the portal module-type screen by returning the module-type list from the module-type
 * service, with no criteria applied in the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Ext.Net;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Client;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Runtime.WebUI.Directs;
using VALRELIO.Runtime.WebUI.Forms;

namespace VALRELIO.Portal.Controllers
{
    /// <summary>
    /// 门户页面栏目Controller扩展类
    /// </summary>  
    [Generated]
    [Version("1.0.0.0")]
    [Business("VALRELIO.Portal.ModuleType", MetadataRuntimeType.UIController)]
    public class ModuleTypeController : PageUIController
    {
        /// <summary>
        /// Holds the same business name as the class's Business attribute.
        /// </summary>
        private const string ENTITY_NAME = "VALRELIO.Portal.ModuleType";

        [UIAction]
        public IList<ModuleType> GetModuleTypeList()
        {
            IModuleTypeService moduleTypeService = ServiceFactory.GetService<IModuleTypeService>();

            // Null is passed as the criteria, so no filter or sort is supplied here, and the
            // result is whatever the service returns for null criteria.
            return moduleTypeService.GetEntityList(null);
        }
    }

}
