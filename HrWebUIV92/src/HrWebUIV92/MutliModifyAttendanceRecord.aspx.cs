/*
 * Prepares a KDSpread grid for adding or editing several attendance records at once. On the first
 * request, Page_Load sets the banner from Mode, the permission range string and, when periodid is
 * given, the period's start and end dates, then calls InitData. InitData takes extra record
 * columns from the report schema session named by Type. It collects record IDs from Session
 * (AllModifay) or the query string (edit) and filters them through ToSafeIdList. It then loads the
 * rows through AttendanceRecord.GetAttendanceRecord, whose header, field, cell-type and width
 * strings are appended to seven fixed columns.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92
{
    public class MutliModifyAttendanceRecord : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectAll;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRecordIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCaculator;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSavePos;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbCaculator;
        #region 页面属性
        /// <summary>
        /// Set only on the first request and not stored in ViewState, so these fields are empty on
        /// postbacks.
        /// </summary>
        protected string Mode;
        protected string RangesCode;
        protected string StartDate;
        protected string EndDate;
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(MutliModifyAttendanceRecord));
            if (!IsPostBack)
            {
                Mode = Request["Mode"];
                // Any other Mode, null included, gets the edit banner.
                if (Mode == "add")
                {
                    MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增考勤记录", "009019033062");//新增考勤记录
                }
                else
                {
                    MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改考勤记录", "009019033042"); //修改考勤记录
                }
                string QID = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
                RangesCode = WebUtils.GetPermissionCodeString(new Guid(QID));
                // periodid must be a GUID or new Guid throws; without it StartDate and EndDate
                // stay null.
                if (Request["periodid"] != null && Request["periodid"] != String.Empty)
                {
                    AttBizPeriod attenPeriod = new AttBizPeriod(new Guid(Request["periodid"]));//考勤期间
                    StartDate = attenPeriod.FromDate.ToShortDateString();
                    EndDate = attenPeriod.ToDate.ToShortDateString();
                }
                InitData();
            }
        }

        private void InitData()
        {
            KDSpread1.ShowColHeaders = true;
            KDSpread1.CtrlID = "KDSpread1";
            // 表格的行和列数
            KDSpread1.ExtentX = 15;
            KDSpread1.ExtentY = 70;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "95%";
            string header;
            string fieldtext;
            string celltypes;
            string colswidth;
            string recordids = "";
            string tablecelltypes = string.Empty;
            //自定义列表中的列
            if (Request["Type"] != null && Request["Type"] != "")
            {
                string[] cols = null;
                string[] col = null;
                Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession Schema = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                // An empty SqlSelect becomes "*", which holds no table name, so no extra columns
                // are added.
                string strColumns = Schema.SqlSelect == "" ? "*" : Schema.SqlSelect;

                cols = strColumns.Split(',');
                for (int i = 0; i < cols.Length; i++)
                {
                    // The first space-separated token must start with the 25-character prefix
                    // "HM_EM_Attendance_Records.", because Remove(0, 25) strips it;
                    // "HM_EM_Attendance_Records.LateTimes AS x" yields "LateTimes", and a shorter
                    // token throws.
                    if (cols[i].IndexOf("HM_EM_Attendance_Records") != -1)
                    {
                        col = cols[i].Split(' ');
                        // BeginDate and EndDate are skipped because they are already among the
                        // fixed columns.
                        if (col[0].Trim().Remove(0, 25).ToLower() != "begindate" && col[0].Trim().Remove(0, 25).ToLower() != "enddate")
                        {
                            tablecelltypes = tablecelltypes + col[0].Trim().Remove(0, 25) + ",";
                        }
                    }
                    col = null;
                }
                // Removes the trailing comma; when no column matched, the list stays "".
                tablecelltypes = tablecelltypes.TrimEnd(',');
            }

            AttendanceRecord ar = new AttendanceRecord();

            string mode = Request["Mode"];
            //如果是全部的话则取Session中的，否则取Request中的
            if (mode == "AllModifay")
            {
                //从Session中取得数据
                if (Session["AttendanceRecordAllModifayIDS"] != null)
                {
                    recordids = Session["AttendanceRecordAllModifayIDS"].ToString();
                }
            }
            else if (mode == "edit")
            {
                recordids = Request["RecordIds"];
            }
            // Only well-formed GUIDs reach the WHERE clause built below.
            recordids = ToSafeIdList(recordids);
            string strWhere;
            // An empty list filters on a null ID instead of building an empty IN list.
            if (recordids == "")
                strWhere = "HM_EM_Attendance_Records.ID is null";
            else
                strWhere = "HM_EM_Attendance_Records.ID in ('" + recordids + "')";
            // The four out strings are joined to the fixed seven-column strings below with no
            // separator added here.
            DataTable dt = ar.GetAttendanceRecord(tablecelltypes, strWhere, out fieldtext, out header, out celltypes, out colswidth);
            KDSpread1.HeaderText = "ID|EM_ID|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员姓名", "009019033064") + "|" +
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009019027989") + "|" +
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期", "009019032718") + "|" +
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期", "009019032719") + "|AStatus" + header;
            KDSpread1.FieldText = "ID|EM_ID|EmployeeName|PositionName|BeginDate|EndDate|AStatus" + fieldtext;
            KDSpread1.CellTypes = "ID|EM_ID|EmployeeName|PositionName|BeginDate=Date|EndDate=Date|AStatus" + celltypes;
            // Width 0 hides the ID, EM_ID and AStatus columns while keeping their values in the
            // grid.
            KDSpread1.ColsWidth = "0|0|10|10|10|10|0" + colswidth;

            KDSpread1.DataSource = dt;




        }

        /// <summary>
        /// 只保留合法的记录标识，以逗号引号分隔
        /// </summary>
        private static string ToSafeIdList(string ids)
        {
            // Null or "" returns "" at once.
            if (ids == null || ids == "")
                return "";
            ArrayList list = new ArrayList();
            foreach (string id in ids.Split(','))
            {
                Guid g;
                // Entries that are not GUIDs are dropped silently, and the rest are written in the
                // standard hyphenated lowercase form.
                if (Guid.TryParse(id.Trim(), out g))
                    list.Add(g.ToString());
            }
            // Two GUIDs g1 and g2 give "g1','g2", and the caller wraps this in the outer quotes;
            // when no entry is valid the result is "".
            return string.Join("','", (string[])list.ToArray(typeof(string)));
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before Load fires.
        /// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
