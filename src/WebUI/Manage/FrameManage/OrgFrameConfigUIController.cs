using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Org.Entities;
using VALRELIO.Org.Services;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Biz.Exceptions;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataService.Query;
using VALRELIO.Runtime.WebUI.Direct;

namespace VALRELIO.Portal.Biz.WebUI.Manage.FrameManage
{
    [Business("VALRELIO.Portal.Biz.WebUI.Manage.OrgFrameConfig", MetadataRuntimeType.UIController)]
    class OrgFrameConfigUIController
    {
        /// <summary>
        /// 框架分支机构信息加载
        /// </summary>
        [UIAction]
        public OrgModel Load(long pId)
        {
            OrgModel pDto = null;
            IOrgFrameConfigService service = ServiceFactory.GetService<IOrgFrameConfigService>();    
            // Returns a root with ID pId and one child per config of that id.
            OrgFrameConfig[] configs = service.Load(pId);
            pDto = new OrgModel();
            pDto.ID = pId;
            foreach (OrgFrameConfig config in configs)
            {
                pDto.Children.Add(OrgModel.Convert(pId, config));
            }
            return pDto;
        }

        /// <summary>
        /// 框架分支机构信息修改
        /// </summary>
        [UIAction]
        public OrgModel Modify(OrgModel dto)
        {
            OrgModel result = new OrgModel();
            // Only nodes flagged IsChanged are saved. When none are flagged, the service is not
            // called. The returned model is always empty.
            List<OrgFrameConfig> list = collectOrgFrameConfigs(dto);
            if (list.Count > 0)
            {
                IOrgFrameConfigService service = ServiceFactory.GetService<IOrgFrameConfigService>();
                service.Modify(list.ToArray());
            }
            return result;
        }

        /// <summary>
        /// 收集需要修改DTO信息
        /// </summary>
        private List<OrgFrameConfig> collectOrgFrameConfigs(OrgModel dto)
        {
            // Walks the tree depth first, putting each parent before its children. A node's ID is
            // used as the DeptId.
            List<OrgFrameConfig> result = new List<OrgFrameConfig>();
            if (dto.IsChanged)
            {
                OrgFrameConfig config = new OrgFrameConfig();
                Dept dept = new Dept();
                dept.DeptId = dto.ID;
                config.Dept = dept;
                // The Frame is set only for a FrameInfo ID above 0. Otherwise the config is sent
                // with no Frame.
                if (dto.FrameInfo != null && dto.FrameInfo.ID > 0)
                {
                    Frame frame = new Frame();
                    frame.ID = dto.FrameInfo.ID;
                    config.Frame = frame;
                }
                result.Add(config);
            }
            if (dto.Children != null && dto.Children.Count > 0)
            {
                foreach (OrgModel item in dto.Children)
                {
                    result.AddRange(collectOrgFrameConfigs(item));
                }
            }
            return result;
        }

        /// <summary>
        /// 通过关键字查询部门
        /// </summary>
        [UIAction]
        public List<DeptDTO> GetDeptByKey(String key)
        {
            List<DeptDTO> result = new List<DeptDTO>();
            IDeptService service = ServiceFactory.GetService<IDeptService>();
            Dept[] list = service.GetDeptsByStr(key, true, "");
            if (list != null)
            {
                foreach (Dept item in list)
                {
                    DeptDTO dto = new DeptDTO();
                    dto.ID = item.DeptId;
                    // Code and Name both take the department name.
                    dto.Code = dto.Name = item.Name;
                    dto.FullName = item.FullDeptName;
                    dto.FullPath = item.FullDeptId;
                    result.Add(dto);
                }
            }
            return result;
        }
    }
}
