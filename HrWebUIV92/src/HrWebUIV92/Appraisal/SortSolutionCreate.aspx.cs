/*
 * Creates a SortSolution from a dialog window. Every request reads the optional id and ExamType
 * query values, chooses one of two fixed permission IDs from ExamType, and stores the resulting
 * permission code in the public rangeCodes field. The first request also relabels the drop-downs
 * and fills the exam-type text. lbSure_Click checks that a period and a unit were chosen through
 * hidden fields and saves a new SortSolution only when no id was passed. It then either clears the
 * form for another entry or closes the window. Alerts and the close command reach the browser as
 * script placed in ltscript, which is emptied on every load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SortSolutionCreate 的摘要说明。
	/// </summary>
    public class SortSolutionCreate : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.DropDownList drSortType;
        protected System.Web.UI.WebControls.DropDownList drOrderBy;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.TextBox txtPeriodName;
        protected System.Web.UI.WebControls.TextBox txtSortName;
        protected System.Web.UI.WebControls.TextBox txtExamTypeName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodsId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Parsed from the id query value; it stays Guid.Empty when no id was given.
        /// </summary>
        protected Guid sortid = Guid.Empty;
        protected SortSolution sortsolution;
        /// <summary>
        /// Comes from ExamType and is 0 when the value is absent. Only 1 selects the unit branch;
        /// every other value takes the else branch.
        /// </summary>
        protected int examtype;
        /// <summary>
        /// Raw id query value. When it is null or empty, lbSure_Click creates a new plan.
        /// </summary>
        protected string fid;
        public string rangeCodes;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SortSolutionCreate));  // :HR:
            // Cleared on each request so an alert or close command from an earlier postback is not
            // rendered again.
            ltscript.Text = "";
            if (Request["id"] != null && Request["id"] != string.Empty)
            {
                fid = Request["id"].ToString();
                sortid = new Guid(fid);
            }
            if (Request["ExamType"] != null && Request["ExamType"] != string.Empty)
            {
                // Convert.ToInt32 throws if ExamType is not numeric.
                examtype = Convert.ToInt32(Request["ExamType"].ToString());
            }

            // Holds one permission ID: 1 uses the first fixed GUID, and any other exam type uses
            // the second.
            Guid[] ParamIds = new Guid[1];
            //绩效排序菜单编号
            if (examtype == 1)  //组织单元结果排序
            {
                ParamIds[0] = new Guid("20BF62D5-3EE8-4A24-A255-38DBDC0320BE");
            }
            else
            {
                ParamIds[0] = new Guid("AF31EA96-CBE2-4A32-BBA6-C8BAAA05565D");

            }

            // Computed on every request, not only the first, because rangeCodes is a plain field
            // and is lost between postbacks.
            rangeCodes = WebUtils.GetPermissionCode(ParamIds);

			if(!IsPostBack)
			{
                // Starts as false. lbSure_Click sets it to true after a save or on close, so the
                // client can tell that a refresh is due.
                hdRefresh.Value = "false";

                InitialGrid();

                if (examtype == 1)
                    txtExamTypeName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元结果排序", "009036044112");
                else
                    txtExamTypeName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("个人结果排序", "009036044113");
			}
		}

        /// <summary>
        /// Relabels items by position. The markup must give drSortType at least three items and
        /// drOrderBy at least two, or the indexer throws.
        /// </summary>
        private void InitialGrid()
        {
            drSortType.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核周期总分", "009036044118");
            drSortType.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标考核总分", "009036044119");
            drSortType.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("360度总分", "009036044120");

            drOrderBy.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("递增", "009036044121");
            drOrderBy.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("递减", "009036044122");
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_sure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            btn_cancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");

        }
		#endregion

        /// <summary>
        /// Validation checks the hidden ID fields, not the name text boxes, so typed names without
        /// a chosen ID still fail. Each failure sets an alert and returns before any save.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            if (hdPeriodsId.Value == "")
            {
                ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先选择考核周期！","009036041210")+"');";
                return;
            }
            if (hdUnitId.Value == "")
            {
                ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先选择所属组织单元！","009036044123")+"');";
                return;
            }

            // Only this path writes data. With an id present, nothing is saved and control moves
            // straight to the continue-or-close step.
            if (fid == null || fid == "")
            {
                sortsolution = new SortSolution();

                // Gets a freshly generated key and the fixed Code "-1". FSortType is parsed from
                // the selected drop-down value, so those item values must be integers.
                sortsolution.FID = Guid.NewGuid();
                sortsolution.Code = "-1";
                sortsolution.ExamType = examtype;
                sortsolution.FOrderBy = drOrderBy.SelectedValue;
                sortsolution.FPeriodID = new Guid(hdPeriodsId.Value);
                sortsolution.FSortName = txtSortName.Text.Trim();
                sortsolution.FSortType = Convert.ToInt32(drSortType.SelectedValue);
                sortsolution.FUnitID = new Guid(hdUnitId.Value);

                sortsolution.Save();
            }

            // Continue-add clears only the three text boxes. hdPeriodsId and hdUnitId keep their
            // values, so the next save reuses the previous period and unit unless new ones are
            // chosen.
            if (cbxContinueAdd.Checked)
            {
                txtUnitName.Text = "";
                txtPeriodName.Text = "";
                txtSortName.Text = "";
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功!", "009036042479") + "');";
                hdRefresh.Value = "true";
            }
            else
            {
                hdRefresh.Value = "true";
                ltscript.Text = "window.close();";
            }
        }
	}
}
