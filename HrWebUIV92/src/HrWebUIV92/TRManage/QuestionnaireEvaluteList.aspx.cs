/*
 * Lists the evaluation replies for one questionnaire item, taken from the qnitemid and
 * qninstanceid query values. On the first request Page_Load localises the banner and the four
 * column headers, then binds KDGrid1. Binding makes the grid call KDGrid1_GetDataSource, which
 * gets its rows from dgItemList_DataSource and keys them by ID. A failure while binding is
 * reported to the browser as a warning script rather than as an error page.
 */
#region

using System;
using System.Data;

using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.TRManage
{
    /// <summary>
    ///   调查评价列表
    /// </summary>
    public class QuestionnaireEvaluteList : KDBasePage
    {
        #region Instance Members

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid KDGrid1;

        private void InitialGrid()
        {
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("评价人", "009039044782"); // 评价人
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("所属组织单元", "009039044783"); // 所属组织单元
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("反馈分数", "009039044784"); //反馈分数
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("评价内容", "009039044785"); //评价内容
        }

        #endregion

        #region Event Handling

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (QuestionnaireEvaluteList));
            MyBanner1.text = HRResource.GetResource("调查评价列表", "009039044786"); // 调查评价列表

            if (!IsPostBack)
            {
                InitialGrid();
                try
                {
                    // Binding triggers KDGrid1_GetDataSource, so exceptions from the data query
                    // land in the catch below. The warning carries the stack trace, and a fresh
                    // GUID is used as the script key so that repeated warnings get distinct keys.
                    KDGrid1.DataBind();
                }
                catch (Exception ex)
                {
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                                   ShowMessage.ShowMsg("warn", "",
                                                                       HRResource.GetResource("操作失败！", "009039044410"),
                                                                       ex.StackTrace)); //操作失败！
                }
            }
        }

        #region Web 窗体设计器生成的代码

        protected DataTable dgItemList_DataSource()
        {
            DataTable dt;
            // A missing qnitemid, or one shorter than 12 characters, yields an empty table with no
            // columns, so the grid shows nothing and no query runs. qninstanceid is passed through
            // unchecked and may be null.
            if (Request["qnitemid"] == null || Request["qnitemid"].Length < 12)
            {
                return new DataTable();
            }
            dt = QuestionEmpReply.GetEvaluteList(Request["qnitemid"], Request["qninstanceid"]);
            return dt;
        }

        #endregion

        #endregion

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
            Load += Page_Load;
        }

        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            KDGrid1.DataSource = dgItemList_DataSource();
            KDGrid1.DataKeyField = "ID";
        }
    }
}
