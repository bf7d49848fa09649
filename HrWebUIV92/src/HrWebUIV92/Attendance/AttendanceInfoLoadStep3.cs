/*
 * Lets the user map the columns of an uploaded attendance table to attendance fields, then imports
 * it. On the first request InitPage lists the uploaded columns, the target fields and default
 * pairs matched by exact name. The submit link reads the mapping as URL-encoded XML from the
 * mappingXml form field, loads and saves the rows through DataLoader, and moves on with
 * Server.Transfer. The uploaded table comes from the UploadFile session entry, or from
 * DocumentLoader by the UploadFileId entry when that is empty; failures are shown in the message
 * element.
 */
namespace HrWebUIV92.Attendance
{
    using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.HR.Base;
    using Kingdee.ERP.Web.UI.WebControls;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;
    using Kingdee.ERP.HRMS.Common;
    using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

    public class AttendanceInfoLoadStep3 : KDBasePage
    {
        /// <summary>
        /// Session key under which the loader's NotValidToSave result is handed to the next page.
        /// </summary>
        public const string NotValidToSave = "NotValidToSave";
        protected LinkButton lbsubmit;
        protected Repeater DocumentColumnRepeater;
        protected Repeater DictionaryColumnRepeater;
        protected Repeater DefaultRepeater;
        protected HtmlGenericControl message;
        /// <summary>
        /// Exposed through IsDisplayStatusBar; every path in this class that assigns it assigns
        /// false.
        /// </summary>
        private bool m_isDisplayStatusBar;
        protected KDErpButton btnOK;
        protected KDErpButton imgCancel;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(AttendanceInfoLoadStep3));
            if (!this.IsPostBack)
            {
                this.InitPage();
            }
        }

        protected bool IsDisplayStatusBar
        {
            get
            {
                return this.m_isDisplayStatusBar;
            }
        }

        private void lbsubmit_Click(object sender, EventArgs e)
        {
            string mappingXml = base.Request.Form["mappingXml"];
            // A missing or blank mapping clears the message and imports nothing.
            if ((mappingXml == null) || (mappingXml.Trim() == string.Empty))
            {
                this.message.InnerHtml = "";
                this.m_isDisplayStatusBar = false;
            }
            else
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, external entities and DTD references in the posted XML are not
                // fetched.
                document.XmlResolver = null;
                try
                {
                    document.LoadXml(HttpUtility.UrlDecode(mappingXml));
                }
                catch
                {
                    // A mapping that is not well-formed XML after URL decoding shows the same
                    // message as a missing upload, and the method stops.
                    this.message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置职员代码，不能导入考勤记录，请在Excel表格中设置员工对应的职员代码，重新导入！","009019032844");
                    this.m_isDisplayStatusBar = false;
                    return;
                }
                DataTable uploadFile = (DataTable) base.Session["UploadFile"];
                if (uploadFile == null)
                {
                    // The unboxing cast requires UploadFileId to be in session whenever UploadFile
                    // is not.
                    Guid gid = (Guid) base.Session["UploadFileId"];
                    uploadFile = DocumentLoader.LoadFromID(gid);
                }
                if (uploadFile == null)
                {
                    this.message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置职员代码，不能导入考勤记录，请在Excel表格中设置员工对应的职员代码，重新导入！","009019032844");
                }
                else
                {
                    string uid = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
                    string[] permissionCode = WebUtils.GetPermissionCode(new Guid(uid));
                    DataLoader loader = new DataLoader(uploadFile, document.DocumentElement, (string) base.Session["EmployeeCodeName"], (string) base.Session["AttendancePeriod"]);
                    // AttendancePeriod must hold GUID text and SameRecordHandleMode must be
                    // present, or these lines throw before the try block is reached.
                    Guid aPeriod = new Guid(base.Session["AttendancePeriod"].ToString());
                    string sameMode = base.Session["SameRecordHandleMode"].ToString();
                    try
                    {
                        // Rows are loaded and checked against the permission codes first, then
                        // saved. The loader's not-valid result goes into session before the
                        // transfer.
                        loader.LoadFromSource(permissionCode, uploadFile, aPeriod, WebUtils.CurrentEmployee, sameMode);
                        loader.SaveToDB();
                        base.Session["NotValidToSave"] = loader.NotValidToSave;
                        base.Server.Transfer("AttendanceInfoLoadStep4.aspx");
                    }
                    catch (Exception exception)
                    {
                        this.message.InnerHtml = exception.Message;
                        this.m_isDisplayStatusBar = false;
                    }
                }
            }
        }

        private void InitPage()
        {
            this.m_isDisplayStatusBar = false;
            DataTable uploadFile = (DataTable) base.Session["UploadFile"];
            if (uploadFile == null)
            {
                Guid gid = (Guid) base.Session["UploadFileId"];
                uploadFile = DocumentLoader.LoadFromID(gid);
            }
            if (uploadFile == null)
            {
                this.message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置职员代码，不能导入考勤记录，请在Excel表格中设置员工对应的职员代码，重新导入！","009019032844");
            }
            else
            {
                DataColumnCollection columns = uploadFile.Columns;
                this.DocumentColumnRepeater.DataSource = columns;
                this.DocumentColumnRepeater.DataBind();
                Guid id = new Guid("60213196-D56F-45D6-AA1D-74BDD595977F");
                Table table = new Table(id);
                TableFieldCollection fields = this.RemoveNotUsed(table.Fields);
                this.DictionaryColumnRepeater.DataSource = fields;
                this.DictionaryColumnRepeater.DataBind();
                this.InitDefault(columns, fields);
            }
        }

        /// <summary>
        /// Keeps the fields that AttendanceControlReport.RemoveNotUsed keeps, minus those whose
        /// SysName is one of the eight audit, position, unit, employee, id and reference names
        /// below. Fields with a null SysName are kept.
        /// </summary>
        protected TableFieldCollection RemoveNotUsed(TableFieldCollection fields)
        {
            TableFieldCollection onlys = AttendanceControlReport.RemoveNotUsed(fields);
            TableFieldCollection onlys2 = new TableFieldCollection();
            foreach (TableField field in onlys)
            {
                string sysName;
                if (((sysName = field.SysName) != null) && ((((sysName == "AuditOperator") || (sysName == "PositionID")) || ((sysName == "UnitID") || (sysName == "EM_ID"))) || (((sysName == "ID") || (sysName == "AuditDate")) || ((sysName == "AuditStatus") || (sysName == "IsReference")))))
                {
                    continue;
                }
                onlys2.Add(field);
            }
            return onlys2;
        }

        /// <summary>
        /// Returns the element at index of an object[] item as text, such as the triples
        /// InitDefault builds. Any other object gives an empty string, and an index past the end
        /// throws.
        /// </summary>
        protected string ShowAt(object obj, int index)
        {
            object[] objArray = obj as object[];
            if (objArray != null)
            {
                return objArray[index].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Pairs each upload column with the first field whose Name equals the column name exactly
        /// and case-sensitively, producing {column name, "=&gt;", field ID}. Columns with no match
        /// are left out. A column named Code facing a field named Code gives one entry, while code
        /// facing Code gives none.
        /// </summary>
        private void InitDefault(DataColumnCollection columns, TableFieldCollection fields)
        {
            ArrayList list = new ArrayList();
            foreach (DataColumn column in columns)
            {
                foreach (TableField field in fields)
                {
                    if (column.ColumnName == field.Name)
                    {
                        object[] item = new object[] { column.ColumnName, "=>", field.ID };
                        list.Add(item);
                        break;
                    }
                }
            }
            this.DefaultRepeater.DataSource = list;
            this.DefaultRepeater.DataBind();
        }

        /// <summary>
        /// Handlers and button texts are set before base.OnInit so they exist when the page raises
        /// Load.
        /// </summary>
        protected override  void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
            this.lbsubmit.Click += new EventHandler(this.lbsubmit_Click);
            this.btnOK.Text = HRResource.GetResource("确定","009019027594");
            this.imgCancel.Text = HRResource.GetResource("取消","009019027595");
        }
    }
}
