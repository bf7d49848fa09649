/*
 * Lists the training requirements submitted for one notice and lets the user change a
 * requirement's notice status. The grid's GetDataSource event splits hdFilter into a condition and
 * a sort for GetDatasource, which reads the notice id from the query string on every bind.
 * GetDatasource rebuilds each row with the apply date as short-date text. Code is built from the
 * user's permission ranges on every request, before the postback check. The approve button reads
 * an id and a status code from hdAppId, updates the status and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Utils;
using Kingdee.ERP.HRMS.Attendence.WebControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace HrWebUIV92.TRManage
{
    public class TrainNoticeRequirmentList : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppId;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbApprove;

        #region 页面控制

        private void kdGrid_GetDataSource(object sender, System.EventArgs e)
        {
            // An empty filter becomes "|", so the split yields two empty strings for the condition
            // and the sort.
            string hdValue = this.hdFilter.Value;
            if (hdValue == "")
            {
                hdValue = "|";
            }
            string[] vs = hdValue.Split('|');
            kdGrid.DataSource = GetDatasource(vs[0], vs[1]);
            kdGrid.DataKeyField = "ID";
        }

        //初始化表格		
        private void InitialGrid()
        {
            kdGrid.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请名称", "009039044983");
            kdGrid.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请课程", "009039045373");
            kdGrid.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请部门", "009039044984");
            kdGrid.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审核状态", "009039045149");
            kdGrid.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请日期", "009039044985");
            kdGrid.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程性质", "009039045375");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(TrainNoticeRequirmentList));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("需求汇总", "009039045918");

            Guid mainPage = new Guid("ffc89eac-7c94-49ee-bbdf-b23c1e6489cc");
            // Code joins the ranges with commas, so {A, B} gives "A,B". It is rebuilt on postbacks
            // too, because this runs outside the IsPostBack check.
            string[] rge = WebUtils.GetUserPermissionRanges(mainPage);
            int ecode = 0;
            for (ecode = 0; ecode < rge.Length; ecode++)
            {
                if (ecode == rge.Length - 1)
                {
                    Code += rge[ecode];
                }
                else
                {
                    Code = Code + rge[ecode] + ",";
                }
            }

            if (!IsPostBack)
            {
                InitialGrid();

                kdGrid.RequireGenerateAttributes.Add("itemApplicationID", "ApplicationID");
                kdGrid.RequireGenerateAttributes.Add("itemApproveStatus", "ApproveStatus");
                kdGrid.RequireGenerateAttributes.Add("itemStatus", "Status");
                kdGrid.RequireGenerateAttributes.Add("itemClassType", "ClassBuildType");

                kdGrid.DataBind();
            }
        }

        protected DataTable GetDatasource(string condition, string sort)
        {
            // noticeid is read from the query string on each bind, and null is passed on when it
            // is absent.
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainRequirement.GetListByNotice(condition, sort,Request["noticeid"]);
           // The cloned schema has no rows yet, which lets ApplyDate be retyped to string so it
           // can hold the short-date text.
           DataTable newDt = dt.Clone();
            newDt.Columns["ApplyDate"].DataType = typeof(string);
            foreach (DataRow dr in dt.Rows)
            {
                // Values are added by position and must follow the column order GetListByNotice
                // returns: ID, ApplicationID, Name, ClassName, FullName, ApplyDate, StatusShowed,
                // Status, ApproveStatus, ClassType, ClassBuildType.
                newDt.Rows.Add(dr["ID"], dr["ApplicationID"], dr["Name"], dr["ClassName"], dr["FullName"],
                    DateTime.Parse(dr["ApplyDate"].ToString()).ToShortDateString(), dr["StatusShowed"], dr["Status"],dr["ApproveStatus"]
                ,dr["ClassType"]
                    ,dr["ClassBuildType"]
                    
                    );
            }
                       
            return newDt;
            
        }
        #endregion


        #region 控件事件

        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            kdGrid.DataBind();
        }
        private void lbApprove_Click(object sender, System.EventArgs e)
        {
            //批准
            try
            {
                string arrResult = this.hdAppId.Value;
                string[] arr;

                arr = arrResult.Split(new char[] { ',' });
                // hdAppId must hold exactly "id,code". Any other number of parts, or a code other
                // than 0, 1 or 2, changes nothing. For example, "X,2" calls UpdateStatus with X
                // and status 4.
                if (arr.Length == 2)
                {
                    string id = arr[0];
                    if (arr[1] == "0")//等待培训申请
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainNotice.UpdateStatus(id, 1, true);//id, status
                    }
                    else if (arr[1] == "1")//已放弃
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainNotice.UpdateStatus(id, 2, true);//id, status
                    }
                    else if (arr[1] == "2")//已变更申请
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainNotice.UpdateStatus(id, 4, true);//id, status
                    }
                }


            }
            catch (Exception ex)
            {
                // Any exception from the update is shown in the browser as a warning script, and
                // the grid is rebound either way.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
            }
            kdGrid.DataBind();

        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first, so the Load, click and GetDataSource handlers are
            // attached before the base class raises any later page events.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbApprove.Click += new System.EventHandler(this.lbApprove_Click);
            this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);

        }
        #endregion
        protected string Code;

    }
}
