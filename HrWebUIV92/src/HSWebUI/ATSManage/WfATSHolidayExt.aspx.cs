using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;

namespace HSWebUI.ATSManage
{
    /// <summary>
    /// 考勤职员假期申请单（树中没有这一页，按其调用者写成）：WfATSSubjectFrame 在职员没有单据时转到这里
    /// （serviceType、rankcode、ProcessID、PositionID、Source=New），GetDataForClient 提交后把
    /// ?serviceType、BillId、Subject、Approved=1、ProcessID 写作审批地址。页面显示单据的一行（新单为当前职员），
    /// 脚本把这一行按 GetDataForClient 所读的包保存（SaveATSFlowData）、提交（SubmitATSFlowData）；
    /// 假期类型由 ATSHolidayType 选取。只写了假期（serviceType 1）。
    /// </summary>
    public class WfATSHolidayExt : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected string BillID;
        protected string SheetNo = "";
        protected string HolidayType = "";
        protected DataRow Row;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfATSHolidayExt));
            MyBanner1.text = HRResource.GetResource("考勤职员假期申请审批", "009019033447");
            BillID = Request.Params["BillId"];
            DataTable dt;
            if (string.IsNullOrEmpty(BillID))
            {
                BillID = Guid.NewGuid().ToString();
                dt = WfATSHolodayBF.EmptyTable;
                dt.Columns.Add("EmpCode");
                dt.Columns.Add("EmpName");
                dt.Rows.Add(dt.NewRow());
                dt.Rows[0]["FHolidayID"] = 0;
                dt.Rows[0]["FEmpID"] = new Guid(EmployeeID);
                dt.Rows[0]["EmpCode"] = CurrentEmployee.Code;
                dt.Rows[0]["EmpName"] = CurrentEmployee.Name;
            }
            else
            {
                dt = new ATSSubjectInfo().GetBillEmployeeInfo(new Guid(BillID), Request.Params["serviceType"], 0);
                SheetNo = ATSSubjectInfo.GetSheetNoByBillID(new Guid(BillID), Request.Params["serviceType"]);
                DataRow[] types = new WfATSHolodayBF().GetHolidayTypeInfo().Select("FID = " + dt.Rows[0]["FHolidayTypeID"]);
                HolidayType = types.Length > 0 ? types[0]["FName"].ToString() : "";
            }
            Row = dt.Rows[0];
        }

        /// <summary>
        /// 行中日期字段按格式给出（空时为空串）
        /// </summary>
        protected string Format(string field, string format)
        {
            return Row.IsNull(field) ? "" : ((DateTime)Row[field]).ToString(format);
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
