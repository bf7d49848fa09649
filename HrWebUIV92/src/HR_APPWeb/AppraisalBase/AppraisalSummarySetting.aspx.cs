/*
 * Edits five on/off system parameters of the "HRAppraisal" group through check boxes. On first
 * load each parameter is read with BaseInfo.GetSystemParamValue, and its box is ticked when the
 * value is "1". The save link writes every box back as "1" or "0" and reports the outcome through
 * script text placed in the ltscript literal. The parameter names are the same strings in the load
 * and save code, so a parameter added to one must be added to the other.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;

namespace HR_APPWeb.AppraisalBase
{
    public class AppraisalSummarySetting : KDBasePage
    {
        protected CheckBox chkBaseFunction;
        protected CheckBox chkObjectiveSummary;
        protected CheckBox chkGeneralSummary;
        protected CheckBox chkTalkRecord;
        protected CheckBox chkForbidEditSummary;
        protected Literal ltscript;
        protected LinkButton lbnSave;
        
        /// <summary>
        /// The captions and the check states are set only on the first GET. On a postback the boxes
        /// keep the user's edits, and lbnSave_Click reads those edits.
        /// </summary>
        protected  void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(AppraisalSummarySetting));
            if (!this.IsPostBack)
            {
                // Clearing the literal keeps any earlier alert script from being emitted again on
                // a fresh load.
                this.ltscript.Text = "";

                this.chkBaseFunction.Text = HRResource.GetResource("基本职责", "009036040599");
                this.chkObjectiveSummary.Text = HRResource.GetResource("目标总结", "009036040600");
                this.chkGeneralSummary.Text = HRResource.GetResource("总体总结", "009036040601");
                this.chkTalkRecord.Text = HRResource.GetResource("面谈记录", "009036040602");
                this.chkForbidEditSummary.Text = HRResource.GetResource("考核周期启动后不允许被考核人修改个人目标总结", "009036054010");

                
                DataTable tab;
                // The first row of the returned table is read with no row-count check, so each
                // parameter must already exist. An empty table makes Rows[0] throw before the page
                // renders.
                tab = BaseInfo.GetSystemParamValue("HRAppraisal", "BaseFunction");

                // Only a value that is exactly "1" after trimming ticks the box. "0", an empty
                // value, DBNull (which becomes an empty string) or any other text leaves it
                // unticked.
                if (tab.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    chkBaseFunction.Checked = true;
                }
                else
                {
                    chkBaseFunction.Checked = false;
                }

                tab = BaseInfo.GetSystemParamValue("HRAppraisal", "ObjectiveSummary");

                if (tab.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    chkObjectiveSummary.Checked = true;
                }
                else
                {
                    chkObjectiveSummary.Checked = false;
                }

                tab = BaseInfo.GetSystemParamValue("HRAppraisal", "GeneralSummary");

                if (tab.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    chkGeneralSummary.Checked = true;
                }
                else
                {
                    chkGeneralSummary.Checked = false;
                }

                tab = BaseInfo.GetSystemParamValue("HRAppraisal", "TalkRecord");

                if (tab.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    chkTalkRecord.Checked = true;
                }
                else
                {
                    chkTalkRecord.Checked = false;
                }

                tab = BaseInfo.GetSystemParamValue("HRAppraisal", "ForbidEditObjectiveSummary");

                if (tab.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    chkForbidEditSummary.Checked = true;
                }
                else
                {
                    chkForbidEditSummary.Checked = false;
                }

            }
        }

        /// <summary>
        /// The five parameters are saved one after another with no transaction in this code. If a
        /// later call throws, the values written before it stay saved while the user sees the
        /// failure alert.
        /// </summary>
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                BaseInfo.SaveSystemParamSetting("HRAppraisal", "BaseFunction", chkBaseFunction.Checked ? "1" : "0");
                BaseInfo.SaveSystemParamSetting("HRAppraisal", "ObjectiveSummary", chkObjectiveSummary.Checked ? "1" : "0");
                BaseInfo.SaveSystemParamSetting("HRAppraisal", "GeneralSummary", chkGeneralSummary.Checked ? "1" : "0");
                BaseInfo.SaveSystemParamSetting("HRAppraisal", "TalkRecord", chkTalkRecord.Checked ? "1" : "0");
                BaseInfo.SaveSystemParamSetting("HRAppraisal", "ForbidEditObjectiveSummary", chkForbidEditSummary.Checked ? "1" : "0");

                // The resource text is put inside a single-quoted JavaScript string, so a quote in
                // the localized message would break the emitted script.
                ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009036040603") + "');";
            }
            catch
            {
                ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036040604") + "');";
            }
        }
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #region InitializeComponent()
        private void InitializeComponent()
        {
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }


        #endregion
    }
}
