/*
 * Lists the class summaries recorded for one training activity. The activity ID arrives as the
 * ActivityID query value on the first request and is copied into the hidden field hdActivityId,
 * which posts back with the form. GetDatasource reads the ID from that field, so every later bind,
 * including the one from the query button, stays on the same activity. KDGrid1 fetches its rows
 * through KDGrid1_GetDataSource and keys them by ID.
 */
#region

using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.TRManage
{
    /// <summary>
    ///   课程总结列表
    /// </summary>
    public class TrainActivityClassSumarryList : KDBasePage
    {
        #region Instance Members

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid KDGrid1;
        protected LinkButton lbnQuery;

        protected HtmlInputHidden hdActivityId;

        protected HtmlInputHidden hdCondition;

        /// <summary>
        /// Read from the approvestatus query value on every request, postbacks included. It is
        /// protected, so the page markup can read it; this class does not use it further.
        /// </summary>
        protected string ApproveStatus;

        #region 事件

        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            KDGrid1.DataSource = GetDatasource();
            KDGrid1.DataKeyField = "ID";
        }

        #endregion

        private void InitialGrid()
        {
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("活动名称", "009039044394"); //活动名称
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("课程名称", "009039044396"); //课程名称
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("课程编号", "009039044395"); // 课程编号
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("课程类别", "009039044404"); // 课程类别
            KDGrid1.Columns[5].HeaderText = HRResource.GetResource("实际费用", "009039045156"); //实际费用
            KDGrid1.Columns[6].HeaderText = HRResource.GetResource("实际人数", "009039045157"); //实际人数
            KDGrid1.Columns[7].HeaderText = HRResource.GetResource("实际开始时间", "009039045158"); // 实际开始时间
            KDGrid1.Columns[8].HeaderText = HRResource.GetResource("实际结束时间", "009039045159"); // 实际结束时间
        }

        #endregion

        #region Event Handling

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (TrainActivityClassSumarryList));
            MyBanner1.text = HRResource.GetResource("培训课程总结列表", "009039045155"); //培训课程总结列表
            ApproveStatus = Request["approvestatus"];
            if (!Page.IsPostBack)
            {
                InitialGrid();
                // Kept in a hidden field rather than reread from the query string, so that it
                // survives postbacks such as a click on lbnQuery.
                hdActivityId.Value = Request["ActivityID"];
                // Registers each row's ClassID value with the grid under the name itemClassID,
                // alongside the ID data key.
                KDGrid1.RequireGenerateAttributes.Add("itemClassID", "ClassID");
                KDGrid1.DataBind();
            }
        }

        /// <summary>
        ///   获取数据源
        /// </summary>
        /// <returns> </returns>
        protected DataTable GetDatasource()
        {
            DataTable dt = ClassSummary.GetList(hdActivityId.Value);
            return dt;
        }

        #endregion

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the grid, button and Load handlers are
        /// attached before the Init and Load events are raised.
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
        ///   设计器支持所需的方法 - 不要使用代码编辑器修改
        ///   此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            KDGrid1.GetDataSource += KDGrid1_GetDataSource;
            lbnQuery.Click += lbnQuery_Click;
            Load += Page_Load;
        }

        #endregion

        #region 查询

        private void lbnQuery_Click(object sender, EventArgs e)
        {
            // Rebinding reruns GetDatasource with the current hdActivityId value.
            KDGrid1.DataBind();
        }

        #endregion
    }
}
