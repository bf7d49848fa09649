/*
 * Edits a job's name, description and sort index, loading them from and saving them back to the
 * Job named by the "selectedid" query value. Page_Load refuses a job under grade control by
 * redirecting to the shared error page; otherwise it fills the text boxes on first load. The
 * confirm handler rejects a new name already used by another job in the same category, checks the
 * index, updates the job and then writes script that sets m_dictReturn and closes the window. A
 * blank index box and -1 both mean "no index", in both directions.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 修改职务界面
    /// </summary>
    public class ModifyJob : KDBasePage
    {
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.TextBox txtJobname;
        protected System.Web.UI.WebControls.TextBox txtIndex;
        protected System.Web.UI.WebControls.Literal lbscript;       
        protected System.Web.UI.WebControls.Literal lberrmsg;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// This is parsed from the query string on every request, postbacks included, because each
        /// request gets a new page instance and the confirm handler needs the id.
        /// </summary>
        protected Guid m_jobid;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(ModifyJob));

            m_jobid = new Guid(Request.QueryString["selectedid"]);
            if (!IsPostBack)
            {

                RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("名称不能为空!", "009019054031");

                Guid unitID = Guid.Empty;
                // A missing or empty "unitid" leaves Guid.Empty, which is passed unchanged to the
                // grade control check.
                if (Request.QueryString["unitid"] != null && Request.QueryString["unitid"] != string.Empty)
                {
                    unitID = new Guid(Request.QueryString["unitid"]);
                }
                if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.IsJobInGradeControl(m_jobid, unitID))
                {
                    // The title and the content are URL-encoded separately and joined by '~' into
                    // the single ErrMsg parameter.
                    string MesTitle = Server.UrlEncode(HRResource.GetResource("操作失败！", "009019030052"));
                    string MesContent = Server.UrlEncode(HRResource.GetResource("所选职务在受控职等范围内，不能修改！", "009019030053"));
                    string addrnew = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + MesTitle + "~" + MesContent;
                    Response.Redirect(addrnew);
                    return;
                }
                Job cht = new Job(m_jobid);

                this.txtJobname.Text = cht.Name;
                this.txtDesc.Text = cht.Description;

                // A negative stored index shows as an empty box, which matches the -1 that an
                // empty box saves.
                if (cht.Index < 0)
                {
                    this.txtIndex.Text = "";
                }
                else
                {
                    this.txtIndex.Text = cht.Index.ToString();
                }

            }
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string strname = this.txtJobname.Text.Trim();
            string strdesc = this.txtDesc.Text.Trim();

            Job jobinfo = new Job(m_jobid);

            // The duplicate check runs only when the trimmed name has changed, so saving under the
            // same name never clashes with itself. The comparison is exact and case-sensitive.
            if (strname != jobinfo.Name)
            {
                JobCategory jobcategoryinfo = jobinfo.Category;
                foreach (Job jobinfoinfo in jobcategoryinfo.Jobs)
                {
                    if (jobinfoinfo.Name == strname)
                    {
                        this.lberrmsg.Text = HRResource.GetResource("该职务已存在， 不能修改！", "009019030050");
                        return;
                    }
                }
            }

            int strindex;
            // The text is compared untrimmed. A box holding only spaces therefore reaches Parse,
            // fails after Trim and shows the index error.
            if (txtIndex.Text == "")
            {
                strindex = -1;
            }
            else
            {
                try
                {
                    // "12" gives 12. "-3" passes Parse but is refused below. "abc", or a value
                    // beyond the int range, throws and is caught, showing the same error element.
                    strindex = int.Parse(this.txtIndex.Text.Trim());
                    if (strindex < 0)
                    {
                        this.lbscript.Text = "indexerrorMsg.style.display = '';";
                        return;
                    }
                }
                catch
                {
                    this.lbscript.Text = "indexerrorMsg.style.display = '';";
                    return;
                }
            }

            try
            {
                jobinfo.Update(strname, strdesc, strindex);
            }
            catch (System.Exception exp)
            {
                string MesTitle = Server.UrlEncode(HRResource.GetResource("修改职务失败！", "009019030051"));
                // The exception message is appended as it is, after the encoded title and the '~'.
                string MesContent = exp.Message;
                string addrnew = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + MesTitle + "~" + MesContent;
                Response.Redirect(addrnew);
                return;
            }

            // This is reached only after Update succeeds; on failure the redirect above ends the
            // response first.
            this.lbscript.Text = "m_dictReturn=true;window.close()";
        }

    }
}
