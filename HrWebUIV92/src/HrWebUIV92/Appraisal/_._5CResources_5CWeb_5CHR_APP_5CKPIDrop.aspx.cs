/*
 * Checks which KPI indicators from the comma-separated "deleteIDs" request parameter may be
 * deleted, then deletes them on confirmation. On first load, each id is looked up and tested for
 * period, objective and (for level 1) child references, which fills two HTML-encoded lists: items
 * refused and items accepted. Each accepted id is appended to the hidden field hdIDs with a
 * trailing comma, and iFlag records the outcome. When the confirm button posts back, each id in
 * hdIDs is rechecked with CanDelete, deleted, and a script closing the window is emitted.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	///		KPIDrop 的摘要说明。
	/// </summary>
	public class KPIDrop : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltFailureItemInfo;
        protected System.Web.UI.WebControls.Literal ltSuccessItemInfo;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIDs;
        protected System.Web.UI.WebControls.Literal ltscript;
        // 0初始，1成功，2有失败
        protected int iFlag = 0;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(KPIDrop));
            if (!IsPostBack)
            {
                // A missing or empty parameter returns at once, so iFlag stays 0 and both lists
                // stay empty.
                if (Request.Params["deleteIDs"] == null || Request.Params["deleteIDs"] == "")
                {
                    return;
                }
                string strIds = Request.Params["deleteIDs"];
                string[] arIDs = strIds.Split(',');

				for (int i = 0; i < arIDs.Length ; i++)
                {
                    // Every entry must parse as a Guid, or the Guid constructor throws, so a
                    // trailing comma such as "a,b," yields an empty last entry that fails here.
                    Guid gId = new Guid(arIDs[i]);
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI kpi = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.GetKPIById(gId);
                    // Level 1 items are parents: their own references are tested first, then their
                    // children; other levels are only tested for their own references.
                    if (kpi.Level == 1) //父节点
                    {
                        if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistPeriodKPI(gId) ||
                            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistObjectiveKPI(gId))
                        {
                            ltFailureItemInfo.Text += string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("父指标“{0}”已经被引用，不能删除！", "009036042326"), HttpUtility.HtmlEncode(kpi.Content)) + "<BR>";
                        }
                        else if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistChildKPI(gId))
                        {
                            ltFailureItemInfo.Text += string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("父指标“{0}”的子指标已经被引用，不能删除！", "009036042327"), HttpUtility.HtmlEncode(kpi.Content)) + "<BR>";
                        }
                        else
                        {
                            // 可删除
                            ltSuccessItemInfo.Text += string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("父指标“{0}”及其所有子指标", "009036042329"), HttpUtility.HtmlEncode(kpi.Content)) + "<BR>";
                            // Each accepted id is followed by a comma, which the confirm handler
                            // relies on when it splits the value.
                            hdIDs.Value += arIDs[i] + ",";
                        }
                    }
                    else
                    {
                        if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistPeriodKPI(gId) ||
                            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistObjectiveKPI(gId))
                        {
                            ltFailureItemInfo.Text += string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("子指标“{0}”已经被引用，不能删除！", "009036042328"), HttpUtility.HtmlEncode(kpi.Content)) + "<BR>";
                        }
                        else
                        {
                            ltSuccessItemInfo.Text += string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("子指标“{0}”", "009036042330"), HttpUtility.HtmlEncode(kpi.Content)) + "<BR>";
                            hdIDs.Value += arIDs[i] + ",";
                        }
                    }
                }

                // The flag is derived from both outputs: for three ids where two pass and one is
                // referenced, hdIDs is non-empty and the failure text is non-empty, giving 2.
                if (hdIDs.Value == "")
                {
                    iFlag = 0;
                }
                else if (ltFailureItemInfo.Text == "")
                {
                    iFlag = 1;
                }
                else
                {
                    iFlag = 2;
                }
            }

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
            this.imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009036040625");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string strHdIds = hdIDs.Value;
            string[] arIDs = strHdIds.Split(',');
            // Stops one short because the trailing comma leaves an empty final entry: "a,b,"
            // splits into three parts and only two are visited.
            for (int i = 0; i < arIDs.Length-1; i++)
            {
                Guid gId = new Guid(arIDs[i]);
                // The ids come back from the client in a later request, so the checks from the
                // first load are repeated before each delete.
                if (CanDelete(gId))
                {
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.Delete(gId);
                }
            }

            // The script is written whether or not any item was actually deleted.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }

        /// <summary>
        /// Returns false for an id with no KPI, for one referenced by a period or objective, or for
        /// a level 1 item whose children are reported by IsExistChildKPI; otherwise true.
        /// </summary>
        private bool CanDelete(Guid gId)
        {
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI kpi = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.GetKPIById(gId);
            if (kpi == null)
            {
                return false;
            }
            if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistPeriodKPI(gId) ||
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistObjectiveKPI(gId))
            {
                return false;
            }
            if (kpi.Level == 1 && Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.IsExistChildKPI(gId))
            {
                return false;
            }
            return true;
        }
    }
}
