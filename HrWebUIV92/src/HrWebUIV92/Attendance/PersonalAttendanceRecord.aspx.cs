/*
 * Builds a client-side grid of one employee's attendance records. On first load, or when the
 * refresh link is clicked, GetDataSource sets sqlWhere and fills m_dtSource. GetTitleRow then
 * builds the pipe-delimited header, loads titleItems and counts m_cols.
 * GetJavascriptStringStatForDept emits one document.dict assignment per record, plus a subtotal
 * row, and a VBScript fragment. The order matters: the subtotal query reuses the sqlWhere that
 * GetDataSource just set, and both row serializers read the titleItems loaded by GetTitleRow. The
 * filter comes from the hidden condition field; without it, the last twelve months for the
 * query-string EM_ID are used.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;

namespace HrWebUIV92.Attendance
{
	public class PersonalAttendanceRecord : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// Read from the query string on every request and copied into the hidden emp_id field, so
		/// it is also posted back.
		/// </summary>
		protected string EM_ID = "";
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden condition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden emp_id;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;

		/// <summary>
		/// m_rows ends as the emitted row count plus one, or 1 when nothing matched; m_cols is the
		/// header column count, starting at 4.
		/// </summary>
		protected int m_rows;
		protected int m_cols;
		protected string m_title;
		protected string m_javascript;
		protected string m_vbscript;

		private System.Data.DataTable m_dtSource;
		protected string m_alignSet;
		protected int m_statType;//0:按日期统计，1:按部门统计，2:按员工统计
		/// <summary>
		/// Cleared on every request and filled by GetDataSource; SumRecord later runs with the same
		/// text, so the subtotal covers exactly the listed records.
		/// </summary>
		protected string sqlWhere;
		/// <summary>
		/// Display item list loaded by GetTitleRow; each row's sys_field_name_ names a record
		/// column, and its order fixes the column order of the header, every data row and the
		/// subtotal.
		/// </summary>
		private System.Data.DataTable titleItems;
		protected System.Web.UI.WebControls.Literal ltscript;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PersonalAttendanceRecord));
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource( "我的考勤记录表","009019033074");

			EM_ID = Request.QueryString["EM_ID"];
			emp_id.Value = EM_ID;

			// Cleared so that an alert queued in ltscript only appears in the response for which
			// the search came back empty.
			sqlWhere = "";
			ltscript.Text = "";
			
			if (!IsPostBack)
			{
				// Runs only on first load, because m_dtSource is a plain field and is not kept
				// across requests; postbacks rebuild it in lbRefresh_Click.
				m_dtSource = this.GetDataSource();
				if (m_dtSource.Rows.Count>0)
				{
					m_title = this.GetTitleRow();
					m_alignSet = this.GetColAlignString(m_dtSource);
					m_javascript = this.GetJavascriptStringStatForDept(m_dtSource);
				}
				else
				{
					// The header is still built; m_rows is set to 1 because
					// GetJavascriptStringStatForDept, which otherwise sets it, is skipped.
					m_title = this.GetTitleRow();
					m_rows = 1;
					ltscript.Text = "alert('"+HRResource.GetResource(" 没有符合要求的结果，请重新查询！  ","009019033076")+"'); ";
				}
			}
		}

		/// <summary>
		/// Repeats the first-load sequence, using whatever the hidden condition field now holds.
		/// </summary>
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			m_dtSource = this.GetDataSource();
			if (m_dtSource.Rows.Count>0)
			{
				m_title = this.GetTitleRow();
				m_alignSet = this.GetColAlignString(m_dtSource);
				m_javascript = this.GetJavascriptStringStatForDept(m_dtSource);
			}
			else
			{
				m_title = this.GetTitleRow();
				m_rows = 1;
				ltscript.Text = "alert('"+HRResource.GetResource(" 没有符合要求的结果，请重新查询！  ","009019033076")+"'); ";
			}			
		}
		
		/// <summary>
		/// Each record becomes rowdata[n] = '&lt;1-based sequence&gt;|&lt;GetRowData&gt;' with
		/// rowid[n] = n, and the subtotal row follows at the next index. With 3 records, the
		/// records take indices 0 to 2 and the subtotal takes index 3. The VBScript branch then
		/// tests lRow = 5, n becomes 4 and m_rows becomes 5.
		/// </summary>
		private string GetJavascriptStringStatForDept(System.Data.DataTable dt)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder vbsb = new System.Text.StringBuilder();

			System.Data.DataRow[] rows = dt.Select("1=1");
			int n = 0;
			for(int i=0; i<rows.Length;i++)
			{
				if (i==0)
				{
					sb.Append("document.dict.rowdata["+n.ToString()+"] = '");
					sb.Append((i+1).ToString()+"|");
					// JavaScriptStringEncode escapes quotes and backslashes, so the row text can
					// sit inside the single-quoted literal.
					sb.Append(System.Web.HttpUtility.JavaScriptStringEncode(this.GetRowData(rows[i])));
					sb.Append("';");
					sb.Append("\n");
					sb.Append("document.dict.rowid["+n.ToString()+"] = "+n.ToString()+";");
					sb.Append("\n");
					n++;
				}
				else
				{
					sb.Append("document.dict.rowdata["+n.ToString()+"] = '");
					sb.Append((i+1).ToString()+"|");
					sb.Append(System.Web.HttpUtility.JavaScriptStringEncode(this.GetRowData(rows[i])));
					sb.Append("';");
					sb.Append("\n");
					sb.Append("document.dict.rowid["+n.ToString()+"] = "+n.ToString()+";");
					sb.Append("\n");
					n++;
				}
			}
			
			//统计记录；
			AttendanceRecord ar = new AttendanceRecord();
			// Only the first row of the SumRecord result is read, so that query must return at
			// least one row.
			System.Data.DataRow[] _rows = ar.SumRecord(sqlWhere).Select("1=1");
			// The label takes the sequence slot and "|||" adds the empty ID and date slots; each
			// title item then adds "|value" and a closing "|" ends the row. Two items give
			// "label||||v1|v2|", which splits like a record row: seq, EM_ID, begin, end, v1, v2.
			sb.Append("document.dict.rowdata["+n.ToString()+"] = '"+HRResource.GetResource("小计","009019030680")+"|||");

			//得到Title的列表
			for(int j=0;j<titleItems.Rows.Count ;j++)
			{
				string fieldName=titleItems.Rows[j]["sys_field_name_"].ToString();
				sb.Append("|");
				
				// Scans every summary column and appends the value of the one whose name equals
				// the title field exactly; with no match, the slot stays empty.
				for(int k1=0;k1<_rows[0].Table.Columns.Count ;k1++)
				{
					string columnName=_rows[0].Table.Columns[k1].ColumnName;

					if(fieldName==columnName)
						sb.Append(_rows[0].Table.Rows[0][k1]);
					else
						sb.Append("");
				}
			}
			
			
			sb.Append("|';");
			sb.Append("\n");
			sb.Append("document.dict.rowid["+n.ToString()+"] = "+n.ToString()+";");
			sb.Append("\n");

			// Written to m_vbscript as a side effect, keyed on grid row n+2, where n is the
			// subtotal's array index.
			vbsb.Append("elseif (lRow = "+ (n+2).ToString()+") then");
			vbsb.Append("\n");
			vbsb.Append("strMsg = GetRowData(lRow -1)");
			vbsb.Append("\n");
			vbsb.Append("clrBack = RGB(223,234,225)");
			vbsb.Append("\n");

			n++;
			m_rows = n+1;

			m_vbscript = vbsb.ToString();
			return sb.ToString();
		}

		/// <summary>
		/// Emits one centring line per column of the data table, numbered from 1; the count follows
		/// the table's columns, not m_cols.
		/// </summary>
		private string GetColAlignString(System.Data.DataTable dt)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i=1;i<=dt.Columns.Count;i++)
			{
				sb.Append(".col("+i.ToString()+").Align = E_LDG_AlignCenter");
				sb.Append("\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Serializes EM_ID, BeginDate and EndDate, then each title item's value in titleItems
		/// order, each followed by "|". Field names are lower-cased, and auditoperator and
		/// auditstatus are mapped to the name and Audit_Status columns. DateTime values use the
		/// server culture's short date; other values are trimmed. Every mapped name must exist as a
		/// column, and the two date columns must hold DateTime values for the casts.
		/// </summary>
		private string GetRowData(System.Data.DataRow row)
		{
			string rowdata = "";
			string name = "";
			object val = row["EM_ID"];
			rowdata += val.ToString().Trim();
			rowdata += "|";

			val = row["BeginDate"];
			rowdata += ((DateTime)val).ToShortDateString();
			rowdata += "|";
			
			val = row["EndDate"];
			rowdata += ((DateTime)val).ToShortDateString();
			rowdata += "|";
			
			for(int i=0;i<titleItems.Rows.Count ;i++)
			{
				name=titleItems.Rows[i]["sys_field_name_"].ToString().ToLower().Trim();
				if(name=="auditoperator")
					name="name";
				if(name=="auditstatus")
					name="Audit_Status";

				val=row[name];
				if(val.GetType().ToString()=="System.DateTime")
				{
					rowdata += ((DateTime)val).ToShortDateString();
				}
				else
				{
					rowdata += val.ToString().Trim();
				}

			
				rowdata += "|";
			}
			
			return rowdata;
		}

		/// <summary>
		/// Reads row nRow of m_dtSource instead of a passed row, and skips title items named em_id,
		/// begindate or enddate, since those three are already written first.
		/// </summary>
		private string GetRowData(int nRow)
		{
			
			AttendanceItemDisplayRecord ar=new AttendanceItemDisplayRecord ();

			string rowdata = "";

			object val = m_dtSource.Rows[nRow]["EM_ID"];
			rowdata += val.ToString().Trim();
			rowdata += "|";
			val = m_dtSource.Rows[nRow]["BeginDate"];
			rowdata += ((DateTime)val).ToShortDateString();
			rowdata += "|";
			val = m_dtSource.Rows[nRow]["EndDate"];
			rowdata += ((DateTime)val).ToShortDateString();
			rowdata += "|";
			string temp="";

			for(int i=0;i<titleItems.Rows.Count ;i++)
			{
				temp=titleItems.Rows[i]["sys_field_name_"].ToString().ToLower().Trim();
				if(temp=="auditoperator")
					temp="name";
				
				if(temp=="auditstatus")
					temp="Audit_Status";

				if(temp!="em_id"&&temp!="begindate"&&temp!="enddate")
				{
					val=m_dtSource.Rows[nRow][temp];
					if(val.GetType().ToString()=="System.DateTime")
					{
						rowdata += ((DateTime)val).ToShortDateString();
					}
					else
					{
						rowdata += val.ToString().Trim();
					}

				
					rowdata += "|";
				}
			}
			
			return rowdata;
		}

		/// <summary>
		/// The header opens with the sequence, employee ID and two date captions, so m_cols starts
		/// at 4 and grows by one per title item; five items give 9. AuditOperator and AuditStatus
		/// are matched case-sensitively here and get fixed captions instead of their name column.
		/// </summary>
		private string GetTitleRow()
		{
			string title = "";
			title += HRResource.GetResource("序号|","009019033077");
			AttendanceItemDisplayRecord ar=new AttendanceItemDisplayRecord ();
		
			// Every row serializer depends on this assignment, so this method must run before
			// them.
			titleItems=ar.GetItemDisplayList();

			title += HRResource.GetResource("员工ID|起始日期|结束日期|","009019033078");
			m_cols=4;
	
			for(int i=0;i<titleItems.Rows.Count ;i++)
				if(titleItems.Rows[i]["sys_field_name_"].ToString()!="AuditOperator"&&titleItems.Rows[i]["sys_field_name_"].ToString()!="AuditStatus")
				{
					string stemp=titleItems.Rows[i]["name"].ToString();
					title +=stemp;
					title += "|";
					m_cols++;

				}
				else
				{
					if(titleItems.Rows[i]["sys_field_name_"].ToString()=="AuditOperator")
					{	
						title +=HRResource.GetResource("审核人|","009019033079");
						m_cols++;
					}

					if(titleItems.Rows[i]["sys_field_name_"].ToString()=="AuditStatus")
					{
						title +=HRResource.GetResource("审核状态|","009019033080");
						m_cols++;
					}

				}
			return title;
		}

		/// <summary>
		/// Doubles single quotes so that a value stays inside the SQL string literal it is placed
		/// in; null becomes an empty string.
		/// </summary>
		private static string EscapeSql(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		/// <summary>
		/// condition is "begin,end,status,empId"; fewer than four comma-separated parts makes
		/// sarray[3] throw. A status other than "2" adds an AuditStatus filter. A record matches
		/// when its BeginDate or its EndDate falls inside the range.
		/// </summary>
		private System.Data.DataTable GetDataSource()
		{
            //个人请假记录审批状态为：0未审核，1已审核，2 未审核已审核状态
			if ((condition.Value != null) && (condition.Value != string.Empty))
			{
				string AllCondition = condition.Value;
				string[] sarray = AllCondition.Split(',');
				if((sarray[2]!="2")) //0,1
					sqlWhere= " HM_EM_Attendance_Records.EM_ID = '"+EscapeSql(sarray[3])+"' " +
					" and ((BeginDate between '" + EscapeSql(sarray[0]) + "' and '" + EscapeSql(sarray[1]) +
					"' ) or (EndDate between'" + EscapeSql(sarray[0]) + "' and '" + EscapeSql(sarray[1]) +
					"' )) and AuditStatus='"+EscapeSql(sarray[2])+"'";
				else
					sqlWhere= " HM_EM_Attendance_Records.EM_ID = '"+EscapeSql(sarray[3])+"' " +
						" and ((BeginDate between '" + EscapeSql(sarray[0]) + "' and '" + EscapeSql(sarray[1]) +
						"' ) or (EndDate between'" + EscapeSql(sarray[0]) + "' and '" + EscapeSql(sarray[1]) +
						"' )) ";
			}
			else
			{
					// The dates are the server's current culture short-date strings, embedded as
					// SQL literals.
					sqlWhere= " HM_EM_Attendance_Records.EM_ID = '"+EscapeSql(EM_ID)+"' " +
						" and ((BeginDate between '" + System.DateTime.Now.AddMonths(-12).ToShortDateString() + "' and '" + System.DateTime.Now.ToShortDateString() +
						"' ) or (EndDate between'" + System.DateTime.Now.AddMonths(-12).ToShortDateString() + "' and '" + System.DateTime.Now.ToShortDateString() +
						"' )) ";
			}
                
			AttendanceRecord ar=new AttendanceRecord();	
			return ar.GetAttendanceRecord(sqlWhere);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
