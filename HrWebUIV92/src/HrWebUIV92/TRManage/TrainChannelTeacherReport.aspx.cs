/*
 * Shows a printable report of training channels and their teachers, built from a saved query.
 * GetDataSource takes the select, where, order and advanced-where pieces from the SchemaSession
 * named by the Type query value. It adds an optional channel or teacher id filter and reads view
 * v_HR_TrainChannelTeacher at read-uncommitted isolation. Init_HRPrint runs only on first load. It
 * passes the table to the myLedger print control and derives the header, field and width strings
 * from the column names. A null table ends the response with an alert script instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using DataAccessFacade = Kingdee.ERP.HRMS.Data.DbUtils;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// Summary description for TrainChannelTeacherReport.
	/// </summary>
	public class TrainChannelTeacherReport : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger ;
        protected System.Web.UI.WebControls.Literal ltscript ;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(TrainChannelTeacherReport));
			MyBanner1.text = HRResource.GetResource("培训渠道讲师报表", "009039045507"); 
            // Cleared on each request so that earlier script in the literal is not sent again.
            ltscript.Text = "";		
			if(!IsPostBack)
			{
				Init_HRPrint();
			}	
		}	

		private void Init_HRPrint()	
		{
			//初始化HRPrint 

			Kingdee.ERP.HRMS.KDHRWebControls.HRPrint printReport = myLedger;
			
			DataTable dt = GetDataSource();
			// Response.End stops the request here, so the code below never receives a null table.
			if( dt == null)
			{			
				string sdr = "<script>alert('" +HRResource.GetResource("没有符合要求的结果，请重新查询！ ","009039045508")+ "'); close();</script>";
				
				Response.Write(sdr);
				Response.End();

			}

			printReport.DataSource = dt;

			string printHeader="";
			string printItemWidth="";
			// Each column appends its name plus "|" and a width of 20 per name character. Columns
			// ID and Name give "ID|Name|" and "40|80|".
			for(int Index=0;Index<dt.Columns.Count;Index++)
			{
				printHeader +=dt.Columns[Index].ColumnName;
				printHeader +="|";
				printItemWidth +=(dt.Columns[Index].ColumnName.Length*20).ToString();
				printItemWidth +="|";
			}
			//隐藏最后边的两列
			printReport.HideColsCount =2;
			printReport.ShowOrder = true;
			printReport.Tag = HRResource.GetResource("培训渠道讲师报表", "009039045507");
			printReport.HeaderText =printHeader;
			// FieldText and ItemWidthText drop the trailing "|", while HeaderText keeps it.
			printReport.FieldText =printHeader.Substring(0,printHeader.Length-1);
			printReport.ItemWidthText = printItemWidth.Substring(0,printItemWidth.Length-1);
		}
		
		private DataTable GetDataSource()
		{
			string strSqlSelect = "";
			string strSqlWhere = "";
			string strSqlOrder = "";
			string strSqlAdvanceWhere = "";
					
			SchemaSession ss = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
			// Empty pieces fall back to all columns, the always-true "1 <> 2" and ordering by
			// Name. A custom select list is prefixed with ID and TeacherID.
			strSqlSelect =(ss.SqlSelect == "")?"*":" v_HR_TrainChannelTeacher.ID,v_HR_TrainChannelTeacher.TeacherID, "+ss.SqlSelect;
			strSqlWhere = (ss.SqlWhere == "")? "1 <> 2":ss.SqlWhere;			
			strSqlOrder = (ss.SqlOrder == "")? " Order By v_HR_TrainChannelTeacher.Name ":" Order By "+ss.SqlOrder;
			strSqlAdvanceWhere = ss.SqlWhereAdvance;


			string strQuerySql = "";

		
			#region 处理多选组织单元和人
			// The advanced string splits on "~". Part 0 picks the mode, part 1 holds the channel
			// list and part 2 the teacher list, each as text before ";" followed by
			// comma-separated ids. For "channel~x;A,B~y;" the filter becomes " AND ( ( …ID='A')
			// OR  ( …ID='B') ) ".
			string[] strArray_SqlAdvance = strSqlAdvanceWhere.Split('~');	
			
			//strSqlWhere_A：渠道
			string strSqlWhere_A = "";
			//strSqlWhere_B：讲师
			string strSqlWhere_B = "";
			

			// The two modes are exclusive, so at most one id filter is built. An empty id list
			// adds no filter.
			if(strArray_SqlAdvance[0] == "channel")
			{
				
				string[] channelArray = strArray_SqlAdvance[1].Split(';');

				//不为空，开始做条件				
				if (channelArray[1] != "")				
				{
					string[] UnitIds = channelArray[1].Split(',');
					for (int i = 0; i < UnitIds.Length; i++)
					{
						if (strSqlWhere_A == "")
						{
							strSqlWhere_A = " AND (";
						}
						else
						{
							strSqlWhere_A += " OR ";
						}
						strSqlWhere_A += " ( v_HR_TrainChannelTeacher.ID='"+UnitIds[i].Replace("'", "''")+"') ";
					}

					if (strSqlWhere_A != "")
					{
						strSqlWhere_A += ") ";
					}
				}
			}
			else if(strArray_SqlAdvance[0] == "teacher")
			{
				
				string[] teacherArray = strArray_SqlAdvance[2].Split(';');
				//不为空，开始做条件				
				if (teacherArray[1] != "")				
				{
					string[] UnitIds = teacherArray[1].Split(',');
					for (int i = 0; i < UnitIds.Length; i++)
					{
						if (strSqlWhere_B == "")
						{
							strSqlWhere_B = " AND (";
						}
						else
						{
							strSqlWhere_B += " OR ";
						}
						strSqlWhere_B += " ( v_HR_TrainChannelTeacher.TeacherID='"+UnitIds[i].Replace("'", "''")+"') ";
						
					}

					if (strSqlWhere_B != "")
					{
						strSqlWhere_B += ") ";
					}
				}
			}

			#endregion
			
			// The session where clause is wrapped in parentheses so that any OR inside it stays
			// separate from the appended AND id filter.
			strQuerySql = "Select "+strSqlSelect+" From v_HR_TrainChannelTeacher "+
				" Where ("+strSqlWhere+") "+strSqlWhere_A+strSqlWhere_B+strSqlOrder;			
			
			DataTable dt;
			// Read-uncommitted isolation means rows from unfinished transactions can appear in the
			// report.
			DataAccessFacade.RunSelectCommand(strQuerySql,Kingdee.ERP.HRMS.Data.Isolation.ReadUncommitted,out dt);

			return dt;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
