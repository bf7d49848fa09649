/*
 * Edits the name and description of one SpecialCategory record, chosen by the id query parameter.
 * Page_Load runs on every request: it requires the id and copies it into ViewState, and
 * imgBtnSure_Click later reads it back from there. Only the first request fills the text boxes
 * from the stored record. The confirm handler loads the record again, copies the text boxes onto
 * it, checks the description length and saves. It reports the outcome by writing JavaScript into
 * ltscript, or by redirecting to an error page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// ModifyPositionTitleType 的摘要说明。
    /// </summary>
    public class ModifyPositionTitleType : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        /// <summary>
        /// Receives JavaScript text from the confirm handler: an alert when validation fails, or
        /// the window-closing script after a successful save.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ModifyPositionTitleType));
            // 在此处放置用户代码以初始化页面
            this.RequiredFieldValidatorName.Text = HRResource.GetResource("名称不可以为空！", "009019029626");	
            // The check also runs on postbacks, so a request without a non-empty id throws before
            // any click handler can run.
            if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
            {
                ViewState["id"] = Request.QueryString["id"];
            }
            else
            {
                throw new Exception(HRResource.GetResource("职称的id为空！", "009019030123"));
            }

            if (!IsPostBack)
            {
                // A malformed id string makes the Guid constructor throw FormatException.
                Guid id = new Guid(ViewState["id"].ToString());
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory pos = new SpecialCategory(id);
                txtName.Text = pos.Name;
                txtDescription.Text = pos.Description;

            }
        }
        protected override void OnInit(EventArgs e)
        {
            base.PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.ModifyPositionTitleType"));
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
            this.imgBtn2.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");

        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            Guid id = new Guid(ViewState["id"].ToString());
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory pos = new SpecialCategory(id);
            pos.Name = txtName.Text;
            pos.Description = txtDescription.Text;
            // The limit counts characters and rejects exactly 50: a 49-character description
            // passes, while a 50-character one shows the alert and nothing is saved, even though
            // the record object was already modified.
            if (txtDescription.Text.Length >= 50)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("描述字数不能超过50个！", "009019030130") + "');";
                return;
            }
            // A false result from Update is reported to the user as a duplicate name.
            if (!pos.Update())
            {
				this.Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("该级别名称已经存在，修改失败！", "009019030133")));
                return;
            }
            // Reached only after Update has returned true.
            Window_Close();
        }
        private void Window_Close()
        {
            this.ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
