/*
 * Lists the evaluators and their scores for one employee in one history period. Page_Load requires
 * EmployeeId and periodId on every request and turns them into Guids. On first load it sets the
 * grid headers and binds the grid with a page size large enough to show every row without a
 * footer. Binding raises GetDataSource, whose handler loads the survey employee once through
 * CurrentSurveyEmployee and picks the detail score call from the surveytype and sequence query
 * values.
 */
using System;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalResult_HistoryQuestionary_Detail : KDBasePage
    {

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalResult_HistoryQuestionary_Detail));
            // A missing id throws, and a value that is not a Guid throws FormatException from the
            // Guid constructor; both ids are parsed on postbacks too, since the grid handler may
            // need them.
            if (Request["EmployeeId"] == null || Request["EmployeeId"] == string.Empty)
            {
                throw new Exception( "EmployeeId is null" );
            }
            _employeeId = new Guid( Request["EmployeeId"] );

            if (Request["periodId"] == null || Request["periodId"] == string.Empty)
            {
                throw new Exception( "periodId is null" );
            }
            _periodId = new Guid( Request["periodId"] );

            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                //设置Header
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource( "评价者", "009036041347" );
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource( "所任职位", "009036041228" );
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource( "评价分", "009036041348" );
                this.dgItemList.Columns[4].HeaderText = HRResource.GetResource( "评价问卷", "009036041344" );

                //获取并显示评价者列表
                dgItemList.MaxReturn = 9999;
                dgItemList.PageSize = 9999;
                dgItemList.ShowKDGridFooter = false;
                dgItemList.DataBind();
            }
        }

        /// <summary>
        ///	设计器支持所需的方法 -
        ///	不要使用代码编辑器修改这个初始化函数的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        protected Guid _periodId = Guid.Empty;
        protected Guid _employeeId = Guid.Empty;

        protected HistorySurveyEmployee CurrentSurveyEmployee
        {
            get
            {
                // Loaded on first use and cached for the rest of the request.
                if (_tempHistorySurveyEmployee == null)
                {
                    _tempHistorySurveyEmployee = HistorySurveyEmployee.GetHistorySurveyEmployee( _periodId, _employeeId );
                }
                return _tempHistorySurveyEmployee;
            }
        }

        private HistorySurveyEmployee _tempHistorySurveyEmployee;

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grd = ( Kingdee.Web.UI.WebControls.KDGrid ) sender;
            string surveytype = Request["surveytype"];
            string sequence = Request["sequence"];

            // Only surveytype 4 passes sequence, and only when it is not -1. For example,
            // surveytype=4&sequence=2 calls with (4, 2), while sequence=-1 or any other type calls
            // with the type alone. A missing surveytype, or a missing sequence with type 4, makes
            // int.Parse throw.
            if (surveytype == "4" )
                if (sequence != "-1" )
                    grd.DataSource = CurrentSurveyEmployee.GetDetailScoreForChecker( int.Parse( surveytype ), int.Parse( sequence ) );
                else
                    grd.DataSource = CurrentSurveyEmployee.GetDetailScoreForChecker( int.Parse(surveytype ));
            else
                grd.DataSource = CurrentSurveyEmployee.GetDetailScoreForChecker( int.Parse( surveytype ) );        
        }

        #region 定义

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #endregion
    }
}
