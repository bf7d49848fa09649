using System;

namespace Kingdee.ERP.HRMS.Human
{
    public partial class Service
    {
        /// <summary>
        /// 业务的数据处理程序：转正（处理程序 12）为 InDutyHandler，人事业务辞职（1）、辞退（2）、异动（4）、职级变动（8）为其单据的处理程序
        /// （推断：处理程序号同撤消页面的业务类型），其余为 BizInfoHandler
        /// </summary>
        public IBizInfoHandler BizInfoHandler
        {
            get
            {
                switch (m_handleId)
                {
                    case 1: return new Kingdee.ERP.HRMS.Base.Workflow.DimissionHandler(this);
                    case 2: return new Kingdee.ERP.HRMS.Base.Workflow.FireHandler(this);
                    case 4: return new Kingdee.ERP.HRMS.Base.Workflow.RedeployHandler(this);
                    case 8: return new Kingdee.ERP.HRMS.Base.Workflow.RankChangeHandler(this);
                    case 12: return new InDutyHandler(this);
                    default: return new BizInfoHandler(this);
                }
            }
        }
    }
}
