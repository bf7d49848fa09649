/*
 * Serves the workflow drawing canvas as an SVG document. It loads the workflowcanvas.svg template
 * and, when an itemid is given, replaces the content of the template's canvas group with the
 * Layout attribute stored in that process definition.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfSVGCanvas 的摘要说明。画布
	/// </summary>
	public class WfSVGCanvas : System.Web.UI.Page
	{
		
		protected string sItemId ="";
		private void Page_Load(object sender, System.EventArgs e)
		{			
			// A negative Expires marks the response as already expired, so the canvas is fetched
			// fresh each time.
			Response.Expires=-9;
			Response.ContentType="image/svg-xml";

			sItemId = Request["itemid"];
			string sLayout="";
			if( sItemId!=null && sItemId!=""){
				// Any failure here, including a definition without a Layout node, is caught and
				// leaves sLayout empty, so the unchanged template is sent.
				try{
					Process myProcess = new Process();
					string sXml=myProcess.GetProcDefXml(Session["ConnectionInfo"] as Kingdee.BOS.SystemFramework.KDConnectionInfo,sItemId);
					XmlDocument myModel=new XmlDocument();
					myModel.XmlResolver=null;
					myModel.LoadXml(sXml);
					XmlNode oLayoutNode=myModel.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='Layout']");
					sLayout=oLayoutNode.InnerText;
				}
				catch{}
			}
			XmlDocument document=new XmlDocument();
			// With no resolver, no external DTDs or entities are fetched while loading.
			document.XmlResolver=null;
			document.Load(Server.MapPath("workflowcanvas.svg"));
			if( sLayout!=null && sLayout!=""){
				XmlNode canvasNode= document.SelectSingleNode("/svg/g[@id='canvas']");
				if( canvasNode!=null){
					canvasNode.InnerXml=sLayout;
				}
			}
			System.IO.StreamWriter writer=new System.IO.StreamWriter(this.Response.OutputStream);
			writer.Write(document.OuterXml);
			writer.Close();
			// Response.End stops the page after the SVG is written, so no page markup follows it.
			Response.End();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
