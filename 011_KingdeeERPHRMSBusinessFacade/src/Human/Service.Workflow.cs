using System;

namespace Kingdee.ERP.HRMS.Human
{
    public partial class Service
    {
        /// <summary>
        /// 业务的数据处理程序：转正（处理程序 12）为 InDutyHandler，其余为 BizInfoHandler
        /// </summary>
        public IBizInfoHandler BizInfoHandler
        {
            get { return m_handleId == 12 ? new InDutyHandler(this) : new BizInfoHandler(this); }
        }
    }
}
