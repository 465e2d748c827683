// Stand-in for VALRELIO.Runtime.WebUI: the UIAction mark, page controllers and their query plans.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Persistence;
using VALRELIO.Runtime.WebUI.Query;

namespace VALRELIO.Runtime.WebUI.Direct
{
    /// <summary>Marks a controller method that the portal's pages call over HTTP.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UIActionAttribute : Attribute { }
}

namespace VALRELIO.Runtime.WebUI.Query
{
    public enum OpType { Equal, NotEqual, Like }

    public class QueryFilter
    {
        public string PropertyName { get; set; }
        public OpType Op { get; set; }
        /// <summary>The value; <c>SQL@#Name:Type:"value"</c> is a raw SQL condition.</summary>
        public string Value { get; set; }
    }

    public class QueryPlan
    {
        public QueryPlan()
        {
            Filters = new List<QueryFilter>();
        }

        public List<QueryFilter> Filters { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }

    public interface IWebUIPager
    {
        IList Entities { get; }
        int TotalCount { get; }
        int PageIndex { get; }
        int PageSize { get; }
    }

    internal class WebUIPager : IWebUIPager
    {
        public IList Entities { get; set; }
        public int TotalCount { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}

namespace VALRELIO.Runtime.WebUI.Controllers
{
    /// <summary>A page controller over the business entity its Business attribute names.</summary>
    public class PageUIController
    {
        protected IWebUIPager QueryByCriteria(QueryPlan plan)
        {
            BusinessAttribute business = (BusinessAttribute)GetType().GetCustomAttributes(typeof(BusinessAttribute), true).First();
            EntityMeta meta = EntityMeta.Of(business.Name);
            Filter filter = null;
            foreach (QueryFilter f in plan.Filters.Where(f => f != null && f.Value != null))
            {
                if (f.Value.Contains("@#")) filter &= Filter.Raw(f.Value, false);
                else if (f.Op == OpType.Like) filter &= Filter.Like(f.PropertyName, "%" + f.Value + "%");
                else filter &= Filter.New(f.PropertyName, f.Op == OpType.Equal ? OperatorType.Equal : OperatorType.NotEqual, f.Value);
            }
            Criteria criteria = new Criteria().SetFilter(filter);
            int size = plan.PageSize > 0 ? plan.PageSize : -1;
            return new WebUIPager
            {
                Entities = Database.Select(meta, criteria, size, size > 0 ? plan.PageIndex * size : 0),
                TotalCount = Database.Count(meta, criteria),
                PageIndex = plan.PageIndex,
                PageSize = plan.PageSize
            };
        }
    }
}
