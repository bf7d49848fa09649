/*
 * Builds and shows a talent phase list report from a saved query schema. GetDataSource takes the
 * schema named by the Type parameter and prepends five applicant and phase columns to its SELECT.
 * It turns the '~'-separated advanced conditions into filter clauses, splices them in before any
 * ORDER clause, and runs the query. Page_Load binds the result to the HRPrint ledger and derives
 * header text and column widths from the column names. A failed query returns null, which makes
 * the page alert and go back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	///		TRMPhaseList 的摘要说明。
	/// </summary>
	public class TRMPhaseList : Kingdee.HR.Base.KDBasePage
	{
		protected HRPrint myLedger;
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		/// <summary>
		/// Permission range codes kept in ViewState across postbacks; the getter returns an empty
		/// string until the value is set on the first load.
		/// </summary>
		protected string RangesCode
		{
			get
			{
				if(this.ViewState["RangesCode"] == null)
				{
					return string.Empty;
				}
				return this.ViewState["RangesCode"].ToString();
			}
			set
			{
				this.ViewState["RangesCode"] = value;
			}
		}

		#region Web 窗体设计器生成的代码

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(TRMPhaseList));
			this.MyBanner1.text=HRResource.GetResource("高级人才列表", "009039047735");
			if (!IsPostBack)
			{
				this.RangesCode=WebUtils.GetPermissionCode(new Guid[]{new Guid("31aa6e0a-1823-445e-9722-8331d77dd1cc")});
				DataTable dt;
				dt=this.GetDataSource();
				if(dt==null)
				{ 
					
					string s="<script>alert('"+HRResource.GetResource("没有符合要求的结果，请重新查询?", "009039047763")+"'); window.history.back();</script>"; 
					this.Response.Write(s); 
					// Response.End stops the page here, so the column code below never sees a null
					// table.
					Response.End(); 
				}
				this.myLedger.DataSource=dt;
				string h="";
				string w="";
				// Headers and widths are joined with '|' and a trailing '|'. Names up to 11
				// characters get 16 per character and longer ones get 8, so "Name" is 64 and a
				// 12-character name is 96.
				for(int i=0;i<dt.Columns.Count;i++)
				{
					h=h+dt.Columns[i].ColumnName;
					h=h+"|";

					if(dt.Columns[i].ColumnName.Length<=11)
						w=w+(dt.Columns[i].ColumnName.Length*16).ToString();
					else
						w=w+(dt.Columns[i].ColumnName.Length*8).ToString();
					w=w+"|";
				}
				// This count equals the number of columns GetDataSource prepends to the select
				// list.
				this.myLedger.HideColsCount=5;
				this.myLedger.FixedCols =7;
				this.myLedger.ShowOrder=true;
				this.myLedger.Tag=HRResource.GetResource("高级人才列表", "009039047735");
				this.myLedger.HeaderText=h;
				// FieldText and ItemWidthText drop the trailing '|', but HeaderText keeps it. With
				// zero columns, Substring(0,-1) would throw.
				this.myLedger.FieldText=h.Substring(0,h.Length-1);
				this.myLedger.ItemWidthText=w.Substring(0,w.Length-1);
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside the quoted SQL literals built below, so
		/// O'Neil becomes O''Neil; null stays null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			if(value==null)
				return null;
			return value.Replace("'","''");
		}

		private DataTable GetDataSource()
		{
			string Sql, advance;
			SchemaSession session = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
			XmlDocument xmlDoc = session.SchemaContent;
			SchemaContentParser parser=new SchemaContentParser(xmlDoc, true);
			Sql=parser.Sql;
			advance=parser.Advance.InnerText;
			//判断是否含有关键字WHERE
			bool isHaveWhere=(Sql.IndexOf("WHERE")==-1)?false:true;
			//判断文字中为是否含有ORDER字段
			bool isHaveOrder=(Sql.IndexOf("ORDER")==-1)?false:true;
			//添加任职人字段
			string InsertlStr=" v_Report_TRMInfo.ApplicantID,v_Report_TRMInfo.PositionPhaseID,v_Report_TRMInfo.ApplicantName,v_Report_TRMInfo.PhaseTypeName,v_Report_TRMInfo.PositionID,";
			// Inserting at IndexOf("SELECT")+7 places the columns after "SELECT" and one more
			// character, and their trailing comma joins the existing select list. The WHERE and
			// ORDER checks above are case-sensitive substring tests.
			string sb = Sql.Insert(Sql.IndexOf("SELECT")+7,InsertlStr);
			
			string[] ar=null;//临时数组用于存储条件
			// The advanced text must split into at least ten parts because ar[9] is read; a value
			// of "1" there adds an IS NULL alternative to each filter.
			ar=advance.Split('~');
			string strUnitCodeRangeWhere="";
			bool blnHasNull=false;
			if(ar[9]=="1")
				blnHasNull=true;
			//设置部门权限范围
			strUnitCodeRangeWhere="";
			// When ar[0] is "0", unit codes come from the user's permissions; otherwise they come
			// from the comma list in ar[2]. Each code becomes a prefix LIKE, OR-ed inside one AND
			// group, so codes 01,02 give AND ( (UnitCode Like '01%') OR (UnitCode Like '02%') ),
			// and an empty list adds nothing.
			if(ar[0]=="0")
			{
				Guid permCode=new Guid("31aa6e0a-1823-445e-9722-8331d77dd1cc");
				string[] UsrRanges=WebUtils.GetUserPermissionRanges(permCode);
				for(int i=0;i<UsrRanges.Length;i++)
				{
					if(i==0)
						strUnitCodeRangeWhere=" AND (";
					else
						strUnitCodeRangeWhere+=" OR ";
					strUnitCodeRangeWhere=strUnitCodeRangeWhere+" ( v_Report_TRMInfo.UnitCode Like '" + EscapeSql(UsrRanges[i]) + "%') ";
				}
				if(strUnitCodeRangeWhere!="")
				{
					if(blnHasNull)
						strUnitCodeRangeWhere=strUnitCodeRangeWhere+" OR (v_Report_TRMInfo.UnitCode IS NULL))";
					else
						strUnitCodeRangeWhere=strUnitCodeRangeWhere+" )";
				}
			}
			else if(ar[2]!="")
			{
				string[] ar1=ar[2].Split(',');
				for(int i=0;i<ar1.Length;i++)
				{
					if(i==0)
						strUnitCodeRangeWhere=" AND (";
					else
						strUnitCodeRangeWhere+=" OR ";
					strUnitCodeRangeWhere=strUnitCodeRangeWhere+" ( v_Report_TRMInfo.UnitCode Like '" + EscapeSql(ar1[i]) + "%') ";
				}
				if(strUnitCodeRangeWhere!="")
				{
					if(blnHasNull)
						strUnitCodeRangeWhere=strUnitCodeRangeWhere+" OR (v_Report_TRMInfo.UnitCode IS NULL))";
					else
						strUnitCodeRangeWhere=strUnitCodeRangeWhere+" )";
				}
			}

			//职位
			string strPositionWhere="";
			// When ar[3] is "0", the filter keeps position names containing ar[4]; when it is "1"
			// with a non-empty ar[6], it matches any listed PositionID.
			if(ar[3]=="0")
				if(blnHasNull)
					strPositionWhere=" AND (v_Report_TRMInfo.PositionName like '%"+EscapeSql(ar[4])+"%' OR v_Report_TRMInfo.PositionName IS NULL)" ;
				else
					strPositionWhere=" AND v_Report_TRMInfo.PositionName like '%"+EscapeSql(ar[4])+"%'" ;
			else if(ar[3]=="1" && ar[6]!="")
			{
				string[] ar1=ar[6].Split(',');
				for(int i=0;i<ar1.Length;i++)
				{
					if(i==0)
						strPositionWhere=" AND (";
					else
						strPositionWhere+=" OR ";
					strPositionWhere=strPositionWhere+" (v_Report_TRMInfo.PositionID='" + EscapeSql(ar1[i]) +"') ";
				}
				if(strPositionWhere!="")
				{
					if(blnHasNull)
						strPositionWhere=strPositionWhere+" OR (v_Report_TRMInfo.PositionID IS NULL))";
					else
						strPositionWhere=strPositionWhere+")";
				}
			}
			string StrName="";
			if(ar[7]!="")
				StrName=" AND v_Report_TRMInfo.ApplicantName like '%" + EscapeSql(ar[7]) + "%'";

			string strPhaseType="";
			int phaseTypeID;
			// Only values that parse as integers reach the clause, so ar[8] is never copied into
			// the SQL as text.
			if(ar[8]!="" && int.TryParse(ar[8], out phaseTypeID))
				if(blnHasNull)
					strPhaseType=" AND (v_Report_TRMInfo.PhaseTypeID=" + phaseTypeID.ToString() + " OR v_Report_TRMInfo.PhaseTypeID IS Null)";
				else
					strPhaseType=" AND (v_Report_TRMInfo.PhaseTypeID=" + phaseTypeID.ToString() + ")";

			//添加条件

			string temWhere=strUnitCodeRangeWhere+strPositionWhere+StrName+strPhaseType;
			// Every clause starts with " AND". When the base query has no WHERE, text up to and
			// including the first "AND" is dropped and WHERE is put in front, so " AND x AND y"
			// becomes " WHERE  x AND y".
			if (!isHaveWhere && temWhere!="")
			{
				if(temWhere.IndexOf("AND") !=-1)
					temWhere=temWhere.Substring((temWhere.IndexOf("AND")+3) ,(temWhere.Length-1)- (temWhere.IndexOf("AND")+2)) ;
				temWhere=" WHERE "+temWhere;
			}
			temWhere = temWhere + "\n";
			// Without ORDER, the filters go at the end followed by a default sort; with ORDER,
			// they are inserted just before it so the sort stays last.
			if (!isHaveOrder)
			{
				sb = sb.Insert(sb.Length ,temWhere);
				string strOrderBy=" Order by v_Report_TRMInfo.PositionCode,v_Report_TRMInfo.PhaseTypeID,v_Report_TRMInfo.CreateDate ";
				sb = sb.Insert(sb.Length,strOrderBy);
			}
			else
				sb = sb.Insert(sb.IndexOf("ORDER"),temWhere);
			DataTable myDataTable;
			IDbDataParameter[] paras = new IDbDataParameter[0];
			try
			{
				// Runs with read-uncommitted isolation and an empty parameter array; any exception
				// returns null to Page_Load.
				DbUtils.RunSelectCommand(sb, Isolation.ReadUncommitted, out myDataTable,paras);
			}
			catch
			{
				return null;
			}
			//读入存储数据集
			return myDataTable;
		}

		#region 代码生成
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#endregion
	}
}
