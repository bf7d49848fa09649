using System;

namespace Kingdee.ERP.HRMS.Human
{
    public partial class Service
    {
        /// <summary>
        /// 业务的数据处理程序：转正（处理程序 12）为 InDutyHandler，人事业务辞职（1）、辞退（2）、异动（4）、离退休（5）、借调调回（6）、
        /// 借调调出（7）、职级变动（8）、不在职转在职（9）、返聘（10）为其单据的处理程序（推断：处理程序号同撤消页面的业务类型），
        /// 请假（11）、销假（13）为请假的处理程序（推断），其余为 BizInfoHandler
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
                    case 5: return new Kingdee.ERP.HRMS.Base.Workflow.RetireHandler(this);
                    case 6: return new Kingdee.ERP.HRMS.Base.Workflow.TransferInHandler(this);
                    case 7: return new Kingdee.ERP.HRMS.Base.Workflow.TransferOutHandler(this);
                    case 8: return new Kingdee.ERP.HRMS.Base.Workflow.RankChangeHandler(this);
                    case 9: return new Kingdee.ERP.HRMS.Base.Workflow.UnToInHandler(this);
                    case 10: return new Kingdee.ERP.HRMS.Base.Workflow.ReEngageHandler(this);
                    case 11: return new Kingdee.ERP.HRMS.Base.Workflow.VocationHandler(this);
                    case 12: return new InDutyHandler(this);
                    case 13: return new Kingdee.ERP.HRMS.Base.Workflow.VocationConfirmHandler(this);
                    default: return new BizInfoHandler(this);
                }
            }
        }
    }
}
