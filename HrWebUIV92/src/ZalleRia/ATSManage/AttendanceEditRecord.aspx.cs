/*
 * Shows the logged-in employee's own card-supplement records for attendance days picked on another
 * page. That page passes 1-based row numbers in SelectedRows, and the days themselves come from
 * the "AttendDay" table held in the session. GetEmpAttendDay turns the row numbers into dates,
 * GetEmpEditAttend queries the records for those dates, and BindDataSrc configures the print grid
 * from the resulting columns. Those three steps run only on the first load and only in that order,
 * because each one fills the field the next one reads.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.UserControls;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace ZalleRia.ATSManage
{
	/// <summary>
	/// 职员补签卡
	/// </summary>
	public class AttendanceEditRecord : KDBasePage
	{
		#region 服务器控件
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected LinkButton lbFilter;
		protected HRPrint myLedger;
		protected HtmlInputHidden hdEmpId;
		protected HtmlInputHidden hdSelRows;
		#endregion

		#region 私有变量
		/// <summary>
		/// Set on every request from the current user's owner, before any query uses it.
		/// </summary>
		private Guid _empId;
		/// <summary>
		/// Remains null unless the session holds the "AttendDay" table; a null value makes
		/// Page_Load skip the query and the binding.
		/// </summary>
		private System.DateTime[] _selectedAttendDay;
		private Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User _currentUser;
		private DataTable _queryResult;
		#endregion

		#region 事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(AttendanceEditRecord));
			MyBanner1.text = HRResource.GetResource("职员补签卡记录", "009019033307");

			_currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(this.User.Identity.Name);
			// The employee id is also written to a hidden field so that client script has access
			// to it.
			hdEmpId.Value = _currentUser.Owner.ID.ToString();
			_empId = _currentUser.Owner.ID;
			
			string selectedRows;
			if (!IsPostBack)
			{
				if (Request.QueryString["SelectedRows"] != null && Request.QueryString["SelectedRows"].ToString() != "")
				{
					selectedRows = Request.QueryString["SelectedRows"].ToString();
					//根据传过来的行索引找出相应的考勤日期,存进 ArrayList
					GetEmpAttendDay(selectedRows);
				}
				if(_selectedAttendDay != null)
				{
					GetEmpEditAttend();
					BindDataSrc();
				}
			}
		}

		#endregion

		#region 私有方法
		/// <summary>
		/// 根据选中行数找出相应考勤日期
		/// </summary>
		/// <param name="selectedRows"></param>
		private void GetEmpAttendDay(string selectedRows)
		{
			if (Session["AttendDay"] != null)
			{
				//获取数据表
				System.Collections.ArrayList arrtempday = new ArrayList();
				DataTable dttempday = (DataTable)Session["AttendDay"];
				// Row numbers are 1-based, so "2,5," reads table rows 1 and 4. Blank pieces, such
				// as the one after a trailing comma, are skipped.
				string[] selectedRow = selectedRows.Split(new char[1] { ',' });
				foreach (string row in selectedRow)
				{
					if (row.Trim() != "")
					{
						arrtempday.Add(Convert.ToDateTime(dttempday.Rows[Convert.ToInt32(row) - 1]["FAttendDay"]));
					}
				}
				// The ArrayList is copied into a typed DateTime array, which is the form
				// GetMyEmpEditAttend takes.
				_selectedAttendDay = new DateTime[arrtempday.Count];
				for (int i = 0; i < _selectedAttendDay.Length; i++)
				{
					_selectedAttendDay[i] = Convert.ToDateTime(arrtempday[i]);
				}
			}
		}

		private void GetEmpEditAttend()
		{
			EmpEditAttendManage empManage = new EmpEditAttendManage();
			//根据返回的考勤日期进行 IN查询
			_queryResult = empManage.GetMyEmpEditAttend(_empId, _selectedAttendDay);
			// Both removals use index 0. After the first column is removed, the original second
			// column moves to index 0 and the second call removes it.
			_queryResult.Columns.RemoveAt(0);//将加签日期移除
			_queryResult.Columns.RemoveAt(0);//将批准日期移除
		}

		private void BindDataSrc()
		{
			HRPrint printSource = this.myLedger;
			printSource.DataSource = _queryResult;
			bool isEnglish = false;
			if (CultureName.ToLower() == "en")
				isEnglish=true;
			
			string headText = "";
			string fieldText = "";
			// One pipe-delimited header and width entry is built per column, using the column name
			// as the header text.
			for (int i = 0, j = _queryResult.Columns.Count; i < j; i++)
			{
				headText += _queryResult.Columns[i].ColumnName;
				headText += "|";
				if (isEnglish)
				{
					// The width scales with the length of the column name: a 7-character name
					// gives 70 in English and 140 otherwise.
					fieldText += (_queryResult.Columns[i].ColumnName.Length * 10).ToString();
				}
				else
				{
					fieldText += (_queryResult.Columns[i].ColumnName.Length*20).ToString();
				}
				fieldText += "|";
			}
			printSource.FixedCols= 3;
			printSource.ShowOrder = true;
			printSource.Tag = HRResource.GetResource("职员补签卡记录", "009019033307");
			printSource.HeaderText = headText;
			// The trailing "|" is trimmed for the field list and the widths, while HeaderText
			// keeps it.
			printSource.FieldText = headText.Substring(0, headText.Length - 1);
			printSource.ItemWidthText = fieldText.Substring(0, fieldText.Length - 1);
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

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
