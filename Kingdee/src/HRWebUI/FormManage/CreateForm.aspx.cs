/*
 * Builds a workflow form from an uploaded HTML file and attaches it to a process. Page_Load keeps
 * the ProcessId from the request in ViewState. ImageButton1_Click validates the upload, decodes it
 * with the charset picked in rdcharset, passes the text to FormFactory and assigns the result to a
 * Process for that id.
 */
using System;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Form;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using Kingdee.ERP.HRMS.WebUI;
using FormFactory=Kingdee.ERP.HRMS.Form.FormFactory;

namespace HRWebUI.FormManage
{
	public class CreateForm : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		protected System.Web.UI.WebControls.Literal ltscript;

		protected System.Web.UI.HtmlControls.HtmlInputFile UploadFile;
		protected System.Web.UI.WebControls.Label Message;
		protected System.Web.UI.WebControls.RadioButtonList rdcharset;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageButton1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(CreateForm));
			if (!IsPostBack)
			{
				// Set only on the first load, and a missing ProcessId below overwrites it on every
				// request.
				Message.Text  = HRResource.GetResource("<b>注意:</b>上传文件必须是html文件,文件的编码格式支持:UTF-8,GB2312 和 GB18030。","009001025991");
			}
			if (Request["ProcessId"] == null || Request["ProcessId"] == string.Empty) 
			{
				Message.Text = HRResource.GetResource("必须选择表单所属的流程!","009001025996");
				return;
			}
			// Kept in ViewState so the click handler, which runs on a postback, can still read the
			// id.
			ViewState["ProcessId"] = Request["ProcessId"];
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
			this.ImageButton1.Click += new System.EventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            btnCancel.Text = HRResource.GetResource("取消","009001024330");
            ImageButton1.Text = HRResource.GetResource("确定","009001024329");

		}
		#endregion

		private void Upload_Click(object sender, System.EventArgs e)
		{
			
		}

		private void ImageButton1_Click(object sender, System.EventArgs e)
		{
			// Checks run in order, and each failure stops with its own message before anything is
			// read.
			if (UploadFile.PostedFile == null)
			{
				Message.Text = HRResource.GetResource("上传文件不能为空!","009001025997");
				return;
			}
			// Both text/html and text/plain pass, while any other type, such as
			// application/octet-stream, stops here.
			if (! (UploadFile.PostedFile.ContentType =="text/html" ||
				   UploadFile.PostedFile.ContentType == "text/plain"))
			{
				Message.Text = HRResource.GetResource("上传文件的格式必须是HTML!","009001025998");
				return;
			}
			if (ViewState["ProcessId"] == null || ViewState["ProcessId"].Equals(string.Empty))
			{
				Message.Text = HRResource.GetResource("必须选择表单所属的流程!","009001025996");
				return;
			}
			try
			{
				Encoding encoding;
				// Any value other than the three listed falls back to UTF-8.
				if (rdcharset.SelectedItem.Value == "UTF-8")
				{
					encoding = Encoding.UTF8;
				} 
				else if (rdcharset.SelectedItem.Value =="GB2312")
				{
					encoding = Encoding.GetEncoding("GB2312");
				} 
				else if (rdcharset.SelectedItem.Value == "GB18030") 
				{
					encoding = Encoding.GetEncoding("GB18030");
				}
				else
				{
					encoding = Encoding.UTF8;
				}

				StreamReader sr = new StreamReader(UploadFile.PostedFile.InputStream,encoding);
				Kingdee.ERP.HRMS.Form.Form f = FormFactory.Instance.CreateForm(sr,string.Empty,string.Empty,string.Empty);
				// The new form goes to a Process built from the connection and the stored id.
				Process p = new Process(ConnectionInfo,(string)ViewState["ProcessId"]);
				p.Form = f;
				Message.Text = HRResource.GetResource("表单创建成功!","009001026000");
				// Page script that sets m_dictReturn to true and closes the window, sent only
				// after the form was assigned.
				ltscript.Text = " m_dictReturn = true;window.close();";
			}
			catch(Exception ex)
			{
				// Any failure from decoding, the factory or the process leaves the window open and
				// shows the exception text.
				Message.Text = ex.Message;
			}



        }
	}
}
