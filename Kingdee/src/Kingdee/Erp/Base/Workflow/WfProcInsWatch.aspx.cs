/*
 * Prepares the page that shows the diagram of one workflow instance. Page_Load copies the query
 * parameters into protected fields and then asks the workflow client for the instance's process
 * document. A null result sets instanceError to "true", and any exception instead writes an
 * alert-and-close script into ltscript.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.Client;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfProcInsWatch 的摘要说明。
	/// </summary>
	public class WfProcInsWatch : Kingdee.HR.Base.KDBasePage
	{
		protected string sUrlUtilityService, sProcId, sProcInsId, _showModelType;
		/// <summary>
		/// 出错信息
		/// </summary>
		protected string sErrProcPropNotDefine="";
		protected System.Web.UI.WebControls.TextBox txtSelTool;
		protected System.Web.UI.WebControls.TextBox txtToolSel;
		protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// 实例化的流程的标志
        /// </summary>
        protected string instanceError = "false";

		protected string Type;
	
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.PrepareResources(typeof(WfProcInsWatch),true);

			this.sErrProcPropNotDefine = HRResource.GetResource("该流程并未定义！可能是数据库数据不一致所致！","009001025114")  ; //"该流程并未定义！可能是数据库数据不一致所致！";
			// A missing sProcID, sProcInsID or showModelType becomes an empty string, while Type
			// stays null when type is absent.
			this.sProcId = (Request["sProcID"] == null ? "" : Request["sProcID"]);
			this.sProcInsId = (Request["sProcInsID"] == null ? "" : Request["sProcInsID"]);
			this._showModelType = (Request["showModelType"] == null ? "" : Request["showModelType"]);
			this.Type=Request["type"];
        
			this.sUrlUtilityService = ResolveUrl( "../webservice/utility.asmx" );


            //显示实例的流程显示
            try
            {
                Kingdee.Erp.Base.Workflow.Client.WfClientManager mgr = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
                // The lookup uses only the instance id; sProcId plays no part in it.
                string xml = mgr.Client.GetXpdlDocumentContentByProcInstId(this.sProcInsId);

                //判断是否存在没有xml的情况，有表示实例的流程信息至少是在v10.2以后
                if (xml == null)
                {
                    this.instanceError = "true";
                }

            }
            catch
            {
                //显示alert

                this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，您不能查看V10.2以前的流程图！","009001025118") + "');close();";

            }

		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
