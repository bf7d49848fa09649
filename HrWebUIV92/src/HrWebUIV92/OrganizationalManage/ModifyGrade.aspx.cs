/*
 * Implements the edit-grade dialog, which changes one grade's name and its integer grade index.
 * Page_Load reads the grade id from the query string on every request and fills the two text boxes
 * only on the first request. The OK click validates the index and name, saves through
 * Grade.Update, and then emits script that closes the window; a save failure sends the browser to
 * the error page instead.
 */
using System;
using Microsoft.Web.UI.WebControls;

using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Principal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Web.Utils;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// “修改职等”窗口。
    /// </summary>
    public class ModifyGrade : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        protected System.Web.UI.WebControls.TextBox txtGradeStop;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Grade id taken from the "gradeid" query value on every request, so the click handler
        /// also has it after a postback.
        /// </summary>
        private Guid m_gradeid;

        public ModifyGrade()
        {
            // Page.Init is this page itself, so Page_Init runs during Init and attaches the Load
            // and Click handlers before those events fire.
            this.Page.Init += new System.EventHandler(Page_Init);
        }

        /// <summary>
        /// 加载。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ModifyGrade));
            m_gradeid = new Guid(Request.QueryString["gradeid"]);
            // Fills the fields only on the first request, so a postback keeps what the user typed.
            if (!this.IsPostBack)
            {
                Grade grade = new Grade(m_gradeid);
                txtGradeStop.Text=grade.Index.ToString();
                txtDescription.Text = grade.Name;
            }
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            // 该调用是 Web 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            int gradeIndex;
            // Any text that is not a whole number, such as "3a" or "", is rejected with an alert
            // and nothing is saved.
            if (!int.TryParse(this.txtGradeStop.Text, out gradeIndex))
            {
                this.ltscript.Text = "alert('职等必须为整数！');";
                return;
            }
            string name = this.txtDescription.Text;
            Grade grade = new Grade(m_gradeid);
            // Checks for a duplicate only when the name has changed, so saving a grade under its
            // current name never clashes with itself; the check covers grades in the same grade
            // system.
            if ((grade.Name != name) && (Grade.ExistsName(name, grade.GradeSystemID)))
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该职等名称已经存在，请重新录入！ ","009019029890") +"');";
                return;
            } 
            try
            {
                grade.Update(this.m_gradeid, name, gradeIndex);
            }
            catch (Exception e1)
            {
                string exceptionTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改失败！", "009019030047"));
                string exceptionMessage = Server.UrlEncode(e1.Message.ToString());
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + exceptionTitle + "~" + exceptionMessage;
                // Response.Redirect ends the response by aborting the thread, so WindowClose is
                // reached only after a successful update.
                Response.Redirect(url);
            }
            this.WindowClose();
        }

        
        private void WindowClose()
        {
            
                // Emits script that sets m_dictReturn to true and then closes the window.
                ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
