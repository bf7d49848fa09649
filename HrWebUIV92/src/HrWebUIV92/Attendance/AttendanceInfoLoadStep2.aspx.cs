/*
 * Lets the user map an uploaded attendance spreadsheet to employees and a period before the import
 * runs. On first load the page reads the uploaded table from session under "UploadFile", or loads
 * it from DocumentLoader by "UploadFileId". It fills one list with the table's column names and
 * another with open attendance periods. When the user clicks Next, rows with no value in the
 * chosen code column are dropped. The cleaned table is saved to DocumentLoader under a fresh Guid,
 * and the three choices go into session before control transfers to Step 3.
 */
namespace HrWebUIV92.Attendance
{
    using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Collections;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class AttendanceInfoLoadStep2 : KDBasePage
    {
        /// <summary>
        /// Session key names; the Next handler writes these same literal strings, so renaming one
        /// side alone would split them.
        /// </summary>
        public const string AttendancePeriod = "AttendancePeriod";
        public const string EmployeeCodeName = "EmployeeCodeName";
        protected KDErpButton btn_cancel_1;
        protected KDErpButton ImageNext;
        protected DropDownList ddlEmployeeCode;
        protected DropDownList ddlPeriodID;
        protected RadioButtonList RadioButtonList1;
        protected HtmlGenericControl message;

        private void ImageNext_Click(object sender, EventArgs e)
        {
            // Index 0 counts as no selection; in the employee-code list that is the blank item
            // InsertEmptyOption puts first.
            if (this.ddlEmployeeCode.SelectedIndex == 0)
            {
                this.message.InnerHtml = HRResource.GetResource("请选择职员代码对应的字段名称", "009019032840");
            }
            else if (this.ddlPeriodID.SelectedIndex == 0)
            {
                this.message.InnerHtml = HRResource.GetResource("请选择考勤周期", "009019032841");
            }
            else
            {
                DataTable table = (DataTable) base.Session["UploadFile"];
                if (table == null)
                {
                    this.message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置职员代码，不能导入考勤记录，请在Excel表格中设置员工对应的职员代码，重新导入！", "009019032839");
                    return;
                }
                // From here the table lives in DocumentLoader storage under a new UploadFileId,
                // which InitPage falls back to when the page is shown again.
                base.Session.Remove("UploadFile");
                ArrayList list = new ArrayList();
                foreach (DataRow row in table.Rows)
                {
                    try
                    {
                        // Rows are queued here and removed in the second loop, because removing
                        // from table.Rows inside this foreach would break its enumeration. Any
                        // exception from the column lookup ends the handler without saving or
                        // transferring.
                        if (Convert.IsDBNull(row[this.ddlEmployeeCode.SelectedItem.Value]))
                        {
                            list.Add(row);
                        }
                    }
                    catch
                    {
                        return;
                    }
                }
                foreach (DataRow row in list)
                {
                    table.Rows.Remove(row);
                }
                Guid uploadFileId = Guid.NewGuid();
                base.Session["UploadFileId"] = uploadFileId;
                DocumentLoader.Save(uploadFileId, table);
                base.Session["EmployeeCodeName"] = this.ddlEmployeeCode.SelectedItem.Value;
                base.Session["AttendancePeriod"] = this.ddlPeriodID.SelectedItem.Value;
                base.Session["SameRecordHandleMode"] = this.RadioButtonList1.SelectedValue;
                base.Server.Transfer("AttendanceInfoLoadStep3.aspx");
            }
        }

        private void InitializeComponent()
        {
            this.ImageNext.Click += new EventHandler(this.ImageNext_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
            this.ImageNext.Text = HRResource.GetResource("下一步", "009019031001");
        }

        private void InitPage()
        {
            DataTable table = (DataTable) base.Session["UploadFile"];
            if (table == null)
            {
                // This runs when the table has already been moved out of session, and the unboxing
                // cast requires UploadFileId to be set at that point.
                Guid uploadFileId = (Guid) base.Session["UploadFileId"];
                table = DocumentLoader.LoadFromID(uploadFileId);
            }
            if (table == null)
            {
                this.message.InnerHtml = HRResource.GetResource("当前Excel表格中没有设置职员代码，不能导入考勤记录，请在Excel表格中设置员工对应的职员代码，重新导入！", "009019032839");
                return;
            }
            // Binding the column collection with no DataTextField makes each item's text and value
            // the column name, which the Next handler then uses to index rows.
            this.ddlEmployeeCode.DataSource = table.Columns;
            this.ddlEmployeeCode.DataBind();
            // The blank option is inserted after DataBind, since binding would replace it.
            this.InsertEmptyOption(this.ddlEmployeeCode);
            AttBizPeriodCollection previousPeriods = AttBizPeriod.GetPreviousPeriods();
            foreach (AttBizPeriod period in previousPeriods)
            {
                AttBizPeriodType periodType = new AttBizPeriodType(period.BizPeriodTypeID);
                string dateRange = "[" + period.FromDate.ToShortDateString() + "-" + period.ToDate.ToShortDateString() + "]";
                // Only periods with status 1 are offered; each item shows the type name plus its
                // date range and carries the period ID as its value.
                if (period.Status == 1)
                {
                    this.ddlPeriodID.Items.Add(new ListItem(periodType.Name + dateRange, period.ID.ToString()));
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InsertEmptyOption(DropDownList ddlEmployeeCode)
        {
            ddlEmployeeCode.Items.Insert(0, string.Empty);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(AttendanceInfoLoadStep2));
            if (!this.IsPostBack)
            {
                // The mode items are built only on first load, so the user's choice survives
                // postbacks. Their values, addin and overcome, are what the Next handler stores as
                // SameRecordHandleMode, with overcome preselected.
                ListItem modeItem = new ListItem(HRResource.GetResource("追加", "009019032837"), "addin");
                this.RadioButtonList1.Items.Add(modeItem);
                modeItem = new ListItem(HRResource.GetResource("覆盖", "009019032838"), "overcome") {
                    Selected = true
                };
                this.RadioButtonList1.Items.Add(modeItem);
                this.InitPage();
            }
        }
    }
}
