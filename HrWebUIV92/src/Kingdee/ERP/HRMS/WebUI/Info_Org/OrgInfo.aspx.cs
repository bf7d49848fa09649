/*
 * Builds an organisation tree with employees as leaf links that open EmpInfo.aspx in the frmright
 * frame. On a first request where the "hasexist" session mark is not set, userid and password must
 * match exactly one HRMS_Users row, or the page redirects to an error page. A successful match
 * sets the mark, so later requests skip the check. The tree starts at the root unit, or at its
 * company when the root is a department. Sub-units are attached by code prefix, each with its
 * members. If an emid is given and found, the tree expands to that node's depth and selects it;
 * otherwise it expands two levels.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

namespace Kingdee.ERP.HRMS.WebUI.Info_Org
{
	/// <summary>
	/// OrgInfo 的摘要说明。
	/// </summary>
	public class OrgInfo : Kingdee.HR.Base.KDBasePage
	{
		protected Microsoft.Web.UI.WebControls.TreeView treeveiw;

		/// <summary>
		/// The employee to preselect; it stays Guid.Empty when no emid is passed.
		/// </summary>
		protected System.Guid m_emid=System.Guid.Empty;

		protected string m_orgname;
		/// <summary>
		/// The dot-separated index of the matching employee node, recorded while the tree is built.
		/// </summary>
		protected string m_selecttreeid;

		public OrgInfo()
		{
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["emid"]!=null)
			{
				// A value that is not a Guid throws here.
				this.m_emid=new Guid(Request.QueryString["emid"]);
			}
			if(!IsPostBack)
			{
				//清理缓存
				Response.Expires = 0; 
				// A missing session entry casts to null, which is not "yes", so the check runs.
				if(((string)Session["hasexist"])!="yes")
				{
					string myUserId=Request["userid"];
					// Error_Show redirects, and Response.Redirect(string) ends the response, so
					// the null value is never trimmed.
					if(myUserId==null)
						Error_Show();
					string myFinfoPwd=Request["password"];
					if(myFinfoPwd==null)
						Error_Show();
					if(myFinfoPwd=="")
						Error_Show();
					myUserId=myUserId.Trim();
					myFinfoPwd=myFinfoPwd.Trim();
					string sqlSelect=@"Select ID, Account As UserName,FinfoPwd,UserID From HRMS_Users
									Where UserID='"+myUserId.Replace("'","''")+"' And FinfoPwd = '"+myFinfoPwd.Replace("'","''")+"'";
					DataTable dt=Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem.ActivityBase.GetDataTable(sqlSelect);
					if(dt.Rows.Count>0)
					{
						// More than one matching row raises an exception instead of logging the
						// user in.
						if(dt.Rows.Count>1)
						{
							throw new Exception("登陆人的用户ID和密码出现重复,登陆不成功!");
						}
						Session["hasexist"]="yes";
					}
					else
					{
						Error_Show();
					}
				}
				////初始化数据
				OrganizationalUnit myRootUnit=Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.BaseFramework.RootUnit;
				m_orgname=Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.BaseFramework.Name;
				//公司级示明示公司名称 部门示明公司名称 其他示明机构名称
				if(myRootUnit.Category==OrganizationalUnitCategory.Department)
				{
					Department mydepart=(Department)myRootUnit;
					BuiltTreeNode(this.treeveiw,mydepart.Company);
				}
				else
				{
					BuiltTreeNode(this.treeveiw,myRootUnit);
				}

				if(m_emid!=Guid.Empty)
					if(m_selecttreeid!=null &&m_selecttreeid!="")
					{
						string[] array=m_selecttreeid.Split(new char[]{'.'});
						this.treeveiw.ExpandLevel=array.Length;
						this.treeveiw.SelectedNodeIndex=m_selecttreeid;
						return;
					
					}
				try
				{
					this.treeveiw.ExpandLevel=2;
				}
				catch
				{
                    
				}

			}

		}
		/// <summary>
		/// 建立树
		/// </summary>
		/// <param name="tv"></param>
		/// <param name="rootunit"></param>
		private void BuiltTreeNode(TreeView tv,OrganizationalUnit rootunit)
		{
			Guid id=rootunit.ID;
			TreeNode tn=new TreeNode();
			tn.ID=id.ToString();
			tn.Text=rootunit.Name;

			tn.NodeData="false";//没有加载下级树型
			tv.Nodes.Add(tn);
			
			//用户列表
			DataTable dt=rootunit.UnitAllSubMembersDT;
			// The member table covers every unit below the root, so each unit scans all rows and
			// keeps only those whose UnitID matches.
			for(int emi=0;emi<dt.Rows.Count;emi++)
			{
				DataRow dr=dt.Rows[emi];
				Guid unitid=(Guid)dr["UnitID"];
				if(unitid==id)
				{
					string memberName=(string) dr["Name"];
					Guid emid=(Guid) dr["EMID"];
					TreeNode tnEM=new TreeNode();
					tnEM.Text=memberName;
					tnEM.ImageUrl = "../images/icon-contact-dl.gif";
					tnEM.NavigateUrl="EmpInfo.aspx?emid="+emid.ToString();
					tnEM.Target="frmright";
					tn.Nodes.Add(tnEM);
					if(m_emid!=Guid.Empty)
						if(m_emid==emid)
						{
							// The index is read after the node is added, so it reflects the node's
							// real position in the tree.
							m_selecttreeid=tnEM.GetNodeIndex();
						}
				}
			}
			// Children are found by code, so the root's code starts the recursion.
			InitTreeViewSubNode(tn,rootunit.SubUnitsDT,rootunit.Code,dt);
		}


		/// <summary>
		/// 子节点
		/// </summary>
		/// <param name="treenode"></param>
		/// <param name="datatable"></param>
		/// <param name="code"></param>
		private void InitTreeViewSubNode(TreeNode treenode,DataTable datatable,string code,DataTable emtb)
		{
			//所有下级node
			foreach(DataRow dr in datatable.Rows)
			{
				// Unit codes grow by five characters per level, and a row's parent code is its
				// code minus the last five. For example, "0000100002" hangs under "00001". Codes
				// of five characters or fewer are never attached as children. Each level rescans
				// the whole table.
				Guid id=(Guid) dr["ID"];
				string name=(string) dr["Name"];
				string rccode=(string)dr["Code"];
				byte c= (byte)dr["Categoryid"];
				//除去根
				if(rccode.Length>5)
				{
					string parentcode=rccode.Remove(rccode.Length-5,5);
					//当前的父节点
					if(parentcode==code)
					{
						TreeNode tn=new TreeNode();
						tn.ID=id.ToString();
						tn.Text=name;
						treenode.Nodes.Add(tn);
						//加载用户
						for(int emi=0;emi<emtb.Rows.Count;emi++)
						{
							DataRow memberRow=emtb.Rows[emi];
							Guid unitid=(Guid)memberRow["UnitID"];
							if(unitid==id)
							{
								string memberName=(string) memberRow["Name"];
								Guid emid=(Guid) memberRow["EMID"];
								TreeNode tnEM=new TreeNode();
								tnEM.Text=memberName;
								tnEM.ImageUrl = "../images/icon-contact-dl.gif";
								
								tnEM.NavigateUrl="EmpInfo.aspx?emid="+emid.ToString();
								tnEM.Target="frmright";
								tn.Nodes.Add(tnEM);
								if(m_emid!=Guid.Empty)
									if(m_emid==emid)
									{
										m_selecttreeid=tnEM.GetNodeIndex();
									}

							}
						}
						// Recursing with this unit's code attaches its own sub-units beneath it.
						InitTreeViewSubNode(tn,datatable,rccode,emtb);
					}
				}
			}
        }

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}


		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// 调出错误页面
		/// </summary>
		private void Error_Show()
		{
			// The message is URL-encoded into the ErrorText query value of the error page.
			string myClientScript = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
			myClientScript = myClientScript+Server.UrlEncode("对不起,您不是公司员工,不能进行此项操作!");
			Response.Redirect(myClientScript);
		}	
	}
}
