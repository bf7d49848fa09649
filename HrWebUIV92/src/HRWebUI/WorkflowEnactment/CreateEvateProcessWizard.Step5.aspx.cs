/*
 * Reads the workflow wizard's settings from the session on the first request and exposes them to
 * the page markup: the number of levels, the confirm mode, and which levels carry concurrent
 * sign-offs and how many. InitPage builds htConcurrent by mapping each concurrentN_level value to
 * its concurrentN_num value. IsExistConcurrent and GetTheLevelConcurrentCount then look levels up
 * in that table by their string form.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HRWebUI.WorkflowEnactment
{
	public class CreateEvateProcessWizard_Step5 : KDBasePage
	{
        protected KDErpButton btn_cancel_1;
        
        protected KDErpButton btn_previous_1;
        
        protected KDErpButton btn_next_1;


        /// <summary>
        /// Maps level text to concurrent count text; it is filled only by InitPage, so it is set
        /// only on non-postback requests.
        /// </summary>
        private Hashtable htConcurrent;
        private Hashtable htWorkflowInfo;
        public int appconfirmmode = 0;

        protected int counter = 0;
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(CreateEvateProcessWizard_Step5));
            // 在此处放置用户代码以初始化页面
            if(!IsPostBack)
			{
				InitPage();
			}
		}

		#region 私有方法
		private void InitPage()
		{
			htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];
			if(htWorkflowInfo["levelNum"] != null)
			{
				counter = int.Parse( htWorkflowInfo["levelNum"].ToString() );
			}
			if(htWorkflowInfo["AppraiseLevelConfirmMode"] != null)
			{
                appconfirmmode = int.Parse(htWorkflowInfo["AppraiseLevelConfirmMode"].ToString());
			}
			string key;
			string key2;
			// concurrentNum is parsed without a null check, so the session table must hold it; a
			// value of 2 makes the loop read concurrent1_level/concurrent1_num and
			// concurrent2_level/concurrent2_num.
			int concurrentCount = int.Parse( htWorkflowInfo["concurrentNum"].ToString() );
			htConcurrent = new Hashtable();
			for(int i=1; i <= concurrentCount; i++)
			{
				key = "concurrent"+i+"_level";
				key2= "concurrent"+i+"_num";
				// Hashtable.Add throws on a repeated level, and also on a null key when a level
				// entry is absent.
				htConcurrent.Add(GetParameter(key), GetParameter(key2) );
			}
		}
		/// <summary>
		/// Keys are the trimmed strings from GetParameter, so index 3 matches only a stored level
		/// of "3".
		/// </summary>
		protected bool IsExistConcurrent(int index)
		{
			//判断是否存在会签
			if(htConcurrent[index.ToString()] == null)
			{
				return false;
			}
			return true;
		}
		protected int GetTheLevelConcurrentCount(int index)
		{
			//获取会签的数量
			return int.Parse(htConcurrent[index.ToString()].ToString());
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            this.btn_previous_1.Text = HRResource.GetResource("上一步", "009036039557");
            this.btn_next_1.Text = HRResource.GetResource("下一步", "009036039622");
        }
        #endregion
        /// <summary>
        /// Returns the trimmed text of the entry, or null when the key is absent.
        /// </summary>
        protected string GetParameter(string varName)
		{
			//获取工作流过程中的参数值
			if(htWorkflowInfo[varName] != null)
			{
				return htWorkflowInfo[varName].ToString().Trim();
			}
			return null;
		}

    }
}
