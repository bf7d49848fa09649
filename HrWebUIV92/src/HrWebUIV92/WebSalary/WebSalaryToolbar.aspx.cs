/*
 * Sets the title text of the framebase user control according to the framebasename query value.
 * Three known names map to localized titles, any other value blanks the title, and a missing or
 * empty value leaves it untouched. For TargetGrantSetting with an EMID value, the title also names
 * the granted user, looked up from the full user list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;

namespace HrWebUIV92.WebSalary
{
    public class WebSalaryToolbar : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyFrame1;

        #region "初始化窗体"
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(WebSalaryToolbar));
            // When framebasename is missing or empty the title keeps whatever the control already
            // had.
            if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] != "")
            {
                string framebasename = Request.QueryString["framebasename"].ToString();
                switch (framebasename)
                {
                    case "TargetSetting":
                        MyFrame1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人力资源指标项设置", "009019029128");
                        break;
                    case "TargetAllocateSetting":
                        MyFrame1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人力资源指标项分配", "009019029129");
                        break;
                    case "TargetGrantSetting":
                        MyFrame1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人力资源指标项授权", "009019029130");
                        // EMID is read through Request, which also searches form fields, cookies
                        // and server variables, not only the query string.
                        if (Request["EMID"] != null && Request["EMID"] != "")
                        {
                            string EmpName = getEmpNameByEmID(Request["EMID"].ToString());
                            // The result has the form "title(label + name)"; when no user matches,
                            // the name part is empty and only the label remains inside the
                            // parentheses.
                            MyFrame1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人力资源指标项授权", "009019029130") + "(" +
                                Kingdee.ERP.HRMS.Common.HRResource.GetResource("被授权用户:", "009019029131") + EmpName + ")";
                        }
                        break;
                    default:
                        MyFrame1.text = "";
                        break;
                }
            }
        }

        private string getEmpNameByEmID(string EmID)
        {
            string result = "";
            // All users' details are loaded and then filtered in memory, so the work grows with
            // the number of users.
            DataTable dt = GrantUser.GetAllUserDetailInfo();
            // Single quotes are doubled so the value fits inside the filter literal: a'b becomes
            // EM_ID='a''b'.
            DataRow[] dr = dt.Select("EM_ID='" + (EmID == null ? "" : EmID.Replace("'", "''")) + "'");
            // Only the first matching row is used; with no match the result stays an empty string.
            foreach (DataRow d in dr)
            {
                result = d["EmployeeName"].ToString();
                break;
            }
            return result;
        }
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
