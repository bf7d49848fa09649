/*
 * Builds a checkbox tree of active organization units for choosing the range a person holds in a
 * workflow process. GetSelectedUnit reads the ranges already saved for the processid and ownerid
 * query values and stores them in nodeIds. GetUnitDT uses nodeIds to widen its query, so
 * GetSelectedUnit must run before Init_TreeView. Units nest by their dotted codes, each level five
 * characters longer than its parent, and nodes with nothing below them get a placeholder child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.BasePara;
using Kingdee.ERP.HRMS.WebUI.BasePara;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// PermissionUnitTree 的摘要说明。根据流程添加人员权限范围的时候来设置流程的范围
	/// </summary>
	public class WfPermissionUnitTree : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// Comma-separated unit IDs with a trailing comma, such as 'a,b,'; it stays empty when no
		/// ranges are saved.
		/// </summary>
		protected string nodeIds = "";
		protected string rangeCode = string.Empty;

		protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(WfPermissionUnitTree));
			if (!IsPostBack)
			{
				this.kdtreeview.ExpandLevel = 0;
				
				Init_TreeView(GetSelectedUnit());
			}
		}

		/// <summary>
		/// 获取某个人在某个流程下所有拥有的权限范围
		/// </summary>
		/// <returns></returns>
		private string GetSelectedUnit()
		{
			// If either parameter is missing or empty, nothing is pre-checked and nodeIds stays
			// empty.
			if (Request.QueryString["processid"]==null || Request.QueryString["processid"]==string.Empty || Request.QueryString["ownerid"]==null || Request.QueryString["ownerid"]==string.Empty)
			{return "";}
			
			DataTable dtRange ;

			// new Guid throws if either value is not a valid GUID.
			Guid processId=new Guid(Request["processid"]);
			Guid ownerId=new Guid(Request["ownerid"]);
			dtRange=WorkflowRightRange.GetRangeByProcessAndOwner(processId,ownerId);

			string rangeIds="";
			if (dtRange!=null && dtRange.Rows.Count >0)
			{
				foreach(DataRow row in dtRange.Rows)
				{
					rangeIds=rangeIds+row["FRange"].ToString()+",";
				}
			}

			nodeIds=rangeIds;
			return rangeIds;
		}

		private void Init_TreeView(string selectedIds)
		{
			DataTable dtDatasource;
			dtDatasource=GetUnitDT();
			
			KDTreeNode rootNode=new KDTreeNode();
			// The first row becomes the root, so the query must return at least one row. A node is
			// checked whenever its ID appears anywhere in the comma list.
			rootNode.ID=dtDatasource.Rows[0]["ID"].ToString();
			rootNode.Text=dtDatasource.Rows[0]["Name"].ToString();
			rootNode.NodeData=dtDatasource.Rows[0]["ID"].ToString()+"~"+dtDatasource.Rows[0]["Name"].ToString()+"~"+dtDatasource.Rows[0]["Code"].ToString();
			rootNode.CheckBox=true;
			if(selectedIds.IndexOf(dtDatasource.Rows[0]["ID"].ToString())>=0)
			{
				rootNode.Checked=true;
			}
			this.kdtreeview.Nodes.Add(rootNode);
			AddSubNode(rootNode,dtDatasource.Rows[0]["Code"].ToString(),dtDatasource,selectedIds,1);
		}

		private void AddSubNode(KDTreeNode parentNode,string parentCode,DataTable dt,string selectedIds,int currentLevel)
		{
			// The LIKE pattern matches every descendant, but only rows exactly five characters
			// longer than the parent code are direct children. For example, parent '0001' (length
			// 4) takes '0001.0002' (length 9), and deeper codes are left to the recursive call.
			System.Data.DataRow[] rowColl = dt.Select("Code like '" + parentCode + ".%'");
			int tCodeLenth=parentCode.Length+5;
			bool isLeaf=true;
			KDTreeNode childNode;
			foreach(DataRow row in rowColl)
			{
				// isLeaf turns false as soon as any descendant row exists, even one that is not a
				// direct child.
				isLeaf=false;
				childNode=new KDTreeNode();
				if(row["Code"].ToString().Length==tCodeLenth)
				{
					childNode.ID=row["ID"].ToString();
					childNode.Text=row["Name"].ToString();
					childNode.NodeData= row["ID"].ToString()+"~"+row["Name"].ToString()+"~"+row["Code"].ToString();
					childNode.CheckBox=true;
					parentNode.Expanded=true;
					if(selectedIds.IndexOf(row["ID"].ToString())>=0)
					{
						childNode.Checked=true;
						parentNode.Nodes.Add(childNode);
					}
					else
					{
						parentNode.Nodes.Add(childNode);

					}
					AddSubNode(childNode,row["Code"].ToString(),dt,selectedIds,currentLevel+1);
				}
			}
			//构建空节点
			if( currentLevel+1 >= 2){
				// A node with no rows under it gets a ' ... ' placeholder child and is collapsed.
				if( isLeaf ){
					parentNode.Nodes.Add(this.MakeVoidTreeNode());
					parentNode.Expanded = false;
				}
			}
		}

		/// <summary>
		/// 获得节点信息
		/// </summary>
		/// <returns>DataTable型数据</returns>
		private DataTable GetUnitDT()
		{
			DataTable dt ;
			string rangeCode = "";
			List<IDbDataParameter> parameters = new List<IDbDataParameter>();
			//可能登陆管理员用户为选项数据管理员
			if (SysManager.GetAdminType(WebUtils.GetCurrentUserName()) == SysManagerType.RangeAdmin)
			{
				//获取管理员管理范围的ID,如果为高级管理员，此返回null
				rangeCode= SysManager.GetRangeCode(WebUtils.GetCurrentUserName());
			}
			StringBuilder sb=new StringBuilder("");
			int leng=0;
			// Without a range code, only codes shorter than 10 characters load. A range admin's
			// cap is the range code's own length, so a range code of length 9 also allows codes up
			// to length 9.
			if (rangeCode.Length==0)
			{
				leng=10;
			}
			else
			{
				leng=rangeCode.Length+1;
			}

			// This is the depth filter; the optional EXISTS clause below is ORed in so that units
			// near the saved ranges load beyond that depth.
			sb.Append(" AND (LEN(A.Code) <"+leng);
			string tIds=nodeIds;
			if (tIds!=string.Empty && tIds!=",")
			{
				if(tIds.EndsWith(","))
				{
					tIds=tIds.Substring(0,tIds.Length-1);	
				}
				string[] aIds=tIds.Split(',');
				// A.Code without its last four characters must be a prefix of some selected unit's
				// code without its last four. For selected '0001.0002.0003' that prefix is
				// '0001.0002.', which '0001.0002' ('0001.') and '0001.0002.0007' ('0001.0002.')
				// both satisfy, so siblings along the path to each selected unit are loaded.
				sb.Append(" OR EXISTS(SELECT 1 FROM ORG_Unit WHERE CHARINDEX(SubString(A.Code+'.',1,LEN(A.CODE+'.')-5) ,SubString(CODE+'.',1,LEN(CODE+'.')-5),1)=1 AND (StatusID = 1) AND (FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b')");
				if (aIds.Length>0)
				{
					// The IDs become parameters @Id0 to @IdN-1 joined by OR; for example, 'a,b'
					// gives AND ( ID=@Id0 OR ID=@Id1). A single ID has its group closed separately
					// below.
					sb.Append(" AND ( ID=@Id0");
					parameters.Add(new SqlParameter("@Id0", aIds[0]));
				}

				for(int i=1;i<aIds.Length-1;i++)
				{						
					sb.Append(" OR ID=@Id"+i);
					parameters.Add(new SqlParameter("@Id"+i, aIds[i]));
				}
				
				if (aIds.Length>1)
				{
					sb.Append(" OR ID=@Id"+(aIds.Length-1)+")");
					parameters.Add(new SqlParameter("@Id"+(aIds.Length-1), aIds[aIds.Length-1]));
				}

				if (aIds.Length==1)
				{
					sb.Append(")");			
				}
	
				// Closes the EXISTS subquery; the next append closes the LEN group.
				sb.Append(")");
			}
			sb.Append(")");
			string sqlTest=@"
								SELECT A.ID,A.NAME,A.CODE,A.OrderCode
									FROM ORG_Unit A
										WHERE (A.StatusID = 1) AND (A.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b')
							" + sb.ToString();
			//权限控制
			if(rangeCode!="")
			{
				// Range admins see only units whose code starts with their range code.
				sqlTest = sqlTest + " AND A.Code like @RangeCode ";
				parameters.Add(new SqlParameter("@RangeCode", rangeCode + "%"));
			}
			// Init_TreeView takes the first row in this order as the root.
			sqlTest += " ORDER BY A.OrderCode";
			DbUtils.RunSelectCommand(sqlTest, out dt, parameters.ToArray());
			return dt;
		}

		/// <summary>
		/// 创建空树节点
		/// </summary>
		/// <returns></returns>
		private KDTreeNode MakeVoidTreeNode(){
			// The ID voidId and NodeData @Void set this node apart from real nodes, whose NodeData
			// is ID~Name~Code.
			KDTreeNode node = new KDTreeNode();
			node.ID = "voidId";
			node.Text = " ... ";
			node.NodeData = "@Void";
			return node;
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.cancel.Text=HRResource.GetResource("取消","009001024330");
			this.imgsure.Text=HRResource.GetResource("确定","009001024329");
		}
		#endregion
	}
}
