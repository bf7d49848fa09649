/*
 * Builds the contract-category navigation tree whose links open in the "frmright" frame. On the
 * first request, Page_Load calls LoginLib.CheckDog("rs") and sends any exception to the error page
 * before InitPage runs. InitPage adds a root node and loads the category rows for the current
 * user's owning employee. It uses GetRootItemCode to find the top-level FNumber codes, adds one
 * node per top-level row, and lets AddSubItemNodes attach descendants by FParentID. Every node
 * links to ContractInfoManage.aspx with its FNumber.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// ContractMain 的摘要说明。
	/// </summary>
	public class ContractMain : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDTreeView treeview;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(ContractMain));

			this.MyBanner1.text = HRResource.GetResource("合同管理", "009019031189");
      if (!IsPostBack)
      {
        try
        {
          LoginLib.CheckDog("rs");
        }
        catch (Exception ex)
        {
          RedirectErrorPage(this, ex);
          return;
        }

        // 初始化页面
        InitPage();
      }
		}

		private void InitPage()
		{
			Kingdee.Web.UI.WebControls.KDTreeNode rootNode = new Kingdee.Web.UI.WebControls.KDTreeNode();

			rootNode.ID = "treeroot";
			rootNode.NavigateUrl = "ContractInfoManage.aspx?FNumber=";
			rootNode.Expanded = true;
			rootNode.ImageUrl = "../images/tree-root.gif";
			rootNode.Target = "frmright";
			rootNode.Text = HRResource.GetResource("合同类别", "009019031154");
			// NodeData packs "ContractCategory~<FNumber>~<FIsFixed>"; the root uses the fixed
			// values "treeroot" and "1" in those slots.
			rootNode.NodeData = "ContractCategory~treeroot~1";
			this.treeview.Nodes.Add(rootNode);

			User user = WebUtils.CurrentUser;
			Guid empid = Guid.Empty;
			if (user.Owner != null)
			{
				empid = user.Owner.ID;
			}
			else
			{
				// A user with no Owner gets a tree that holds only the root node.
				return;
			}
			string administrator = "14BA6361-D49E-48DB-9468-996922AC36CB";
			DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractCategory.GetContractCategoryList
			  (new Guid(administrator), empid);
			if (dt != null && dt.Rows.Count > 0)
			{
				string rootItemCode = GetRootItemCode(dt);
				//查询范围
				string[] codeArr = rootItemCode.Split(',');
				if (codeArr.Length > 0)
				{
					for (int i = 0; i < codeArr.Length; i++)
					{
						// Picks the rows whose FNumber equals one top-level code; the code sits
						// between single quotes in the DataTable filter expression.
						DataRow[] thisLeveItem = dt.Select("FNumber = '" + codeArr[i] + "'", "FNumber ASC");
						for (int j = 0; j < thisLeveItem.Length; j++)
						{
							Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();
							node.Text = thisLeveItem[j]["ContractCategoryName"].ToString() + "[" + thisLeveItem[j]["FNumber"].ToString() + "]";
							node.ID = thisLeveItem[j]["FItemID"].ToString().ToUpper();
							node.NodeData = "ContractCategory" + "~" + thisLeveItem[j]["FNumber"].ToString() + "~" + thisLeveItem[j]["FIsFixed"].ToString();
							node.ImageUrl = "../images/folder.gif";
							node.NavigateUrl = "ContractInfoManage.aspx?FNumber=" + Server.UrlEncode(thisLeveItem[j]["FNumber"].ToString());
							node.Target = "frmright";

							//取得子合同
							AddSubItemNodes(node, new Guid(thisLeveItem[j]["FItemID"].ToString()), dt);
							rootNode.Nodes.Add(node);
						}
					}
				}
			}
		}
		//添加下级科目
		private void AddSubItemNodes(Kingdee.Web.UI.WebControls.KDTreeNode treeNode, Guid parentID, DataTable items)
		{
			DataRow[] subItems = items.Select("FParentID = '" + parentID + "'", "FNumber ASC");
			foreach (DataRow row in subItems)
			{
				Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();
				node.Text = row["ContractCategoryName"].ToString() + "[" + row["FNumber"].ToString() + "]";
				node.ID = row["FItemID"].ToString().ToUpper();
				node.NodeData = "ContractCategory" + "~" + row["FNumber"].ToString() + "~" + row["FIsFixed"].ToString();
				node.ImageUrl = "../images/folder.gif";
				node.NavigateUrl = "ContractInfoManage.aspx?FNumber=" + Server.UrlEncode(row["FNumber"].ToString());
				node.Target = "frmright";
				treeNode.Nodes.Add(node);
				// Recurses depth first, so a child's whole subtree is added before its next
				// sibling; siblings are sorted by FNumber at every level.
				AddSubItemNodes(node, new Guid(row["FItemID"].ToString()), items);
			}
		}
		/// <summary>
		/// Keeps only the FNumbers that have no dotted ancestor among the rows and joins them with
		/// commas. Adding "." before the prefix test stops "1" from matching "10". For example,
		/// with rows "01.02", "01", "02.01", "01.03": "01.02" is added; "01" is its prefix and
		/// replaces it; "02.01" matches nothing and is added; "01.03" starts with "01." and is
		/// dropped. The result is "01,02.01". Rows with an empty FNumber are skipped.
		/// </summary>
		private string GetRootItemCode(DataTable dt)
		{
			string rtnStr = string.Empty;

			System.Collections.Specialized.StringCollection levelItem = new System.Collections.Specialized.StringCollection();
			string existItem = "";
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				existItem = dt.Rows[i]["FNumber"].ToString();
				if (existItem == "")
				{
					continue;
				}
				if (levelItem.Count == 0)
				{
					levelItem.Add(existItem);
				}
				else
				{
					bool addble = false;
					for (int n = 0; n < levelItem.Count; n++)
					{
						if ((levelItem[n] + ".").IndexOf(existItem + ".") == 0)
						{
							levelItem[n] = existItem;
							addble = true;
						}
						else if ((existItem + ".").IndexOf(levelItem[n] + ".") == 0)
						{
							addble = true;
						}
					}
					if (!addble)
						levelItem.Add(existItem);
				}
			}
			for (int j = 0; j < levelItem.Count; j++)
			{
				if (j != 0)
					rtnStr += ",";
				rtnStr += levelItem[j];
			}
			return rtnStr;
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
