/*
 * Shows the workflow event log as a printable ledger. Page_Load fetches every event audit row
 * through a WfClientManager client. It rewrites the event-type and the old and new state columns
 * of each row into localized text, then binds the table to the ledger with headers, field names
 * and widths. GetEventTypeName and GetProcInsState are the two code-to-text lookups used for each
 * row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base.Component;
using Kingdee.ERP.HRMS.Web.components;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.Erp.Base.Workflow.Client;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfEventLog 的摘要说明。
	/// </summary>
	public class WfEventLog : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// 删除记录时的提示
		/// </summary>
		protected string sDelMsg = "";
        /// <summary>
        /// 执行出错的链接
        /// </summary>
        protected string sErrUrlLink = "";
        /// <summary>
        /// 清空日志时的确认提示
        /// </summary>
        protected string IfClearEventLog;
		/// <summary>
		/// ASP.NET assigns these fields the controls from the markup whose IDs match the field
		/// names.
		/// </summary>
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
            InitializeComponent();
            base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on every request, postbacks included, so the audit table is fetched again each
		/// time.
		/// </summary>
		void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(WfEventLog), true);
            MyBanner1.text = HRResource.GetResource("工作流日志", "009001024978");
            IfClearEventLog = HRResource.GetResource("是否清空日志？", "009001024979");
            // Reads the error link text from the base page's Resources indexer under the key
            // sErrUrlLink.
            sErrUrlLink = base.Resources["sErrUrlLink"];
            WfClientManager wf = new WfClientManager();
            // The three coded columns are overwritten in place. After the loop they hold display
            // text, not the original codes, so later code cannot match on those codes.
            DataTable dt = wf.Client.GetEventAuditDataAll();
            foreach (DataRow dr in dt.Rows)
            {
                // For example, "ProcessCreated" becomes the localized 流程创建 text, and a type not in
                // the switch becomes an empty string.
                dr["FEventType"] = GetEventTypeName(dr["FEventType"].ToString());
                dr["FOldState"] = GetProcInsState(dr["FOldState"].ToString());
                dr["FNewState"] = GetProcInsState(dr["FNewState"].ToString());
            }
            // HeaderText, FieldText and ItemWidthText are pipe-separated lists that line up by
            // position. There are ten fields and ten widths, and the FprocessKey ID column is
            // given width 0. Changing one list means changing all three in the same order.
            myLedger.DataSource = dt;
            myLedger.HideColsCount = 0;
            myLedger.ShowOrder = true;
            myLedger.HeaderText = HRResource.GetResource("ID|流程名称|版本号|流程发起人|创建时间|活动名称|事件类型|发生时间|修改前状态|修改后状态|", "009001024977");
            myLedger.FieldText = "FprocessKey|FprocessName|FprocMgrVersion|FInitiatorName|FProcessCreationTime|FActivityName|FEventType|FTimeStamp|FOldState|FNewState";
            myLedger.ItemWidthText = "0|150|50|150|130|130|150|150|150|150";
		}
        /// <summary>
        /// The match is exact and case-sensitive. Any value not listed, including the empty string
        /// from a DBNull cell, returns "", so that cell shows blank.
        /// </summary>
        private string GetEventTypeName(string sTypeOld)
        {
            string sTypeNew = sTypeOld;
            switch (sTypeNew)
            {
                case "ProcessContextChanged":
                    return HRResource.GetResource("流程数据改变", "009001024980");
                case "ProcessStateChanged":
                    return HRResource.GetResource("流程状态改变", "009001024981");
                case "ProcessCreated":
                    return HRResource.GetResource("流程创建", "009001024982");
                case "ActivityStateChanged":
                    return HRResource.GetResource("活动状态改变", "009001024983");
                case "ActivityContextChanged":
                    return HRResource.GetResource("活动数据改变", "009001024984");
                case "ActivityResultChanged":
                    return HRResource.GetResource("活动执行结果改变", "009001024985");
                case "ActivityAssigmentChanged":
                    return HRResource.GetResource("活动任务发生改变", "009001024986");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps dotted process-instance state codes to localized text. Only the six listed codes
        /// map; anything else, including "" from a DBNull cell, keeps the initial "".
        /// </summary>
        private string GetProcInsState(string sStateOld)
        {
            string sStateNew = "";
            switch (sStateOld)
            {
                // For example, "open.not_running.suspended" falls to the second case and yields
                // the 已挂起 (suspended) text.
                case "open.not_running.not_started":
                    sStateNew = HRResource.GetResource("未启动", "009001024987");
                    break;
                case "open.not_running.suspended":
                    sStateNew = HRResource.GetResource("已挂起", "009001024988");
                    break;
                case "open.running":
                    sStateNew = HRResource.GetResource("运行中", "009001024989");
                    break;
                case "closed.completed":
                    sStateNew = HRResource.GetResource("完成", "009001024990");
                    break;
                case "closed.aborted":
                    sStateNew = HRResource.GetResource("已结束", "009001024991");
                    break;
                case "closed.terminated":
                    sStateNew = HRResource.GetResource("已终止", "009001024992");
                    break;
                default:
                    break;
            }
            return sStateNew;
        }
	}
}
