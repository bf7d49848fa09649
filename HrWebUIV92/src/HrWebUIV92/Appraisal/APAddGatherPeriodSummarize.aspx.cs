/*
 * Creates one performance summary for the signed-in user's employee in a chosen gather period and
 * reports the outcome through client script. lbNew_Click reads the period id from hdGatherPeriodId
 * and refuses when a summary already exists for that employee and period; otherwise it saves a new
 * record with SaveWithTrans. Each outcome writes an alert into ltscript. On success the period id
 * is also handed back through pageReturnValue before the window closes. EscapeScriptString makes
 * exception text fit inside the single-quoted alert.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Summary description for APAddGatherPeriodSummarize.
    /// </summary>
    public partial class APAddGatherPeriodSummarize : KDBasePage
    {

        protected System.Web.UI.WebControls.TextBox txtGatherPeriodName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_new;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected System.Web.UI.WebControls.LinkButton lbNew;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdGatherPeriodId;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(APAddGatherPeriodSummarize));
            // A Literal keeps its text in view state across postbacks, so clearing it here stops
            // an earlier alert or window.close from running again.
            ltscript.Text = "";
        }
        #endregion



        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.lbNew.Click += new System.EventHandler(this.lbNew_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_new.Text = HRResource.GetResource("确定", "009036040943");//确定
            btn_cancel.Text = HRResource.GetResource("取消", "009036039579");//取消
        }
        #endregion


        private void lbNew_Click(object sender, System.EventArgs e)
        {
            User user = WebUtils.CurrentUser;
            Guid employeeId = user.Owner.ID;
            Guid gatherPeriodId = new Guid(hdGatherPeriodId.Value);

            // This check runs before the try block, so an existing summary ends with a warning and
            // no save.
            if (WorkPlanSummary.IsExistSummaryInGatherPeriod(gatherPeriodId, employeeId))
            {//该周期下已经建立了绩效总结，不能新建
                ltscript.Text = "alert('" + HRResource.GetResource("该周期下已经建立了绩效总结，请重新选择！", "009036040945")/* 该周期下已经建立了绩效总结，请重新选择！*/ + "');";
                return;
            }
            try
            {

                WorkPlanSummary workPlanSummary = new WorkPlanSummary();
                //设置值
                workPlanSummary.ID = Guid.NewGuid();
                // The performer is the owner of the current user account, and the record's id is a
                // fresh GUID.
                workPlanSummary.FPerformerID = employeeId;
                workPlanSummary.GatherPeriodId = gatherPeriodId;
                workPlanSummary.SaveTime = DateTime.Now;
                //保存
                workPlanSummary.SaveWithTrans();
                // pageReturnValue receives the period id in Guid.ToString's default hyphenated
                // form, and then window.close runs.
                ltscript.Text = "alert('" + HRResource.GetResource("新建成功！", "009036040946") /* 新建成功！*/ + "');" + "pageReturnValue='" + gatherPeriodId.ToString() + "';window.close();";


            }
            catch (Exception ex)
            {
                // The exception message is escaped before being joined to the localized failure
                // text inside the quoted alert string.
                ltscript.Text = "alert('" + HRResource.GetResource("新建失败", "009036040947")/* 新建失败*/ + EscapeScriptString(ex.Message) + "');";
            }


        }

        private static string EscapeScriptString(string value)
        {
            if (value == null)
                return string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

    }
}
