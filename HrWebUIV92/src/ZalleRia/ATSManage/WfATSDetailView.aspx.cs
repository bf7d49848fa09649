/*
 * Shows the holiday or business-trip detail lines for a workflow bill in a print grid. ServiceType
 * "1" selects holiday details, and any other value selects trip details. The query string supplies
 * the bill id and a comma-separated list of detail ids. Page_Load splits the ids and sets the
 * banner on every request, and InitHRPrint runs on the first load only. InitHRPrint takes its rows
 * from GetDataSource and chooses the matching column layout.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.InterFace;

																				
namespace ZalleRia.ATSManage
{
    /// <summary>
    /// 考勤处理中心假期及出差明细
    /// </summary>
    public class WfATSDetailView : System.Web.UI.Page
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;

        /// <summary>
        /// Compared only with "1"; every other value, including null, takes the trip branch.
        /// </summary>
        private string _serviceType;
        private string _billID;
        /// <summary>
        /// Only one of the two id arrays is filled on a request, and it is chosen by _serviceType;
        /// GetDataSource reads the same one.
        /// </summary>
        private string[] _holidayIDs; 
        private string[] _tripIDs;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            _billID = Request.QueryString["BillID"];
            _serviceType = Request.QueryString["ServiceType"];
            if (_serviceType == "1")
            {
                string strIDs = Request.QueryString["IDs"];
                _holidayIDs = strIDs.Split(Convert.ToChar(","));
                MyBanner1.text = HRResource.GetResource("考勤职员假期明细信息","009019033352");
            }
            else
            {
                string strIDs = Request.QueryString["IDs"];
                _tripIDs = strIDs.Split(Convert.ToChar(","));
                MyBanner1.text = HRResource.GetResource("考勤职员出差明细信息","009019033353");
            }
            
            if (!IsPostBack)
            {
                InitHRPrint();
            }
        }

        /// <summary>
        /// 初始化打印格式
        /// </summary>
        private void InitHRPrint()
        {
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint c_Print = myLedger;
            DataTable dtPrint = new DataTable();
            dtPrint = GetDataSource();

            string headNames = "";
            string fieldNames = "";
            string fieldWidths = "";

            if (_serviceType == "1")
            {
                // The holiday layout has 13 columns and the trip layout has 14. Headers, field
                // names and widths must stay the same length and in the same order.
                headNames = HRResource.GetResource("职员代码|姓名|组织单元|假期类型|出勤日期|班次名称|开始时间|结束时间|原因|时长|是否整天|是否冲销|冲销时长|", "009019054185");
                // The field names carry no trailing "|", while the header and width lists do.
                fieldNames = "Empcode|EmpName|UnitName|HolidayType|FLeaveDate|ShiftName|StartTime|EndTime|FReason|FLength|FIsFullDay|FIsBalance|FBalanceLength";
                fieldWidths = "90|90|90|90|90|90|110|110|90|90|90|90|90|";
            }
            else
            {
                headNames = HRResource.GetResource("职员代码|姓名|组织单元|出勤日期|班次名称|开始时间|结束时间|原因|时长|出发地点|目的地点|是否整天|是否冲销|冲销时长|", "009019054186");
                fieldNames = "Empcode|EmpName|UnitName|FTripDate|ShiftName|StartTime|EndTime|FReason|FLength|FStartAddress|FEndAddress|FIsFullDay|FIsBalance|FBalanceLength";
                fieldWidths = "90|90|90|90|90|110|110|90|90|100|100|90|90|90|";
            }
            // The first four columns stay fixed when the grid scrolls.
            c_Print.FixedCols = 4;
            c_Print.ShowOrder = true;
            c_Print.Tag = MyBanner1.text;
            c_Print.HeaderText = headNames;
            c_Print.FieldText = fieldNames;
            c_Print.ItemWidthText = fieldWidths;
            c_Print.ShowTitle = true;
            c_Print.DataSource = dtPrint;
            c_Print.DataBind();
        }

        private DataTable GetDataSource()
        {
            DataTable returnTable = new DataTable();
            if (_serviceType == "1")
            {
                // Without a bill id the empty table is returned, and the grid binds with no rows.
                if (_holidayIDs.Length > 0 && (! string.IsNullOrEmpty(_billID)))
                {
                    returnTable = WfATSHolodayBF.GetHolidayDetailByID(_holidayIDs, new Guid(_billID));
                }
            }
            else
            {
                if (_tripIDs.Length > 0 && (!string.IsNullOrEmpty(_billID)))
                {
                    returnTable = WfATSTripsBF.GetTripDetailByID(_tripIDs, new Guid(_billID));
                }
            }
            return returnTable;
        }
    } 
}
