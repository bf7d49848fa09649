/*
 * Builds a spreadsheet for entering questionnaire results, with one row per questionnaire item and
 * a group of columns per participant. The instance id from the qiid query string is kept in
 * ViewState so it survives postbacks. Init_Spread builds pipe-separated header, field, cell type
 * and width strings that must line up column for column. It then binds the table that
 * GetDataSources fills from each participant's stored replies. When the instance has no
 * participants, the page alerts and closes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Organization.BusinessFacade;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace SylaTro.TRManage
{
	/// <summary>
	/// Summary description for TrainQuestionnaireReplyEdit.
	/// </summary>
	public class TrainQuestionnaireReplyEdit : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
		protected System.Web.UI.WebControls.Literal ltscript;

		protected string QuestionnaireInstanceID
		{
			// Returns an empty string until qiid has been stored; callers compare against empty
			// before parsing it.
			get {if (this.ViewState["InstanceID"]!=null) return this.ViewState["InstanceID"].ToString();return "";}
			set {this.ViewState["InstanceID"]=value;}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(TrainQuestionnaireReplyEdit));
			MyBanner1.text = HRResource.GetResource("调查结果录入", "009039046012");
			if(!IsPostBack)
			{
				// A missing qiid leaves the id empty, yet Init_Spread parses it as a Guid, so this
				// page relies on qiid being supplied.
				if(Request["qiid"] != null && Request["qiid"] != string.Empty)
				{
					this.QuestionnaireInstanceID = Request["qiid"].ToString();
				}

				Init_Spread();
			}
		}

		/// <summary>
		/// 根据问卷中所包含的参与者的列数动态生成评分和评价两列
		/// </summary>
		private void AddEmpReplyColumn()
		{
			// Builds client script that inserts three columns per participant after the ItemID
			// column: a hidden column carrying the empid, then score and evaluation columns of
			// width 10. curColIndex advances once per inserted column.
			DataTable dtEmp=new DataTable();
			if (this.QuestionnaireInstanceID!=string.Empty)	dtEmp=QuestionnaireInstance.GetObject(new Guid(this.QuestionnaireInstanceID));
			if (dtEmp.Rows.Count>0)
			{
				string strScript="";
				strScript+="var curColIndex = GetColIndexByFieldText('ItemID');";
				foreach (DataRow dr in dtEmp.Rows)
				{
					strScript+="fSp_InsertSingleCol(curColIndex,'','"+JsString(dr["empid"].ToString())+"','');curColIndex++;";
					strScript+="fSp_SetColumnHidden(curColIndex - 1);";
					strScript+="fSp_InsertSingleCol(curColIndex,'EmpScore','"+JsString(dr["name"].ToString()+HRResource.GetResource("评分", "009039046013"))+"','float');curColIndex++;";
					strScript+="theForm.KDSpread1.ColWidth(curColIndex - 1) = 10;";
					strScript+="fSp_InsertSingleCol(curColIndex,'EmpEvaluate','"+JsString(dr["name"].ToString()+HRResource.GetResource("评价", "009039046014"))+"','');curColIndex++;";
					strScript+="theForm.KDSpread1.ColWidth(curColIndex - 1) = 10;";
				}
				ltscript.Text=strScript;
			}
		}

		private static string JsString(string value)
		{
			if(value == null)
				return string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if((c < 128 && (char.IsLetterOrDigit(c) || c == ' ')) || (c >= 128 && c != '\u2028' && c != '\u2029'))
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}


		/// <summary>
		/// 初始化表格
		/// </summary>
		private void Init_Spread()
		{
			KDSpread1.Width="100%";
			KDSpread1.Height="100%";
			KDSpread1.ShowSerialColumn = true;
			KDSpread1.AllowSort = true;
			KDSpread1.ShowColHeaders = true;
			KDSpread1.AllowRowMove = true;
			string headtext="";
			string fieldtext="";
			string celltype="";
			string colwidth="";
			KDSpread1.CtrlID="KDSpread1";
			DataTable dtEmp=QuestionnaireInstance.GetObject(new Guid(this.QuestionnaireInstanceID));
			string logid="";
			string pf="";
			string pj="";
			string empname="";
			DataTable dt;
			QuestionnaireInstance qi= new QuestionnaireInstance(new Guid(this.QuestionnaireInstanceID));
			dt = QuestionnaireItem.GetQuestionnaireItemList(qi.QnID);
			// With no items, each participant's group has two columns, score and evaluation;
			// otherwise a logid column comes first. Participant i gets the fields emp_i_pf and
			// emp_i_pj, so two participants here give "|emp_0_pf|emp_0_pj|emp_1_pf|emp_1_pj".
			if (dt.Rows.Count<=0)
			{
				for(int i=0;i<dtEmp.Rows.Count;i++)
				{
					pf="emp_"+i.ToString()+"_pf";
					pj="emp_"+i.ToString()+"_pj";
					empname=dtEmp.Rows[i]["name"].ToString();
					headtext+="|"+empname+HRResource.GetResource("评分", "009039046013")+"|"+empname+HRResource.GetResource("评价", "009039046014");
					fieldtext+="|"+pf+"|"+pj;
					// "=Float" marks the score cell as numeric, while the evaluation cell keeps
					// the default type.
					celltype+="|"+pf+"=Float|"+pj;
					colwidth+="|10|20";
				}
			}
			else
			{
				for(int i=0;i<dtEmp.Rows.Count;i++)
				{
					logid="logid_"+i.ToString();
					pf="emp_"+i.ToString()+"_pf";
					pj="emp_"+i.ToString()+"_pj";
					empname=dtEmp.Rows[i]["name"].ToString();
					headtext+="|"+logid+"|"+empname+HRResource.GetResource("评分", "009039046013")+"|"+empname+HRResource.GetResource("评价", "009039046014");
					fieldtext+="|"+logid+"|"+pf+"|"+pj;
					celltype+="|"+logid+"|"+pf+"=Float|"+pj;
					colwidth+="|5|10|20";
				}
			}
			// The resource supplies two captions joined by a pipe, so the fixed prefix has three
			// columns, item name, item score and ItemID, matching the widths 20|10|5.
			KDSpread1.HeaderText = HRResource.GetResource("问卷题目|题目分数", "009039046015") + "|ItemID" + headtext;
			KDSpread1.FieldText = "ItemName|ItemScore|ItemID"+fieldtext;
			KDSpread1.CellTypes = "ItemName|ItemScore=Float|ItemID" + celltype;
			KDSpread1.ColsWidth ="20|10|5" + colwidth;
			// With no remaining participants there is nothing to enter; an empty table is still
			// bound so the spread renders before the script closes the window.
			if (dtEmp.Rows.Count==0)
			{
				ltscript.Text = "alert('" + HRResource.GetResource("所有参与此次调查的人员都已被取消资格，无结果需要录入！", "009039046016") + "');close();";
				KDSpread1.DataSource = new DataTable();		//为表格绑定数据
				return;
			}
			KDSpread1.DataSource = GetDataSources(dtEmp);
		}

		/// <summary>
		/// Columns are added as ItemID, ItemName, ItemScore, then logid_i, emp_i_pf and emp_i_pj
		/// for each participant; the spread maps them by the field names set in FieldText.
		/// </summary>
		private DataTable GetDataSources(DataTable dtEmp)
		{
			DataTable dtResult=new DataTable();
			if (this.QuestionnaireInstanceID!="")
			{
				QuestionnaireInstance qi= new QuestionnaireInstance(new Guid(this.QuestionnaireInstanceID));
				DataTable dtRess= QuestionnaireItem.GetQuestionnaireItemList(qi.QnID);

				dtResult.Columns.Add("ItemID");
				dtResult.Columns.Add("ItemName");
				dtResult.Columns.Add("ItemScore");		//设定表单中的列必须与绑定源头中的列数相等
				int empcnt=0;
				string logid="";
				string pf="";
				string pj="";
				for(empcnt=0;empcnt<dtEmp.Rows.Count;empcnt++)
				{
					logid="logid_"+empcnt.ToString();
					pf="emp_"+empcnt.ToString()+"_pf";
					pj="emp_"+empcnt.ToString()+"_pj";
					dtResult.Columns.Add(logid);
					dtResult.Columns.Add(pf);
					dtResult.Columns.Add(pj);
				}
				for (int ress=0;ress<dtRess.Rows.Count;ress++)
				{
					DataRow dtRow=dtResult.NewRow();
					dtRow["ItemID"]=dtRess.Rows[ress]["ItemID"];
					dtRow["ItemName"]=dtRess.Rows[ress]["ItemName"];
					dtRow["ItemScore"]=dtRess.Rows[ress]["ItemScore"];
					// After the column loop empcnt equals the participant count, so each item row
					// gets every participant's values. One reply lookup runs per participant per
					// item: 10 items and 5 participants make 50 calls.
					for(int emplist=0;emplist<empcnt;emplist++)
					{
						logid="logid_"+emplist.ToString();
						pf="emp_"+emplist.ToString()+"_pf";
						pj="emp_"+emplist.ToString()+"_pj";
						// The participant's logid is repeated on every item row.
						dtRow[logid]=dtEmp.Rows[emplist]["logid"];
						DataTable dtReply=QuestionEmpReply.GetEmpReplyRecord(new Guid(dtEmp.Rows[emplist]["empid"].ToString()),new Guid(dtRess.Rows[ress]["ItemID"].ToString()),new Guid(this.QuestionnaireInstanceID));
						// Only the first reply record is used; with none, both cells get empty
						// strings and show blank.
						if (dtReply.Rows.Count>0)
						{
							dtRow[pf]=dtReply.Rows[0]["Score"];
							dtRow[pj]=dtReply.Rows[0]["Evalute"];
						}
						else
						{
							dtRow[pf]="";
							dtRow[pj]="";
						}
					}
					dtResult.Rows.Add(dtRow);
				}
				return dtResult;
			}
			else
				return dtResult;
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
