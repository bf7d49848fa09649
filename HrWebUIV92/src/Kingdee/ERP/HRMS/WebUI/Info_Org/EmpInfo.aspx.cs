/*
 * Read-only page that shows one employee's details, identified by the emid query parameter, and
 * fills them on the first request only. It sets labels for name, sex, job, company and department,
 * entry date, phone, e-mail and account, and points the image at the employee's photo file.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;

namespace Kingdee.ERP.HRMS.WebUI.Info_Org
{
    /// <summary>
    /// 员工信息页面。
    /// </summary>
    public class EmpInfo : KDBasePage
    {
        #region 控件定义		
        protected System.Web.UI.WebControls.Label lbSex;
        protected System.Web.UI.WebControls.Label lbJob;
        protected System.Web.UI.WebControls.Label lbDept;
        protected System.Web.UI.WebControls.Label lbWorkDate;
        protected System.Web.UI.WebControls.Label lbEMail;
        protected System.Web.UI.WebControls.Label lbTel;
        protected System.Web.UI.WebControls.Label lbAccount;
        protected System.Web.UI.WebControls.Image imgEmp;
        protected System.Web.UI.WebControls.Label lbName;


        #endregion

        #region 通用事件
        #region Page_Load(object sender, System.EventArgs e)
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing or malformed emid makes the Guid constructor throw.
                System.Guid emid = new Guid(Request.QueryString["emid"]);

                Employee em = Employee.GetEmployee(emid);
                lbName.Text = em.Name;
                // CodeConverter turns the stored sex code into display text.
                lbSex.Text = CodeConverter.GetSexType(em.Sex);
                lbJob.Text = em.PrimaryPosition.Job.Name;
                // Shows the company name alone, or company/department when a department is set.
                // With no company the label stays empty, even if a department exists.
                if (em.Company != null)
                {
                    lbDept.Text = ((OrganizationalUnit)em.Company).Name;
                    if (em.Department != null)
                        lbDept.Text = lbDept.Text + "/" + ((OrganizationalUnit)em.Department).Name;
                }
                // Formats the entry date as a four-digit year, two-digit month and two-digit day,
                // each followed by its Chinese unit character.
                lbWorkDate.Text = em.WorkInfo.EnterDate.ToString("yyyy年MM月dd日");

                lbTel.Text = em.Telphone;
                lbEMail.Text = em.EMail;
                lbAccount.Text = em.User.Account;
                // The photo path is relative to this page, so the file must sit under
                // HumanManage/photos.
                imgEmp.ImageUrl = "../HumanManage/photos/" + em.PhotoName;
            }
        }
        #endregion
        #endregion

        #region Web 窗体设计器生成的代码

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
