/*
 * Adds or edits a training activity message that has a subject and content. The constructor hooks
 * Page_Init, which wires the OK click and Load handlers. On the first load, Page_Load stores the
 * user's permission range codes in ViewState through RangsCode. Given a logid, it also loads the
 * existing message into the fields, making them read-only when the page is opened from EmpView.
 * OKBtn_Click saves a new message when logid is empty or updates the loaded one, then either
 * clears the form for another entry or closes the popup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.CommonSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
    public class TrainActivityMsgEdit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton OKBtn;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Web.UI.WebControls.CheckBox cbContinue;
        protected System.Web.UI.WebControls.Label lbShowText;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Backed by ViewState, so the value survives postbacks. Reading it before the first load
        /// has set it throws, because ViewState returns null for an unset key.
        /// </summary>
        protected string RangsCode
        {
            get
            {
                return this.ViewState["RangsCode"].ToString();
            }
            set
            {
                this.ViewState["RangsCode"] = value;
            }
        }

        /// <summary>
        /// Handlers are wired through the Init event instead of an OnInit override;
        /// InitializeComponent runs when the page raises Init.
        /// </summary>
        public TrainActivityMsgEdit()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Filled only on the first load and read by GetRangeCodesString. On postbacks it stays
        /// null, and the joined string is available from RangsCode instead.
        /// </summary>
        private string[] _rangs;

        protected void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(TrainActivityMsgEdit));
            if (!IsPostBack)
            {
                cbContinue.Text = HRResource.GetResource("连续添加", "009039044254");
                Guid PermissionItem = new Guid("290588d3-fb3c-45b4-bf1d-43ad79387cec");
                _rangs = WebUtils.GetUserPermissionRanges(PermissionItem);
                // Must come after the assignment to _rangs, since GetRangeCodesString reads it.
                RangsCode = GetRangeCodesString();
                string lid = Request["logid"];
                // No logid means create mode. The continue checkbox is shown, and continue=yes in
                // the query keeps it checked across repeated additions.
                if ((lid == null) || (lid == ""))
                {
                    logid.Value = "";
                    cbContinue.Visible = true;
                    if (Request["continue"] == "yes")
                        cbContinue.Checked = true;
                }
                else
                {
                    logid.Value = lid;//赋值操作记录ID
                    Guid logId = new Guid(logid.Value);
                    ActivityMsg am = new ActivityMsg(logId);
                    txtTitle.Text = am.Subject;
                    txtContent.Text = am.Content;
                    // When opened from EmpView, the message is read-only and there is no OK
                    // button.
                    if (Request.QueryString["from"] == "EmpView")
                    {
                        txtTitle.ReadOnly = true;
                        txtContent.ReadOnly = true;
                        OKBtn.Visible = false;
                    }
                }
            }
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            CancleBtn.Text = HRResource.GetResource("取消", "009039044262");
            OKBtn.Text = HRResource.GetResource("确定", "009039044261");
        }

        #endregion

        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                ActivityMsg am = new ActivityMsg();
                // An empty logid gets a fresh id. Otherwise the stored message is reloaded and its
                // subject and content are overwritten.
                if (logid.Value == "")
                    am.ID = Guid.NewGuid();
                else
                    am = new ActivityMsg(new Guid(logid.Value));
                am.Subject = txtTitle.Text;
                am.Content = txtContent.Text;
                am.Save();
            }
            catch (Exception E1)
            {
 
                // The error text and the exception message are URL-encoded separately and joined
                // with "~" in the ErrMsg query value.
                string error=Server.UrlEncode(HRResource.GetResource("操作失败！","009039045268"));
                string log = Server.UrlEncode(E1.Message);
                string errorUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+error +"~"+ log;
                // Response.Redirect(string) ends the current response, so nothing after the catch
                // runs.
                Response.Redirect(errorUrl);
                return;
            }

            // In create mode logid stays empty, so each further save creates another message.
            if (cbContinue.Checked)//继续标识
            {
                txtTitle.Text = "";
                txtContent.Text = "";
                lbShowText.ForeColor = System.Drawing.Color.Green;
                lbShowText.Text = HRResource.GetResource("您输入的内容已成功保存！","009039044330");//显示保存成功
            }
            else
            {
                Window_Close();
            }
        }

        /// <summary>
        /// 返回获得权限的部门代码，用逗号连成的字符串
        /// </summary>
        protected string GetRangeCodesString()
        {
            // Joins the ranges with commas. For example, {"A","B"} gives "A,B", and an empty array
            // gives an empty string.
            string ret = string.Empty;
            for (int i = 0; i < _rangs.Length; i++)
            {
                if (i != 0) { ret += ","; }
                ret += _rangs[i];
            }
            return ret;
        }

        #region 关闭窗口
        private void Window_Close()
        {
            // Sets m_dictReturn to true in the page script and then closes the window.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
        #endregion
    }
}
