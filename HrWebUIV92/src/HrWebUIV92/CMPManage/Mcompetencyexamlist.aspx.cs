/*
 * Lists competency exam projects in a grid and lets selected ones be deleted. On the first request
 * the page reads the "action" query value into a maintain flag kept in ViewState. It then runs
 * LoginLib.CheckDog with a sign chosen from that flag or the session, sets up the grid columns and
 * binds the grid. The grid's GetDataSource handler loads the list from CompetencyExam, renames its
 * columns and wraps each URL in a ShowUrl script call. Deletion reads pipe-separated IDs from a
 * hidden field, deletes each one and binds the grid again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;


namespace HrWebUIV92.CMPManage
{
    public class CompetencyExamList : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected LinkButton lbDeleteProject;
        protected HtmlInputHidden hdDelID;
        protected Literal ltscript;

        /// <summary>
        /// Kept in ViewState so the value chosen on the first request survives postbacks; it reads
        /// "1" or "0" after GetMaintainFlag has run and null before that.
        /// </summary>
        protected string IsCanMaintain
        {
            get
            {
                return (string)this.ViewState["IsCanMaintain"];
            }
            set
            {
                this.ViewState["IsCanMaintain"] = value;
            }
        }

        private void GetMaintainFlag()
        {
            // The test ignores case, so "Maintain" also gives "1"; a missing or different action
            // gives "0".
            if (Request["action"] != null && Request["action"].ToLower() == "maintain")
            {
                this.IsCanMaintain = "1";
            }
            else
            {
                this.IsCanMaintain = "0";
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(CompetencyExamList));
            if (!IsPostBack)
            {
                this.GetMaintainFlag();

                // Maintain mode always uses "sz"; otherwise the session's UserGroupType is used
                // when present, and "gr" is kept only when neither applies.
                string sign = "gr";
                if (this.IsCanMaintain == "1")
                    sign = "sz";
                else if (this.Session["UserGroupType"] != null)
                    sign = this.Session["UserGroupType"].ToString();

                // If the check throws, the user is sent to the error page, and the return skips
                // grid setup and binding.
                try
                {
                    LoginLib.CheckDog(sign);
                }
                catch (Exception eee)
                {
                    RedirectErrorPage(this, eee);
                    return;
                }

                this.IniDataGrid();
                dgItemList.DataBind();
            }

            // Set on every request, postbacks included, because it sits outside the first-load
            // block.
            MyBanner1.text = HRResource.GetResource("能力素质测评", "009039048145"); 
        }

        private void InitMaintainPage()
        {
        }

        private void addProject()
        {
        }
        private void deleteProject()
        {
        }
        private void updateProject()
        {
        }

        private void InitViewPage()
        {
        }

        private void IniDataGrid()
        {
            // When the flag is "0", column 1 is hidden after its header is set; otherwise it stays
            // visible.
            if (this.IsCanMaintain != "0")
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("项目说明", "009039048135");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("项目名称", "009039048136");
            }
            else
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("项目说明", "009039048135");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("项目名称", "009039048136");

                this.dgItemList.Columns[1].Visible = false;
            }

            this.dgItemList.RegisteRequireGenerateAttribute("ProjectName","ProjectName");
            
            
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            dgItemList.DataSource = this.GetDatasource();
            // The key field "ID" exists only because GetDatasource renames FID to it.
            dgItemList.DataKeyField = "ID";
        }

        private DataTable GetDatasource()
        {
            DataTable dt;
            if (this.IsCanMaintain != "0")
            {
                    dt = CompetencyExam.GetList();

            }
            else
            {
                dt = CompetencyExam.GetList();
            }
            // DataColumnCollection returns null for a missing column name, so a list that lacks
            // any of these five columns throws here.
            dt.Columns["FID"].ColumnName = "ID";
            dt.Columns["FName"].ColumnName = "ProjectName";
            dt.Columns["FUrl"].ColumnName = "ProjectURL";
            dt.Columns["FDesc"].ColumnName = "ProjectDesc";
            dt.Columns["FIsDefaultInsert"].ColumnName = "IsDefaultInsert";


            // Each URL becomes a script call: "a.aspx" turns into "javascript:ShowUrl('a.aspx');",
            // and a null URL turns into "javascript:ShowUrl('');".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["ProjectURL"] == DBNull.Value)
                {
                    dt.Rows[i]["ProjectURL"] = "javascript:ShowUrl('');";
                }
                else
                {
                    dt.Rows[i]["ProjectURL"] = "javascript:ShowUrl('" + dt.Rows[i]["ProjectURL"] + "');";
                }

            }
            return dt;
        }


        private void lbDeleteProject_OnClick(object sender, EventArgs e)
        {
            // Trimming means a blank value deletes nothing.
            String id = this.hdDelID.Value.Trim();

            if (id != "")
            {
                try
                {
                    // IDs are separated by '|', so "guidA|guidB" deletes two exams in turn. An
                    // empty or malformed part makes new Guid throw, and the catch sends the user
                    // to the error page with the earlier deletions already made.
                    foreach (string oid in id.Split('|'))
                    {
                        CompetencyExam del = new CompetencyExam(new Guid(oid));
                        del.Delete();

                    }
                    this.dgItemList.DataBind();

                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                }
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///      Designer Surpot - DoNot use this function
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbDeleteProject.Click += new System.EventHandler(this.lbDeleteProject_OnClick);
        }
        #endregion
    }
}
