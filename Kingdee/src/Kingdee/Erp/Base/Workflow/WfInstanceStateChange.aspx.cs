/*
 * Applies a suspend, terminate or resume action posted from the client to either a process
 * instance or an activity instance. On postback Page_Load reads four hidden fields and dispatches
 * on the instance type to ProcessStateChange or ActivityStateChange, and each of those switches on
 * the action. Termination goes through Terminate, which runs HandleData in RunInTransaction.
 * HandleData reads the matching assignment rows, terminates the instance and sends each assignee a
 * notice. The outcome is left in _result and flag for the page to render.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfInstanceStateChange 的摘要说明。
	/// </summary>
	public class WfInstanceStateChange : Kingdee.HR.Base.KDBasePage 
	{
        protected HtmlInputHidden txtInstanceType;
        protected HtmlInputHidden txtAction;
        protected HtmlInputHidden txtInstanceId;
        protected HtmlInputHidden txtNewParticipant;

        protected string _instanceType = "";
        protected string _action = "";
        protected string _instanceId = "";
        /// <summary>
        /// Set to "ok" or "failed" after a postback; it stays "" on the first request.
        /// </summary>
        protected string _result = "";             //处理的结果
        
        /// <summary>
        /// Becomes true only once a postback has been processed, whether that postback succeeded or
        /// failed.
        /// </summary>
        protected bool flag = false;
        protected WfClientManager clientManager = new WfClientManager();
        protected string _newParticipant = "";

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 装载资源文件的内容到当前页面
            PrepareResources(typeof(WfInstanceStateChange), true);

			// A first GET request does nothing here.
			if (IsPostBack)
			{
                //图形处理程序的逻辑处理

                _instanceType  = this.txtInstanceType.Value;
                _action        = this.txtAction.Value;
                _instanceId    = this.txtInstanceId.Value;
                _newParticipant= this.txtNewParticipant.Value;

				try
				{
                    
					// An unrecognised instance type matches no case but still yields "ok".
					switch(_instanceType)	
					{
                        case "Process":
                            ProcessStateChange();
                            break;
                        case "Activity":
                            ActivityStateChange();
                            break;
					}
                    _result = "ok";
				}
				catch(Exception exp)
				{
					// An exception from any path, including the transactional termination, gives
					// "failed" and is passed to ShowException.
					_result = "failed";
                    ShowException(exp);
                }
                flag = true;
			}
            
		}

        /// <summary>
        /// 活动实例的状态处理
        /// </summary>              
        private void ActivityStateChange()
        {
            // The instance is fetched even for "terminated"; that branch fetches it again inside
            // HandleData.
            ActivityInstance actInstance = clientManager.Client.GetActivityInstance(_instanceId);

            // An unrecognised action leaves the instance untouched.
            switch(_action)			
			{
				case "suspended":            //挂起
                    actInstance.Suspend();
					break;
				case "terminated":           //终止
                    Terminate(true);
					break;
				case "resume":               //恢复
                    actInstance.Resume();
                    break;
            }
            _result = "ok";
        }

        /// <summary>
        /// bActivity selects activity-level termination when true and whole-process termination
        /// when false; it travels to HandleData as the only element of the parameter array.
        /// </summary>
        private void Terminate(bool bActivity)
        {
            RunInTransaction tran = new RunInTransaction();
            RunInTransactionWithParamsDelegate runInTran = new RunInTransactionWithParamsDelegate(HandleData);
            tran.Run(runInTran, new object[] { bActivity });
        }

        private void HandleData(params object[] param)
        {
            // Without exactly one parameter, nothing is read, terminated or sent.
            if (param.Length != 1)
                return;
            bool bActivity = (bool)param[0];
            // A template where {0} is the column to filter on and {1} is the instance id. It
            // selects assignment rows with FStatus 0 and joins each one to its user through the
            // employee id.
            string hql = @"select a.FId,a.FActivityDefName,a.FProcessDefName,a.FSubject,b.ID AS UserID from T_WF_RunAssignment a
							inner join hrms_users b on a.FResourceId=b.FempId
							where a.FStatus = 0 and a.{0}='{1}'";
            DataTable dt;
            if (bActivity)
            {
                ActivityInstance actInstance = clientManager.Client.GetActivityInstance(_instanceId);
                // Single quotes in the id are doubled before the id is placed inside the quoted
                // literal.
                hql = string.Format(hql, "FNodeInstId", _instanceId.Replace("'", "''"));
                // The assignee rows are read before Terminate is called, and the notice loop below
                // works from this result.
                DbUtils.RunSelectCommand(hql, out dt);
                actInstance.Terminate();
            }
            else
            {
                ProcessInstance procInstance = clientManager.Client.GetProcessInstance(_instanceId);
                hql = string.Format(hql, "FProcessInstID", _instanceId.Replace("'", "''"));
                DbUtils.RunSelectCommand(hql, out dt);
				
                procInstance.Terminate();
            }
            string userName = this.UserName;
            // Administrators are named by the localized administrator label followed by the user
            // name; other users by their employee name.
            if (WebUtils.CurrentUser.UserType == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserTypeEnum.System_Administrator)
            {
                userName = HRResource.GetResource("系统管理员", "009001024998") + "-" + WebUtils.CurrentUser.Name;
            }
            else
            {
                userName = WebUtils.CurrentEmployee.Name;
            }
            // Placeholders: {0} is the process definition name, {1} the acting user, {2} the
            // activity definition name and {3} the subject.
            string msgContent = HRResource.GetResource("工作流程【{0}】被{1}终止。原来工作流分配给您在流程节点【{2}】的【{3}】任务已不能再处理了！", "009001024997");
            string msgHead = HRResource.GetResource("工作流消息：【{0}】被{1}终止。", "009001025000");
            foreach (DataRow r in dt.Rows)
            {
                // Each assignee's existing message for the assignment row is dropped before the
                // termination notice is sent.
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.MessageDrop(r["FID"].ToString(), r["UserID"].ToString());
                string content = string.Format(msgContent, r["FProcessDefName"].ToString(), userName, r["FActivityDefName"].ToString(), r["FSubject"].ToString());
                string head = string.Format(msgHead, r["FProcessDefName"].ToString(), userName);
                // The notice is sent from the connection's user to the user id found by the join.
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessageForSingle(new Guid(r["UserID"].ToString()), new Guid(ConnectionInfo.UserID), head, content);
            }
        }

        /// <summary>
        /// 流程实例的状态处理
        /// </summary>
        /// <returns></returns>
        private void ProcessStateChange()
        {
            // Unlike the activity path, the process path leaves _result to Page_Load.
            ProcessInstance proInstance = clientManager.Client.GetProcessInstance(_instanceId);

            switch (_action)
            {
                case "suspended":            //挂起
                    proInstance.Suspend();
                    break;
                case "terminated":           //终止
                    Terminate(false);
                    break;
                case "resume":               //恢复
                    proInstance.Resume();
                    break;
            }
        }
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Attaches Page_Load before base initialization runs.
		/// </summary>
		protected override void OnInit(System.EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
