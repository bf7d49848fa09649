/*
 * Holds the inputs for an appraisal level statistics report, with StringBuilder fields so each
 * list of IDs or text parts can be appended to in place. Because this is a struct, a copy shares
 * the same StringBuilder objects as the original, while IsCombinePeriod is copied by value. Each
 * StringBuilder field is null until it is assigned.
 */
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.KDUniformExport;
using Kingdee.ERP.HRMS.BusinessFacade.ReportQuery;
using Kingdee.ERP.HRMS.KDHRWebControls;

namespace HrWebUIV92.Report
{
    /// <summary>
    /// 绩效考核统计分解定义成员
    /// </summary>
    public struct AppraisalLevelStatisticsInfo
    {
        public StringBuilder ProcessPeriodIDs;
        public StringBuilder HistoryPeriodIDs;
        public StringBuilder UnitIDs;
        public bool IsCombinePeriod;
        public StringBuilder JobGradeDist;    //职层分解
        public StringBuilder FilterConditions;    //查询条件
        public StringBuilder ShowProjects;    //显示项目           
    }
}
