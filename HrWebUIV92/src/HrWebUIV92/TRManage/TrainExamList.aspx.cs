/*
 * Lists training exams in a grid, limited to the data ranges the current user holds under a fixed
 * permission GUID. The first request runs LoginLib.CheckDog, localizes the headers, may seed the
 * hidden Condition field from the con parameter, and binds. Each bind goes through
 * KDGrid1_GetDataSource, which splits Condition into a filter part and a sort part for
 * ActivityExam.GetActivityExamList. The query link rebinds with the current Condition. A condition
 * parameter of init makes the first bind return an empty table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUIV92.UserControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// TrainExamList 的摘要说明
    /// </summary>
    public class TrainExamList : KDBasePage
    {
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Set only on the first request, from the condition parameter. It is a plain field, so on
        /// postbacks it is null and the init check in dgItemList_GetDatasource no longer applies.
        /// </summary>
        protected string con;
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            // Condition holds filter|sort. An empty value becomes a lone separator so the split
            // still yields two parts. For example, a|b gives filter a and sort b, and an empty
            // value gives two empty strings.
            string strCond = Condition.Value;
            if (strCond == "")
            {
                strCond = "|";
            }
            string[] strConditions = strCond.Split(Convert.ToChar("|"));

            KDGrid1.DataSource = dgItemList_GetDatasource(strConditions[0], strConditions[1]);//数据源

            KDGrid1.DataKeyField = "ID";//设置主键项

        }
        /// <summary>
        /// 动态绑定标题
        /// </summary>
        private void InitialGrid()
        {
            KDGrid1.Columns[1].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训活动", "009039045362"); //培训活动
            KDGrid1.Columns[2].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训课程", "009039044423"); //培训课程
            KDGrid1.Columns[3].HeaderText =
               Kingdee.ERP.HRMS.Common.HRResource.GetResource("试卷名称", "009039044687"); //试卷名称
            KDGrid1.Columns[4].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("截至日期", "009039044771"); //截至日期
            KDGrid1.Columns[5].HeaderText =
               Kingdee.ERP.HRMS.Common.HRResource.GetResource("创建日期", "009039045693"); //创建日期
        }
        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置初始化页面的用户代码
            PrepareResources(typeof(TrainExamList));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训考试管理", "009039045692");

            if (!IsPostBack)
            {
                #region 验证Dog
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");  //狗验证
                }
                catch (Exception ex)
                {
                    // A failed check sends the user to the error page and skips all grid setup
                    // below.
                    RedirectErrorPage(this, ex);
                    return;
                }
                #endregion
                InitialGrid();
                con = Request["condition"];
                if (Request["con"] != null && Request["con"] != string.Empty)
                {
                    // A non-empty con parameter becomes the initial filter|sort text that the
                    // first bind splits.
                    Condition.Value = Request["con"].ToString();
                }

                #region 获取数据范围
                Guid gridpowerGuid = new Guid("1b254a16-90d0-480a-9bbd-d4a1f1bcf5a7");//权限：培训考试管理>>培训考试
                string[] gridDataRange = WebUtils.GetUserPermissionRanges(gridpowerGuid);
                #endregion
                // Registers itemActivityID and itemPaperID as attributes generated from each row's
                // ActivityID and PaperID fields.
                KDGrid1.RegisteRequireGenerateAttribute("itemActivityID", "ActivityID");
                KDGrid1.RegisteRequireGenerateAttribute("itemPaperID", "PaperID");
                KDGrid1.AutoSort = true;
                KDGrid1.DataBind();
            }
        }
        #endregion
        protected DataTable dgItemList_GetDatasource(string condition, string sort)
        {
            // An init request gets an empty table and skips the permission lookup and the exam
            // query.
            if (con == "init")
            {
                return new DataTable();
            }

            #region 获取数据范围

            Guid gridpowerGuid = new Guid("1b254a16-90d0-480a-9bbd-d4a1f1bcf5a7");//权限：培训考试管理>>培训考试
            string[] gridDataRange = WebUtils.GetUserPermissionRanges(gridpowerGuid);
            #endregion

            // The user's ranges, the filter part and the sort part go unchanged to the business
            // layer.
            return ActivityExam.GetActivityExamList(gridDataRange, condition, sort);
        }

        protected string GetEndDate(DateTime enddate)
        {
            string date = "";
            // Formats with the current culture's short date pattern, dropping the time of day.
            date = enddate.ToShortDateString();
            return date;
        }
        #endregion
        #region 已启用属性
        #endregion
        #region 已启用控件
       

        private void LbQuery_Click(object sender, System.EventArgs e)
        {
            // The query rebinds with AutoSort off. Turning it back on afterwards leaves later
            // grid-driven binds sorting as before.
            KDGrid1.AutoSort = false;
            this.KDGrid1.DataBind();
            KDGrid1.AutoSort = true;
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);
        }
        #endregion

        protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected HtmlInputHidden selectedids;
    }
}
