/*
 * Lists leave records that span attendance periods and syncs the hours the user enters for each
 * period into attendance. The grid asks for rows through its GetDataSource event. The rows come
 * from VocationToAttendance, using the leave permission scopes and an optional filter stored in
 * the session, and the DataTable is cached in view state so postbacks work on the same rows. On
 * confirm, each posted field named "synTime_" plus a record id is checked against that record's
 * rows and written into AttendanceRemainTime. If every field passes, the whole table is sent to be
 * synced. The render helpers share oldEmployeeID so that columns repeated per employee show only
 * on that employee's first row.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls.Grid;
using Kingdee.ERP.HRMS.Common;

using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common.ValueObject;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;


namespace HrWebUIV92.Attendance
{
    public class SynchronizeAttendance : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Cached in view state. It is null until the grid first asks for data, and after that
        /// every request reuses the same table.
        /// </summary>
        protected DataTable DataSource
        {
            get
            {
                return (DataTable)ViewState["DataSource"];
            }
            set
            {
                ViewState["DataSource"] = value;
            }
        }

        /// <summary>
        /// Only the first request sets up the grid; postbacks depend on the cached DataSource.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SynchronizeAttendance));
            if (!IsPostBack)
            {
                InitPage();
            }
        }


        private void InitPage()
        {
            InitGrid();

            // All rows render on one page with no footer.
            dgItemList.AllowPaging = false;
            dgItemList.ShowKDGridFooter = false;
            dgItemList.DataBind();
        }

        private void InitGrid()
        {

            #region Grid列名称AttCalcItemSumGrid
            // Column indexes 1 to 11 must match the grid markup. Column 0 keeps its header from
            // the markup.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009019027990");

            dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027988");

            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位", "009019027989");
            #endregion

            dgItemList.Columns[4].HeaderText = HRResource.GetResource("请假类别", "009019033113");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("请假开始时间", "009019031940");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("请假结束时间", "009019031945");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("请假总时间", "009019033114");
            dgItemList.Columns[8].HeaderText = HRResource.GetResource("可同步时间", "009019033116");
            dgItemList.Columns[9].HeaderText = HRResource.GetResource("考勤开始时间", "009019033117");
            dgItemList.Columns[10].HeaderText = HRResource.GetResource("考勤结束时间", "009019033118");
            dgItemList.Columns[11].HeaderText = HRResource.GetResource("本次同步时间(小时)", "009019033119");
        }

        /// <summary>
        /// Handles the grid's data request. The data key is the employee id, not the record id.
        /// </summary>
        private void GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = dgItemList_GetDatasource();
            grid.DataKeyField = "EM_ID";
        }

        /// <summary>
        /// The query runs only while no table is cached. Later calls return the cached rows even if
        /// the session filter has changed.
        /// </summary>
        private System.Data.DataTable dgItemList_GetDatasource()
        {
            if (DataSource == null)
            {
                //跨假出勤同步假期取到的数据不存在组织权限,职位权限,行政组织公共职位权限的处理方式
                string attPerm = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
                string[] scopes = WebUtils.GetPermissionCode(new Guid(attPerm));
                VocationToAttendance v2a = new VocationToAttendance();
                #region 传入查询条件
                // When the session holds no filter, an empty condition string is passed instead.
                if (Session["SynchronizeConfirm_strCon"] != null)
                {
                    DataSource = v2a.GetCrossVocationInfo(scopes, (string)Session["SynchronizeConfirm_strCon"]);
                }
                else
                {
                    DataSource = v2a.GetCrossVocationInfo(scopes, "");
                }
                #endregion
            }

            return DataSource;
        }

        /// <summary>
        /// Any posted key with the "synTime_" prefix counts as a confirmation. The first record
        /// that fails its check shows an alert and returns, so nothing is synced.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            bool isClickSure = false;

            foreach (string parameterName in this.Request.Form.Keys)
            {
                if (parameterName.StartsWith("synTime_"))
                {
                    isClickSure = true;

                    // The rest of the key must be a Guid; for example "synTime_" followed by a
                    // record ID. Anything else throws.
                    Guid id = new Guid(parameterName.Substring("synTime_".Length));

                    DataRow[] rows = this.GetFowFromID(id);

                    if (rows == null || rows.Length <= 0)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 操作异常！", "009019033120") + "');";
                        return;
                    }

                    // The posted value is a comma list with one number for each row of that
                    // record.
                    string errorMsg = CheckInputData(rows, this.Request.Form[parameterName]);

                    if (errorMsg != null)
                    {
                        ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(errorMsg) + "');";
                        return;
                    }

                }
            }
            // Syncing happens only if at least one field was posted and every check passed. It
            // passes the session map list when there is one, otherwise null.
            if (isClickSure)
            {
                VocationToAttendance v2a = new VocationToAttendance();
                if (Session["SynchronizeConfirm_mapList"] != null)
                {
                    v2a.SynCrossVocationInfo(this.DataSource, (ArrayList)Session["SynchronizeConfirm_mapList"]);
                }
                else
                {
                    v2a.SynCrossVocationInfo(this.DataSource, null);
                }
                ltscript.Text = "pageReturnValue=true;window.close();";
                return;
            }
            ltscript.Text = "pageReturnValue=false;window.close();";
        }

        /// <summary>
        /// Example: for two rows and the value "3,4.5", the total is 7.5. Against an original
        /// remaining time of 8 this passes, while "3,6" gives 9 and fails. Parsed values are
        /// written into the rows before the total is checked.
        /// </summary>
        private string CheckInputData(DataRow[] rows, string value)
        {
            string[] array = value.Split(',');

            if (array.Length != rows.Length)
            {
                return HRResource.GetResource("输入的数据有误!", "009019033121");
            }

            float totalTime = 0f;

            for (int i = 0; i < array.Length; i++)
            {
                // float.TryParse uses the current culture; text that is not a number is rejected.
                float remainTime;
                if (!float.TryParse(array[i], out remainTime))
                {
                    return HRResource.GetResource("输入的数据有误!", "009019033121");
                }
                totalTime += remainTime;
                rows[i]["AttendanceRemainTime"] = remainTime;
            }

            // Only the first row's original value is used as the cap for the whole record.
            if (totalTime > this.GetOriginalRemainTime(rows[0]))
            {
                return HRResource.GetResource("员工", "009019033095") + rows[0]["EmplyeeName"] + HRResource.GetResource("的请假记录的可同步时间必须大于该记录的各考勤周期的同步时间之和!", "009019033122");
            }

            return null;
        }

        /// <summary>
        /// The Guid is written in its default hyphenated form inside the filter expression.
        /// </summary>
        private DataRow[] GetFowFromID(Guid id)
        {
            return this.DataSource.Select("ID = '" + id + "'");
        }

        /// <summary>
        /// Returns null to leave the cell blank when the row belongs to the employee last recorded
        /// by ShowDate or ShowRemainTime2. This relies on the grid calling the helpers in column
        /// order for each row.
        /// </summary>
        protected string ShowValue(object obj, string fieldName)
        {
            DataRowView dv = obj as DataRowView;
            if (dv == null)
            {
                return null;
            }

            if (oldEmployeeID == (Guid)dv["EM_ID"])
            {
                return null;
            }
            return dv[fieldName].ToString();
        }

        /// <summary>
        /// Records the row's employee in oldEmployeeID, so later ShowValue and ShowRemainTime calls
        /// for the same employee come back blank. A null date returns null and leaves oldEmployeeID
        /// as it was.
        /// </summary>
        protected string ShowDate(object obj, string fieldName)
        {
            DataRowView dv = obj as DataRowView;
            if (dv == null)
            {
                return null;
            }
            if (Convert.IsDBNull(dv[fieldName]))
            {
                return null;
            }

            DateTime fromDate = Convert.ToDateTime(dv[fieldName]);
            oldEmployeeID = (Guid)dv["EM_ID"];

            return fromDate.ToShortDateString();
        }

        /// <summary>
        /// Shared by the render helpers. It starts as Guid.Empty on each request.
        /// </summary>
        protected Guid oldEmployeeID;

        /// <summary>
        /// Reads the value as last accepted, so the edits CheckInputData makes do not raise the
        /// cap. When that value is null, VacationInterval is used instead.
        /// </summary>
        private float GetOriginalRemainTime(DataRow row)
        {
            if (Convert.IsDBNull(row["AttendanceRemainTime", DataRowVersion.Original]))
            {
                return Convert.ToSingle(row["VacationInterval"]);
            }
            return Convert.ToSingle(row["AttendanceRemainTime", DataRowVersion.Original]);
        }

        /// <summary>
        /// Rounds to two decimals and falls back to VacationInterval when AttendanceRemainTime is
        /// null; for example, 7.456 shows as "7.46".
        /// </summary>
        protected string GetRemainTime(DataRow row)
        {
            if (Convert.IsDBNull(row["AttendanceRemainTime"]))
            {
                double vacationInterval = Math.Round(Convert.ToSingle(row["VacationInterval"]), 2);
                return vacationInterval.ToString();
            }
            return Math.Round(Convert.ToSingle(row["AttendanceRemainTime"]), 2).ToString();
        }

        /// <summary>
        /// A null interval shows as an empty string.
        /// </summary>
        protected string FormatString(DataRow row)
        {
            if (Convert.IsDBNull(row["VacationInterval"]))
            {
                return "";
            }
            return Math.Round(Convert.ToSingle(row["VacationInterval"]), 2).ToString();
        }

        /// <summary>
        /// Marks this row's employee before returning the time, so later blanking helpers treat the
        /// rows that follow as repeats.
        /// </summary>
        protected string ShowRemainTime2(object obj)
        {
            DataRowView dv = (DataRowView)obj;
            oldEmployeeID = (Guid)dv["EM_ID"];
            return this.GetRemainTime(dv.Row);
        }

        /// <summary>
        /// The time is blank on repeat rows of the same employee and shown only where the employee
        /// changes.
        /// </summary>
        protected string ShowRemainTime(object obj)
        {
            DataRowView dv = (DataRowView)obj;

            if (oldEmployeeID == (Guid)dv["EM_ID"])
            {
                return null;
            }

            return this.GetRemainTime(dv.Row);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the confirm click, the grid's data request and Page_Load
        /// before base.OnInit runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所必需的
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <remarks>
        /// 设计器支持所需的方法。
        /// </remarks>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.LinkButton1_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }
}
