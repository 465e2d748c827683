/*
 * Loads the columns whose LayoutId equals the given layout id, sorted ascending by OrderNo, and
 * returns them as an array in that order.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Portal.Entities;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Portal.Services
{
    public partial class LayoutColumnService
    {
        /// <summary>
        /// 按排序号获取布局的列
        /// </summary>
        [Generated]
        protected override LayoutColumn[] GetlayoutColumnByLayout(decimal layoutid)
        {
            Criteria criteria = new Criteria().SetFilter(Filter.Equal("LayoutId", layoutid)).AddSortsAsc("OrderNo");
            IList<LayoutColumn> list = GetEntityList(criteria);
            return list.ToArray();
        }
    }
}
