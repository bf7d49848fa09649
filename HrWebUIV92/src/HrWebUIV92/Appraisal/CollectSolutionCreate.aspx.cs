/*
 * Dialog that creates a collection solution. On each request, the ExamType query value decides
 * which of two permissions fills RangeCodes. On the first request the page records whether the
 * exam is on people or on organizational units, then localizes the label and the validator
 * messages. The confirm link checks that the name is unused, reads dates, company and optional
 * period from hidden fields, and inserts the solution through CollectSolution. It reports the
 * outcome by writing script into ltscript, which Page_Load clears at the start of every request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.System;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 建立采集方案
    /// </summary>
    public class CollectSolutionCreate : KDBasePage
    {
        protected TextBox txtCode;
        protected TextBox txtName;
        protected TextBox txtComment;
        protected TextBox txtCompanyName;
        protected HtmlInputHidden company_id;
        protected LinkButton lbSure;
        protected RequiredFieldValidator rfvName;
        protected RequiredFieldValidator rfvCompany;
        protected Literal ltscript;
        protected Label lblUnitTitle;
        protected Panel pnlPeriod;
        protected TextBox txtPeriod;
        protected HtmlInputHidden hdPeriodEndDate;
        protected HtmlInputHidden hdPeriodStartDate;
        protected HtmlInputHidden hdPeriodId;
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;

        #region Properties

        /// <summary>
        /// Set only by setExamType on the first request; later reads rely on ViewState carrying it.
        /// The getter unboxes without a null check.
        /// </summary>
        protected bool IsEmpExamType
        {
            get { return (bool)ViewState["IsEmpExamType"]; }
            set { ViewState["IsEmpExamType"] = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// 根据传的参数确定考核类别是对人还是对组织单元
        /// </summary>
        private void setExamType()
        {
            ExamTypeEnum examType;

            // A missing or empty ExamType means an exam on people. For example, ExamType=0 gives
            // the enum default and makes IsEmpExamType true, while ExamType=1 makes it false.
            if (Request["ExamType"] != null && Request["ExamType"].Length > 0)
            {
                examType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["ExamType"], 1); //1--对组织单位
            }
            else
            {
                examType = default(ExamTypeEnum); //0--对人
            }

            // Any value other than the enum default counts as organizational, not just 1.
            if (examType == default(ExamTypeEnum))
                IsEmpExamType = true;
            else
                IsEmpExamType = false;
        }

        /// <summary>
        /// 初始化界面显示
        /// </summary>
        private void InitPage()
        {
            // Both branches set the same label text. Only the organizational branch seeds the
            // hidden period dates with today's short date, which lbSure_Click later parses.
            if (IsEmpExamType)
            {
                this.lblUnitTitle.Text = HRResource.GetResource("所属组织单元：", "009036041942");
            }
            else
            {
                this.lblUnitTitle.Text = HRResource.GetResource("所属组织单元：", "009036041942");
                this.hdPeriodEndDate.Value = DateTime.Now.ToShortDateString();
                this.hdPeriodStartDate.Value = DateTime.Now.ToShortDateString();
            }
        }

        #endregion

        #region Events
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.Appraisal.CollectSolutionCreate));
            ltscript.Text = "";
            int examType = 0;//默认为对人类型（可以根据页面变量改变
            if (!String.IsNullOrEmpty(Request["ExamType"]))//根据页面变量确定考核类型
            {
                examType = DbUtils.GetInt32Value(Request["ExamType"], 1); 
            }
            // Only 1 selects the first permission; 0 or any other number falls to the default
            // branch. Unlike setExamType, this runs on every request, postbacks included.
            switch (examType)
            {
                case 1:
                    RangeCodes = WebUtils.GetUserPermissionRanges(new Guid("2A1BC8AB-D25A-4586-8361-225B0AA18682"));
                    break;
                default:
                    RangeCodes = WebUtils.GetUserPermissionRanges(new Guid("49CA2EAC-D92E-4C34-8612-79EE192D1723"));
                    break;
            }

            if (!IsPostBack)
            {
                setExamType();
                InitPage();
                rfvCompany.ErrorMessage = HRResource.GetResource("请选择公司", "009036041935");
                rfvName.ErrorMessage = HRResource.GetResource("请填写方案名称", "009036041932");
            }
        }

        /// <summary>
        /// Refilled on each load rather than kept in ViewState.
        /// </summary>
        protected string[] RangeCodes;
        /// <summary>
        /// Joins the codes with commas and adds none at the end. For example, {"A","B"} gives
        /// "A,B", and an empty array gives an empty string.
        /// </summary>
        protected string GetRangeCodesString()
        {
            string s = string.Empty;
            for (int i = 0; i < RangeCodes.Length; i++)
            {
                if (i != 0)
                {
                    s += ",";
                }
                s += RangeCodes[i];
            }
            return s;
        }

        #endregion

        #region Web Form Designer generated code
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            string name = this.txtName.Text;
            // The code box must hold an integer. Its value is passed to Insert as the second
            // argument.
            int exampType = int.Parse(this.txtCode.Text);
            string Remark = this.txtComment.Text;

            // A duplicate name stops the handler before any date or id parsing. The emitted script
            // alerts the user and returns focus to the name box.
            if (CollectSolution.IsExist(name))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 方案名称已经存在，请修改名称！ ", "009036041967") + "');theForm.txtName.focus();";
                return;
            }
            // Both dates are parsed from the hidden fields with the current culture.
            DateTime startDate = DateTime.Parse(this.hdPeriodStartDate.Value);
            DateTime endDate = DateTime.Parse(this.hdPeriodEndDate.Value); ;

            Guid companyId = new Guid(this.company_id.Value);

            //获取采集期间信息
            Guid periodID = Guid.Empty;
            // A value of 12 characters or fewer is treated as no period, so periodID stays
            // Guid.Empty.
            if (this.hdPeriodId.Value.Length > 12)
            {
                periodID = new Guid(this.hdPeriodId.Value);
            }
            // examInd is 0 for an exam on people and 1 for an exam on organizational units.
            int examInd = 0;
            if (IsEmpExamType == false)
            {
                examInd = 1;
            }
            try
            {
                CollectSolution.Insert(name, exampType, startDate, endDate, companyId, Remark, periodID, examInd);
            }
            catch (Exception ex)
            {
                // Backslashes are escaped first, then quotes and line breaks, so the message fits
                // inside a single-quoted JavaScript string. For example, it's becomes it\'s.
                ltscript.Text = "showErrorMsg('" + ex.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n") + "');";
                return;
            }
            // On success, the script sets pageReturnValue and closes the dialog.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
    }
}
