/*
 * Lists historical appraisal periods in a paged grid for selection, filtered either by units the
 * caller names or by the user's permission range. Page_Load insists on a Permission request value,
 * then on the first load localizes the headers and binds the grid. The grid's GetDataSource event,
 * wired in InitializeComponent, calls GetDatasource. That method reads the request values
 * examType, gatherPeriodIds, selectedUnitIds, solutionType and reportType, plus the checkbox
 * state, and passes them to one of the HistoryPeriod.List overloads. Toggling the checkbox rebinds
 * the grid so the list is built again with the new flag.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.EnterpriseServices;

using Kingdee.Web.UI.WebControls;
using Kingdee.Web.UI.Form;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.Controls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 功能描述: 历史考核周期查询
    /// 创建时间: 2007-05-15
    /// </summary>
    public class HistoryPeriodSelect : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.CheckBox cbxIsShowDropUnitPeriod;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region 页面加载函数
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HistoryPeriodSelect));
            // Checked before the IsPostBack test, so every request, postbacks included, fails with
            // ArgumentNullException when Permission is missing or empty.
            if (Request["Permission"] == null || Request["Permission"] == string.Empty)
            {
                throw new ArgumentNullException("Permission");
            }
            if (!IsPostBack==true)
            {
                #region 多字言

                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("方案名称","009036041312");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("周期名称","009036042123");
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("开始日期","009036039977");
                this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("截止日期","009036040924");
                this.cbxIsShowDropUnitPeriod.Text = HRResource.GetResource("显示已经删除的组织单元对应的考核周期","009036042185");
                #endregion
                this.dgItemList.PageSize = 15;
                dgItemList.RegisteRequireGenerateAttribute("name", "PeriodName");
                dgItemList.RegisteRequireGenerateAttribute("solutionId","SolutionID");
                dgItemList.RegisteRequireGenerateAttribute("solutionName","SolutionName");
                dgItemList.DataBind();
            }
        }
        #endregion

        #region KDGrid数据填充
        protected DataTable GetDatasource()
        {
            // Read on every bind, so the rebind done in CheckedChanged picks up the new checkbox
            // state.
            bool isShowDropUnitPeriod = cbxIsShowDropUnitPeriod.Checked;
            // Stays 0 when examType is absent or empty; a non-numeric examType makes int.Parse
            // throw FormatException.
            int periodType = 0;

            string strGatherPeriodIds = "";
            // Sized 1 so that, when no gatherPeriodIds are given, the array can hold a single
            // empty string.
            string[] strGatherPeriodArrayList = new string[1];
            string solutionType = Request["solutionType"];

            if (Request["examType"] != null && Request["examType"] != string.Empty)
            {
                periodType = int.Parse(Request["examType"]);
            }

            if (Request["gatherPeriodIds"] != null && Request["gatherPeriodIds"] != "")
            {
                strGatherPeriodIds = Request["gatherPeriodIds"];
            }

            // Without gatherPeriodIds the array holds one empty string rather than being empty.
            // Otherwise the value is split on semicolons, so "a;b" gives two entries and a
            // trailing semicolon adds an empty last entry.
            if (strGatherPeriodIds.Length == 0)
                strGatherPeriodArrayList[0] = "";
            else
                strGatherPeriodArrayList = strGatherPeriodIds.Split(';');


            // With no selectedUnitIds the filter is the user's permission range; otherwise it is
            // the codes of the listed units.
            if (Request["selectedUnitIds"] == null || Request["selectedUnitIds"] == string.Empty)
            {
                Guid permission = Guid.Empty;

                // The permission GUID is chosen from Permission, and for the two report
                // permissions also from reportType. Any other combination, including a report
                // permission with a reportType other than menu or menu1, falls to the last branch.
                if (Request["Permission"] == "menuOrgUnit" || Request["Permission"] == "menuPersonal" )
                {
                    permission = new Guid("b92a5e84-99d2-4bd1-850a-46bba2db1c4e");
                }
                else if(Request["Permission"] == "menu1" )
                {
                  permission = new Guid("F42029EE-431E-4288-BF39-37E75B0AAC96"); // 全部
                }
                else if (Request["Permission"] == "AppraisalResultReport" && Request["reportType"] == "menu")
                {
                    permission = new Guid("b45effb5-0c35-443a-87ce-044131886e8b"); // 全部
                }
                else if (Request["Permission"] == "AppraisalResultOrgUnitReport" && Request["reportType"] == "menu")
                {
                    permission = new Guid("cbd97169-b16f-446d-b16b-dc711f9e8f53"); // 全部
                }
                else if (Request["Permission"] == "AppraisalResultReport" && Request["reportType"] == "menu1")
                {
                    permission = new Guid("2d2f9636-7a14-4ddb-be18-9678b70d6364"); // 全部
                }
                else if (Request["Permission"] == "AppraisalResultOrgUnitReport" && Request["reportType"] == "menu1")
                {
                    permission = new Guid("bccb4126-c827-4cec-8ee2-a0751db35874"); // 全部
                }
                else
                {
                    permission = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
                }

                // The chosen GUID is turned into the user's permission range strings, which are
                // passed to List in the same position the unit codes take in the other branch.
                string[] permissions = WebUtils.GetUserPermissionRanges(permission);
                // A missing or empty solutionType selects the overload without it; otherwise
                // solutionType is passed on as the extra argument.
                if (solutionType == null || solutionType == "")
                {
                    return HistoryPeriod.List(permissions, isShowDropUnitPeriod, periodType, strGatherPeriodArrayList);
                }
                else
                {
                    return HistoryPeriod.List(permissions, isShowDropUnitPeriod, periodType, strGatherPeriodArrayList, solutionType);
                }

            }
            else
            {
                // Each semicolon-separated entry must parse as a Guid, or the Guid constructor
                // throws FormatException. For example, "id1;id2" gives two lookups and two codes,
                // kept in the same order.
                string[] toUnitIDs = Request["selectedUnitIds"].Split(';');
                string[] toUnitCodes = new string[toUnitIDs.Length];
                for (int i = 0; i < toUnitIDs.Length; i++)
                {
                    OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid(toUnitIDs[i]));

                    toUnitCodes[i] = unit.Code;
                }
                if (solutionType == null || solutionType == "")
                {

                    return HistoryPeriod.List(toUnitCodes, isShowDropUnitPeriod, periodType, strGatherPeriodArrayList);
                }
                else
                {
                    return HistoryPeriod.List(toUnitCodes, isShowDropUnitPeriod, periodType, strGatherPeriodArrayList, solutionType);
                }
            }
        }
        #endregion

        #region 填充DataGrid
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid senderGrid = (KDGrid)sender;

            senderGrid.DataSource = this.GetDatasource();
            // Rows are keyed by the PeriodID column of the returned table.
            senderGrid.DataKeyField = "PeriodID";
        }
        #endregion
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.cbxIsShowDropUnitPeriod.CheckedChanged += new System.EventHandler(this.cbxIsShowDropUnitPeriod_CheckedChanged);
            this.Load += new System.EventHandler(this.Page_Load);

            //按钮的多语言
            this.imgBtnSure.Text = HRResource.GetResource("确定","009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消","009036039579");

        }
        #endregion
       

        #region 显示删除单元的历史周期 CheckedChanged事件
        /// <summary>
        /// 显示删除单元的历史周期 CheckedChanged事件
        /// </summary>
        private void cbxIsShowDropUnitPeriod_CheckedChanged(object sender, System.EventArgs e)
        {
            // Rebinds so the list reflects the new checkbox state, which GetDatasource reads.
            this.dgItemList.DataBind();
        }
        #endregion
    }

}
