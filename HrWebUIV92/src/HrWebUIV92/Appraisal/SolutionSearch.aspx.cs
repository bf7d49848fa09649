/*
 * Prepares the search panel for appraisal solutions. On every request it works out a permission
 * range code from the Type query value. On the first request only, it restores earlier filter
 * choices from a saved FilterSchema. The schema's HighLevels string is split on '~' into
 * positional segments: segment 0 picks the search mode held in hdRadio, and the other segments
 * fill the name, unit, closed-solution and period fields that belong to that mode.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using HrWebUIV92.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS;

using Kingdee.ERP.HRMS.WebUI.Utils;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// SolutionSearch 
    /// </summary>
    public class SolutionSearch : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtSolutionName;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedUnitIds;
        protected System.Web.UI.WebControls.CheckBox cbxShowCloseSolution;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRadio;
        protected System.Web.UI.WebControls.TextBox txtSolutionPeriods;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodsIds;
        /// <summary>
        /// Recomputed on every request, postbacks included, from the single permission item that
        /// Page_Load picks.
        /// </summary>
        protected string RangesCode;
        #region UI组件
        #endregion
        #region 变量定义, 参数

        #endregion
        #region 事件, 方法

        #region 页面事件

        #region Page_Load(object sender, System.EventArgs e)
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(SolutionSearch));

            Guid[] permItemIDs = new Guid[1];
            // Type is compared without regard to case, so "solutionlist" also selects the first
            // permission item. A missing value or any other value falls through to the second
            // item.
            string type = Request["Type"];
            if (!string.IsNullOrEmpty(type) && type.Equals("SolutionList", StringComparison.OrdinalIgnoreCase))
            {
                //新建考核排序方案权限ID
                permItemIDs[0] = new Guid("14F020EE-EE09-4333-81EA-76D3D1507161");
            }
            else
            {
                //新建组织绩效考核方案权限ID
                permItemIDs[0] = new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1");
            }
            this.RangesCode = WebUtils.GetPermissionCode(permItemIDs);

            // Restoring fields runs only on the first request, so on postbacks the controls keep
            // the values the user posted.
            if (!IsPostBack)
            {
                cbxShowCloseSolution.Text = HRResource.GetResource("显示已经关闭的方案", "009036041691"); //"显示已经关闭的方案";
                // Mode "1" is the default, and it stays that way unless a schema supplies its own
                // mode in segment 0.
                hdRadio.Value = "1";
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema aschema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string highLevels = aschema.HighLevels;
                    // The segments by position are: 0 mode, 1 solution name, 2 unit "names;ids", 3
                    // show-closed flag, 4 period "names;ids". For example, "3~~~False~P1;id1"
                    // restores mode 3, puts P1 in txtSolutionPeriods and id1 in hdPeriodsIds, and
                    // leaves the checkbox clear.
                    string[] eachHighLevel = highLevels.Split('~');
                    hdRadio.Value = eachHighLevel[0];
                    // In mode 3, a schema with four or fewer segments leaves both period fields
                    // untouched.
                    if (eachHighLevel[0] == "3" && eachHighLevel.Length > 4)
                    {
                        if (eachHighLevel[4] != "")
                        {
                            string[] periodsNames;
                            // For both periods and units, the text before the first ';' is shown
                            // to the user and the text after it goes into the hidden ids field.
                            periodsNames = eachHighLevel[4].Split(';');
                            txtSolutionPeriods.Text = periodsNames[0];
                            hdPeriodsIds.Value = periodsNames[1];
                        }
                    }
                    else if (eachHighLevel[0] == "0")
                    {
                        txtSolutionName.Text = eachHighLevel[1];
                    }
                    else if (eachHighLevel[0] == "2" && eachHighLevel[2] != "")
                    {
                        string[] unitNames;
                        unitNames = eachHighLevel[2].Split(';');
                        txtUnit.Text = unitNames[0];
                        hdSelectedUnitIds.Value = unitNames[1];
                    }
                    // Only the exact text "True" ticks the checkbox, whatever mode segment 0
                    // selected.
                    if (eachHighLevel[3] != "" && eachHighLevel[3] == "True")
                    {
                        cbxShowCloseSolution.Checked = true;
                    }
                }
            }
        }
        #endregion

        #endregion

        #region UI事件

        #endregion

        #region 其它函数

        #endregion

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place when Load fires.
        /// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
