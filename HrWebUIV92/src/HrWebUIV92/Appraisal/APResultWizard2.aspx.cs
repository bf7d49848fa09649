/*
 * Second step of a wizard that imports appraisal results from an uploaded spreadsheet. InitPage
 * takes the uploaded table from Session["UploadFile"], or reloads it through DocumentLoader by
 * Session["UploadFileId"]. It then lists the table's column names so the user can pick the column
 * holding employee codes, or organisation unit codes when examType is "1". ImageNext_Click drops
 * rows whose chosen cell is null, saves the remaining table under a fresh id, records the column
 * name and period id in session and transfers to APResultWizard3.aspx. Session keys are the only
 * state handed from this page to the next one.
 */
namespace HrWebUIV92.Appraisal
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.Web.UI.WebControls;
    
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.BusinessFacade.Query;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.Training;
    using Kingdee.ERP.HRMS.BusinessFacade.Security;
    using Kingdee.ERP.HRMS.BusinessFacade.Recruitment;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
    
    /// <summary>
    /// APResultWizard2 的摘要说明。
    /// </summary>
    public class APResultWizard2 : KDBasePage
    {
        /// <summary>
        /// Session key for the chosen code column name, written just before the transfer.
        /// </summary>
        public const string EmployeeCodeName = "EmployeeCodeName";
        public const string ResultlPeriod="ResultlPeriod";
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
        protected System.Web.UI.WebControls.DropDownList ddlEmployeeCode;
        protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
        protected System.Web.UI.HtmlControls.HtmlGenericControl message;
        /// <summary>
        /// Holds the examType query value across postbacks; "1" switches every message to the
        /// organisation unit wording.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden examType;
        protected System.Web.UI.WebControls.TextBox txtPeriodName;
        /// <summary>
        /// Period id taken from the query string; an empty value stops ImageNext_Click with a
        /// prompt.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(APResultWizard2));
            if (!IsPostBack)
            {
                examType.Value = Request["examType"].ToString();
                InitPage();
            }
        }

        private void InitPage()
        {
            // The in-memory table is preferred; the saved copy is loaded only when the session
            // holds no table.
            DataTable dtFile = (DataTable)Session["UploadFile"];
            if (dtFile == null)
            {
                Guid fileTempId = (Guid)Session["UploadFileId"];
                dtFile = DocumentLoader.LoadFromID(fileTempId);
            } 
            // With no table the message is shown and the dropdown stays empty, so the user cannot
            // pick a column.
            if (dtFile == null)
            {
                string msg = "";
                if (examType.Value == "1")
                {
                    msg = HRResource.GetResource("当前Excel表格中没有设置组织单元代码，不能导入记录，请在Excel表格中设置组织单元对应的组织单元代码，重新导入！", "009036040900");
                }
                else
                {
                    msg = HRResource.GetResource("当前Excel表格中没有设置职员代码，不能导入个人考核结果记录，请在Excel表格中设置员工对应的员工代码，重新导入！", "009036041575");
                }
                message.InnerHtml = msg; 
                return;
            }
            // Binding the column collection gives one item per column, with the column name as
            // both text and value.
            ddlEmployeeCode.DataSource = dtFile.Columns; 
            ddlEmployeeCode.DataBind();
            // Empty first item: SelectedIndex 0 means no column has been chosen, which
            // ImageNext_Click rejects.
            InsertEmptyOption(ddlEmployeeCode);

            hdPeriodId.Value = Request["periodId"].ToString();
            txtPeriodName.Text = Request["periodName"].ToString(); 
        }

        #region Web 窗体设计器生成的代码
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
            this.ImageNext.Click += new System.EventHandler(this.ImageNext_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            this.ImageNext.Text = HRResource.GetResource("下一步", "009036039622");

        }
        #endregion

        private void InsertEmptyOption(DropDownList ddlEmployeeCode)
        {
            // Inserting at index 0 shifts the bound column names to indices 1 and up.
            ddlEmployeeCode.Items.Insert(0, string.Empty);//插入一个空选项
        }


        private void ImageNext_Click(object sender, System.EventArgs e)
        {
            if (ddlEmployeeCode.SelectedIndex == 0)
            {
                if (examType.Value == "1")
                {
                    message.InnerHtml = HRResource.GetResource("请选择组织单元代码对应的字段名称", "009036041579");
                }
                else
                {
                    message.InnerHtml = HRResource.GetResource("请选择员工代码对应的字段名称", "009036041576");
                }
            }
            else
            {
                if (this.hdPeriodId.Value == "")
                {
                    message.InnerHtml = HRResource.GetResource("请选择周期方案", "009036041577");
                    return;
                }
                DataTable dtFile = (DataTable)Session["UploadFile"];
                // Unlike InitPage, the saved copy is loaded here only when an id is actually in
                // session.
                if (dtFile == null && Session["UploadFileId"] != null)
                {
                    dtFile = DocumentLoader.LoadFromID((Guid)Session["UploadFileId"]);
                }
                if (dtFile == null)
                {
                    if (examType.Value == "1")
                    {
                        message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置组织单元ID，不能导入记录，请在Excel表格中设置组织单元对应的组织单元ID，重新导入！", "009036040902");
                        return;
                    }
                    else
                    {
                        message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置员工代码，不能导入个人考核结果，请在Excel表格中设置员工对应的员工代码，重新导入！", "009036041578");
                        return;
                    }
                }
                // From here on the table is handed on only through DocumentLoader, under the new
                // id set below.
                Session.Remove("UploadFile");
                // Rows are collected first and removed after the loop, because removing rows from
                // the collection being enumerated would break the foreach.
                ArrayList listRemove = new ArrayList();
                foreach (DataRow row in dtFile.Rows)
                {
                    try
                    {
                        // Example: 10 rows with 2 empty cells in the chosen column leave 8 rows to
                        // save. Any exception while reading the column ends the handler with no
                        // message and no transfer.
                        if (Convert.IsDBNull(row[ddlEmployeeCode.SelectedItem.Value]))
                        {
                            listRemove.Add(row);
                        }
                    }
                    catch
                    {
                        return;
                    }
                }

                foreach (DataRow drRemove in listRemove)
                {
                    dtFile.Rows.Remove(drRemove);
                }

                // A new id is used every time, so Session["UploadFileId"] always points to the
                // trimmed copy just saved.
                Guid fileTempId = System.Guid.NewGuid();
                Session["UploadFileId"] = fileTempId;
                DocumentLoader.Save(fileTempId, dtFile);
                Session[EmployeeCodeName] = ddlEmployeeCode.SelectedItem.Value;
                Session[ResultlPeriod] = this.hdPeriodId.Value;
                // Server.Transfer runs the next page within the same request, passing periodId,
                // examType and status on its query string.
                Server.Transfer("APResultWizard3.aspx?periodId=" + Request["periodId"] + "&examType=" + examType.Value + "&status=" + Request["status"]);
            }
        }
    }
}
