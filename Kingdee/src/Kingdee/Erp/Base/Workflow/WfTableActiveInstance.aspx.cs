/*
 * Lists the workflow process instances of one process definition in a print grid, optionally
 * narrowed by name, state and creation-time fields from the request. On each load the page first
 * sets its localized texts. Then GetTransferParameter turns the request fields into a filter
 * string with positional placeholders and a matching parameter list. Page_Load adds the
 * process-definition id from the request, formats the filter into the query and binds the
 * resulting table to the grid. QueryFilterCondition and QueryParams carry state between those two
 * steps, so the call order matters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    ///		WfTableActiveInstance 的摘要说明。
    /// </summary>
    public class WfTableActiveInstance : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        protected string sErrUrlLink = "";
        /// <summary>
        /// This field and the next hold localized delete-confirmation prompts, which
        /// InitializeMultiLanguageResource fills on every load.
        /// </summary>
        protected string IfDeleteProcessInstance;
        protected string IfDeleteRunningProcessInstance;
        private string QueryFilterCondition;
        /// <summary>
        /// Holds one parameter per filled filter field, in the same order as the placeholders in
        /// QueryFilterCondition.
        /// </summary>
        private System.Collections.Generic.List<IDbDataParameter> QueryParams = new System.Collections.Generic.List<IDbDataParameter>();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            InitializeMultiLanguageResource();
            // Must run before the query is built, because it resets QueryFilterCondition to a
            // string and fills QueryParams.
            GetTransferParameter();

            string strSQL;
            DataTable dt;

            // A missing processid becomes an empty string, and single quotes are doubled so the
            // value stays inside the quoted literal below.
            string sProcessId = (Request["processid"] ?? "").Replace("'", "''");
            if (QueryFilterCondition == "")
            {
                QueryFilterCondition = "FProcessDefId = '" + sProcessId + "'";
            }
            else
            {
                // Parentheses keep the caller's conditions grouped, for example "(a.FState = ? and
                // ((FProcessDefType=N'Wf') or (FProcessDefType=N'Default'))) and FProcessDefId =
                // 'p1'".
                QueryFilterCondition = "(" + QueryFilterCondition + ") and FProcessDefId = '" + sProcessId + "'";
            }
            strSQL = @"SELECT a.FProcessDefId as ID,a.FProcessInstName as Name,b.FProcessVerDesc as Version,C.Name as Creator,
							a.FCreationTime as CreatTime,a.FLastStateTime as LastStatusTime,
							case a.FState 
							when 'open.not_running.not_started' then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未启动", "009001024987") + @"'
							when 'open.not_running.suspended' then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已挂起", "009001024988") + @"'
							when 'open.running' then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("运行中", "009001024989") + @"'
							when 'closed.completed' then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("完成", "009001024990") + @"'
							when 'closed.aborted' then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已结束", "009001024991") + @"'
							when 'closed.terminated' then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已终止", "009001024992") + @"'
							end as LastStatus,
							a.FState as Status,a.FKey as InstID
							FROM T_WF_RunObject a inner join T_WF_RunProcessDef b on a.FProcessUniqueId=b.FUniqueId
                            INNER JOIN HRMS_Users u ON u.ID = a.FInitiatorId
							INNER JOIN HM_Employees C ON u.FEmpID = C.EM_ID
							WHERE (a.FObjectType = N'WfProcess') and {0}
							order by a.FCreationTime desc";
            // The filter replaces {0} in the WHERE clause, after the fixed WfProcess object-type
            // test.
            strSQL = string.Format(strSQL, QueryFilterCondition);
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSQL, out dt, QueryParams.ToArray());
            myLedger.DataSource = dt;
            myLedger.HideColsCount = 0;
            myLedger.ShowOrder = true;
            // The header and field lists are matched by position and each has nine entries, so
            // they must change together.
            myLedger.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("ID|流程名称|版本号|发起人|创建时间|最后状态时间|流程状态|Status|ProcessInstId|", "009001025206");
            myLedger.FieldText = "ID|Name|Version|Creator|CreatTime|LastStatusTime|LastStatus|Status|InstID";
            // Zero widths give the ID, raw Status and InstID columns no visible width while their
            // values stay in the bound data.
            myLedger.ItemWidthText = "0|150|50|150|130|130|150|0|0";

        }
        /// <summary>
        /// 返回状态文本值
        /// </summary>
        /// <param name="sStateOld">原来状态</param>
        /// <returns></returns>
        private string GetStatus(string sStateOld)
        {
            // Any state not listed below yields an empty string, in the same way that the SQL CASE
            // yields NULL.
            string sStatusDesc = "";
            switch (sStateOld)
            {
                case "open.not_running.not_started":
                    sStatusDesc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未启动", "009001024987");
                    break;
                case "open.not_running.suspended":
                    sStatusDesc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已挂起", "009001024988");
                    break;
                case "open.running":
                    sStatusDesc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("运行中", "009001024989");
                    break;
                case "closed.completed":
                    sStatusDesc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("完成", "009001024990");
                    break;
                case "closed.aborted":
                    sStatusDesc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已结束", "009001024991");
                    break;
                case "closed.terminated":
                    sStatusDesc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已终止", "009001024992");
                    break;
            }
            return sStatusDesc;
        }

        #region 国际化资源管理
        /// <summary>
        /// 初始化多语言资源
        /// </summary>
        private void InitializeMultiLanguageResource()
        {
            //国际化
            this.PrepareResources(typeof(WfTableActiveInstance), true);
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("工作流监控", "009001025067");
            this.sErrUrlLink = base.Resources["sErrUrlLink"];
            this.IfDeleteProcessInstance = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是否删除当前流程实例？", "009001025207");
            this.IfDeleteRunningProcessInstance = Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前流程实例正在运行，是否删除？", "009001025208");
        }
        #endregion

        #region 接收传递参数
        /// <summary>
        /// 接收传递参数
        /// </summary>
        private void GetTransferParameter()
        {
            // 过滤页交来所填的各项，条件在此组成，所填的值作参数
            string[] names = { "Name", "State", "CreationTimeStart", "CreationTimeEnd" };
            // Entry i here pairs with names[i], so both arrays must keep the same order and
            // length.
            string[] conditions = { "a.FProcessInstName like ?", "a.FState = ?", "a.FCreationTime >= ?", "a.FCreationTime <= ?" };
            this.QueryFilterCondition = "";
            for (int i = 0; i < names.Length; i++)
            {
                string value = Request[names[i]];
                if (!PublicFunction.CheckStringIsEmpty(value))
                {
                    this.QueryFilterCondition += (this.QueryFilterCondition == "" ? "" : " and ") + conditions[i];
                    // The first two fields become nvarchar(255) parameters, and Name is wrapped as
                    // "%abc%" for a contains match. The date fields go through Convert.ToDateTime,
                    // which throws on text it cannot parse.
                    QueryParams.Add(i < 2 ? Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("@" + names[i], i == 0 ? "%" + value + "%" : value, 255)
                        : Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("@" + names[i], Convert.ToDateTime(value)));
                }
            }
            // When no field was filled, the filter stays empty and the process-type restriction
            // below is not added, so Page_Load filters by definition id alone.
            if (PublicFunction.CheckStringIsEmpty(this.QueryFilterCondition))
            {
                this.QueryFilterCondition = "";
                return;
            }
            // This is added only when at least one field was given. For example, Name=abc gives
            // "a.FProcessInstName like ? and ((FProcessDefType=N'Wf') or
            // (FProcessDefType=N'Default'))".
            this.QueryFilterCondition = this.QueryFilterCondition + " and ((FProcessDefType=N'Wf') or (FProcessDefType=N'Default'))";
        }
        #endregion

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The Load handler is attached before base.OnInit runs.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
