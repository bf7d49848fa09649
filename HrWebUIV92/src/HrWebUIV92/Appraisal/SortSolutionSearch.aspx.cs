/*
 * Fills the search page's controls from a saved filter's high-level options. Every request
 * computes RangesCode from a fixed function Guid. The first load defaults the radio choice to "1".
 * When a SchemaId is given, it splits the schema's HighLevels text on '~' and refills the fields
 * for the chosen mode.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common; 
namespace HrWebUIV92.Appraisal
{
    public class SortSolutionSearch : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtSolutionName;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedUnitCodes;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRadio;
        protected System.Web.UI.WebControls.TextBox txtSolutionPeriods;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodsIds;

        protected string RangesCode;
       
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SortSolutionSearch));
            // Computed on every request, postbacks included, from this one Guid.
            Guid[] functionGuids = new Guid[] { new Guid("af31ea96-cbe2-4a32-bba6-c8baaa05565d") };
            RangesCode = WebUtils.GetPermissionCode(functionGuids);
            if (!IsPostBack)
            {
                hdRadio.Value = "1";
                // Without a SchemaId the page keeps the defaults, with radio "1" and empty fields.
                if (base.Request["SchemaId"] != null && base.Request["SchemaId"] != "")
                {
                    FilterSchema fSchema = new FilterSchema(new Guid(base.Request["SchemaId"]));
                    string highLevels = fSchema.HighLevels;
                    // Slot 0 is the mode and later slots hold per-mode values. For example,
                    // "2~~Sales;01,02" gives mode "2", txtUnit "Sales" and hdSelectedUnitCodes
                    // "01,02".
                    string[] vstrHighLevels = highLevels.Split('~');
                    hdRadio.Value = vstrHighLevels[0];

                    // Mode "3" needs at least four slots. With fewer it falls through to the "0"
                    // and "2" tests, matches neither, and only the radio is restored.
                    if (vstrHighLevels[0] == "3"  && vstrHighLevels.Length > 3)
                    {
                        if (vstrHighLevels[3] != "")
                        {
                            // The text before the first ';' is shown and the second part holds the
                            // IDs. A part with no ';' makes periodParts[1] throw.
                            string[] periodParts = vstrHighLevels[3].Split(';');
                            txtSolutionPeriods.Text = periodParts[0];
                            hdPeriodsIds.Value = periodParts[1];
                        }
                    }
                    else 
                    if (vstrHighLevels[0] == "0")
                    {
                        // Mode "0" restores the solution name from slot 1. Mode "1" and any other
                        // value restore nothing beyond the radio.
                        txtSolutionName.Text = vstrHighLevels[1];
                    }
                    else if (vstrHighLevels[0] == "2")
                    {
                        if (vstrHighLevels[2] != "")
                        {
                            // Same layout as the period slot: display text, then ';', then the
                            // unit codes.
                            string[] unitParts = vstrHighLevels[2].Split(';');
                            txtUnit.Text = unitParts[0];
                            hdSelectedUnitCodes.Value = unitParts[1];
                        }
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
    }
}
