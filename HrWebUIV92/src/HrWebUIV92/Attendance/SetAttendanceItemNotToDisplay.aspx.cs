/*
 * Shows the fields of one fixed attendance-record table as a two-column checklist and saves which
 * fields should be hidden or shown. CreateChildControls builds a header row in TableHeader and one
 * row per field in myTable, skipping the eight fields listed in the constants. Each checkbox ID is
 * set to the field's ID, and its first state comes from
 * AttendanceItemDisplayRecord.IsAllowedDisplay. Page_Load checks the license with the "rs" key,
 * verifies the table's system name and styles both tables. On save, the click handler looks up
 * each field's checkbox by that same ID and splits the IDs into a not-display list and a display
 * list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.OperationSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessFacade.EmployeeFiling;
using Kingdee.ERP.HRMS.BusinessFacade.HRCommon;
using Microsoft.Web.UI.WebControls;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.Attendance
{
    public class SetAttendanceItemNotToDisplay : KDBasePage
    {
        #region 

        /// <summary>
        /// Field IDs left out of the checklist. The first six are matched against Guid.ToString(),
        /// which yields lowercase, so they must stay lowercase. PERIODID and RECORDERID are matched
        /// after ToUpper, so they must stay uppercase.
        /// </summary>
        const string ORGID = "b26467ec-23c5-4447-bf6f-fbdca705fdc7";
        const string POSID = "7f8d4a2a-8cef-41e5-9d5f-8049a6993afb";
        const string EMPID = "b0b607d5-0ee4-4c6f-84b0-b5e1f54a970c";
        const string OID = "6469c59c-5bf4-4080-8097-69976c7cd2e9";
        const string BEGINTIME = "3a354bd0-3062-4967-8383-7feb1d3e6e39";
        const string ENDTIME = "57408ac3-c9b8-4558-a83b-7af2e58bfaee";
        const string PERIODID = "E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9";
        const string RECORDERID = "484EB1B6-F686-4D66-91D1-A07A99038836";
        #endregion

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Table myTable;

        protected Button Button1;
        protected LinkButton lb_save;
        /// <summary>
        /// Business-layer view of the attendance table; it is recreated in each method that uses it
        /// rather than shared between them.
        /// </summary>
        private Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table AttendanceTable;


        protected System.Web.UI.WebControls.Table TableHeader;
        protected System.Web.UI.WebControls.Literal ltscript;
        private void Page_Load(object sender, System.EventArgs e)
        {

            PrepareResources(typeof(SetAttendanceItemNotToDisplay));
            try
            {
                // If the license check throws, the user is sent to the error page and the styling
                // below is skipped.
                LoginLib.CheckDog("rs");
            }
            catch (Exception ex)
            {
                RedirectErrorPage(this, ex);
                return;
            }
            AttendanceTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(new Guid("60213196-D56F-45D6-AA1D-74BDD595977F"));
            MyBanner1.text = HRResource.GetResource("考勤项目设置列表", "009019033106");

            // Checks that the hard-coded table GUID still resolves to the attendance records
            // table; any other name aborts the request with an exception.
            if (AttendanceTable.SysName != "HM_EM_Attendance_Records")
            {
                throw new Exception("Error tablename ");
            }
            
            // TableHeader and myTable get the same styling so the header and data rows render as
            // one grid.
            this.TableHeader.CssClass = "content";
            this.TableHeader.Style.Add("WIDTH", "100%");
            this.TableHeader.Style.Add("BORDER-COLLAPSE", "collapse");
            this.TableHeader.Style.Add("collapse", "500px");
            this.TableHeader.BorderColor = Color.FromName("#b0afab");
            this.TableHeader.CellSpacing = 0;
            this.TableHeader.CellPadding = 0;
            this.TableHeader.BorderWidth = (Unit)(1);

            this.myTable.CssClass = "content";
            this.myTable.Style.Add("WIDTH", "100%");
            this.myTable.Style.Add("BORDER-COLLAPSE", "collapse");
            this.myTable.Style.Add("collapse", "500px");
            this.myTable.BorderColor = Color.FromName("#b0afab");
            this.myTable.CellSpacing = 0;
            this.myTable.CellPadding = 0;
            this.myTable.BorderWidth = (Unit)(1);
        }
        /// <summary>
        /// Rebuilt on every request, postbacks included, so the checkboxes exist with the same IDs
        /// when posted values are applied and when the save handler searches for them.
        /// </summary>
        protected override void CreateChildControls()
        {
            /////////////与数据库紧密关联
            PrepareResources(typeof(SetAttendanceItemNotToDisplay));
            TableRow tbr = new TableRow();
            tbr.CssClass = "DataListTitle";
            TableCell tbc = new TableCell();
            tbc.BorderWidth = new Unit("1px");
            tbc.Text = HRResource.GetResource("考勤项目", "009019033107");
            // The 133px width matches the name cells of the data rows, so the columns of both
            // tables line up.
            tbc.Style.Add("WIDTH", "133px");
            tbc.HorizontalAlign = HorizontalAlign.Left;
            tbr.Cells.Add(tbc);
            tbc = null;
            tbc = new TableCell();
            tbc.BorderWidth = new Unit("1px");
            tbc.Text = HRResource.GetResource("选择显示的项目", "009019033108");
            tbr.Cells.Add(tbc);
            tbc = null;
            TableHeader.Rows.Add(tbr);
            tbr = null;

            AttendanceTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(new Guid("60213196-D56F-45D6-AA1D-74BDD595977F"));

            TableFieldCollection tfc = AttendanceTable.Fields;
            foreach (TableField tf in tfc)
            {
                // Excluded fields get no row and therefore no checkbox, which is what lets the
                // save handler skip them.
                if (!(tf.ID.ToString() == OID
                    || tf.ID.ToString() == ORGID
                    || tf.ID.ToString() == POSID
                    || tf.ID.ToString() == EMPID
                    || tf.ID.ToString() == BEGINTIME
                    || tf.ID.ToString() == ENDTIME
                    || tf.ID.ToString().ToUpper() == PERIODID
                    || tf.ID.ToString().ToUpper() == RECORDERID))
                {
                    tbr = new TableRow();
                    tbc = null;
                    tbc = new TableCell();
                    tbc.BorderWidth = new Unit("1px");
                    tbc.HorizontalAlign = HorizontalAlign.Left;
                    tbc.Text = tf.Name;
                    tbc.Style.Add("WIDTH", "133px");
                    tbc.BackColor = Color.FromName("#dfe3e6");
                    tbc.Height = new Unit(19);
                    tbr.Cells.Add(tbc);
                    tbc = null;
                    tbc = new TableCell();
                    tbc.BorderWidth = new Unit("1px");
                    tbc.BackColor = Color.FromName("#f9faf3");
                    tbc.Height = new Unit(19);
                    tbc.HorizontalAlign = HorizontalAlign.Left;
                    CheckBox chk = new CheckBox();
                    // The checkbox ID is the field's GUID string; the save handler relies on this
                    // to map a checkbox back to its field.
                    chk.ID = tf.ID.ToString();
                    // Checked when the field is currently allowed to display, unchecked otherwise.
                    if (!AttendanceItemDisplayRecord.IsAllowedDisplay(tf))
                    {
                        chk.Checked = false;
                    }
                    else
                    {
                        chk.Checked = true;
                    }
                    tbc.Controls.Add(chk);
                    tbr.Cells.Add(tbc);
                    tbc = null;
                    myTable.Controls.Add(tbr);
                    tbr = null;
                }
            }
        }


        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_save.Click += new System.EventHandler(this.LinkButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Saves the checklist: both lists are written through AttendanceItemDisplayRecord, hidden
        /// items first, then shown items.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            ArrayList notdisplaylist = new ArrayList();
            ArrayList mydisplaylist = new ArrayList();

            AttendanceTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(new Guid("60213196-D56F-45D6-AA1D-74BDD595977F"));
            TableFieldCollection tfc = AttendanceTable.Fields;
            foreach (TableField tf in tfc)
            {
                // Fields excluded in CreateChildControls have no checkbox, so FindControl returns
                // null for them and they land in neither list.
                CheckBox chk = (CheckBox)myTable.FindControl(tf.ID.ToString());
                if (chk != null)
                {
                    if (!chk.Checked)
                    {
                        notdisplaylist.Add(chk.ID);
                    }
                    else
                    {
                        mydisplaylist.Add(chk.ID);
                    }
                }
            }

            {
                Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceItemDisplayRecord ab = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceItemDisplayRecord();
                ab.SetItemNotToDisplay(notdisplaylist);
                ab.SetItemToDisplay(mydisplaylist);
                // After saving, the emitted script shows a success alert, sets pageReturnValue to
                // true and closes the window.
                ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027592") + "');pageReturnValue=true;window.close();";
            }
        }


    }
}
