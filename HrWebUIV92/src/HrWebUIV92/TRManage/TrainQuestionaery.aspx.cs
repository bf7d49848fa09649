/*
 * Lists training questionnaire summaries in KDGrid1. The first request runs the CheckDog check,
 * sets the column headers, stores the condition query value in con and binds the grid. Each bind
 * raises GetDataSource. KDGrid1_GetDataSource splits the hidden Condition field at '|' into a
 * filter and a sort, then fetches rows limited by the user's permission ranges. LbQuery_Click
 * rebinds with AutoSort off for that one bind.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
    public class TrainQuestionnaireList : KDBasePage
    {
        #region 字段

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid KDGrid1;
        protected LinkButton lbQuery;
        protected HtmlInputHidden Condition;
        protected HtmlInputHidden selectedids;

        /// <summary>
        /// Set only on the first request and not kept, so on postbacks it is null and the 'init'
        /// shortcut never applies there.
        /// </summary>
        protected string con;
        #endregion


        #region  私有方法

        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            string strCondition = Condition.Value;
            // An empty value becomes '|' so Split always yields two parts. A non-empty value must
            // contain '|', since sub[1] is read without a check; 'a|b' gives filter a and sort b.
            if (strCondition == "") strCondition = "|";
            string[] sub;
            sub = strCondition.Split('|');

            KDGrid1.DataSource = dgItemList_GetDatasource(sub[0], sub[1]);
            KDGrid1.DataKeyField = "ID";
        }

        /// <summary>
        /// Sets localized headers for columns 1 to 7 only; column 0 keeps its markup header, and
        /// the indexes must follow the grid's column order.
        /// </summary>
        private void InitialGrid()
        {
            //初始化KDGrid            
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("培训活动", "009039045362"); 
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("培训课程", "009039044423"); 
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("问卷名称", "009039044769"); 
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("反馈平均分", "009039044789"); 
            KDGrid1.Columns[5].HeaderText = HRResource.GetResource("问卷总分", "009039044823"); 
            KDGrid1.Columns[6].HeaderText = HRResource.GetResource("截止日期", "009039044688"); 
            KDGrid1.Columns[7].HeaderText = HRResource.GetResource("创建日期", "009039045693"); 
            //----
        }

        #endregion

        #region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainQuestionnaireList));
            this.MyBanner1.text = HRResource.GetResource("培训问卷汇总管理", "009039046008"); 
            if (!IsPostBack)
            {
                try
                {
                    SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                //初始化KDGrid
                this.InitialGrid();
                con = Request["condition"];


                Guid appointedPageID = new Guid("163afc07-cd19-40ba-bd9f-0742ae089c82");
                WebUtils.GetUserPermissionRanges(appointedPageID);

                KDGrid1.RegisteRequireGenerateAttribute("itemActivityID", "ActivityID");
                KDGrid1.RegisteRequireGenerateAttribute("itemQuestionnaireID", "QuestionnaireID");
                KDGrid1.RegisteRequireGenerateAttribute("itemActivityName", "ActivityName");
                KDGrid1.RegisteRequireGenerateAttribute("itemClassName", "ClassName");

                KDGrid1.AutoSort = true;
                KDGrid1.DataBind();
                //----
            }
        }

        protected DataTable dgItemList_GetDatasource(string condition, string sort)
        {
            // With condition=init on the first request the grid binds to an empty table, so the
            // page opens without running a query.
            if (con == "init")
            {
                return new DataTable();
            }
            Guid appointedPageID = new Guid("163afc07-cd19-40ba-bd9f-0742ae089c82");
            string[] permissionRanges = WebUtils.GetUserPermissionRanges(appointedPageID);
            return ActivityQuestionnaire.GetActivityQuestionnaireList(permissionRanges, condition, sort);
        }

        /// <summary>
        /// 把datetime赋值给grid
        /// </summary>
        /// <param name="enddate">datetime</param>
        /// <returns></returns>
        protected string GetEndDate(DateTime enddate)
        {
            // ToShortDateString uses the current culture's short date pattern, so the same date
            // can render differently on servers with different cultures.
            string aa = "";
            aa = enddate.ToShortDateString();
            return aa;
        }

        #endregion

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbQuery_Click(object sender, System.EventArgs e)
        {
            // AutoSort is off only for this bind and restored afterwards, so binds caused by later
            // sorting use it again.
            KDGrid1.AutoSort = false;
            KDGrid1.DataBind();
            KDGrid1.AutoSort = true;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);
        }
        #endregion
    }
}
