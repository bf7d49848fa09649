/*
 * Builds one XML document from a posted list of employee IDs so the client page can read it as a
 * resume export. When the create button is clicked, the handler joins the IDs into a quoted list
 * and fetches three tables with it: base info, work info and family relation info. It then walks
 * the IDs in their posted order and picks out each employee's rows by EM_ID. Each row becomes a TR
 * of TD cells keyed by column name. Base rows go under CUSTOM, work rows under WORKBODY and family
 * rows under FAMILYBODY, all inside one TABLE root that is written to hdReturnValue.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common.BaseDataStruct;
using Kingdee.ERP.HRMS.BusinessFacade.BaseDataSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI.UserControls;
using Microsoft.Web.UI.WebControls;
using System.Text;
using Kingdee.Common;
using Kingdee.ERP.HRMS.BusinessFacade.SysUserSystem;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// EmpResumeData 的摘要说明。
	/// </summary>
	public class EmpResumeData : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmIds;
		protected System.Web.UI.WebControls.LinkButton lbnCreate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdReturnValue;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			base.PrepareResources(typeof(EmpResumeData)); //用于多语言
			if(!Page.IsPostBack)
			{
				// Only the first request sets the status to "0". Postbacks keep whatever value the
				// create handler or the client left in the field.
				this.hdStatus.Value="0";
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
			this.lbnCreate.Click += new System.EventHandler(this.lbnCreate_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lbnCreate_Click(object sender, System.EventArgs e)
		{
			this.hdStatus.Value="1";
			//员工id 以逗号隔开
			string idGroup=this.hdEmIds.Value;
			// Split keeps empty entries, so "a,b," yields a third, empty ID. That ID is still
			// quoted into the list, but it matches no base row and is skipped.
			string[] sArray=idGroup.Split(new char[]{','});
			//为便于简单SQL语句，拼凑员工ID字符串
			string codeGroup=this.GetCodes(sArray);
        
			// All three tables are queried with the same list and matched back to employees in
			// memory. Each table therefore needs an EM_ID column for GetRows.
			DataTable empDS=CydaLixRpt.GetEmpBaseInfo(codeGroup);
			DataTable workDT=CydaLixRpt.GetWorkInfo(codeGroup);
			DataTable beengageDT=CydaLixRpt.GetFamilyRelationInfo(codeGroup);
			XmlDocument xml=new XmlDocument();
			XmlElement table=xml.CreateElement("TABLE");
			XmlElement custom=xml.CreateElement("CUSTOM");
			XmlElement workBody=xml.CreateElement("WORKBODY");
			XmlElement beengageBody=xml.CreateElement("FAMILYBODY");
			// Output order follows the posted IDs, not the query results. A duplicated ID produces
			// its rows twice in every section.
			foreach(string empId in sArray)
			{
				DataRow[] serRows=this.GetRows(empDS,empId);
				// An employee with no base-info row is skipped completely, so their work and
				// family rows are left out as well.
				if(serRows.Length==0) continue;
				DataRow[] workRows=this.GetRows(workDT,empId);
				DataRow[] beengageRows=this.GetRows(beengageDT,empId);

				XmlElement tr=xml.CreateElement("TR");
				// Only the first base-info row is written, even if the filter returns several.
				tr=(XmlElement)this.CreateNode(xml,tr,serRows[0]);
				custom.AppendChild(tr);
				//工作经历
				workBody=(XmlElement)CreateBodyNode(xml,workBody,workRows);
				//家庭学员关系
				beengageBody=(XmlElement)this.CreateBodyNode(xml,beengageBody,beengageRows);
				
			}
			// The three section elements are appended even when they are empty, so the client
			// always finds CUSTOM, WORKBODY and FAMILYBODY.
			table.AppendChild(custom);
			table.AppendChild(workBody);
			table.AppendChild(beengageBody);
			xml.AppendChild(table);
			this.hdReturnValue.Value=xml.InnerXml;
		}
		/// <summary>
		/// 实体展开 demand
		/// </summary>
		/// <param name="body"></param>
		/// <param name="rows"></param>
		/// <returns></returns>
		private XmlNode CreateBodyNode(XmlDocument doc,XmlNode body,DataRow[] rows)
		{
			// Appends one TR per row to the given body and returns that same node, so the caller's
			// reassignment keeps the same element. Rows from every employee build up under one
			// body; for example, two employees with 2 and 3 work rows give WORKBODY five TRs.
			XmlNode curBody =body;
			foreach(DataRow row in rows)
			{
				XmlElement node=doc.CreateElement("TR");
				node=(XmlElement)this.CreateNode(doc,node,row);
				curBody.AppendChild(node);
			}

			return curBody;
		}
		/// <summary>
		/// 创建节点 demand
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="node"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		private XmlNode CreateNode(XmlDocument doc,XmlNode node,DataRow row)
		{
			XmlNode curNode=node;
			// The loop starts at index 1, so column 0 is never written. For columns EM_ID, Name,
			// BirthDate, the TR gets two TDs, keyed Name and BirthDate.
			for(int i=1;i<row.Table.Columns.Count;i++)
			{
				curNode=this.CreateChildNode(doc,curNode,row.Table.Columns[i].ColumnName,row);
			}
			return curNode;
		}
		/// <summary>
		/// 建立子节点 demand
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="node"></param>
		/// <param name="field"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		private XmlNode CreateChildNode(XmlDocument doc,XmlNode node,string field,DataRow row)
		{
			XmlNode curNode=node;
			XmlElement elment=doc.CreateElement("TD");
			XmlAttribute ath=doc.CreateAttribute("key");
			ath.Value=field;
			elment.Attributes.Append(ath);
			//根据类型不同设置不同值
			//在这里一切都转换成string类型，也可以自行转换成需要的类型就行了
			//一定要确保XML不会因为类型不同而不能转换的问题
			Object o=row[field];
			// Dates are shortened to the current culture's short date format. Every other value,
			// including DBNull, goes through ToString and Trim; DBNull gives an empty cell.
			if(o.GetType().ToString()=="System.DateTime")
			{
				elment.InnerText=((DateTime)o).ToShortDateString();
			}
			else
			{
				elment.InnerText=row[field].ToString().Trim();
			}
			curNode.AppendChild(elment);
			return curNode;
		}
		/// <summary>
		/// 得到故乡用逗号隔开的员工代码
		/// </summary>
		/// <param name="array"></param>
		/// <returns></returns>
		private string GetCodes(string[] array)
		{
			// Builds a SQL-style list by wrapping each ID in single quotes and doubling any quote
			// inside it. For example, ["a1","b'2"] becomes 'a1','b''2'.
			StringBuilder sb=new StringBuilder();
			foreach(string s in array)
			{
				//防止第一次相加时出现逗号
				if(sb.ToString()!="")
				{
					sb.Append(",");
				}
				sb.Append("'");
				sb.Append(s.Replace("'","''"));
				sb.Append("'");
			}
			return sb.ToString();
		}

		private DataRow[] GetRows(DataTable dt,string empId)
		{
			// The value is quoted for a DataTable.Select filter expression, with embedded quotes
			// doubled so the literal stays closed.
			string sFilter="EM_ID = '"+empId.Replace("'","''")+"'";
			return dt.Select(sFilter);
			
		}
	}
}
