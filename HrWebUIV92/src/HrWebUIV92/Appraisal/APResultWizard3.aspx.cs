/*
 * Third step of the appraisal result import wizard. It maps columns of an uploaded spreadsheet
 * onto fields of a result table. The first GET binds three repeaters: the sheet's columns, the
 * filtered target fields, and the default pairs whose names match exactly. The submit postback
 * reads the column mapping as URL-encoded XML, picks the target table from the exam type and the
 * status query value, and runs APResultImport. It then stores NotValidToSave in session and
 * transfers to step 4. State is shared through the session keys UploadFile, UploadFileId,
 * ResultlPeriod and EmployeeCodeName, and through the examType hidden field, which carries the
 * exam type across the postback.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Data.OleDb;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using System.Xml;
using System.Web;

namespace HrWebUIV92.Appraisal
{
    using Kingdee.Web.UI.KDDataGridClass;
    using WorkflowBF;

    public partial class APResultWizard3 : KDBasePage
    {
        // 当前必选列未导入
        public const string NotValidToSave = "NotValidToSave";
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;

        protected System.Web.UI.WebControls.LinkButton lbsubmit;
        protected System.Web.UI.WebControls.Repeater DocumentColumnRepeater;
        protected System.Web.UI.WebControls.Repeater DictionaryColumnRepeater;
        protected System.Web.UI.WebControls.Repeater DefaultRepeater;
        protected System.Web.UI.HtmlControls.HtmlGenericControl message;
        protected System.Web.UI.HtmlControls.HtmlInputHidden examType;

        /// <summary>
        /// Set to false on initial load and on every error path of the submit handler; nothing
        /// shown here sets it to true.
        /// </summary>
        private bool m_isDisplayStatusBar;

        /// <summary>
        /// 是否显示状态栏
        /// </summary>
        protected bool IsDisplayStatusBar
        {
            get { return this.m_isDisplayStatusBar; }
        }
        /// <summary>
        /// 考核方案
        /// </summary>
        protected Solution solution;
        /// <summary>
        /// 考核周期
        /// </summary>
        protected string resultlPeriodId;
        /// <summary>
        /// periodID and solution are instance fields, so they are empty again on every request.
        /// RemoveNotUsed and the submit handler each reload them from the ResultlPeriod session
        /// value.
        /// </summary>
        protected Guid periodID;
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(APResultWizard3));
            if (!this.IsPostBack)
            {
                // Copies the query value into a hidden field so the later submit postback still
                // knows the exam type. "1" selects the organisation-unit wording and tables. If
                // the query value is missing, ToString throws a NullReferenceException.
                this.examType.Value = this.Request["examType"].ToString();
                InitPage();
            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            this.m_isDisplayStatusBar = false;

            // The parsed sheet is cached in session. If that entry is gone, the sheet is reloaded
            // by its upload id. The (Guid) cast throws if UploadFileId is missing too.
            DataTable document = (DataTable) this.Session["UploadFile"];
            if (document == null)
            {
                Guid uploadId = (Guid) this.Session["UploadFileId"];
                document = DocumentLoader.LoadFromID(uploadId);
            }
            if (document == null)
            {
                // When no sheet can be loaded, the message depends on the exam type:
                // organisation-unit ID for "1", employee ID otherwise. Nothing further is bound.
                if (this.examType.Value == "1")
                    this.message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置组织单元ID，不能导入记录，请在Excel表格中设置组织单元对应的组织单元ID，重新导入！",@"009036040902");
                else
                    this.message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置员工ID，不能导入记录，请在Excel表格中设置员工对应的员工ID，重新导入！",@"009036040908");
                return;
            }
            DataColumnCollection documentColumn = document.Columns;
            this.DocumentColumnRepeater.DataSource = documentColumn;
            this.DocumentColumnRepeater.DataBind();
            // The fields of this fixed table form the list of import targets offered for mapping.
            Guid tableID = new Guid("E6B2981C-DB05-4AD9-8BAE-BDCA620B6EA7");
            Table mappingTable = new Table(tableID);

            //去除本系统不使用的列
            TableFieldCollection mappingFields = this.RemoveNotUsed(mappingTable.Fields);

            this.DictionaryColumnRepeater.DataSource = mappingFields;
            this.DictionaryColumnRepeater.DataBind();

            // Pre-pairs sheet columns with target fields that have the same name, so the user only
            // has to map the rest.
            this.InitDefault(documentColumn, mappingFields);
        }

        /// <summary>
        /// 去除员工评价结果单表中本系统不使用的列
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        protected TableFieldCollection RemoveNotUsed(TableFieldCollection fields)
        {
            // On the first GET the solution has not been loaded yet. The ResultlPeriod session
            // value must hold a GUID string, or new Guid throws.
            if (this.solution == null)
            {
                this.resultlPeriodId = this.Session["ResultlPeriod"].ToString().Trim();
                this.periodID = new Guid(this.resultlPeriodId);
                Period period = Period.GetPeriod(this.periodID);
                this.solution = period.Solution;
            }

            // Despite its name, removeWeightScoreOrValueColumns collects the fields to keep, and
            // only those are returned. Fields not matched in the loop below are dropped.
            TableFieldCollection tfc = AttendanceControlReport.RemoveNotUsed(fields);
            TableFieldCollection removeWeightScoreOrValueColumns = new TableFieldCollection();
            DataTable dt = Solution.GetAPDEditScoreInfo(this.periodID);
            bool isEditTotalScore = false;
            if (dt.Rows.Count > 0)
            {
                // A missing or empty IsEditTotalScore leaves the flag false. Any other text goes
                // through Convert.ToBoolean, which accepts only "True" or "False" (any case) and
                // throws otherwise.
                if (dt.Rows[0]["IsEditTotalScore"] != null && dt.Rows[0]["IsEditTotalScore"].ToString() != "")
                    isEditTotalScore = Convert.ToBoolean(dt.Rows[0]["IsEditTotalScore"].ToString());
            }

            //根据方案得到启用的列，添加到要显示的集合中
            foreach (TableField tf in tfc)
            {
                //过滤到指标权重、指标得分、总分的字段
                if ((tf.ID == new Guid("b9b20928-5b0c-4a95-8aa6-3c1edfde6d18") && (this.solution.AppraiseMethod == AppraiseMethod.Added || this.solution.AppraiseMethod == AppraiseMethod.Addup))
                    || (tf.ID == new Guid("02e2bba7-27a5-477c-a7f5-5be5d2e4238d") && (this.solution.AppraiseMethod == AppraiseMethod.Added || this.solution.AppraiseMethod == AppraiseMethod.Behavior))
                    || tf.ID == new Guid("2e8089b1-5b48-4138-a814-bc701c11079d") || tf.ID == new Guid("06a9f0a0-d24b-41a8-b0c6-73340d3ee692") || (tf.ID == new Guid("688f37fb-9cf3-49a7-a06a-b234af0a4701") && isEditTotalScore != false))
                    removeWeightScoreOrValueColumns.Add(tf);
            }
            return removeWeightScoreOrValueColumns;
        }

        /// <summary>
        /// 用于格式化搜索到的列
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected string ShowAt(object obj, int index)
        {
            // Reads one slot of a default-mapping entry built by InitDefault: index 0 is the
            // column name, 1 is "=>", 2 is the field id. For {"Score", "=>", id}, ShowAt(obj, 2)
            // returns id's text. Any item that is not an object[] gives an empty string.
            object[] mapping = obj as object[];
            if (mapping != null)
            {
                return mapping[index].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 自动匹配列
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="fields"></param>
        private void InitDefault(DataColumnCollection columns, TableFieldCollection fields)
        {
            System.Collections.ArrayList defaults = new System.Collections.ArrayList();
            // For each sheet column, the first field whose name matches exactly (case-sensitive)
            // wins, and break stops the search. Columns with no match produce no entry.
            foreach (DataColumn excelColumn in columns)
            {
                foreach (TableField field in fields)
                {
                    if (excelColumn.ColumnName == field.Name)
                    {
                        object[] defaultValue = {excelColumn.ColumnName, "=>", field.ID};
                        defaults.Add(defaultValue);
                        break;
                    }
                }
            }
            this.DefaultRepeater.DataSource = defaults;
            this.DefaultRepeater.DataBind();
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"></see> 对象。</param>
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
            this.Load += new EventHandler(this.Page_Load);
            lbsubmit.Click += new EventHandler(lbsubmit_Click);
            btn_cancel_1.Text = HRResource.GetResource("取消", @"009036039579");
            ImageNext.Text = HRResource.GetResource("下一步", @"009036039622");
        }

        #endregion

        private void lbsubmit_Click(object sender, EventArgs e)
        {
            // The client script posts the chosen mapping in the mappingXml form field. A missing,
            // blank or malformed value shows message 500003 and stops.
            string mappingXml = this.Request.Form["mappingXml"];
            if (mappingXml == null || mappingXml.Trim() == string.Empty)
            {
                message.InnerHtml = Resources["500003"];
                this.m_isDisplayStatusBar = false;
                return;
            }
            XmlDocument mappings = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the posted
            // XML refers to.
            mappings.XmlResolver = null;
            try
            {
                mappings.LoadXml(HttpUtility.UrlDecode(mappingXml));
            }
            catch
            {
                message.InnerHtml = Resources["500003"];
                this.m_isDisplayStatusBar = false;
                return;
            }
            // The sheet is fetched again the same way as in InitPage, because each postback is a
            // new request.
            DataTable document = (DataTable) this.Session["UploadFile"];
            if (document == null)
            {
                Guid uploadId = (Guid) this.Session["UploadFileId"];
                document = DocumentLoader.LoadFromID(uploadId);
            }
            if (document == null)
            {
                message.InnerHtml = Resources["500003"];
                return;
            }

            //according to the status transfer the import data to the appropriate table
            Guid tableId;
            // Four target tables come from two switches: exam type "1" or not, and status "menu1"
            // or not. The chosen table's permission codes are passed to the import.
            if (this.examType.Value == "1")
            {
                if (Request["status"] == "menu1")
                    tableId = new Guid("BCCB4126-C827-4CEC-8EE2-A0751DB35874");
                else
                    tableId = new Guid("cbd97169-b16f-446d-b16b-dc711f9e8f53");
            }
            else
            {
                if (Request["status"] == "menu1")
                    tableId = new Guid("2D2F9636-7A14-4DDB-BE18-9678B70D6364");
                else
                    tableId = new Guid("b45effb5-0c35-443a-87ce-044131886e8b");
            }
            string[] permissionCodes = WebUtils.GetPermissionCode(tableId);
            // Always null here on a postback, because the instance fields are not persisted; the
            // solution is rebuilt from the session period.
            if (this.solution == null)
            {
                this.resultlPeriodId = this.Session["ResultlPeriod"].ToString().Trim();
                this.periodID = new Guid(this.resultlPeriodId);
                Period period = Period.GetPeriod(this.periodID);
                this.solution = period.Solution;
            }
            // The import receives the sheet, the mapping root element, the employee code-name from
            // session, the period id as text and the exam type as an int. Convert.ToInt32 throws
            // on a non-numeric hidden value.
            APResultImport import = new APResultImport(document, mappings.DocumentElement, (string)this.Session["EmployeeCodeName"], this.resultlPeriodId ,Convert.ToInt32(this.examType.Value));
            try
            {
                // The period's metric total and its edit-score settings are passed into
                // LoadFromSource together with the current employee.
                decimal totalValue = Solution.GetAPDSolutionMetricByPeriodID(periodID);
                DataTable dt = Solution.GetAPDEditScoreInfo(periodID);
                import.LoadFromSource(permissionCodes, document, this.solution.Id, this.periodID, dt, WebUtils.CurrentEmployee, totalValue);
                // Kept in session under NotValidToSave for use after the transfer.
                this.Session[NotValidToSave] = import.NotValidToSave;
            }
            catch(OleDbException ole)
            {
                // This one OLE DB error code gets the over-long-cell message; any other OLE DB
                // error shows its own text.
                if (ole.ErrorCode == -2147217833)
                {
                    message.InnerHtml = HRResource.GetResource("所选择的excel文件含有数据过长的单元格，请修改后再导入！", "009036040911");
                }
                else
                {
                    // Exception text is HTML-encoded because it is written into InnerHtml.
                    message.InnerHtml = HttpUtility.HtmlEncode(ole.Message);
                }
                this.m_isDisplayStatusBar = false;
                return;
            }
            catch (Exception error)
            {
                message.InnerHtml = HttpUtility.HtmlEncode(error.Message);
                this.m_isDisplayStatusBar = false;
                return;
            }
            //Transfer to Result Wizard 4
            Server.Transfer("APResultWizard4.aspx?examType=" + this.examType.Value + "&importDataSum=" + import.ImportDataSum);
        }
    }
}
