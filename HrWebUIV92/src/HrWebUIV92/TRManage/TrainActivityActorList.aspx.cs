/*
 * Lists the employees taking part in one class of a training activity, and lets the user add or
 * remove them. On the first load the class id comes from the query string. It is kept in
 * ViewState, together with the competency of its course and a permission range code, so every
 * later postback reads these values from there. The grid gets its rows through its GetDataSource
 * event, so each DataBind after an add or a delete queries the participants again. Additions come
 * from a comma list in a hidden field. Deletions run inside a transaction and can send a
 * cancellation message to each employee removed.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
    public class TrainActivityActorList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HtmlInputHidden hdSelectItemIds;
        protected HtmlInputHidden hdEmployeeIds;
        protected HtmlInputHidden hdIsReSendMessage;
        protected LinkButton lbDelete;
        protected LinkButton lbAddEmployee;
        protected Literal ltscript;

        /// <summary>
        /// Holds Guid.Empty until the first load stores the id from the query string.
        /// </summary>
        protected Guid ActivityClassId
        {
            get { return ViewState["ActivityClassId"] != null ? new Guid(ViewState["ActivityClassId"].ToString()) : Guid.Empty; }
            set { ViewState["ActivityClassId"] = value; }
        }
        /// <summary>
        /// Holds the course's competency as text, or empty when the course has none; it is written
        /// only on the first load.
        /// </summary>
        protected string CompetencyId
        {
            get { return ViewState["CompetencyId"] != null ? ViewState["CompetencyId"].ToString() : ""; }
            set { ViewState["CompetencyId"] = value; }
        }
        protected string RangesCode
        {
            get
            {
                return ViewState["RangesCode"] == null ? String.Empty : ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// Header texts come from resources by key; the markup must define columns 1 to 3, and
        /// column 0 keeps its own header.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009039044391");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009039044392");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职员姓名","009039044956");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainActivityActorList));
            if (!IsPostBack)
            {
                InitialGrid();

                // The id is parsed only when it is present and non-empty; a value that is not a
                // Guid makes the constructor throw.
                if (Request["ActivityClassId"] != null && Request["ActivityClassId"] != String.Empty)
                {
                    ActivityClassId = new Guid(Request["ActivityClassId"]);
                    TrainActivityClass activityClass = new TrainActivityClass(ActivityClassId);
                    TrainClass tClass = new TrainClass(activityClass.ClassID);
                    if (tClass.CompetencyID != Guid.Empty)
                    {
                        CompetencyId = tClass.CompetencyID.ToString();
                    }
                }

                #region 设置权限控制

                // From a workflow link the range is the code of the unit that owns the activity;
                // otherwise it is the user's permission code for the fixed function id.
                if (Request.QueryString["flag"] == "workflow")
                {
                    TrainActivityClass trainActivityClass = new TrainActivityClass(ActivityClassId);
                    OrganizationalUnit oUnit = OrganizationalUnit.GetOrganizationalUnit(trainActivityClass.TrainActivity.UnitID);
                    RangesCode = oUnit.Code;
                }
                else
                {
                    RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid[] { Guid.Parse("2abdbdb6-5188-45a4-868b-8420b215d0bb") });
                }
                #endregion

                // Binding raises GetDataSource, which loads the participants of ActivityClassId.
                dgItemList.DataBind();
            }
        }
           

        protected System.Data.DataTable GetDatasource()
        {
            return ClassParticipator.GetEmployeeListByActivityClass(ActivityClassId);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // Rows are keyed by the em_id column.
            dgItemList.DataKeyField = "em_id";
        }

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
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbAddEmployee.Click += new System.EventHandler(this.lbAddEmployee_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        protected void lbAddEmployee_Click(object sender, EventArgs e)
        {
            string addEmployeeIds = hdEmployeeIds.Value;
            // The loop stops one short of the split length, because the list ends with a comma:
            // "a,b," splits into three parts and only a and b are read. An empty value reads
            // nothing.
            string[] arrEmployeeIds = addEmployeeIds.Split(',');
            try
            {
                Guid employeeId;
                for (int i = 0; i < arrEmployeeIds.Length - 1; i++)
                {
                    // A part that is not a Guid throws into the catch; rows saved earlier in the
                    // loop stay saved, since no transaction wraps it.
                    employeeId = new Guid(arrEmployeeIds[i].Trim());
                    //如果不存在该员工对象，则保存，否则不作任何操作
                    if (!ClassParticipator.IsExistActivityClassEmployee(ActivityClassId, employeeId))
                    {
                        ClassParticipator participator = new ClassParticipator();
                        participator.ID = Guid.NewGuid();
                        // IsRequired 1, ParticipatorType 0 and SourceType 3 are fixed for every
                        // participant added here; SourceID ties the row to the activity class.
                        participator.IsRequired = 1;
                        participator.Participator = employeeId;
                        participator.ParticipatorType = 0;
                        participator.SourceID = ActivityClassId;
                        participator.SourceType = 3;
                        participator.Save();
                    }
                }
                dgItemList.DataBind();
            }
            catch (Exception ex)
            {
                // The grid is not rebound after an error, so it still shows the rows from before
                // the add.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }

        protected void lbDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // DoDelete runs through RunInTransaction, so the deletions and the message sending
                // form one run; any exception raises the failure warning.
                RunInTransaction transaction = new RunInTransaction();
                RunInTransactionDelegate doDelete = new RunInTransactionDelegate(this.DoDelete);
                transaction.Run(doDelete);
                dgItemList.DataBind();
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("删除失败！", "009039044959"), ex.Message));
            }
            finally
            {
                // The flag is reset after every attempt, whether it succeeded or failed, so a
                // later delete sends no message unless the client sets it to yes again.
                hdIsReSendMessage.Value = "no";
            }
        }

        private void DoDelete()
        {
            //执行删除
            string employeeId = hdSelectItemIds.Value;
            // Unlike the add list, every part is used here; an empty part, such as one left by a
            // trailing comma, makes the Guid constructor throw.
            string[] arrEmployeeId = employeeId.Split(',');
            for (int i = 0; i < arrEmployeeId.Length; i++)
            {
                //删除活动课程关联的员工
                ClassParticipator.DeletePartByActivityClass(ActivityClassId, new Guid(arrEmployeeId[i]));
            }

            if (hdIsReSendMessage.Value == "yes")
            {
                //发送消息
                ArrayList receiverIds = new ArrayList();
                foreach (string item in arrEmployeeId)
                {
                    Employee emp = Employee.GetEmployee(new Guid(item));
                    // Each removed employee is reached through the id of their linked user.
                    receiverIds.Add(emp.User.ID);
                }
                User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
                TrainActivityClass tac = new TrainActivityClass(ActivityClassId);
                TrainActivity trainActivity = tac.TrainActivity;
                TrainClass trainClass = new TrainClass(tac.ClassID);
                // The subject puts resource fragments around the activity name and the course
                // name.
                String messageSubject = HRResource.GetResource("取消培训通知：原计划请您参加的”", "009039044961") + trainActivity.Name
                    + HRResource.GetResource("”活动”", "009039044962") + trainClass.Name
                    + HRResource.GetResource("”课程培训现已取消！", "009039044963");
                String messageContent = "<br>" + messageSubject;
                // ActivityClassId goes with the messages as their last argument.
                Message.SendMessages(receiverIds, currentUser.ID, messageSubject, messageContent, ActivityClassId);
            }
        }
    }
}
