/*
 * Lists attendance records of one of four kinds (leave, business trip, overtime, or the
 * card-correction records shown in dgEmpEditAttend) in a searchable grid, limited to the employees
 * the signed-in user may see. The kind comes from the serviceType query parameter, which is read
 * on the first request and kept in view state. Only then are the chosen grid's generated
 * attributes and localized headers registered. On every request InitPermission merges several
 * comma-separated organization-unit code lists into the _empID condition tail. init_Grid then
 * binds the grid, whose data-source handler passes that tail and ServiceType to
 * ATSSubjectInfo.GetDisuseRecord, so InitPermission must run before binding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ORGSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;

namespace HSWebUI.ATSManage
{
    /// <summary>
    /// Page class; it is created anew for each request, so the private fields below start null on
    /// every load and only the view-state properties carry values across postbacks.
    /// </summary>
    public class WfATSDisuse : Kingdee.HR.Base.KDPoxyPage
    {
        /// <summary>
        /// Four grids exist, but only the one matching ServiceType ("1" leave, "2" trip, "3"
        /// overtime, "4" dgEmpEditAttend) is set up and bound on a request.
        /// </summary>
        protected KDGrid dgDisuseHoliday;
        protected KDGrid dgDisuseTrip;
        protected KDGrid dgDisuseOT;
        protected KDGrid dgEmpEditAttend;
        /// <summary>
        /// Range codes for the current user, filled only when the AtsFlowParamControlRangeCode
        /// system parameter is "1"; otherwise it stays null.
        /// </summary>
        private string defaultRangesCode;
        /// <summary>
        /// First holds a comma-separated code list; once FormatedAddRangetoString is applied it
        /// holds an OR-joined ORG_Unit.code condition instead.
        /// </summary>
        protected string allRangesCode;
        /// <summary>
        /// Code list returned by WebUtils.GetUserRangesCodeExitDefault for this employee and
        /// permission; it is replaced by its formatted condition when it is used on its own.
        /// </summary>
        private string addRangesCode;
        /// <summary>
        /// Parsed from UserID on every load; new Guid throws FormatException if UserID is not a
        /// GUID string.
        /// </summary>
        private Guid _userId;
        /// <summary>
        /// Tail of a condition, e.g. EmployeeID E with codes "01,02" gives "'E' or ORG_Unit.code
        /// like '01%'OR ORG_Unit.code like '02%')"; it carries a closing parenthesis but no opening
        /// one and is passed unchanged to GetDisuseRecord.
        /// </summary>
        private string _empID;

        #region 属性
        /// <summary>
        /// Kept in view state because it is only read from the query string on the first request; a
        /// missing value reads back as an empty string, which matches none of the four cases.
        /// </summary>
        protected string ServiceType
        {
            get
            {
                if (this.ViewState["ServiceType"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["ServiceType"].ToString();
                }
            }
            set
            {

                this.ViewState["ServiceType"] = value;
            }
        }
        /// <summary>
        /// Snapshot of the merged default and permission code list, stored before admin ranges are
        /// appended and before SQL formatting; empty string when nothing was stored.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set { this.ViewState["RangesCode"] = value; }
        }
        /// <summary>
        /// Holds the rankcode parameter, re-read on every load; because the getter maps null to an
        /// empty string, a missing parameter behaves like an empty one.
        /// </summary>
        protected string PermissionString
        {
            get
            {
                if (this.ViewState["PermissionString"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["PermissionString"].ToString();
                }
            }
            set { this.ViewState["PermissionString"] = value; }
        }
        #endregion
        /// <summary>
        /// Order matters: view-state setup only on the first request, then the permission range,
        /// then binding, which needs _empID from InitPermission.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(WfATSDisuse));
            if (!this.IsPostBack)
            {
                // A missing serviceType stores null, so ServiceType later reads as "" and
                // init_Grid gets no grid.
                ServiceType =  this.Request.Params["serviceType"];
                // Attribute and header registration runs only on the first request; on postbacks
                // the grid is expected to keep them itself.
                Init_Variant();
            }
            // Runs on every request because _empID is a plain field and is empty again after each
            // postback.
            InitPermission();
            _userId = new Guid(UserID);
            // Last step, so the grid's data-source handler sees this request's _empID and
            // ServiceType.
            init_Grid();
        }

        #region 初始化数据
        /// <summary>
        /// 获取变量
        /// </summary>
        private void Init_Variant()
        {
            // Only delegates to InitGridAttribute; it is called on the first request alone.
            InitGridAttribute();
        }
        /// <summary>
        /// 根据不同类型初始化各自的grid，及Grid属性
        /// </summary>
        private void InitGridAttribute()
        {
            // Any ServiceType other than "1" to "4" registers nothing.
            switch (ServiceType)
            {
                case "1":
                    InitHolidayAttribute();
                    break;
                case "2":
                    InitTripAttribute();
                    break;
                case "3":
                    InitOTAttribute();
                    break;
                case "4":
                    InitEmpAttendAttribute();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Registers the overtime row fields the grid generates for each row, then sets localized
        /// headers by position; column 0 gets no header in any of the four setups.
        /// </summary>
        private void InitOTAttribute()
        {
            // IDs is registered first in every setup and is the field later used as DataKeyField.
            dgDisuseOT.RegisteRequireGenerateAttribute("IDs", "IDs");
            dgDisuseOT.RegisteRequireGenerateAttribute("FSheetNo", "FSheetNo");
            dgDisuseOT.RegisteRequireGenerateAttribute("BillID", "BillID");
            dgDisuseOT.RegisteRequireGenerateAttribute("EmpID", "EmpID");
            dgDisuseOT.RegisteRequireGenerateAttribute("EmpCode", "EmpCode");
            dgDisuseOT.RegisteRequireGenerateAttribute("EmpName", "EmpName");
            
            
            dgDisuseOT.RegisteRequireGenerateAttribute("FullUnit", "FullUnit");
            dgDisuseOT.RegisteRequireGenerateAttribute("FJob", "FJob");
            dgDisuseOT.RegisteRequireGenerateAttribute("FShiftGroup", "FShiftGroup");

            dgDisuseOT.RegisteRequireGenerateAttribute("FDateTime", "FDateTime");
            dgDisuseOT.RegisteRequireGenerateAttribute("StartDate", "StartDate");
            dgDisuseOT.RegisteRequireGenerateAttribute("EndDate", "EndDate");
            dgDisuseOT.RegisteRequireGenerateAttribute("StartTime", "StartTime");
            dgDisuseOT.RegisteRequireGenerateAttribute("EndTime", "EndTime");

            dgDisuseOT.RegisteRequireGenerateAttribute("FReasonID", "FReasonID");
            dgDisuseOT.RegisteRequireGenerateAttribute("FReason", "FReason");
            dgDisuseOT.RegisteRequireGenerateAttribute("FLength", "FLength");
            dgDisuseOT.RegisteRequireGenerateAttribute("FTypeID", "FTypeID");
            dgDisuseOT.RegisteRequireGenerateAttribute("FType", "FType");
            dgDisuseOT.RegisteRequireGenerateAttribute("FIsAgree", "FIsAgree");
            dgDisuseOT.RegisteRequireGenerateAttribute("FRemark", "FRemark");
            dgDisuseOT.RegisteRequireGenerateAttribute("SPUser", "SPUser");
            dgDisuseOT.RegisteRequireGenerateAttribute("FStatus", "FStatus");
            dgDisuseOT.RegisteRequireGenerateAttribute("Status", "Status");
            dgDisuseOT.RegisteRequireGenerateAttribute("FRestTime", "FRestTime");
            // Header indices 1 to 10 assume the column order in the page markup; inserting or
            // moving a column there shifts every header after it.
            dgDisuseOT.Columns[1].HeaderText = HRResource.GetResource("加班单号", "009019033369");
            dgDisuseOT.Columns[2].HeaderText = HRResource.GetResource("职员代码", "009020035605");
            dgDisuseOT.Columns[3].HeaderText = HRResource.GetResource("姓名", "009019027988");
            
            
            dgDisuseOT.Columns[4].HeaderText = HRResource.GetResource("组织单元全称", "009019033256");
            dgDisuseOT.Columns[5].HeaderText = HRResource.GetResource("职位", "009019027989");
            dgDisuseOT.Columns[6].HeaderText = HRResource.GetResource("加班类型", "009019050174");
            
            
            dgDisuseOT.Columns[7].HeaderText = HRResource.GetResource("开始时间", "009019031410");
            dgDisuseOT.Columns[8].HeaderText = HRResource.GetResource("结束时间", "009019031411");

            
            dgDisuseOT.Columns[9].HeaderText = HRResource.GetResource("状态", "009019032222");
            dgDisuseOT.Columns[10].HeaderText = HRResource.GetResource("操作时间", "009019033346");
        }
        /// <summary>
        /// Same pattern as the overtime setup for trip rows, adding addresses, full/half-day flags
        /// and lengths; headers cover columns 1 to 12.
        /// </summary>
        private void InitTripAttribute()
        {
            dgDisuseTrip.RegisteRequireGenerateAttribute("IDs", "IDs");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FSheetNo", "FSheetNo");
            dgDisuseTrip.RegisteRequireGenerateAttribute("BillID", "BillID");
            dgDisuseTrip.RegisteRequireGenerateAttribute("EmpID", "EmpID");
            dgDisuseTrip.RegisteRequireGenerateAttribute("EmpCode", "EmpCode");
            dgDisuseTrip.RegisteRequireGenerateAttribute("EmpName", "EmpName");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FUnit", "FUnit");
            
            dgDisuseTrip.RegisteRequireGenerateAttribute("UnitName", "UnitName");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FullUnit", "FullUnit");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FJob", "FJob");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FShiftGroup", "FShiftGroup");//班组

            dgDisuseTrip.RegisteRequireGenerateAttribute("FTripDate", "FTripDate");
            dgDisuseTrip.RegisteRequireGenerateAttribute("StartDate", "StartDate");
            dgDisuseTrip.RegisteRequireGenerateAttribute("EndDate", "EndDate");
            dgDisuseTrip.RegisteRequireGenerateAttribute("StartTime", "StartTime");
            dgDisuseTrip.RegisteRequireGenerateAttribute("EndTime", "EndTime");

            dgDisuseTrip.RegisteRequireGenerateAttribute("FReasonID", "FReasonID");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FReason", "FReason");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FIsHalfDay", "FIsHarfDay");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FSplit", "FSplit");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FIsFullDay", "FIsFullDay");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FLength", "FLength");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FRefLength", "FRefLength");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FTotalLength", "FTotalLength");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FIsAgree", "FIsAgree");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FRemark", "FRemark");
            dgDisuseTrip.RegisteRequireGenerateAttribute("StartAddress", "StartAddress");
            dgDisuseTrip.RegisteRequireGenerateAttribute("EndAddress", "EndAddress");
            dgDisuseTrip.RegisteRequireGenerateAttribute("SPUser", "SPUser");
            dgDisuseTrip.RegisteRequireGenerateAttribute("IsLegal", "IsLegal");
            dgDisuseTrip.RegisteRequireGenerateAttribute("IsRest", "IsRest");
            dgDisuseTrip.RegisteRequireGenerateAttribute("FStatus", "FStatus");
            dgDisuseTrip.RegisteRequireGenerateAttribute("Status", "Status");
            // Columns 6 and 7 are the start and end address headers, so this grid has two columns
            // more than the overtime grid before the time columns.
            dgDisuseTrip.Columns[1].HeaderText = HRResource.GetResource("出差单号", "009019033371");
            dgDisuseTrip.Columns[2].HeaderText = HRResource.GetResource("职员代码", "009020035605");
            dgDisuseTrip.Columns[3].HeaderText = HRResource.GetResource("姓名", "009019027988");
            
            
            dgDisuseTrip.Columns[4].HeaderText = HRResource.GetResource("组织单元全称", "009019033256");
            dgDisuseTrip.Columns[5].HeaderText = HRResource.GetResource("职位", "009019027989");
            dgDisuseTrip.Columns[6].HeaderText = HRResource.GetResource("出发地点", "009019053880");
            dgDisuseTrip.Columns[7].HeaderText = HRResource.GetResource("目的地点", "009019033372");
            dgDisuseTrip.Columns[8].HeaderText = HRResource.GetResource("是否整天", "009019033367");
            
            
            dgDisuseTrip.Columns[9].HeaderText = HRResource.GetResource("开始时间", "009019031410");//开始时间
            dgDisuseTrip.Columns[10].HeaderText = HRResource.GetResource("结束时间", "009019031411");//结束时间

            
            dgDisuseTrip.Columns[11].HeaderText = HRResource.GetResource("状态", "009019032222");//状态
            dgDisuseTrip.Columns[12].HeaderText = HRResource.GetResource("操作时间", "009019033346");//操作时间
        }
        /// <summary>
        /// Leave-row setup; adds holiday type and continuation fields and sets headers for columns
        /// 1 to 11.
        /// </summary>
        private void InitHolidayAttribute()
        {
            dgDisuseHoliday.RegisteRequireGenerateAttribute("IDs", "IDs");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FSheetNo", "FSheetNo");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("BillID", "BillID");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("EmpID", "EmpID");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("EmpCode", "EmpCode");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("EmpName", "EmpName");


            dgDisuseHoliday.RegisteRequireGenerateAttribute("FUnit", "FUnit");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("UnitName", "UnitName");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FullUnit", "FullUnit");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FJob", "FJob");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FShiftGroup", "FShiftGroup");//班组

            dgDisuseHoliday.RegisteRequireGenerateAttribute("FLeaveDate", "FLeaveDate");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("StartDate", "StartDate");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("EndDate", "EndDate");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("StartTime", "StartTime");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("EndTime", "EndTime");

            dgDisuseHoliday.RegisteRequireGenerateAttribute("FReasonID", "FReasonID");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FReason", "FReason");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FIsHalfDay", "FIsHarfDay");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FSplit", "FSplit");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FIsFullDay", "FIsFullDay");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FLength", "FLength");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FRefLength", "FRefLength");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FTotalLength", "FTotalLength");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FIsAgree", "FIsAgree");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FIsContinue", "FIsContinue");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FRemark", "FRemark");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("HolidayTypeID", "HolidayTypeID");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("HolidayType", "HolidayType");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("SPUser", "SPUser");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("IsLegal", "IsLegal");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("IsRest", "IsRest");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("FStatus", "FStatus");
            dgDisuseHoliday.RegisteRequireGenerateAttribute("Status", "Status");
            dgDisuseHoliday.Columns[1].HeaderText = HRResource.GetResource("请假单号", "009019033315");
            dgDisuseHoliday.Columns[2].HeaderText = HRResource.GetResource("职员代码", "009020035605");
            dgDisuseHoliday.Columns[3].HeaderText = HRResource.GetResource("姓名", "009019027988");
            
            
            dgDisuseHoliday.Columns[4].HeaderText = HRResource.GetResource("组织单元全称", "009019033256");
            dgDisuseHoliday.Columns[5].HeaderText = HRResource.GetResource("职位", "009019027989");
            // Column 6 is the holiday type, which is also one of the fields the search filter
            // matches for ServiceType "1".
            dgDisuseHoliday.Columns[6].HeaderText = HRResource.GetResource("假期类型", "009019033366");
            dgDisuseHoliday.Columns[7].HeaderText = HRResource.GetResource("是否整天", "009019033367");
            dgDisuseHoliday.Columns[8].HeaderText = HRResource.GetResource("开始时间", "009019031410");//开始时间
            dgDisuseHoliday.Columns[9].HeaderText = HRResource.GetResource("结束时间", "009019031411");//结束时间

            dgDisuseHoliday.Columns[10].HeaderText = HRResource.GetResource("状态", "009019032222");//状态
            dgDisuseHoliday.Columns[11].HeaderText = HRResource.GetResource("操作时间", "009019033346");//操作时间
        }
        /// <summary>
        /// Setup for dgEmpEditAttend: five duty from/to pairs, two temp from/to pairs and a day
        /// field for each of them, plus reason, status and operate time.
        /// </summary>
        private void InitEmpAttendAttribute()
        {
            dgEmpEditAttend.RegisteRequireGenerateAttribute("IDs", "IDs");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FSheetNo", "FSheetNo");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("BillID", "BillID");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("EmpID", "EmpID");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("EmpCode", "EmpCode");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("EmpName", "EmpName");
            
            
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FullUnit", "FullUnit");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("UnitName", "UnitName");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FJob", "FJob");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FShiftGroup", "FShiftGroup");//班组
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FAttendDay", "FAttendDay");

            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFrom1", "FDutyFrom1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyTo1", "FDutyTo1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFrom2", "FDutyFrom2");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyTo2", "FDutyTo2");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFrom3", "FDutyFrom3");

            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyTo3", "FDutyTo3");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFrom4", "FDutyFrom4");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyTo4", "FDutyTo4");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFrom5", "FDutyFrom5");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyTo5", "FDutyTo5");

            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempFrom1", "FTempFrom1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempTo1", "FTempTo1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempFrom2", "FTempFrom2");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempTo2", "FTempTo2");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FIsAgree", "FIsAgree");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FRemark", "FRemark");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("SPUser", "SPUser");

            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFromDay1", "FDutyFromDay1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFromDay2", "FDutyFromDay2");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFromDay3", "FDutyFromDay3");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFromDay4", "FDutyFromDay4");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyFromDay5", "FDutyFromDay5");

            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyToDay1", "FDutyToDay1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyToDay2", "FDutyToDay2");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyToDay3", "FDutyToDay3");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyToDay4", "FDutyToDay4");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FDutyToDay5", "FDutyToDay5");

            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempFromDay1", "FTempFromDay1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempFromDay2", "FTempFromDay2");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempToDay1", "FTempToDay1");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FTempToDay2", "FTempToDay2");

            dgEmpEditAttend.RegisteRequireGenerateAttribute("FReasonID", "FReasonID");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FReason", "FReason");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FStatus", "FStatus");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("Status", "Status");
            dgEmpEditAttend.RegisteRequireGenerateAttribute("FOperateTime", "FOperateTime");
            // Headers run from 1 to 22: five duty pairs in columns 7 to 16, the two temp pairs in
            // 17 to 20, then status and operate time.
            dgEmpEditAttend.Columns[1].HeaderText = HRResource.GetResource("补签卡单号", "009019056486");
            dgEmpEditAttend.Columns[2].HeaderText = HRResource.GetResource("职员代码", "009020035605");
            dgEmpEditAttend.Columns[3].HeaderText = HRResource.GetResource("姓名", "009019027988");
            dgEmpEditAttend.Columns[4].HeaderText = HRResource.GetResource("组织单元全称", "009019033256");
            dgEmpEditAttend.Columns[5].HeaderText = HRResource.GetResource("职位", "009019027989");
            
            
            dgEmpEditAttend.Columns[6].HeaderText = HRResource.GetResource("考勤日期", "009019033259");
            dgEmpEditAttend.Columns[7].HeaderText = HRResource.GetResource("上班时间1", "009019056487");//开始时间
            dgEmpEditAttend.Columns[8].HeaderText = HRResource.GetResource("下班时间1", "009019056488");//结束时间
            dgEmpEditAttend.Columns[9].HeaderText = HRResource.GetResource("上班时间2", "009019056489");
            dgEmpEditAttend.Columns[10].HeaderText = HRResource.GetResource("下班时间2", "009019056490");//结束时间

            dgEmpEditAttend.Columns[11].HeaderText = HRResource.GetResource("上班时间3", "009019056491");
            dgEmpEditAttend.Columns[12].HeaderText = HRResource.GetResource("下班时间3", "009019056492");//结束时间
            dgEmpEditAttend.Columns[13].HeaderText = HRResource.GetResource("上班时间4", "009019056493");
            dgEmpEditAttend.Columns[14].HeaderText = HRResource.GetResource("下班时间4", "009019056494");//结束时间
            dgEmpEditAttend.Columns[15].HeaderText = HRResource.GetResource("上班时间5", "009019056495");

            dgEmpEditAttend.Columns[16].HeaderText = HRResource.GetResource("下班时间5", "009019056496");//结束时间
            dgEmpEditAttend.Columns[17].HeaderText = HRResource.GetResource("班前上班时间1", "009019056497");
            dgEmpEditAttend.Columns[18].HeaderText = HRResource.GetResource("班前下班时间1", "009019056498");
            dgEmpEditAttend.Columns[19].HeaderText = HRResource.GetResource("班前上班时间2", "009019056499");
            dgEmpEditAttend.Columns[20].HeaderText = HRResource.GetResource("班前下班时间2", "009019056500");

            dgEmpEditAttend.Columns[21].HeaderText = HRResource.GetResource("状态", "009019032222");//状态
            dgEmpEditAttend.Columns[22].HeaderText = HRResource.GetResource("操作时间", "009019033346");//操作时间
        }
        #endregion


        #region 权限处理
        /// <summary>
        /// 初始化权限
        /// </summary>
        private void InitPermission()
        {
            // Missing or empty rankcode both read back as "" through the PermissionString getter,
            // so both get the fixed default below.
            PermissionString = Request.Params["rankcode"];
            
            if(PermissionString == "")
            {
                // Fixed permission GUID used when no rankcode is given; after this assignment the
                // check below is always true.
                PermissionString = "BE7CC328-5229-4468-9230-E7C4BBEC93D2";
            }
            
            if (PermissionString != "")
            {
                #region 获取该用户的范围控制权限
                Kingdee.ERP.HRMS.BusinessFacade.ATSSystem.ATSSubjectInfo aptSub = 
                    new Kingdee.ERP.HRMS.BusinessFacade.ATSSystem.ATSSubjectInfo();
                // new Guid throws if EmployeeID or PermissionString is not a GUID string; nothing
                // here catches it, so the page load fails.
                addRangesCode = WebUtils.GetUserRangesCodeExitDefault(new Guid(EmployeeID), new Guid(PermissionString));
                // Range control is on only when the first row's FValue is exactly "1"; a missing
                // table, no rows or any other value leaves allRangesCode and defaultRangesCode
                // null.
                DataTable aptDT = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.
                     GetSystemParamValue("HRMS", "AtsFlowParamControlRangeCode");
                 //如果开启了范围控制为可配置人员范围和默认人员范围
                if (null != aptDT && aptDT.Rows.Count > 0 && aptDT.Rows[0]["FValue"].ToString() == "1")
                {
                    allRangesCode = WebUtils.GetPermissionCodeString(new Guid(PermissionString));
                    defaultRangesCode = aptSub.GetUserRangesCode(UserID);
                }
                //将默认人员加入人员范围
                if (allRangesCode != null && allRangesCode.Length > 0)
                {
                    if (!string.IsNullOrEmpty(defaultRangesCode) && !isExistDefaultRange(defaultRangesCode, allRangesCode))
                    {
                        allRangesCode = defaultRangesCode + ',' + allRangesCode;
                    }
                }//如果权限人员范围为空就默认为当前人员
                else
                {
                    allRangesCode = defaultRangesCode;
                }
                // Stored before admin ranges are added and before formatting, so RangesCode keeps
                // the comma-separated form.
                RangesCode = allRangesCode;
                #endregion

                #region 获取人员范围
                //添加管理员属性的人员范围
                if (addRangesCode != null && addRangesCode.Length > 0)
                {
                    // With defaultRangesCode null this returns false, so the append branch runs.
                    if (!isExistDefaultRange(defaultRangesCode, addRangesCode))
                    {
                        if (allRangesCode != null && allRangesCode.Length > 0)
                        {
                            // E.g. merged "0101,02" and admin "05" become "0101,02,05" before
                            // formatting.
                            allRangesCode = allRangesCode + ',' + addRangesCode;
                        }
                        else
                        {
                            allRangesCode = addRangesCode;
                        }
                        allRangesCode = FormatedAddRangetoString(allRangesCode);
                        // Own employee first, then the prefix conditions; the trailing parenthesis
                        // is part of every form of _empID built here.
                        _empID = "'" + EmployeeID + "' or " + allRangesCode + ")";
                    }
                    else
                    {
                        addRangesCode = FormatedAddRangetoString(addRangesCode);
                        _empID = "'" + EmployeeID + "' or " + addRangesCode + ")";
                    }
                }//只有默认配置的人员范围则把配置的加上
                else
                {
                    // No admin codes: the merged list alone is formatted, or, when that is empty
                    // too, only the employee's own ID is used.
                    if (allRangesCode != null && allRangesCode.Length > 0)
                    {
                        allRangesCode = FormatedAddRangetoString(allRangesCode);
                        _empID = "'" + EmployeeID + "' or " + allRangesCode + ")";
                    }
                    else
                    {
                        // Smallest form, e.g. "'E')" for employee E.
                        _empID = "'" + EmployeeID + "')";
                    }
                }
                #endregion
            }
        }
        #endregion


        #region 数据绑定
        /// <summary>
        /// Method:初始化Grid列信息
        /// </summary>
        private void init_Grid()
        {
            // ServiceType must be "1" to "4"; otherwise grid is still null when its properties are
            // set below and a NullReferenceException ends the request.
            KDGrid grid = null;
            switch (ServiceType)
            {
                case "1":
                    grid = dgDisuseHoliday;
                    break;
                case "2":
                    grid = dgDisuseTrip;
                    break;
                case "3":
                    grid = dgDisuseOT;
                    break;
                case "4":
                    grid = dgEmpEditAttend;
                    break;
                default:
                    grid = null;
                    break;
            }
            grid.AutoSort = true;
            grid.ShowSearchTextBox = true;
            // dgDisuseRecord_GetDataSource casts its sender to KDGrid, so one handler can serve
            // whichever grid is bound here.
            grid.DataBind();
        }
        /// <summary>
        /// 绑定grid数据
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            // Starts as an empty table with no columns, which is what callers get back when the
            // query fails.
            DataTable dt = new DataTable();
            ATSSubjectInfo atsInfo = new ATSSubjectInfo();
            try
            {
                // Passes the _empID condition tail and ServiceType; any exception is discarded, so
                // a failed query shows as an empty grid rather than an error.
                dt = atsInfo.GetDisuseRecord(_empID, ServiceType);
            }
            catch
            {
            }
            return dt;
        }

        #endregion 

        /// <summary>
        /// Builds a search condition from the grid's keyword, loads rows for the current range, and
        /// hands both back to the same grid.
        /// </summary>
        protected void dgDisuseRecord_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grd = (KDGrid)sender;
            string _sqlCondition = "";
            _sqlCondition = (grd.SearchKeyword == "" ? "" : grd.SearchKeyword);
            // Single quotes are doubled before the keyword is embedded in quoted like patterns,
            // e.g. O'Neil becomes O''Neil.
            _sqlCondition = _sqlCondition.Replace("'", "''");
            
            if (_sqlCondition != "")
            {
                // Five columns shared by all four grids are matched as substrings, e.g. keyword
                // "A1" gives "FSheetNo like'%A1%' or EmpCode like'%A1%' or ...".
                _sqlCondition = "FSheetNo like'%" + _sqlCondition + "%' or " +
                "EmpCode like'%" + _sqlCondition + "%' or " +
                "EmpName like'%" + _sqlCondition + "%' or " +
                "FullUnit like'%" + _sqlCondition + "%' or " +
                "FJob like'%" + _sqlCondition + "%'";
            }
            else
            {
                _sqlCondition = "";
            }
            // One extra column per kind: HolidayType for "1", FEndAddress for "2", FType for "3";
            // "4" adds none. The raw keyword is escaped again because _sqlCondition now holds the
            // whole condition.
            if (_sqlCondition != "" && ServiceType == "1")//假期类型
            {
                _sqlCondition += " or HolidayType like'%" + grd.SearchKeyword.Replace("'", "''") + "%'";
            }
            else if (_sqlCondition != "" && ServiceType == "2")//目的地点
            {
                _sqlCondition += " or FEndAddress like'%" + grd.SearchKeyword.Replace("'", "''") + "%'";
            }
            else if (_sqlCondition != "" && ServiceType == "3")//加班类型
            {
                _sqlCondition += " or FType like'%" + grd.SearchKeyword.Replace("'", "''") + "%'";
            }
            // Rows come only from _empID and ServiceType; the search condition is not passed to
            // GetDisuseRecord.
            DataTable dt = GetDatasource();
            if (dt != null && dt.Rows.Count > 0)
            {
                // The built condition is written back into the grid's keyword only when rows were
                // returned; with no rows the keyword is cleared.
                grd.SearchKeyword = _sqlCondition;
            }
            else
            {
                grd.SearchKeyword = "";
            }
            try
            {
                // Any exception on assignment is discarded, leaving the grid's previous source.
                grd.DataSource = dt;
            }
            catch
            {
            }
            // IDs matches the first field registered in every attribute setup.
            grd.DataKeyField = "IDs";
        }
        #region 人员范围处理
        /// <summary>
        /// 判断是否存在默认人员范围
        /// </summary>
        /// <param name="defRange"></param>
        /// <param name="allRange"></param>
        /// <returns></returns>
        private bool isExistDefaultRange(string defRange, string allRange)
        {
            bool isEmploy = false;
            if (defRange != null && allRange != null && allRange.Length > 0)
            {
                //判断配置人员范围是否除了默认范围外还有其他范围
                string[] ss = allRange.Split(',');
                for (int i = 0; i < ss.Length; i++)
                {
                    if (defRange.IndexOf(ss[i]) != -1)
                    {
                        isEmploy = true;
                        return isEmploy;
                    }
                }
            }
            return isEmploy;
        }

        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <returns></returns>
        private string FormatedAddRangetoString(string addRangeCode)
        {
            string sqlCondition = "";
            if (addRangeCode != null && addRangeCode.Length > 0)
            {
                string[] ss = addRangeCode.Split(',');
                // The first code gets no OR prefix; the loop from index 1 prefixes each later code
                // with OR.
                sqlCondition = sqlCondition + "ORG_Unit.code like '" + ss[0] + "%'";
                for (int i = 1; i < ss.Length; i++)
                {
                    sqlCondition = sqlCondition + "OR ORG_Unit.code like '" + ss[i] + "%'";
                }
            }
            return sqlCondition;
        }
        #endregion

    }
}
