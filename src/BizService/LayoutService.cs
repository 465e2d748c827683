/*
 * Serves layout records. List queries return layouts as arrays, and the sorted variants fetch each
 * layout again and reorder its LayoutColumn list in place by ascending OrderNo. Insert and edit
 * pass entities straight to the base entity operations. Removal first asks the portal page service
 * whether any page refers to the layout. Enable/disable rewrites the IsForbidden flag, saves it
 * and wraps any failure in a portal business exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Portal.Entities;

namespace VALRELIO.Portal.Services
{
    ///<summary>
    ///手动编写业务服务类的实现部分
    ///</summary>
    [Business("VALRELIO.Portal.Layout", MetadataRuntimeType.Service)]
    public class LayoutService : AbstractLayoutService
    {
        [Generated]
        protected override Layout[] GetLayout(Criteria criteria)
        {
            ILayoutService layoutService = ServiceFactory.GetService<ILayoutService>();
            ILayoutColumnService layoutColumnService = ServiceFactory.GetService<ILayoutColumnService>();
            // The query runs through the ILayoutService obtained from ServiceFactory rather than
            // through this instance, and the list is copied into an array for the caller.
            IList<Layout> layouts = layoutService.GetEntityList(criteria);
            return layouts.ToArray();
        }

        /// <summary>
        /// 获取全部布局，与GetLayout相同
        /// </summary>
        [Generated]
        protected override Layout[] GetAllLayout(Criteria criteria)
        {
            return GetLayout(criteria);
        }

        [Generated]
        protected override Layout[] GetIsUserLayouts(Criteria criteria)
        {
            IList<Layout> tmpLayouts = GetEntityList(criteria);
            IList<Layout> layouts = new List<Layout>();
            foreach ( Layout tmp in tmpLayouts )
            {
                // Each listed layout is fetched again by its id, and that fetched copy, not the
                // list entry, is the one sorted and returned.
                Layout layout = GetEntity(tmp.LayoutId);
                //排序
                for ( int i = 0 ; i < layout.LayoutColumn.Count - 1 ; i++ )
                {
                    int minIndex = i;
                    for ( int j = i + 1 ; j < layout.LayoutColumn.Count ; j++ )
                    {
                        if ( layout.LayoutColumn[minIndex].OrderNo > layout.LayoutColumn[j].OrderNo )
                        {
                            minIndex = j;
                        }
                    }
                    
                    if ( i != minIndex )
                    {
                        LayoutColumn tmpTarget = layout.LayoutColumn[i];
                        layout.LayoutColumn[i] = layout.LayoutColumn[minIndex];
                        layout.LayoutColumn[minIndex] = tmpTarget;
                    }
                }
                layouts.Add(layout);
            }
            tmpLayouts = null;
            return layouts.ToArray();
        }

        /// <summary>
        /// Joins the strings by appending the separator after every element and then removing the
        /// last character. For {"a","b"} and ',' the text becomes "a,b," and then "a,b". The array
        /// needs at least one element for the final Remove.
        /// </summary>
        private string ConvertArray(string[] array, char spliter)
        {
            string text = "";
            for ( int i = 0 ; i < array.Length ; i++ )
            {
                text += array[i] + spliter;
            }
            text = text.Remove(text.Length - 1, 1);
            return text;
        }
        
        [Generated]
        protected override Layout GetSortLayout(KeyCriteria<long> key)
        {
            
            // Applies the same in-place ascending OrderNo sort as GetIsUserLayouts, here to one
            // layout loaded by key.
            Layout layout = GetEntity(key);
            //排序
            for ( int i = 0 ; i < layout.LayoutColumn.Count - 1 ; i++ )
            {
                int minIndex = i;
                for ( int j = i + 1 ; j < layout.LayoutColumn.Count ; j++ )
                {
                    if ( layout.LayoutColumn[minIndex].OrderNo > layout.LayoutColumn[j].OrderNo )
                    {
                        minIndex = j;
                    }
                }
                
                if ( i != minIndex )
                {
                    LayoutColumn tmp = layout.LayoutColumn[i];
                    layout.LayoutColumn[i] = layout.LayoutColumn[minIndex];
                    layout.LayoutColumn[minIndex] = tmp;
                }
            }
            return layout;
        }

        #region ILayoutService Members

        [Generated]
        protected override long InsertLayout(VALRELIO.Portal.Entities.Layout info)
        {
            return InsertEntity(info);
        }

        [Generated]
        protected override void EditLayout(VALRELIO.Portal.Entities.Layout info)
        {
            UpdateEntity(info);
        }

        #endregion


        /// <see cref="ILayoutService.RemoveLayout"/>
        protected override void RemoveLayout(Layout layout)
        {
            ILayoutService layoutService = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<ILayoutService>();
            IPortalPageService portalPageService = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<IPortalPageService>();

            //判断是否是正在被使用的布局
            IList<PortalPage> portalPages = portalPageService.GetEntityList(new Criteria().SetFilter(Filter.Equal("LayoutID", layout.LayoutId)));
            if ( portalPages.Count > 0 )
            {
                throw new VALRELIO.Portal.Biz.Exceptions.VALRELIOPortalBizException("不能删除正在使用的布局。");
            }
            else
            {
                layoutService.DeleteEntity(layout.LayoutId);
            }
        }
        /// <see cref="ILayoutService.LayoutOperate"/>
        protected override void LayoutOperate(long layoutId, string OperateType)
        {
            // The label used in the error message is the disable wording only for "forbidden";
            // every other value gets the enable wording.
            string strTip = (OperateType == "forbidden") ? "停用" : "启用";
            Layout layout = GetEntity(layoutId);

            try
            {
                // Values other than "forbidden" and "reuse" leave IsForbidden unchanged, but the
                // layout is still saved.
                switch ( OperateType )
                {
                    case "forbidden":
                        layout.IsForbidden = "0";
                        break;
                    case "reuse":
                        layout.IsForbidden = "1";
                        break;
                }

                UpdateEntity(layout);
            }
            catch ( Exception ex )
            {
                // Only the caught exception's message is carried over, appended to the operation
                // label.
                throw new VALRELIO.Portal.Biz.Exceptions.VALRELIOPortalBizException(strTip + "过程中发生错误:" + ex.Message);
            }
        }

        protected LayoutService() : base("VALRELIO.Portal.Layout")
        {
        }

        protected LayoutService(string entityName) : base(entityName)
        {
        }
    }
}
