/*
 * Lists the formulas of type 70 as attendance rules and lets the user copy or delete the ones
 * selected on the client. GetDataSource turns the formula list into a four-column DataTable, and
 * InitData formats it through LedgerDataDispose.Parking and writes the string straight into the
 * response. Copy and delete read tab-separated ids from hdSelectId; delete runs DoDelete inside a
 * RunInTransaction. The _dataWritten flag stops the list being written twice in one request:
 * Page_Load writes it on the first request, a handler after a successful change, and OnPreRender
 * on any other postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
	/// <summary>
	/// AttendanceRuleList 的摘要说明。
	/// </summary>
	public class AttendanceRuleList : Kingdee.HR.Base.KDBasePage
	{
		//主题类型
		protected int _type = 70;
		
		protected System.Web.UI.WebControls.Literal ltscript;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.LinkButton lbCopy;
		protected System.Web.UI.WebControls.LinkButton lbDelete;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		/// <summary>
		/// Ids of the selected rows as Guid strings separated by tab characters, e.g. two rows give
		/// "id1\tid2".
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectId;
		/// <summary>
		/// Set by InitData and read in OnPreRender, so a postback whose handler already wrote the
		/// list does not write it again.
		/// </summary>
		private bool _dataWritten = false;
	
		//Page
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.Attendance.AttendanceRuleList));
			MyBanner1.text=HRResource.GetResource("考勤规则","009019032991");			
			try
			{
				Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog ("rs");
			}
			catch(Exception ex)
			{
				// A failed check sends the user to the error page and skips writing the list.
				RedirectErrorPage(this,ex);
				return;
			}						
			// Runs on the first request only; on postbacks the list is written after the click
			// handlers, once.
			if(!IsPostBack)
				InitData();
		}
		//copy
		private void lbCopy_Click(object sender, System.EventArgs e)
		{
			string selectId = hdSelectId.Value.Trim();
			if(selectId.Length>0)
			{
				// One Formula.Copy per selected id; with nothing selected the list is left to
				// OnPreRender.
				foreach(string id in selectId.Split('\t'))
				{
					// Each id must be a Guid string; the Guid constructor throws on anything else.
					Guid formulaID = new Guid(id);
					Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.Copy(formulaID,true);
				}
				InitData();
			}
		}
		//Delete
		private void lbDelete_Click(object sender, System.EventArgs e)
		{
			string selectId = hdSelectId.Value.Trim();
			if(selectId.Length>0)
			{
				try
				{
					//开始事务
					Kingdee.ERP.HRMS.Common.RunInTransaction trans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
					// DoDelete reads hdSelectId itself, which is why it fits the parameterless
					// RunInTransactionDelegate.
					RunInTransactionDelegate method= new RunInTransactionDelegate(DoDelete);
					
					trans.Run(method);
					trans.Dispose();

					// Reached only when trans.Run returns normally; after a failure OnPreRender
					// writes the list instead.
					InitData();

				}
				catch(System.Exception error)
				{
					// A new Guid as the script key keeps each notice block distinct; the exception
					// message goes in as the detail text.
					Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice","",HRResource.GetResource("删除失败！","009019027882"),error.Message));
				}
			}
		}

		private void DoDelete()
		{
			string selectId = hdSelectId.Value.Trim();
			foreach(string id in selectId.Split('\t'))
			{
				Guid formulaID = new Guid(id);
				// The first referenced formula ends the loop with an exception naming it through
				// the {0} placeholder; ids before it have already been passed to Delete.
				if(IsRef(formulaID))
				{
					string msg = HRResource.GetResource("公式[{0}]已被引用！","009019033009");
					Kingdee.ERP.HRMS.BusinessFacade.Library.Formula f = Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.GetFormula(formulaID);
					msg = string.Format(msg,f.Name);
					throw new Exception(msg);
				}
				else
					Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.Delete(formulaID);
			}
		}
		//REFRESH
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// 判断是否被引用
		/// </summary>
		/// <param name="id">val id</param>
		/// <returns>Return true if ud is ref;otherwise retrun false</returns>
		private bool IsRef(Guid id)
		{
			return false;
		}

		private bool InitData()
		{			
			bool isSuccess = false;
			// Stays empty when any step fails, so the error path writes an empty string while
			// ltscript opens the error dialog.
			string parkCode="";			
			LedgerDataDispose DataDisposeObj = new LedgerDataDispose();		
			
			try
			{
				//取得数据源
				DataTable dt = GetDataSource();                                                 
			
				// Pipe-separated, one entry per DataTable column in order ID, Sequence, Name,
				// Desc; the ID column gets width 0.
				DataDisposeObj.ColHead =HRResource.GetResource("标识|序 号|名    称|备    注|","009019033010");
				DataDisposeObj.ColWidth = "0|80|200|400|";
				DataDisposeObj.ColAlign = "0|0|0|0|";
				
				parkCode = DataDisposeObj.Parking(dt);
			}
			catch (System.Exception e)
			{
				// 操作数据时发生错误。
				string m_ErrMsg = Server.UrlEncode(HRResource.GetResource("取数失败！","009019031832"));
				string m_DetailMsg =  Server.UrlEncode(e.Message);
				// Message and detail are URL-encoded and joined by '~' into the single ErrMsg
				// query value.
				string m_URL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+m_ErrMsg+"~"+m_DetailMsg;
				ltscript.Text = "MsgWindow(\""+m_URL+"\",'"+HRResource.GetResource("取数失败！","009019031832")+"');";
			}
			finally
			{
				DataDisposeObj = null;
			}
			// Set even after a failure, so OnPreRender does not retry in the same request.
			_dataWritten = true;
			Response.Write(parkCode);
			return isSuccess;
		}	

		private DataTable GetDataSource()
		{
			DataTable dt = new System.Data.DataTable("data");
			DataColumn dc =  new System.Data.DataColumn("ID", System.Type.GetType("System.String"));
			DataColumn dc0 = new DataColumn("Sequence",System.Type.GetType("System.String"));
			DataColumn dc1 = new DataColumn("Name",System.Type.GetType("System.String"));
			DataColumn dc2 = new DataColumn("Desc",System.Type.GetType("System.String"));

			dt.Columns.Add(dc);
			dt.Columns.Add(dc0);
			dt.Columns.Add(dc1);
			dt.Columns.Add(dc2);

			System.Collections.ArrayList list = Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.List(_type);
			for(int i=0;i<list.Count;i++)
			{
				Kingdee.ERP.HRMS.BusinessFacade.Library.Formula formula = ((Kingdee.ERP.HRMS.BusinessFacade.Library.Formula)list[i]);				
				DataRow dr = dt.NewRow();
				
				dr["ID"]= formula.Id.ToString();
				// Sequence is the 1-based position in the list from Formula.List, so the third
				// formula shows "3".
				dr["Sequence"]=(i+1).ToString();
				dr["Name"]= formula.Name.ToString();
				dr["Desc"]= formula.Desc.ToString();
				dt.Rows.Add(dr);
			}

			return dt;
		}
		protected override void OnPreRender(EventArgs e)
		{
			// Covers postbacks where no handler wrote the list: a refresh click, a copy or delete
			// with nothing selected, or a delete that threw.
			if(IsPostBack && !_dataWritten)
				InitData();
			base.OnPreRender(e);
		}
		protected override void OnInit(EventArgs e)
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
			this.lbCopy.Click += new System.EventHandler(this.lbCopy_Click);
			this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
		}
	}
}
