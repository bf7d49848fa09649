using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 一组至多六个值（页面用来在列表中携带一行的几项数据）。
    /// </summary>
    public class MyTriplet
    {
        public object First { get; set; }
        public object Second { get; set; }
        public object Four { get; set; }
        public object Five { get; set; }
        public object Six { get; set; }
    }
}
