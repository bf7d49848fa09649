/*
 * Declares Common, which holds NodeXml, a static string shared across the whole process. Its
 * constructor takes connInfo and stores nothing, so instances carry no state.
 */
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.SubjectInfo;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;


namespace HrWebUIV92.OrganizationalManage
{
    public class Common
    {
        public static string NodeXml;

        public Common(string connInfo)
        {            
        }
    }
}
