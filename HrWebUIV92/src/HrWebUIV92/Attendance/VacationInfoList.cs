using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// Summary description for VacationInfoList.
    /// </summary>
    public class VacationInfoList : KDBasePage
    {
        #region protected variable

        protected KDGrid dgItemList;

        protected Guid EmployeeID
        {
            get { return (Guid)(ViewState["EmployeeID"]); }
            set { ViewState["EmployeeID"] = value; }
        }
        protected Guid RecordID
        {
            get { return (Guid)(ViewState["RecordID"]); }
            set { ViewState["RecordID"] = value; }
        }
        #endregion
        #region event
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(VacationInfoList));
            if (!IsPostBack)
            {
                InitGrid();
                InitPage();
            }
        }
        #endregion
        #region method
        private void InitPage()
        {
            string empID = Request.QueryString["EM_ID"];
            string recordID = Request.QueryString["RecordID"];
            if (empID == null || empID == string.Empty)
                return;

            this.EmployeeID = new Guid(empID);

            if (recordID == null || recordID == string.Empty)
            {
                return;
            }
            this.RecordID = new Guid(recordID);
            this.dgItemList.DataBind();
        }
        private void InitGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009019027990");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027988");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位", "009019033143");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("请假类别", "009019033113");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("请假开始时间", "009019031940");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("请假结束时间", "009019031945");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("同步状态", "009019033144");
        }
        private void GetDataSource(object sender, EventArgs e)
        {
            KDGrid gird = (KDGrid)sender;

            gird.DataSource = this.dgItemList_GetDatasource();

            gird.DataKeyField = "ID";
        }
        private DataTable dgItemList_GetDatasource()
        {
            VocationToAttendance vctToAtt = new VocationToAttendance();
            return vctToAtt.GetVocationInfo(this.EmployeeID, this.RecordID);
        }

        protected string ShowVacationType(object obj)
        {
            DataRowView drv = (DataRowView)obj;
            if (Convert.IsDBNull(drv["VocationTypeName"]))
                return (string)drv["VacationType"];
            else
                return (string)drv["VocationTypeName"];
        }

        protected string ShowSynStatus(object obj)
        {
            DataRowView drv = (DataRowView)obj;
            if (Convert.IsDBNull(drv["AttendanceStatus"]))
                return HRResource.GetResource("未同步", "009019033146");
            int nRt = Convert.ToInt32(drv["AttendanceStatus"]);
            switch (nRt)
            {
                case (int)VacationGetStatus.已同步:
                    return HRResource.GetResource("已同步", "009019033145");
                case (int)VacationGetStatus.未同步:
                    return HRResource.GetResource("未同步", "009019033146");
                case (int)VacationGetStatus.部分同步:
                    return HRResource.GetResource("部分同步", "009019033147");
                default:
                    return null;
            }
        }
        #endregion
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #endregion

        // Designer installation method! Do not edit the content of this method with the code editor.
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }

    }
}
