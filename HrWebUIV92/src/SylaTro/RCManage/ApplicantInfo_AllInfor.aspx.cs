/*
 * Shows and saves an applicant's AllInfor text. On the first request it loads the Applicant for
 * the ApplicantID request value and fills txtAllInfor. On the lbAction postback it writes the
 * textbox text back through Applicant.UpdateAllInfor and puts an alert script in ltscript. Both
 * steps do nothing when ApplicantID is missing or empty.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.CommonControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Global;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace SylaTro.RCManage
{
    public class ApplicantInfo_AllInfor : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdApplicantID;
        protected System.Web.UI.WebControls.TextBox txtAllInfor;
        protected System.Web.UI.WebControls.LinkButton lbAction;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ApplicantInfo_AllInfor), true);
            // Loading only on a first request keeps the user's edits. Load runs before the click
            // handler, so reloading here would overwrite txtAllInfor with the stored text before
            // lbAction_Click reads it.
            if (!Page.IsPostBack)
            {
                if (Request["ApplicantID"] != null && Request["ApplicantID"].Length > 0)
                {
                    // A non-empty ApplicantID that is not a GUID string makes new Guid throw.
                    Guid aopid = new Guid(Request["ApplicantID"]);
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant app =
                        new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant(aopid);
                    this.txtAllInfor.Text = app.AllInfor;
                }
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbAction.Click += new System.EventHandler(this.lbAction_Click);
            imgOk.Text = HRResource.GetResource("确定", "009039044261");
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
        }

        private void lbAction_Click(object sender, System.EventArgs e)
        {
            if (Request["ApplicantID"] != null && Request["ApplicantID"].Length > 0)
            {
                Guid aopid = new Guid(Request["ApplicantID"]);
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateAllInfor(this.txtAllInfor.Text, aopid);
                this.ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009039044259") + "');";
            }
        }
    }
}
