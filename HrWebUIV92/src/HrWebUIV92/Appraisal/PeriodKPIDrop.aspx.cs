/*
 * Deletes the period KPIs picked on the client, then closes the dialog. The confirm button runs
 * DoDelete through RunInTransaction. DoDelete reads comma-separated IDs and matching level flags
 * from two hidden fields and deletes each KPI; for level-1 entries it first deletes that KPI's
 * children. When a PeriodID is supplied and the period's solution uses essentiality, it then
 * resets the group's weights. If anything throws, a warning script is registered and the window
 * stays open; otherwise a client script returns true and closes it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// PeriodKPIDrop 的摘要说明。
    /// </summary>
    public class PeriodKPIDrop : KDBasePage
    {
        /// <summary>
        /// Read from the "groupid" request value; missing or empty gives Guid.Empty, while a value
        /// that is not a Guid makes the constructor throw.
        /// </summary>
        protected System.Guid GroupID
        {
            get 
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return new Guid(Request["groupid"]);
                }
                return Guid.Empty;
            }
        }
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Label ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Holds the selected KPI IDs, comma-separated; hdLevels holds a level flag at the same
        /// position for each ID.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden ids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdLevels;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodKPIDrop));
        }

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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        /// <summary>
        /// Any exception from the transactional delete is caught and shown as a warning; the return
        /// skips WindowClose, so the dialog stays open with the message.
        /// </summary>
        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // DoDelete is not called directly but handed to RunInTransaction as a delegate, so
                // all deletes and the weight reset run inside that one Run call.
                RunInTransaction tran = new RunInTransaction();
                RunInTransactionDelegate dele = new RunInTransactionDelegate(this.DoDelete);
                tran.Run(dele);
            }
            catch (Exception ex)
            {
                // A fresh Guid key for each registration keeps this script block from clashing
                // with any block registered earlier under the same key.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "",
                   ex.Message, ""));
                return;
            }
            this.WindowClose();
        }

        private void DoDelete()
        {
            string[] selIds;
            string[] selLevels;
            string ids =this.ids.Value;
            string hdLevels = this.hdLevels.Value;
            // With nothing selected, nothing is deleted and no weights are reset, yet the caller
            // still closes the window as a success.
            if (ids ==null || ids.Length == 0)
            {
                return;
            }
            selIds = ids.Split(',');
            selLevels = hdLevels.Split(',');
            for ( int i=0; i< selIds.Length; i++)
            {
                // Entry i of the level list pairs with entry i of the ID list; for example, ids
                // "a,b" with levels "1,2" deletes a's children, then a, then b.
                if(selLevels[i].Trim() == "1")
                {
                    PeriodKPI.DeleteChildKpi(new Guid(selIds[i]));
                }
                // For level-1 entries this runs after the children are deleted, so the parent goes
                // last.
                PeriodKPI.Delete(new Guid(selIds[i]));
            }
            if (Request["PeriodID"] != null && Request["PeriodID"].Length != 0)
            {
                Guid periodId = new Guid(Request["PeriodID"]);
                Period period = Period.GetPeriod(periodId);
                // The weight reset runs once, after every deletion, for the whole group from the
                // request, with Guid.Empty as the second argument.
                if (period.Solution.IsUseEssentiality == true)
                {
                  PeriodKPI.ReSetKpiWeight(this.GroupID,Guid.Empty);
                }
            }
        }
        private void WindowClose()
        {
            // The literal renders this as client script, which sets m_dictReturn to true before
            // closing the window.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
