/*
 * Lets a user reorder the employees attached to one position and saves the new order. Page_Load
 * reads the position from the query string and keeps it in view state. It builds a read-only table
 * with a header row and one row per employee, and each row ID encodes the employee ID, the
 * temporary transfer type and the row's place in the list. The save click reads the hidden
 * sortValue field as row IDs in the chosen order, turns them into index_ updates and closes the
 * window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// EmployeeSort 的摘要说明。
	/// </summary>
	public class EmployeeSort : KDBasePage
	{
		protected LinkButton lbsave;
		protected Table empTable;
		protected HtmlInputHidden sortValue;
		/// <summary>
		/// Stored as a string in view state so the position survives postbacks; Guid.Empty means
		/// none was given.
		/// </summary>
		private Guid PositionID {
			get{
				if(ViewState["PositionID"]==null)
				{
					return Guid.Empty;
				}
				else
				{
					return new Guid(ViewState["PositionID"].ToString());
				}
			}
			set{
				ViewState["PositionID"]=value.ToString();
			}
		}
		protected Literal ltScript;
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(EmployeeSort));
			// This local variable shadows the property, which is why the assignment below goes
			// through this.
			string PositionID = Request.QueryString["positionid"];
			if (PositionID!=null && PositionID != "")
			{
				this.PositionID = new Guid(PositionID);
				GenerateTable(this.PositionID);
			}
		}		
		private void BuildControlHeader()
		{
			TableRow tr =new TableRow();
			// The header row gets the empty Guid as its ID, keeping it distinct from employee
			// rows, whose IDs carry underscores and a counter.
			tr.ID = Guid.Empty.ToString();
			tr.CssClass="DataListTitle";
			tr.Height = new Unit("28px");

			TableCell tc1 = new TableCell();
			tc1.Width=new Unit("20%");
			tc1.BorderWidth = new Unit("1px");
			tc1.Text = HRResource.GetResource("顺序号", "009019029580");
			tc1.Attributes.Add("Align","center");
			tr.Cells.Add(tc1);

			TableCell tc2 = new TableCell();
			tc2.BorderWidth = new Unit("1px");
			tc2.Width=new Unit("80%");			
			tc2.Attributes.Add("Align","center");
			tc2.Text = HRResource.GetResource("姓名", "009019027988");
			tr.Cells.Add(tc2);

			empTable.Rows.Add(tr);
			tr = null;
		}
		private void GenerateTable(Guid positionid)
		{
			BuildControlHeader();
			DataTable dtable = Employee.GetEmployeeListByPositionID(positionid);
			int x = 1;
			TableRow tr;
			foreach(DataRow dr in dtable.Rows)
			{
				tr = new TableRow();
				// x is the one-based display order; even rows get the grey shade and odd rows
				// white.
				if(x%2==0)
				{
					tr.Style.Add("background-color","#EFF3F4");
				}
				else
				{
					tr.Style.Add("background-color","#FFFFFF");
				}
				tr.Height = new Unit("20px");
				// Row IDs take the form EM_ID_TempTransferType_x, or EM_ID__x when there is no
				// transfer type, so the third employee "A" with no type gets "A__3". The save
				// handler splits on '_' and relies on this layout.
				if(dr["TempTransferType"]!=null && dr["TempTransferType"].ToString() != string.Empty)
				{
					tr.ID = dr["EM_ID"].ToString()+"_"+dr["TempTransferType"].ToString()+"_"+x;
				}
				else
				{
					tr.ID =dr["EM_ID"].ToString() +"__"+x;
				}
				
				
				TableCell tc1 = new TableCell();
				tc1.Attributes.Add("align","center");
				
				
								
				TextBox txt = new TextBox();
				txt.CssClass = "kdtext5";
				txt.ID=dr["EM_ID"].ToString()+"_"+x+"_textBox";
				txt.Text=x.ToString();
				txt.ReadOnly=true;
				txt.Attributes.Add("onfocusout","onTextChange('"+tr.ID+"')");

				
						
				tc1.BorderWidth = new Unit("1px");
				x++;
				
				tc1.Controls.Add(txt);
				tr.Cells.Add(tc1);				
				TableCell tc2 = new TableCell();				
				tc2.Text = HttpUtility.HtmlEncode(dr["EmployeeName"].ToString());
				tc2.Attributes.Add("align","center");
				tc2.BorderWidth = new Unit("1px");
				tr.Cells.Add(tc2);
				tr.Attributes.Add("onclick","f_rowOnClick('"+tr.ID+"')");				
				empTable.Rows.Add(tr);
				tr = null;
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			lbsave.Click += new EventHandler(lbsave_Click);
		}
		#endregion

		private void lbsave_Click(object sender, EventArgs e)
		{
			if(sortValue.Value!="")
			{
				string t = sortValue.Value;
				// Each '!'-separated entry is a row ID, and its place in the list becomes index_
				// 1, 2, 3 and so on.
				string[] ids = t.Split('!');
				int xh =1;
				string strSql = "";
				foreach(string k in ids)
				{
					string[] s = k.Split('_');
					string emId = s[0].Replace("'", "''");
					// An empty second part, as when "A__3" splits into A, an empty string and 3,
					// matches rows whose TempTransferType is null; otherwise the type must match.
					if(s[1]!=null && s[1].ToString() != string.Empty)
					{
                        strSql = "UPDATE Org_position_employee SET index_='" + xh.ToString() + "' WHERE PositionID='" + PositionID.ToString() + "' AND EMID='" + emId + "' AND TempTransferType='"+s[1].Replace("'", "''")+"'";
					}
					else
					{
                        strSql = "UPDATE Org_position_employee SET index_='" + xh.ToString() + "' WHERE PositionID='" + PositionID.ToString() + "' AND EMID='" + emId + "' AND TempTransferType is null";
					}
					DbUtils.RunCommand(strSql, new IDbDataParameter[0]);
					xh ++;
				}
			}
			// This is set whether or not any entries were submitted, so the dialog returns true
			// and closes.
			ltScript.Text="rtnValue=true;window.close();";
		}
	}
}
