/*
 * Exposes banner records to the web UI as UI actions. Each action fetches IBannerService from
 * ServiceFactory, calls it, and converts between Banner entities and BannerInfoDTO objects with
 * BannerInfoDTO.Convert in both directions. LoadList and Load read, Modify writes and returns the
 * converted result, and Delete removes banners by ID. No state is kept between calls, and every
 * action resolves the service again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Portal.Services;
using VALRELIO.Portal.Biz.DTO;
using VALRELIO.Portal.Entities;
using VALRELIO.Services.Common.Biz;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Biz.WebUI.Manage.BannerManage
{
    /// <summary>
    /// 应用程序条幅菜单Banner的Web Ui Controller类
    /// </summary>
    [Business("VALRELIO.Portal.Biz.WebUI.Manage.BannerManage", MetadataRuntimeType.WinWeb)]
    public class BannerUIController
    {
        /// <summary>
        /// 实体全名
        /// </summary>
        private const string ENTITY_NAME = "VALRELIO.Portal.Banner";
        /// <summary>
        /// 获得信息列表
        /// </summary>
        /// <returns></returns>
        [UIAction]
        public List<BannerInfoDTO> LoadList()
        {
            List<BannerInfoDTO> dtos = new List<BannerInfoDTO>();
            IBannerService bannerService = ServiceFactory.GetService<IBannerService>();
            // A fresh Criteria with nothing set on it is passed, and each banner the service
            // returns is converted in order.
            Criteria criteria = new Criteria();
            Banner[] banners = bannerService.LoadList(criteria);
            foreach (Banner banner in banners)
            {
                dtos.Add(BannerInfoDTO.Convert(banner));
            }
            return dtos;
        }
        /// <summary>
        /// 查找Banner信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [UIAction]
        public BannerInfoDTO Load(long id)
        {
            BannerInfoDTO dto = null;
            // Any negative ID, such as -1, returns a blank DTO without calling the service, which
            // gives the UI an empty record to fill in. Zero and positive IDs go to the service.
            if (id < 0)
            {
                dto = new BannerInfoDTO();
            }
            else
            {
                IBannerService bannerService = ServiceFactory.GetService<IBannerService>();
                KeyCriteria<long> keyCriteria = new KeyCriteria<long>(id);
                Banner banner = bannerService.Load(keyCriteria);
                dto = BannerInfoDTO.Convert(banner);
            }
            return dto;
        }
        /// <summary>
        /// 保存Banner信息
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        [UIAction]
        public BannerInfoDTO Modify(BannerInfoDTO dto)
        {
            Banner banner = BannerInfoDTO.Convert(dto);
            IBannerService bannerService = ServiceFactory.GetService<IBannerService>();
            // The entity returned by the service is converted back, not the one built from the
            // input, so the caller sees the values as the service returned them.
            banner = bannerService.Modify(banner);
            return BannerInfoDTO.Convert(banner);
        }
        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [UIAction]
        public BannerInfoDTO Delete(long[] ids)
        {
            BannerInfoDTO result = new BannerInfoDTO();
            // Each ID becomes a new Banner that carries only that ID before Delete is called. An
            // empty array deletes nothing, a null array throws, and the returned DTO is always a
            // new empty one.
            foreach (long id in ids)
            {
                Banner banner = new Banner();
                banner.ID = id;
                IBannerService bannerService = ServiceFactory.GetService<IBannerService>();
                bannerService.Delete(banner);
            }
            return result;
        }
    }
}
