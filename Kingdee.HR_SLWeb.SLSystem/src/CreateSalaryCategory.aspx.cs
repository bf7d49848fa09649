/*
 * Creates a salary category from a code, name and description typed into the page. The constructor
 * hooks Page_Init, and Page_Init attaches the confirm-button handler and Page_Load. Page_Load
 * checks permission, localizes labels and, on the first request, fills the code box from the query
 * string. The confirm handler normalizes the code and rejects duplicate codes or names. For a
 * dotted code it also requires the parent prefix to exist, then adds the category through the
 * SalaryItem facade. Afterwards it either closes the window through emitted script or, in repeat
 * mode, resets the form for another entry.
 */
namespace Kingdee.HR_SLWeb.SLSystem
{
    using Kingdee.ERP.HRMS.BusinessFacade;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.HR_SLBF;
    using System;
    using System.Drawing;
    using System.Web.UI;

    public class CreateSalaryCategory : KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Label SuccessMsg;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.Literal lberrmsg;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldvalidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// When checked, a successful save keeps the dialog open for another entry instead of
        /// closing it.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox inputRepeat;

        /// <summary>
        /// Holds the code passed in the query string on the first request and keeps it in view
        /// state across postbacks; it is null when none was given. After each save in repeat mode
        /// it refills the code box.
        /// </summary>
        public string CateCode
        {
            get
            {
                if (this.ViewState["CateCode"] != null)
                {
                    return this.ViewState["CateCode"].ToString();
                }
                return null;
            }
            set
            {
                this.ViewState["CateCode"] = value;
            }
        }

        public CreateSalaryCategory()
        {
            // Page_Load and the click handler are attached only inside InitializeComponent, so
            // this hook is what makes either of them run.
            this.Page.Init += new EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(CreateSalaryCategory));
            Guid billEntryId = new Guid("66dd54d9-7652-4b1d-a9b3-a417a2cded80");
            // A user without permission is redirected to the error page with a localized message,
            // and the rest of the load is skipped.
            if (!WebUtils.ValidatePermission(billEntryId))
            {
                string errorUrl = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                errorUrl = errorUrl + base.Server.UrlEncode(base.Resources["10019"]);
                base.Response.Redirect(errorUrl);
                return;
            }
            if (!base.IsPostBack)
            {
                int nBegin = SystemManager.K3Log.LogStart(this);
                this.inputRepeat.Text = HRResource.GetResource("连续添加", "009024037151");
                this.RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("名称不能为空！", "009024037149");
                this.RequiredFieldvalidator2.ErrorMessage = HRResource.GetResource("代码不能为空！", "009024037148");
                // A passed code pre-fills the box, for example as a parent prefix for the new
                // category's code.
                if (base.Request.QueryString["catetoryCode"] != null)
                {
                    this.txtCode.Text = base.Request.QueryString["catetoryCode"];
                    this.CateCode = this.txtCode.Text;
                }
                SystemManager.K3Log.LogEnd(nBegin, 0);
            }
            // The checkbox label is set again on postbacks, and both message labels are cleared so
            // a message from an earlier postback does not reappear.
            this.inputRepeat.Text = HRResource.GetResource("连续添加", "009024037151");
            this.lberrmsg.Text = "";
            this.SuccessMsg.Text = "";
        }

        private void Page_Init(object sender, EventArgs e)
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new EventHandler(this.imgBtnSure_Click);
            base.Load += new EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009024037156");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009024037155");
        }

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            string strCateCode = this.txtCode.Text.Trim();
            string cateName = this.txtName.Text.Trim();
            string strCateDesc = this.txtDesc.Text.Trim();
            // Trailing dots are stripped so that "01.02." becomes "01.02" before the duplicate
            // lookup and the parent derivation.
            while (strCateCode.EndsWith("."))
            {
                strCateCode = strCateCode.Substring(0, strCateCode.Length - 1);
            }
            // The code is checked first; the name is checked only when the code is free, so just
            // one error message is shown.
            bool codeExists = ((SalaryItem) SLBF.Instance.GetTypeObject(typeof(SalaryItem))).IsExistSalaryCategory(strCateCode);
            if (codeExists)
            {
                this.lberrmsg.Text = HRResource.GetResource("该类别代码已存在，不能添加！", "009024037152");
            }
            else
            {
                bool boolIsExist = ((SalaryItem) SLBF.Instance.GetTypeObject(typeof(SalaryItem))).IsExistSalaryCategoryName(cateName);
                if (boolIsExist)
                {
                    this.lberrmsg.Text = HRResource.GetResource("该类别名称已经存在, 不能添加!", "009024037158");
                }
                else
                {
                    try
                    {
                        // Trace for "01.02.03": the split gives three parts, the loop joins the
                        // first two as "01.02.", and the last dot is cut, so the parent is
                        // "01.02". A code with no dot is top-level and needs no parent check.
                        string[] arrList = strCateCode.Split(new char[] { '.' });
                        int int_Length = arrList.Length;
                        if (int_Length > 1)
                        {
                            string strParentCode = "";
                            for (int i = 0; i <= int_Length - 2; i++)
                            {
                                strParentCode = strParentCode + arrList[i] + ".";
                            }
                            strParentCode = strParentCode.Substring(0, strParentCode.Length - 1);
                            bool parentExists = ((SalaryItem) SLBF.Instance.GetTypeObject(typeof(SalaryItem))).IsExistSalaryCategory(strParentCode);
                            if (!parentExists)
                            {
                                this.lberrmsg.Text = HRResource.GetResource("该类别的父类别不存在，无法创建该类别！", "009024037154");
                                return;
                            }
                        }
                        ((SalaryItem) SLBF.Instance.GetTypeObject(typeof(SalaryItem))).AddSalaryCategory(strCateCode, cateName, strCateDesc);
                        // Without repeat mode the emitted script sets m_dictReturn and closes the
                        // window. With repeat mode the form shows a success message, restores the
                        // code box to CateCode and clears the name and description. The view-state
                        // flag records that at least one category was saved.
                        if (!this.inputRepeat.Checked)
                        {
                            this.lbscript.Text = "m_dictReturn=true;window.close()";
                        }
                        else
                        {
                            this.SuccessMsg.Text = HRResource.GetResource("保存成功！", "009024037150");
                            this.SuccessMsg.ForeColor = Color.FromArgb(0x270f);
                            this.lbscript.Text = "m_dictReturn=true;";
                            this.ViewState["m_dictReturn"] = "true";
                            this.txtCode.Text = this.CateCode;
                            this.txtName.Text = "";
                            this.txtDesc.Text = "";
                        }
                    }
                    catch (Exception err)
                    {
                        // The localized message and the exception text are joined with "~" into
                        // the ErrMsg parameter of the system error page.
                        string strErrorMsg = base.Server.UrlEncode(HRResource.GetResource("新建类别有误！", "009024037153"));
                        string errorDetail = err.Message;
                        string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrorMsg + "~" + errorDetail;
                        base.Response.Redirect(url);
                        if (this.ViewState["m_dictReturn"].ToString() == "true")
                        {
                            this.lbscript.Text = "m_dictReturn=true;";
                        }
                    }
                }
            }
        }
    }
}
