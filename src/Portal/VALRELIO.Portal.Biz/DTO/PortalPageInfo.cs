/*
 * Carries a portal page's menu, frame and department ids as strings, its layout id, an int
 * Settable value, an int array of columns and its widget instances.
 */
using System;
using System.Collections;

namespace VALRELIO.Portal.Biz.DTO
{
    [Serializable]
    public class PortalPageInfo
    {
        public string MenuID { get; set; }
        public string FrameID { get; set; }
        public string DeptID { get; set; }
        public long LayoutID { get; set; }
        public int Settable { get; set; }
        public int[] Columns { get; set; }
        public System.Collections.Generic.IList<WidgetInstanceInfo> Instances { get; set; }
    }
}
