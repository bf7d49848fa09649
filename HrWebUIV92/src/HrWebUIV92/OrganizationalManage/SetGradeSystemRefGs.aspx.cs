/*
 * Code-behind for a dialog that makes the unit in the unitid query value reference a different
 * grade system. On confirm it reads the new grade system id from hdCompanyId. It takes the current
 * PositionSystemKey from a BusinessGroup when the unit's category is 1, or from a Company
 * otherwise, and passes both ids with the unit id to GradeSystem.RefGradeSystem. Success writes a
 * script that sets pageReturnValue and closes the window; each failure goes to the error page
 * through RedirecErrorPage.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.HR.Base; 

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// GradeSystemRefGs
    /// </summary>
	public class GradeSystemRefGs : KDBasePage
	{
        protected KDErpButton imgBtnCancel;
        protected KDErpButton imgBtnSure1;
        protected KDErpButton imgBtnCancel1;
        protected System.Web.UI.WebControls.Literal ltmsg;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCompanyName;
        protected HtmlInputHidden hdCompanyId;
        protected RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// Assigned in every Page_Load, which runs before the click handler in the same request.
        /// </summary>
        private Guid m_compid;
        /// <summary>
        /// 构造，添加初始化
        /// </summary>
        public GradeSystemRefGs()
        {
            //重写PAGE_INIT时间
            Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(GradeSystemRefGs));
            if (!IsPostBack)
            {
                this.ltmsg.Text = HRResource.GetResource("引用新的职等，将导致该公司下属职位引用的职等被清除！", "009019029844");
            }
            m_compid = new Guid(this.Request.QueryString["unitid"]);
        }
        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure1.Text = HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel1.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            Guid newgradesystemid;

            // An empty hidden value redirects with a message; a value that is not a Guid throws
            // FormatException at the parse.
            if (this.hdCompanyId.Value != null && this.hdCompanyId.Value != string.Empty)
                newgradesystemid = new Guid(this.hdCompanyId.Value);
            else
            {
                RedirecErrorPage(HRResource.GetResource("职等 ID 为空值，请重试一边！", "009019029845"), "");
                return;
            }

            Guid fromGradeSysID;

            OrganizationalUnit oug = OrganizationalUnit.GetOrganizationalUnit(m_compid);

            if (oug.CategoryID == 1)
            {
                BusinessGroup bg = BusinessGroup.GetBusinessGroup(m_compid);
                fromGradeSysID = bg.PositionSystemKey;
            }
            else
            {
                Company company = new Company(m_compid);
                fromGradeSysID = company.PositionSystemKey;
            }
             
            try
            {
                // A parsed all-zero Guid is also refused before anything is changed.
                if (newgradesystemid == Guid.Empty)  //没有此职等 
                {
                    RedirecErrorPage(HRResource.GetResource("引用指定的职等不存在，请选择另一个职等！", "009019029846"), "");
                    return;
                }

                GradeSystem.RefGradeSystem(fromGradeSysID, newgradesystemid, m_compid);
                this.ltscript.Text = "pageReturnValue=true;window.close();";
            }
            catch (Exception ex)
            {
                // An exception from the reference call is reported with its message and stack
                // trace as the detail text.
                RedirecErrorPage(HRResource.GetResource("引用指定的职等有误！", "009019029847"), ex.Message + ex.StackTrace.ToString());
            }
        }
        public void RedirecErrorPage(string errorInfo, string detailInfo)
        {
            // Both parts are URL-encoded separately and joined with '~' into the ErrMsg value, as
            // in ErrMsg=msg~detail, before redirecting to the human-system error page.
            string error = this.Server.UrlEncode(errorInfo);
            string detail = this.Server.UrlEncode(detailInfo);
            string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + error + "~" + detail;
            this.Response.Redirect(url);
        }

	}
}
