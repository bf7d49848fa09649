/*
 * Builds a checkbox tree of a solution's performers. On first load, ExamType "1" gives a flat list
 * of organizational units from PerformersList. Any other value gives positions, each with its
 * employees as child nodes. Unit nodes get the "Unt" prefix, employee nodes the "Emp" prefix, and
 * position nodes use the bare GUID. Without a solutionId the tree stays empty.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;


namespace HrWebUIV92.Trees
{
	/// <summary>
	/// SurveyGroupEmployeeTree 的摘要说明。
	/// </summary>
	public class SurveyGroupEmployeeTree : Kingdee.HR.Base.KDBasePage
	{
        #region web 窗体设计器生成的代码

		// 树
		protected Kingdee.Web.UI.WebControls.KDTreeView KDTreeView1;
		#region properties
		/// <summary>
		/// 方案ID，老的已有方案编辑，新的方案，为Guid.Empty
		/// </summary>
		protected Guid SolutionId
		{
			// Throws when nothing is stored, which happens when no solutionId was supplied.
			get
			{
				return new Guid(ViewState["SolutionId"].ToString());
			}
			set
			{
				ViewState["SolutionId"]=value;
			}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(HrWebUIV92.Trees.SurveyGroupEmployeeTree));
            if (!IsPostBack)
			{
				// A missing ExamType parameter throws on Trim.
				ViewState["ExamType"] = Request["ExamType"].Trim();

				if(Request["solutionId"]!=null && Request["solutionId"].ToString()!=string.Empty)
				{
					SolutionId = new Guid(Request["solutionId"].ToString());

					if(ViewState["ExamType"].ToString()== "1")
					//月度指标考核的建树方法
					{
						CreateUnitTree(SolutionId);
					}
					else
					{
						CreatePositionTree(SolutionId);
					}
				}
			}
		}

		/// <summary>
		/// 建组织机构树
		/// </summary>
		/// <param name="solutionId"></param>
		private void CreateUnitTree(Guid solutionId)
		{
			Solution s = Solution.GetSolution(solutionId);

			System.Collections.ArrayList arrKeys = s.PerformersList ;
			
			string unitPrefix = "Unt";
			MyTriplet mt = null;
			for(int i = 0; i < arrKeys.Count; i++)
			{
				// First supplies the node key and Five the display text.
				mt = (MyTriplet)arrKeys[i];
				string id = unitPrefix + mt.First.ToString();
				string name = mt.Five.ToString();

				Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();

				node.ID = id;
				node.ImageUrl = "../images/tree-task.gif";
				node.Text = name;
				node.CheckBox	= true;

				KDTreeView1.Nodes.Add(node);
			}
		}

		/// <summary>
		/// 建职位树
		/// </summary>
		/// <param name="solutionId"></param>
		private void CreatePositionTree(Guid solutionId)
		{
            Solution s =null;
            PositionCollection allPosition =null;

			// Any failure loading the solution or its positions is swallowed; allPosition stays
			// null and no nodes are added.
			try
			{
				s = Solution.GetSolution(solutionId);
				allPosition = s.Performes;
			}
			catch
			{}

			Position p = null;
			//打开某职位下的所有人
			System.Data.DataTable dt = null;

			if(allPosition != null)
			{
				string empPrefix = "Emp";

				for(int i = 0; i < allPosition.Count; i++)
				{
					p = allPosition[i];

					Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();
					// 树节点的属性
					node.ID	= p.ID.ToString();
					node.ImageUrl = "../images/tree-task.gif";
					node.Text = p.Name ;
					node.CheckBox	= true;

					// Uses the SolutionId property from ViewState, which holds the same value as
					// the solutionId argument here.
					dt = SurveyGroupEmployee.GetEmployeeByTree(SolutionId,p.ID);
					if(dt!=null)
					{
						foreach(System.Data.DataRow dr in dt.Rows)
						{
							Kingdee.Web.UI.WebControls.KDTreeNode subNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
							// 树节点的属性
							string id = empPrefix + dr["EM_ID"].ToString().Trim();
							string name = dr["Name"].ToString().Trim();
							subNode.ImageUrl = "../images/icon-contact-dl.gif";
							subNode.ID = id;
							subNode.Text = name;
							subNode.CheckBox	= true;
							node.Nodes.Add(subNode);
						}				
					}
					// The position node is added after its employee children are attached, or
					// alone if no table came back.
					KDTreeView1.Nodes.Add(node);
				}
			}
		}

		#endregion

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

		}
		#endregion
	}
}
