/*
 * Renders the approval progress of one workflow process instance as a grid, with one row per
 * activity. On the first request Page_Load reads the instance ID from the query string and binds
 * the grid. Binding raises GetDataSource, which walks the process definition from its start
 * activity along each activity's first successor. Each visited activity is filled by one of two
 * PutData overloads: from its activity instance when one exists, otherwise from the participants
 * the definition would assign. GetParticipant collapses user lists to distinct names, returning
 * plain text for one user and an HTML ordered list for several.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;


namespace HrWebUIV92.FormManage
{
   public class ShowProcessInsStatus : KDBasePage
   {
     
      /// <summary>
      /// Only columns 1 to 4 get localized headers; column 0 keeps whatever header the markup gives
      /// it.
      /// </summary>
      private void InitialGrid()
      {
         this.dgItemList.Columns[1].HeaderText=HRResource.GetResource("流程节点","009001026086");
         this.dgItemList.Columns[2].HeaderText=HRResource.GetResource("流程参与人","009001026087");
         this.dgItemList.Columns[3].HeaderText=HRResource.GetResource("处理状态","009001026088");
         this.dgItemList.Columns[4].HeaderText=HRResource.GetResource("处理时间","009001026089");
      }
      
      #region 私有变量
      /// <summary>
      /// Set from the ProcessInsID query value only on the first request. GetDataSource reads it
      /// while the grid binds, so it must be assigned before DataBind is called.
      /// </summary>
      protected Guid m_processInsID;
      protected KDGrid dgItemList;
      protected string returnStep;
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
      /// 设计器支持所需的方法 - 不要使用代码编辑器
      /// 修改此方法的内容。
      /// </summary>
      private void InitializeComponent()
      {    
         this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
         this.Load += new System.EventHandler(this.Page_Load);
      }
      #endregion
      #region 私有方法
      /// <summary>
      /// 创建一个表
      /// </summary>
      private DataTable CreateTable()
      {
         DataTable myTable=new DataTable("ShowProcessInsStatus");
         myTable.Columns.Add("ID",typeof(System.String));
         myTable.Columns.Add("ActivityName",typeof(System.String));
         myTable.Columns.Add("Participant",typeof(System.String));
         myTable.Columns.Add("Status",typeof(System.String));
         myTable.Columns.Add("OperationDate",typeof(System.String));
         return myTable;
      } 
     
      private void Page_Load(object sender,System.EventArgs e)
      {
         PrepareResources(typeof(ShowProcessInsStatus));
         if (! IsPostBack)
         {
            InitialGrid();
            //获取公示类型
            if(IsNotNull("Mode"))
            {
               returnStep=Request.QueryString["Mode"];
            }
           
           
            //获取流程实例的ID
            if(IsNotNull("ProcessInsID"))
            {
               // new Guid throws a FormatException if the query value is not a valid GUID. Paging
               // and the footer are turned off so every activity row shows at once, and DataBind
               // then raises GetDataSource.
               m_processInsID = new Guid(Request.QueryString["ProcessInsID"]);
               this.dgItemList.AllowCustomPaging=false;
               this.dgItemList.AllowPaging=false;
               this.dgItemList.ShowKDGridFooter=false;
               dgItemList.DataBind();
         
            }         
         }
      }

      /// <summary>
      /// Follows only PostActivities[0] of each activity, so successors beyond the first are never
      /// listed. The visited table stops the walk when the next activity was already emitted, which
      /// ends loops in the definition; for example, A→B→A yields rows A and B and then stops.
      /// </summary>
      private DataTable dgItemList_GetDatasource()
      {
         ProcessInstance myInstance=ProcessInstanceFactory.Instance.GetProcessInstance(m_processInsID);
         Process  myProcess=myInstance.Definition;
         Activity myActivity = myProcess.StartActivity;
         DataTable dtTable=CreateTable();
         Hashtable visited = new Hashtable();
         
         while(true)
         {
            visited[myActivity.Id] = myActivity;
            DataRow newrow=dtTable.NewRow(); 
            newrow["ID"]=myActivity.Id;
            newrow["ActivityName"] = myActivity.Name;
            // Rows with an activity instance report its recorded state; the others show who the
            // definition would assign.
            ActivityInstance actIns = myInstance.GetActivityInstance(myActivity);
            if((actIns != null))
            {
               this.PutData(myActivity, actIns, newrow);
            }
            else
            {
               this.PutData(myProcess, myInstance, myActivity, newrow); 
            }
            dtTable.Rows.Add(newrow);	  
            if (myActivity.PostActivities.Count <= 0 || visited.Contains(myActivity.PostActivities[0].Id))
            {
               break;
            }

            myActivity = myActivity.PostActivities[0];
         }
         
         return dtTable;
      }
    
      /// <summary>
      /// A completed activity in a process of only one activity always reads as approved; otherwise
      /// the recorded operation type is translated. A pending activity shows an in-progress status
      /// and '-' as its date. Participants come from the actors once the activity is complete, and
      /// from the open work items while it is pending.
      /// </summary>
      private void PutData(Activity activity, ActivityInstance activityIns, DataRow row)
      {
         if (activityIns.IsComplated)
         {
            if (activity.Process.Activities.Count == 1)
            {
               row["Status"] = HRResource.GetResource("审批通过","009001024324");
            }
            else
            {
               row["Status"] = activityIns.TranslateOperationType();
            }
				
            row["OperationDate"] = activityIns.OperationTime;
         }
         else
         {
            row["Status"] = HRResource.GetResource("正在处理","009001026090");
            row["OperationDate"] = "-";
         }

         if (activityIns.IsComplated)
         {
            row["Participant"] = GetParticipant(activityIns.Actors);
         }
         else
         {
            row["Participant"] = GetParticipant(activityIns.WorkItems);
         }
      }

      /// <summary>
      /// Used for activities without an instance: status and date are '-', and participants are
      /// resolved from the activity's participant definition against this process instance.
      /// </summary>
      private void PutData(Process process, ProcessInstance processIns, Activity activity, DataRow row)
      {
         row["Status"] = "-";
         row["OperationDate"] = "-";
         row["Participant"] = GetParticipant(ParticipantUtils.GetUserList(activity.Participants, activity, processIns, false));
      }

      /// <summary>
      /// Merges the participants of every work item into one list, then de-duplicates it through
      /// the user-list overload.
      /// </summary>
      private string GetParticipant(WorkItemCollection items)
      {
         UserCollection users = new UserCollection();
			
         foreach (WorkItem item in items)
         {
            users.AddRang(item.Participants); 
         }
			
         return GetParticipant(users);
      }

      /// <summary>
      /// Distinct users are found by using them as Hashtable keys, so duplicates collapse by
      /// Equals/GetHashCode and the output order follows Hashtable enumeration, not input order.
      /// Example: [A, B, A] gives two users and returns &lt;ol type="1"&gt;&lt;li&gt; A&lt;li&gt;
      /// B&lt;/ol&gt;, [A] returns just A's owner name, and an empty list returns null.
      /// </summary>
      private string GetParticipant(UserCollection users)
      {
         int count = users.Count;
         object marker = new object();
         Hashtable hashTable = new Hashtable(count); 
         for (int i = 0; i < count; i++)
         {
            hashTable[users[i]] = marker;
         }

         System.Collections.ICollection collection = hashTable.Keys;
         UserCollection tmpUsers = new UserCollection();
			
         foreach (User user in collection)
         {
            tmpUsers.Add(user);
         }
			
         if (tmpUsers.Count > 0)
         {
            if (tmpUsers.Count == 1)
            {
               return tmpUsers[0].Owner.Name;
            }
				
            StringBuilder listHtml = new StringBuilder();
            listHtml.Append("<ol type=\"1\">");
            foreach (User user in tmpUsers)
            {
               listHtml.Append("<li> ");
               listHtml.Append(user.Owner.Name);
            }
            listHtml.Append("</ol>");
            return listHtml.ToString();
         }
         else
         {
            return null; 
         }
      }
      /// <summary>
      /// 判断字符串是否为空
      /// </summary>
      /// <param name="varName"></param>
      /// <returns></returns>
      private bool IsNotNull(string varName)
      {
         // True only when the query value exists and is not blank after trimming, so
         // whitespace-only values count as missing.
         if(Request.QueryString[varName]!=null && Request.QueryString[varName].Trim()!=string.Empty)
            return true;
         else
            return false;
      }

      /// <summary>
      /// Handler for the grid's GetDataSource event, raised by DataBind. It rebuilds the table on
      /// every bind and keys rows by the activity ID column.
      /// </summary>
      private void GetDataSource(object sender, System.EventArgs e)
      {
         KDGrid objGrid = (KDGrid)sender;
         objGrid.DataSource = this.dgItemList_GetDatasource();
         objGrid.DataKeyField = "ID";
      }
      #endregion
   }
}
