/*
 * Second step of an import wizard. On first load it reads the uploaded table, either from session
 * or reloaded by its stored ID, and lists the table's columns in a drop-down with a blank first
 * entry. On Next, it checks that a key column, a period and a business type were chosen, and
 * rejects the upload if the key column has duplicate values. It then drops rows whose key is null,
 * saves the table under a new ID, stores the choices in session and transfers to step 3. When
 * examType is "1", the messages refer to organization units instead of employees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

/// <summary>
/// 实际业务完成情况导入第二步页面：
/// 选择员工代码（或组织单元ID）对应的字段、实际完成情况期间及业务类别
/// </summary>
namespace HrWebUIV92.Appraisal
{
    public class ActualDetailWizard2 : KDBasePage
    {
        /// <summary>
        /// Session keys under which this step stores the chosen key column and the
        /// "period|business" pair.
        /// </summary>
        public const string EmployeeCodeName = "EmployeeCodeName";
        public const string ActualPeriod = "ActualPeriod";

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;
        protected DropDownList ddlEmployeeCode;
        protected DropDownList ddlPeriodID;
        protected HtmlGenericControl message;
        protected HtmlInputHidden examType;
        protected TextBox txtPeriodName;
        protected HtmlInputHidden hdPeriodId;
        protected HtmlInputHidden hdBusi;
        protected TextBox txtBusiType;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ActualDetailWizard2));
            if (!IsPostBack)
            {
                // examType is copied into a hidden input so it survives postbacks and can be
                // passed on to the next step.
                this.examType.Value = Request["examType"].ToString();
                InitPage();
            }
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void InitPage()
        {
            // The in-memory table from session is used first; the saved document is loaded by ID
            // only when that table is absent.
            DataTable importTable = (DataTable)this.Session["UploadFile"];
            if (importTable == null)
            {
                Guid uploadFileId = (Guid)this.Session["UploadFileId"];
                importTable = Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.DocumentLoader.LoadFromID(uploadFileId);
            }
            if (importTable == null)
            {
                string strMessage = "";
                if (this.examType.Value == "1")
                {
                    strMessage = HRResource.GetResource("当前Excel表格中没有设置组织单元代码，不能导入记录，请在Excel表格中设置组织单元对应的组织单元代码，重新导入！", "009036040900");
                }
                else
                {
                    strMessage = HRResource.GetResource("当前Excel表格中没有设置职员代码，不能导入业务完成数据记录，请在Excel表格中设置员工对应的员工代码，重新导入！", "009036040895");
                }
                this.message.InnerHtml = strMessage;
                return;
            }
            // Each column of the uploaded table becomes one item in the drop-down.
            this.ddlEmployeeCode.DataSource = importTable.Columns;
            this.ddlEmployeeCode.DataBind();
            // The blank entry is inserted after DataBind, which would otherwise clear it. It keeps
            // index 0 meaning "nothing chosen", which ImageNext_Click checks.
            this.InsertEmptyOption(this.ddlEmployeeCode);
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            this.InitializeComponent();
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

            //默认值
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579"); //取消
            this.ImageNext.Text = HRResource.GetResource("下一步", "009036039622"); //下一步
        }

        #endregion

        /// <summary>
        /// 添加一个空置行
        /// </summary>
        /// <param name="ddlEmployeeCode"></param>
        private void InsertEmptyOption(DropDownList ddlEmployeeCode)
        {
            // The blank entry goes at index 0, ahead of all bound column names.
            ddlEmployeeCode.Items.Insert(0, string.Empty);
        }

        /// <summary>
        /// 检查所选字段的值是否重复，去掉该字段为空的行后保存导入数据并转到下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageNext_Click(object sender, System.EventArgs e)
        {
            List<string> Employees = new List<string>();
            if (this.ddlEmployeeCode.SelectedIndex == 0)
            {
                string strMessage = "";
                if (this.examType.Value == "1")
                {
                    strMessage = HRResource.GetResource("请选择组织单元编号对应的字段名称", "009036040901");
                }
                else
                {
                    strMessage = HRResource.GetResource("请选择员工编号对应的字段名称", "009036040896");
                }
                this.message.InnerHtml = strMessage;
                return;
            }
            // An empty hidden period or business value means that choice has not been made yet.
            if (this.hdPeriodId.Value == "")
            {
                this.message.InnerHtml = HRResource.GetResource("请选择实际完成情况期间", "009036040897");
                return;
            }
            if (this.hdBusi.Value == "")
            {
                this.message.InnerHtml = HRResource.GetResource("请选择业务类别", "009036040903");
                return;
            }

            DataTable importTable = (DataTable)this.Session["UploadFile"];
            // Unlike InitPage, the saved document is loaded only when an ID is present in session.
            if (importTable == null && this.Session["UploadFileId"] != null)
            {
                Guid uploadFileId = (Guid)this.Session["UploadFileId"];
                importTable = Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.DocumentLoader.LoadFromID(uploadFileId);
            }
            if (importTable == null)
            {
                string strMessage = "";
                if (this.examType.Value == "1")
                {
                    strMessage = HRResource.GetResource("当前Excel表格中没有设置组织单元ID，不能导入记录，请在Excel表格中设置组织单元对应的组织单元ID，重新导入！", "009036040902");
                }
                else
                {
                    strMessage = HRResource.GetResource("当前Excel表格中没有设置员工代码，不能导入业务完成数据记录，请在Excel表格中设置员工对应的员工代码，重新导入！", "009036040898");
                }
                this.message.InnerHtml = strMessage;
                return;
            }

            ArrayList emptyRows = new ArrayList();
            // Key values are compared in string form. Values E01, E02, E01 stop the whole import
            // at the third row with a duplicate message. Rows whose key is DBNull are only
            // collected for removal, while an empty string still counts as a value.
            foreach (DataRow newRow in importTable.Rows)
            {
                try
                {
                    if (Convert.IsDBNull(newRow[this.ddlEmployeeCode.SelectedItem.Value]))
                    {
                        emptyRows.Add(newRow);
                        continue;
                    }
                    if (Employees.Contains(newRow[this.ddlEmployeeCode.SelectedItem.Value].ToString()))
                    {
                        string strMessage = "";
                        if (this.examType.Value == "1")
                        {
                            strMessage = HRResource.GetResource("当前Excel表格中组织单元ID重复，不能导入记录，请在Excel表格中正确设置组织单元ID，重新导入！", "009036057882");
                        }
                        else
                        {
                            strMessage = HRResource.GetResource("当前Excel表格中员工代码重复，不能导入记录，请在Excel表格中正确设置员工代码，重新导入！", "009036057883");
                        }
                        this.message.InnerHtml = strMessage;
                        return;
                    }
                    Employees.Add(newRow[this.ddlEmployeeCode.SelectedItem.Value].ToString());
                }
                catch
                {
                    // Any exception in the check, such as a selected column missing from the
                    // table, ends the click with no message.
                    return;
                }
            }

            // Session now holds no in-memory table, so the next step must load the data through
            // the saved document ID.
            this.Session.Remove("UploadFile");
            // Rows are removed only after the loop, because removing rows while enumerating the
            // same collection would throw.
            foreach (DataRow row in emptyRows)
            {
                importTable.Rows.Remove(row);
            }
            // Each click saves under a fresh ID, and that ID replaces the previous one in session.
            Guid documentId = Guid.NewGuid();
            this.Session["UploadFileId"] = documentId;
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.DocumentLoader.Save(documentId, importTable);
            this.Session[ActualDetailWizard2.EmployeeCodeName] = this.ddlEmployeeCode.SelectedItem.Value;
            this.Session[ActualDetailWizard2.ActualPeriod] = this.hdPeriodId.Value + "|" + this.hdBusi.Value;
            // Server.Transfer keeps the same session, and examType travels in the query string.
            Server.Transfer("ActualDetailWizard3.aspx" + "?examType=" + this.examType.Value);
        }
    }
}
