/*
 * Confirmation dialog for deleting the position named by the id query parameter. The first load
 * runs guard checks in order and stops at the first failure, either redirecting to the error page
 * or writing an alert script. If all checks pass, it shows the position name, a warning and a grid
 * of the employees under the position. Confirming repeats only the plan-management checks. It then
 * deletes the position through a PositionRecorder, moves its employees to the pool and removes its
 * setting history. Results reach the opener through script written into ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    public class DropPositionPlan : Kingdee.HR.Base.KDBasePage
    {
        #region 控件定义

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.Literal ltdelmsg;
        protected System.Web.UI.WebControls.Literal ltUnitName;
        protected KDGrid dgItemList;
        /// <summary>
        /// Set from the query string on every request, so the confirm click still knows which
        /// position to delete.
        /// </summary>
        protected System.Guid m_id;

        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        #endregion

        #region 事件


        private void Page_Load(object sender, System.EventArgs e)
        {
            //用来读取资源文件的时候区分资源文件类
            PrepareResources(typeof(DropPositionPlan));
            //人员姓名
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("员工姓名", "009019029726");
            //职位名称
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位名称", "009019029003");
            //组织单元名称
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元名称", "009019029727");

            m_id = new Guid(Request.QueryString["id"]);

            if (!this.IsPostBack)
            {
                Position pos = new Position(m_id);
                // A position with workflow business not yet in effect cannot be deleted. The error
                // link carries the position ID and a link name so the error page can lead to those
                // items.
                if (pos.isExistEmployeeInWorkflow == true)
                {
                    string temp = Server.UrlEncode(HRResource.GetResource("删除职位有误！", "009019029715"));
                    string temp1 = Server.UrlEncode(HRResource.GetResource("该职位有未生效的工作流业务，不能被删除！", "009019029735"));
                    
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + temp + "~    " + temp1 + "&linkName=doredployinfo&positionid=" + m_id.ToString();
                    this.Response.Redirect(url);
                    return;
                }

                PositionCollection subs = pos.SubPositions;
                // Sub positions are checked the same way. The redirect names the first blocking
                // sub position, not the one being deleted.
                foreach (Position sub in subs)
                {
                    if (sub.isExistEmployeeInWorkflow == true)
                    {
                        string temp = Server.UrlEncode(HRResource.GetResource("删除职位有误！", "009019029715"));
                        string temp1 = Server.UrlEncode(HRResource.GetResource("该职位有未生效的工作流业务，不能被删除！", "009019029735"));
                        
                        string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + temp + "~    " + temp1 + "&linkName=doredployinfo&positionid=" + sub.ID.ToString();
                        this.Response.Redirect(url);
                        ltscript.Text = "window.close();";
                        return;
                    }
                }

                // These checks run whenever the IsInPlanManage parameter is present, whatever its
                // value.
                if (this.Request.QueryString["IsInPlanManage"] != null)
                {
                    string PlanManageModel = BaseInfo.GetPlanManageModel();
                    User modelUser = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser;
                    // A user may not delete a position they hold themselves.
                    foreach (Position p in modelUser.Owner.Positions)
                    {
                        if (p.ID == pos.ID)
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("您不能删除自己所在的职位！ ", "009019029728") + "');window.close();";
                            return;
                        }
                    }
                    // When the plan manage model is "1", the user must also be principal of the
                    // position's organizational unit.
                    if (PlanManageModel == "1")
                    {
                        if (!PrincipalPosition.IsPrincipal(modelUser.Owner.ID, pos.OrgUnitID))
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("您不是当前组织单元的负责人，不能删除该职位！ ", "009019029729") + "');window.close();";
                            return;
                        }
                    }
                }
                // A principal position is refused when GetInUnitPrincipalCount returns 1 or less.
                // With a count of 2 the deletion goes ahead.
                if (pos.IsOrgUnitPrincipal == true && Position.GetInUnitPrincipalCount(m_id) <= 1)
                {
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.UrlEncode(string.Format(HRResource.GetResource("该职位“{0}”是组织单元负责人职位，不可以删除！", "009019029730"), pos.Name)) + "~" + Server.UrlEncode(HRResource.GetResource("当组织单元负责人职位只有一个时就不能再删除了。", "009019029732"));
                    this.Response.Redirect(url);
                    return;
                }

                ltUnitName.Text = pos.Name;

                ltdelmsg.Text = HRResource.GetResource("删除该职位时，其下属的所有的员工将被移动到人力资源池中！", "009019029733");

                // Binding raises GetDataSource, which loads the employees directly under the
                // position.
                dgItemList.DataBind();
            }
        }


        /// <summary>
        /// 取得该职位下直属的所有员工，员工姓名,职位名,组织单元名
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            Position FuTong = new Position(m_id);
            return FuTong.GetAllEmployeeWithOneSubPos();
        }


        /// <summary>
        /// Loads only when the grid has no data yet, so repeated binds within a request reuse the
        /// same table.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            if (grid.DataSource == null)
            {
                DataTable dt = GetDatasource();
                grid.DataSource = dt;
            }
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        #region 窗口级事件

        /// <summary>
        /// Only the plan-management checks run again before deletion. The workflow and
        /// principal-count checks from the first load are not repeated here.
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            if (this.Request.QueryString["IsInPlanManage"] != null)
            {
                Position pos = new Position(m_id);
                string PlanManageModel = BaseInfo.GetPlanManageModel();
                User modelUser = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser;
                foreach (Position p in modelUser.Owner.Positions)
                {
                    if (p.ID == pos.ID)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("您不能删除自己所在的职位！ ", "009019029728") + "');window.close();";
                        return;
                    }
                }
                if (PlanManageModel == "1")
                {
                    if (!PrincipalPosition.IsPrincipal(modelUser.Owner.ID, pos.OrgUnitID))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("您不是当前组织单元的负责人，不能删除该职位！ ", "009019029729") + "');window.close();";
                        return;
                    }
                }
            }
            DeletePosition();
        }
        #endregion



        /// <summary>
        /// The recorder logs the deletion with the current user as operator, and employees are
        /// moved to the pool. Record is called after both steps, and then the position's setting
        /// history is removed.
        /// </summary>
        private void DeletePosition()
        {
            Position pos = new Position(m_id);
            PositionRecorder r = new PositionRecorder();
            r.OperatorID = WebUtils.CurrentUser.ID;
            r.DeletePosition(pos);
            pos.MoveEmployeeToPool();
            r.Record();
            PositionSettingHistory.DeletePositionSettingByPosId(m_id);//删除职位时一并删除职位设置，避免影响历史数据
            // Tells the opener the deletion happened and closes the dialog.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
