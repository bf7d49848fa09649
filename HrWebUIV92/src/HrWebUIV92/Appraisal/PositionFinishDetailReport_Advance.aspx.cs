/*
 * Fills the filter controls of a report page: a solution drop-down, a period drop-down and an
 * organisation unit name/id pair. On the first request Page_Load stores a permission code in view
 * state and records the current menu id in session. It may restore an earlier choice from a
 * FilterSchema whose HighLevels string packs solution, period and unit. It then fills solutions
 * before periods, because periods are read from whichever solution ends up selected. SolutionId
 * and PeriodId in view state decide which items start selected, and changing the solution on a
 * postback rebuilds only the period list.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
	public class PositionFinishDetailReport_Advance : KDBasePage
	{
        protected DropDownList ddlSolutions;
        protected DropDownList ddlPeriods;
        protected TextBox txtUnitName;
        protected HtmlInputHidden hdunitid;
        #region Property

        /// <summary>
        /// Solution to preselect, kept in view state across postbacks; reads as Guid.Empty when
        /// nothing has been stored.
        /// </summary>
        protected Guid SolutionId
        {
            get
            {
                if (this.ViewState["SolutionId"] != null)
                    return new Guid(this.ViewState["SolutionId"].ToString());
                else
                    return Guid.Empty;
            }

            set
            {
                this.ViewState["SolutionId"] = value;
            }
        }

        /// <summary>
        /// Period to preselect, read on every rebuild of the period list, so after a solution
        /// change a period starts selected only if its Id equals this stored value.
        /// </summary>
        protected Guid PeriodId
        {
            get
            {
                if (this.ViewState["PeriodId"] != null)
                    return new Guid(this.ViewState["PeriodId"].ToString());
                else
                    return Guid.Empty;
            }

            set
            {
                this.ViewState["PeriodId"] = value;
            }
        }

        /// <summary>
        /// Permission code stored once on the first request and carried in view state; reads as an
        /// empty string if never set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                return this.ViewState["RangesCode"].ToString();
            }

            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionFinishDetailReport_Advance));
            // Only the first request builds state; on postbacks the drop-down items come back from
            // view state and only the solution change handler touches them.
            if (!IsPostBack)
            {
                // The same fixed menu id is used both to compute the permission code and as the
                // session's current menu id.
                Guid[] ids = { new Guid("3d183818-b506-4b70-b468-344b07e0a730") };
                RangesCode = WebUtils.GetPermissionCode(ids);
                Session["CurrentSelectedMenuId"] = "3d183818-b506-4b70-b468-344b07e0a730";
                // SchemaId is optional; when it is absent or empty, solution, period and unit keep
                // their defaults.
                if (Request["SchemaId"] != null && Request["SchemaId"]!="")
                {
                    FilterSchema objNvgSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string strHighLevels = objNvgSchema.HighLevels;
                    if (strHighLevels != null && strHighLevels != "")
                    {
                        // HighLevels holds three parts split by '~': solution id, period id, then
                        // "unit name,unit id". For example "S~P~Sales,U" (S, P and U being GUID
                        // strings) sets SolutionId from S, PeriodId from P, shows "Sales" in the
                        // text box and puts U in the hidden field, while "~~" leaves all three
                        // untouched.
                        string[] FilSchemas = strHighLevels.Split('~');
                        if (FilSchemas[0] != "")
                        {
                            SolutionId = new Guid(FilSchemas[0]);
                        }
                        if (FilSchemas[1] != "")
                        {
                            PeriodId = new Guid(FilSchemas[1]);
                        }
                        if (FilSchemas[2] != "")
                        {
                            // The first comma-separated value is the unit's display name for the
                            // text box; the second is the id kept in the hidden field.
                            string[] unit = FilSchemas[2].Split(',');
                            txtUnitName.Text = unit[0];
                            hdunitid.Value = unit[1];
                        }
                    }
                }
                // Must run before Init_DDLPeriods, which reads the selected solution to decide
                // which periods to list.
                Init_DDLSolutions();
                Init_DDLPeriods();
            }
        }

        /// <summary>
        /// 初始化方案下拉框列表内容类
        /// </summary>
        private void Init_DDLSolutions()
        {
            string[] myIDs = { "KD01" };
            ArrayList historySolutions = HistorySolution.GetHistorySolutionList(myIDs, 0);
            // Guards so only the first solution whose Id matches SolutionId is selected, since a
            // DropDownList allows a single selected item.
            bool blnChoose = false;
            foreach (HistorySolution historySolution in historySolutions)
            {
                ListItem li = new ListItem(historySolution.Name, historySolution.Id.ToString());
                if (historySolution.Id == SolutionId)
                {
                    if (!blnChoose)
                    {
                        li.Selected = true;
                        blnChoose = true;
                    }
                }
                ddlSolutions.Items.Add(li);
            }
        }


        private void Init_DDLPeriods()
        {
            // Cleared first so that switching solutions replaces the periods instead of appending
            // to the previous solution's list.
            this.ddlPeriods.Items.Clear();
            // A DropDownList reports its first item as selected when items exist but none was
            // marked, so with no stored solution the first solution's periods are listed; with no
            // solutions the period list stays empty.
            if (ddlSolutions.SelectedIndex >= 0)
            {
                Guid solutionID = new Guid(this.ddlSolutions.SelectedItem.Value);
                ArrayList periods = new System.Collections.ArrayList();
                HistorySolution solution = HistorySolution.GetHistorySolution(solutionID);
                periods = solution.HistoryPeriods;
                foreach (HistoryPeriod period in periods)
                {
                    // Text reads from [start] to [end], using localised pieces and short dates in
                    // the server's culture; the value is the period Id.
                    ListItem li = new ListItem(HRResource.GetResource("从[","009036039801") + period.ValidFrom.ToShortDateString() + HRResource.GetResource("]至[", "009036042618") + period.ValidTo.ToShortDateString() +"]", period.Id.ToString());
                    if (period.Id == this.PeriodId)
                    {
                        li.Selected = true;
                    }
                    ddlPeriods.Items.Add(li);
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlSolutions.SelectedIndexChanged += new System.EventHandler(this.ddlSolutions_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Rebuilds only the periods for the newly selected solution; SolutionId and PeriodId in
        /// view state are left unchanged.
        /// </summary>
        private void ddlSolutions_SelectedIndexChanged(object sender, EventArgs e)
        {
            Init_DDLPeriods();
        }
    }
}
