/*
 * Edits one job level's name and grade in a dialog. On the first request it stores the level and
 * unit ids from the query string in view state. It sends the user to the error page when the level
 * lies in a controlled grade range; otherwise it fills the name box and a grade drop-down. The
 * confirm handler rejects a missing grade or one already used in the level's job, updates the
 * level, and closes the window. ltscript is cleared on each load, so an alert shows only on the
 * response that set it.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// ModifyJobLevel 的摘要说明。
	/// </summary>
	public class ModifyJobLevel : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.DropDownList ddlJobGrade;
        protected System.Web.UI.WebControls.TextBox txtJobLevel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvJobLevel;

        /// <summary>
        /// Stored as a Guid and read back by parsing its text; it is Guid.Empty when no selectedid
        /// was given.
        /// </summary>
        protected System.Guid JobLevelID
        {
            get
            {
                if (this.ViewState["JobLevelID"] != null)
                {
                    return (new Guid(this.ViewState["JobLevelID"].ToString()));
                }
                else
                {
                    return (Guid.Empty);
                }
            }
            set
            {
                this.ViewState["JobLevelID"] = value;
            }
        }

        /// <summary>
        /// Same pattern as JobLevelID; it stays Guid.Empty when the unitid query value is missing
        /// or empty.
        /// </summary>
        protected System.Guid UnitID
        {
            get
            {
                if (this.ViewState["UnitID"] != null)
                {
                    return (new Guid(this.ViewState["UnitID"].ToString()));
                }
                else
                {
                    return (Guid.Empty);
                }
            }
            set
            {
                this.ViewState["UnitID"] = value;
            }
        }
    
	    
	

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ModifyJobLevel));

            rfvJobLevel.ErrorMessage = HRResource.GetResource("职级不可以为空！", "009019030057");
            ltscript.Text = "";
            if(!IsPostBack)
            {
                // Only non-empty query values overwrite the ids, so absent ones reach the
                // grade-control check as Guid.Empty.
                if (Request.QueryString["selectedid"] != null && Request.QueryString["selectedid"] != string.Empty)
                {
                    JobLevelID = new Guid(Request.QueryString["selectedid"]);
                }
                if (Request.QueryString["unitid"] != null && Request.QueryString["unitid"] != string.Empty)
                {
                    UnitID = new Guid(Request.QueryString["unitid"]);
                }
                // Runs before Init_Grade, so a controlled level is never loaded into the form.
                if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.IsJobLevelInGradeControl(JobLevelID, UnitID))
                {
                    string ErrMsg = Server.UrlEncode(HRResource.GetResource("操作失败！", "009019030052"));
                    string ErrInfo = Server.UrlEncode(HRResource.GetResource("所选职级在受控职等范围内，不能修改！", "009019030061"));
                    string strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrInfo;
                    Response.Redirect(strURL);
                    return;
                }
                
                Init_Grade();
            }
		}

        /// <summary>
        /// Shows the level's name and fills the grade list, preselecting the level's current grade.
        /// For a level without a grade, gradeID stays Guid.Empty, so only an item with that ID
        /// would be selected.
        /// </summary>
        private void Init_Grade()
        {
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jobLevel = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel(JobLevelID);

            txtJobLevel.Text = jobLevel.Name;

            Guid gradeID = Guid.Empty;
            if(jobLevel.Grade!=null)
            {
                gradeID = jobLevel.Grade.ID;
            }

            // When the unit has grade control, the grades come from the unit's list filtered by
            // the user's permission ranges; otherwise they are the grades of the level's job.
            if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.IsExistsGradeControl(UnitID))
            {
                string[] Ranges = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
                DataTable gradeTable = Grade.GetListByCompanyID(false, UnitID, Ranges);
                ddlJobGrade.Items.Clear();
                if (gradeTable != null && gradeTable.Rows.Count > 0)
                {
                    for (int i = 0; i < gradeTable.Rows.Count; i++)
                    {
                        // The text is the index, "--|--" and the name, e.g. index 3 and name B
                        // give "3--|--B"; the value is the grade ID that the click handler parses.
                        ListItem item = new ListItem(gradeTable.Rows[i]["index_"].ToString() + "--|--" + gradeTable.Rows[i]["name"].ToString(), gradeTable.Rows[i]["ID"].ToString());
                        if (gradeID == new Guid(gradeTable.Rows[i]["ID"].ToString()))
                        {
                            item.Selected = true;
                        }
                        ddlJobGrade.Items.Add(item);
                    }
                }
            }
            else
            {
                ArrayList gradeColl = Grade.GetListByJobID(false, jobLevel.Job.ID);
                foreach (Grade gradeObj in gradeColl)
                {
                    string strvalue = gradeObj.Index.ToString();

                    ListItem item = new ListItem(strvalue + "--|--" + gradeObj.Name, gradeObj.ID.ToString());
                    if (gradeID == gradeObj.ID)
                    {
                        item.Selected = true;
                    }
                    ddlJobGrade.Items.Add(item);
                }
            }
        }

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
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
		}
		#endregion

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            string strJobLevelName = txtJobLevel.Text;
            Guid gradeID = Guid.Empty;
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jobLevelObj = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel(JobLevelID);
            // DropDownList returns a negative index only when it has no items, so this alert
            // appears when no grade was loaded.
            if (ddlJobGrade.SelectedIndex < 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 请指定职级对应的职等！ ", "009019030058") + "');";
                return;
            }
            else
            {
                gradeID = new Guid(ddlJobGrade.SelectedItem.Value);
            }

            // jobID holds the level's current grade ID, or Guid.Empty when it has none, and is
            // passed as the third argument to ExistGrade.
            Guid jobID = Guid.Empty;
            if (jobLevelObj.Grade != null)
            {
                jobID = jobLevelObj.Grade.ID;
            }
            // A match stops the save with an alert, and the dialog stays open.
            if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel.ExistGrade(jobLevelObj.Job.ID, gradeID, jobID))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 该职等已经在职务中存在，请选择另一个职等！ ", "009019030059") + "');";
                return;
            }

            try
            {
                // Saves the typed name, an empty second argument and the chosen grade in one call.
                jobLevelObj.Update(strJobLevelName, string.Empty, gradeID);
            }
            catch (Exception ex)
            {
                string ErrMsg = Server.UrlEncode(HRResource.GetResource("修改职级失败！", "009019030060"));
                string ErrInfo = ex.Message;

                string strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrInfo;
                Response.Redirect(strURL);
                return;
            }
            // Reached only when Update did not throw; the redirect in the catch ends the request
            // first.
            Window_Close();
        }
        private void Window_Close()
        {
            // Sets the return flag read by the opener and closes the dialog.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
	}
}
