/*
 * Shows one employee's training record in an HRPrint ledger. The employee comes from the
 * EmployeeID query value when it is present, and otherwise from the logged-in user. The name, unit
 * and primary position are copied into protected fields. When no employee resolves, the page
 * redirects to an error page with an encoded message. On the first load the ledger receives the
 * table from GetPersonalTrainingNoteList for m_emid, and its header and field lists are built from
 * the table's column names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using WorkflowBF.Base;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Data;
using System.Data.SqlClient;
using System.Resources;

//导入个人相关资料组件
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.DataSettingSystem;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// EmpTrainingLogListNew 的摘要说明。
	/// </summary>
	public class EmpTrainingLogListNew : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Guid m_emid;	
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(EmpTrainingLogListNew));
			this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("个人培训记录","009039044430");
	
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee e1 = null;
			
			//当是员工的时候
			if (this.Request["EmployeeID"] == null)
			{
				// When CurrentEmployee is null the fields stay unset and the null check below
				// sends the user to the error page.
				e1 = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee;

				if (e1 != null)
				{
					m_emid = e1.ID;
					empname	 = e1.Name;
					unitname = e1.OrgUnitName;
					positionname = e1.PrimaryPosition.Name;
				}
			}
			else
			{
				m_emid =new System.Guid(this.Request["EmployeeID"]);
                e1 = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(m_emid);
				empname	 = e1.Name;
				unitname = e1.OrgUnitName;
				positionname = e1.PrimaryPosition.Name;

			}

			// The cast to Employee has no effect; this is a plain test for e1 being null.
			if(e1 == null as Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee)
			{
				string errorUrl = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
				errorUrl += Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource( "此员工ID有误，操作无效！","009039044428"));
				Response.Redirect(errorUrl);
			}
		
			if (!IsPostBack)
			{
				Init_HRPrint();
			}
		}

		private void Init_HRPrint()
		{
			
			HRPrint hrlist	=	this.myLedger;
			DataTable data	=	GetDataSource();
			hrlist.DataSource				=	data;
			string header 	="";
			string keys		="";
			// Each column name is followed by '|', e.g. columns A and B give "A|B|". HeaderText
			// keeps the trailing bar, while FieldText and ItemWidthText drop it.
			for(int i=0; i < data.Columns.Count;i++)
			{
				header			+=	data.Columns[i].ColumnName;
				header			+=	"|";
			}
			// The widths are a fixed list, taken in order against the columns by position.
			keys	=	"50|50|110|60|180|150|100|150|125|100|100|50|100|100|150|150|150|150|100|100|100|100|125|150|150|100|125|150|75|125|100|100|100|100|100|100|100|100|";

			hrlist.HideColsCount		=	2;
			hrlist.FixedCols			=	6;
			hrlist.ShowOrder			=	true;

			hrlist.Tag	= 	Kingdee.ERP.HRMS.Common.HRResource.GetJSResource("个人培训记录","009039044602");

			hrlist.HeaderText			=	header;
			hrlist.FieldText			=	header.Substring(0,header.Length-1);
			hrlist.ItemWidthText		=	keys.Substring(0,keys.Length-1);			
		}


		/// <summary>
		/// Passes m_emid as text, so Page_Load must have set the employee ID before this runs.
		/// </summary>
		protected System.Data.DataTable GetDataSource()					
		{
			System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote.GetPersonalTrainingNoteList(m_emid.ToString());
			return dt;
		}

		#region Web 窗体设计器生成的代码
		protected string empname;
		protected string unitname;
		protected string positionname;
	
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

		}
		#endregion
	}
}
