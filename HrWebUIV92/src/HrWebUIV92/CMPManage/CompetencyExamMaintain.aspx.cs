/*
 * Provides a popup form that adds or edits one CompetencyExam record with a name, URL and
 * description. On the first request InitPage reads the id request value and keeps it in view
 * state. When an id is present, it also loads the record into the text boxes. On later postbacks
 * lknSave_OnClick uses that stored id to choose between updating and inserting. Results reach the
 * browser as script written into ltscript, which either shows an alert or closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.CMPManage
{
    public class CompetencyExamMaintain : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtUrl;
        protected System.Web.UI.WebControls.TextBox txtDesp;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.WebControls.LinkButton lknSave;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// 新增/修改对象
        /// </summary>
        private object editObject
        {
            // MakeSaveData reads this value, and when it is non-null it must hold a
            // CompetencyExam, which is then changed in place instead of a new one being created.
            get { return ViewState["object"]; }
            set { ViewState["object"] = value; }
        }

        private string id
        {
            // Holds the trimmed id across postbacks; null means the form is in add mode.
            get { return (string)ViewState["id"]; }
            set { ViewState["id"] = value; }
        }
        public string IsRefresh
        {
            get { return (string)ViewState["IsRefresh"]; }
            set
            {
                // Acts as a write-once latch: after the value becomes "1", later writes are
                // ignored, including the "0" that every Page_Load writes, so a completed save
                // stays recorded.
                if (IsRefresh != "1")
                {
                    ViewState["IsRefresh"] = value;
                }
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CompetencyExamMaintain));
            if (!IsPostBack)
            {
                InitPage();
            }
            // This runs on every request, but it only takes effect until a save has set the value
            // to "1".
            IsRefresh = "0";
            btnSure.Text = HRResource.GetResource("确定", "009039048147");
            btnCancel.Text = HRResource.GetResource("取消", "009039048148");
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            // Request["id"] looks in the query string, form, cookies and server variables, and
            // yields null when none of them has it, which selects add mode.
            id = Request["id"];

            if (id != null)
            {
                id = id.Trim();
                try
                {
                    // A malformed id makes new Guid throw, and any exception here lands in the
                    // catch, which sets m_retValue to false and closes the window.
                    CompetencyExam p = new CompetencyExam(new Guid(id));
                    txtName.Text = p.Name;
                    txtUrl.Text = p.Url;
                    txtDesp.Text = p.Desc;
                    // Continue-add only applies when creating records, so it is hidden in edit
                    // mode.
                    cbxContinueAdd.Visible = false;
                }
                catch (Exception)
                {
                    ltscript.Text = "m_retValue=false;alert('no data');window.close();";
                }
            }
            else
            {
                cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009039048153");
            }
        }


        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lknSave_OnClick(System.Object sender, System.EventArgs e)
        {

            // An empty string means the input is valid; any other value is the alert text.
            string message = this.ServerPageCheck();

            if (message != "")
            {
                this.ltscript.Text = "alert('" + message + "');";
                return;
            }


            try
            {
                if (id != null)
                {
                    // Edit mode reloads the stored record by id and overwrites its three fields
                    // before saving.
                    CompetencyExam p = new CompetencyExam(new Guid(id));
                    p.Name = txtName.Text.Trim();
                    p.Url = txtUrl.Text.Trim();
                    p.Desc = txtDesp.Text.Trim();
                    p.Save();
                }
                else
                {
                    CompetencyExam p = new CompetencyExam();
                    p.Name = txtName.Text.Trim();
                    p.Url = txtUrl.Text.Trim();
                    p.Desc = txtDesp.Text.Trim();
                    // A new record gets its key here, before Save is called.
                    p.ID = Guid.NewGuid();
                    p.Save();
                    // When continue-add is checked, the form is cleared and left open for the next
                    // entry instead of being closed, and IsRefresh still records that data
                    // changed.
                    if (cbxContinueAdd.Checked)
                    {
                        txtName.Text = "";
                        txtUrl.Text = "";
                        txtDesp.Text = "";
                        IsRefresh = "1";
                        return;
                    }
                }
                IsRefresh = "1";
                ltscript.Text = "window.close();";
            }
            catch (Exception)
            {
                // Any failure, including a stored id that cannot be parsed, shows a generic alert
                // and closes the window without giving the cause.
                ltscript.Text = "alert('Error!');window.close();";
            }
        }

        #region
        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        private string ServerPageCheck()
        {
            // Only the name is required, and a name made only of whitespace counts as empty.
            if (txtName.Text.Trim() == "")
            {
                return "ProjectName is Null!";
            }
            return "";
        }


        /// <summary>
        /// 拼装要保存的对象
        /// </summary>
        /// <returns></returns>
        private object MakeSaveData()
        {
            CompetencyExam p;
            // An existing editObject is updated in place; otherwise a new CompetencyExam with a
            // fresh ID is built. In that branch Url is not copied from txtUrl.
            if (editObject != null)
            {
                p = (CompetencyExam)editObject;
                p.Name = txtName.Text.Trim();
                p.Desc = txtDesp.Text.Trim();
                p.Url = txtUrl.Text.Trim();
            }
            else
            {
                p = new CompetencyExam();
                p.Desc = txtDesp.Text.Trim();
                p.ID = Guid.NewGuid();
                p.Name = txtName.Text.Trim();
            }
            return p;
        }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lknSave.Click += new System.EventHandler(this.lknSave_OnClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
