/*
 * Builds a tree of organizational units for the signed-in administrator to pick from. A super
 * administrator gets the business-group root with all departments below it. Other administrators
 * get one of two sets. With the comma-separated RightCode query value, they get the units it
 * names, each checked to lie within their managed range. Without it, they get the units of their
 * own range. A row is a child of a parent when removing its last five order-code characters gives
 * the parent's order code, and only department rows are added. Every node's NodeData joins name,
 * ID, code and, except on roots from BuiltSuperTreeNode and BuiltTreeNode, the category with "~".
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
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	///	SelectCompanyTree 的摘要说明.
	/// </summary>
	public class SelectCompanyTree : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected Kingdee.Web.UI.WebControls.KDTreeView treeveiw;
		protected System.Guid m_fid;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SelectCompanyTree));

			if(!this.IsPostBack)
			{
                // An expiry of zero makes the response expire at once, so the browser fetches the
                // tree again instead of reusing a cached copy.
                this.Response.Expires = 0;
				string sUserName = HttpContext.Current.User.Identity.Name;
				SysManagerType sManagerType =SysManager.GetAdminType(sUserName);

				//如果是系统管理员
				if(sManagerType == SysManagerType.SuperAdmin)
				{
					this.BuiltSuperTreeNode(treeveiw);
				}
					//不是,应该是公司的管理员
				else
				{
                    //管理范围为部门
                    if (Request["RightCode"] != null && Request["RightCode"] != "")
                    {
                        string RightCode = this.Request["RightCode"];
                        // Each code is resolved to a unit by GetOrganizationalUnit with a fixed
                        // GUID and the code; e.g. RightCode "D01,D02" gives two IDs in that order.
                        string[] RightCodes = RightCode.Split(',');
                        string[] RightIDs = new string[RightCodes.Length];
                        string[] rangeIds = SysManager.GetRange(sUserName);
                        int i = 0;
                        foreach (string sRightCode in RightCodes)
                        {
                            OrganizationalUnit Node1 = OrganizationalUnit.GetOrganizationalUnit(
                                new Guid("efd9de08-df92-48c9-9ad4-adfdbf66af2b"), sRightCode);
                            RightIDs[i] = Node1.ID.ToString();
                            i++;  
                        }
                        // Units are checked in order. A unit outside the range, or a Job unit,
                        // throws. A Company unit builds its tree and ends the load at once, so
                        // later units are skipped and ExpandLevel is not set. Any other unit
                        // becomes a root with its department subtree.
                        foreach (string RightID in RightIDs)
                        {
                            OrganizationalUnit orgunit1 = OrganizationalUnit.GetOrganizationalUnit(new Guid(RightID));
                            if (!IsInRange(rangeIds, orgunit1))
                            {
                                throw new Exception("");
                            }
                            //公司领导不应该存在于组织任职
                            if (orgunit1.Category==OrganizationalUnitCategory.Job)
                            {
                                throw new Exception("");
                            }
                            if (orgunit1.Category==OrganizationalUnitCategory.Company)
                            {
                                BuiltTreeNode(treeveiw, orgunit1);
                                return;
                            }
                            BuiltTreeNodeHaveCode1(treeveiw, orgunit1);
                        }
                        return;
                    }
                    else
                    {
                        // Without RightCode the managed range supplies the roots. A Job unit
                        // throws a localized message, and the first Company unit builds its tree
                        // and ends the loop, so later range entries are not used.
                        string[] rightIds = SysManager.GetRange(sUserName);
                        CompanyCollection Companies = new CompanyCollection();
                        foreach (string rightId in rightIds)
                        {
                            OrganizationalUnit orgunit = OrganizationalUnit.GetOrganizationalUnit(new Guid(rightId));
                            if (orgunit.Category == OrganizationalUnitCategory.Job)
                            {
                                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource(
                                                                "公司管理员在某个部门下！", "009019028489"));
                            }
                            //当对象的类型是公司时
                            if (orgunit.Category == OrganizationalUnitCategory.Company)
                            {
                                BuiltTreeNode(treeveiw, orgunit);
                                break;
                            }

                            BuiltTreeNodeHaveCode(treeveiw, orgunit);
                        }
                        
                    }
				}
                // Reached only by the super-administrator path and the range path; the RightCode
                // path returns before this line.
                treeveiw.ExpandLevel = 3;
			}
		}

		/// <summary>
		/// A unit is in range when its order code starts with a range unit's order code, compared
		/// ordinally; e.g. a range unit "00001" covers "0000100002" but not "00002". Range IDs that
		/// resolve to null are skipped, and an empty range returns false.
		/// </summary>
		private bool IsInRange(string[] rangeIds, OrganizationalUnit unit)
		{
			foreach (string rangeId in rangeIds)
			{
				OrganizationalUnit rangeUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(rangeId));
				if (rangeUnit != null && unit.OrderCode.StartsWith(rangeUnit.OrderCode, StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Nothing is added when there is no business group; the root's NodeData has no category
		/// part.
		/// </summary>
		private void BuiltSuperTreeNode(KDTreeView tv)
		{
			//先实例化一个sys的根结点
			OrganizationalUnit rootunit = OrganizationalUnit.GetBusinessGroup();
            if (rootunit == null)
            {
                return;
            }
			string unitname = rootunit.Name;
			Guid unitid = rootunit.ID;
			//实例化
			KDTreeNode mytreenode = new KDTreeNode();
			mytreenode.ID = unitid.ToString();
			mytreenode.Text = unitname;
            mytreenode.NodeData = unitname + "~" + unitid.ToString() + "~" + rootunit.Code;
			tv.Nodes.Add(mytreenode);
			this.InitSuperTreeViewSubNode(mytreenode,rootunit.SubUnitsDT,rootunit.OrderCode);
		}

        /// <summary>
        /// Scans the whole table on every call and recurses into each matching department, so each
        /// row lands under the parent whose order code equals its own minus the last five
        /// characters. Example: with code "00001", a Department row "0000100003" is added, then its
        /// own children are searched under "0000100003". Rows of five characters or fewer, and
        /// non-department rows, are never added, and neither are the rows below them.
        /// </summary>
        private void InitSuperTreeViewSubNode(KDTreeNode treenode, DataTable datatable, String code)
        {
            KDTreeNode loctemp;
            Guid locId;
            string locName;
            string locOrderCode;
            foreach (DataRow dr in datatable.Rows)
            {
                locId = (Guid)dr["ID"];
                locName = (string)dr["Name"];
                string locCode = (string)dr["Code"];
                locOrderCode = (string)dr["OrderCode"];
                // Categoryid must be stored as a byte; any other type makes the cast throw.
                byte category = (byte)dr["Categoryid"];
                if (locOrderCode.Length > 5)
                {
                    string ordercode = locOrderCode.Remove(locOrderCode.Length - 5, 5);
                    if (ordercode == code && category == (byte)OrganizationalUnitCategory.Department)
                    {
                        loctemp = new KDTreeNode();
                        loctemp.ID = locId.ToString();
                        loctemp.Text = locName;
                        loctemp.NodeData = locName + "~" + locId.ToString() + "~" + locCode + "~" + category;
                        treenode.Nodes.Add(loctemp);
                        //递归调用,将当前部门下的所有子机构按层次关系加入树区中
                        this.InitSuperTreeViewSubNode(loctemp, datatable, locOrderCode);
                    }
                }
            }
        }

		/// <summary>
		/// Same shape as BuiltSuperTreeNode, but rooted at the given unit instead of the business
		/// group.
		/// </summary>
		private void BuiltTreeNode(KDTreeView tv, OrganizationalUnit rootunit)
		{
			//先实例化一个sys的根结点
			string unitname = rootunit.Name;
			Guid unitid = rootunit.ID;
			//实例化
			KDTreeNode mytreenode = new KDTreeNode();
			mytreenode.ID = unitid.ToString();
			mytreenode.Text = unitname;
            mytreenode.NodeData = unitname + "~" + unitid.ToString() + "~" + rootunit.Code;
			tv.Nodes.Add(mytreenode);
			this.InitTreeViewSubNode(tv,mytreenode,rootunit.SubUnitsDT,rootunit.OrderCode);
		}

		/// <summary>
		/// Applies the same parent and department rules as InitSuperTreeViewSubNode.
		/// </summary>
		private void InitTreeViewSubNode(KDTreeView tv, KDTreeNode treenode, DataTable datatable, String code)
		{
			KDTreeNode loctemp;
			Guid locId;
			string locName;
			string locOrderCode;
			foreach(DataRow dr in datatable.Rows)
			{

				locId = (Guid)dr["ID"];
				locName = (string)dr["Name"];
				string locCode = (string)dr["Code"];
				locOrderCode = (string)dr["OrderCode"];
				byte category = (byte)dr["Categoryid"];
				if(locOrderCode.Length>5)
				{
					string ordercode = locOrderCode.Remove(locOrderCode.Length-5,5);
					if(ordercode==code && category==(byte)OrganizationalUnitCategory.Department)
					{	
						loctemp = new KDTreeNode();
						loctemp.ID = locId.ToString();
						loctemp.Text = locName;
						loctemp.NodeData = locName + "~" + locId.ToString() + "~" + locCode + "~" + category;
						treenode.Nodes.Add(loctemp);
						//递归调用,将当前部门下的所有子机构按层次关系加入树区中
						this.InitTreeViewSubNode(tv,loctemp,datatable,locOrderCode);
					}
				}
			}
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{	
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtn1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            this.imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
		}
		#endregion

        /// <summary>
        /// The root NodeData here also carries the category as an integer, unlike BuiltTreeNode.
        /// </summary>
        private void BuiltTreeNodeHaveCode(KDTreeView tv, OrganizationalUnit rootunit)
        {
            //先实例化一个sys的根结点
            string unitname = rootunit.Name;
            Guid unitid = rootunit.ID;
            //实例化
            KDTreeNode mytreenode = new KDTreeNode();
            mytreenode.ID = unitid.ToString();
            mytreenode.Text = unitname;
            mytreenode.NodeData = unitname + "~" + unitid.ToString() + "~" + rootunit.Code + "~" + ((int)rootunit.Category).ToString();
            tv.Nodes.Add(mytreenode);
            this.InitTreeViewSubNodeHaveCode(tv, mytreenode, rootunit.SubUnitsDT, rootunit.OrderCode);
        }

        /// <summary>
        /// Differs from BuiltTreeNodeHaveCode only in filling the children through
        /// InitSuperTreeViewSubNode, which applies the same rules.
        /// </summary>
        private void BuiltTreeNodeHaveCode1(KDTreeView tv, OrganizationalUnit rootunit)
        {
            //先实例化一个sys的根结点
            string unitname = rootunit.Name;
            Guid unitid = rootunit.ID;
            //实例化
            KDTreeNode mytreenode = new KDTreeNode();
            mytreenode.ID = unitid.ToString();
            mytreenode.Text = unitname;
            mytreenode.NodeData = unitname + "~" + unitid.ToString() + "~" + rootunit.Code + "~" + ((int)rootunit.Category).ToString();
            tv.Nodes.Add(mytreenode);
            this.InitSuperTreeViewSubNode(mytreenode, rootunit.SubUnitsDT, rootunit.OrderCode);
        }

        private void InitTreeViewSubNodeHaveCode(KDTreeView tv, KDTreeNode treenode, DataTable datatable, String code)
        {
            KDTreeNode loctemp;
            Guid locId;
            string locName;
            string locOrderCode;
            foreach (DataRow dr in datatable.Rows)
            {

                locId = (Guid)dr["ID"];
                locName = (string)dr["Name"];
                string locCode = (string)dr["Code"];
                locOrderCode = (string)dr["OrderCode"];
                byte category = (byte)dr["Categoryid"];
                // Tests the category before the length, so non-department rows are skipped before
                // their order code is examined; the resulting tree matches the other builders.
                if (category == (byte)OrganizationalUnitCategory.Department && locOrderCode.Length > 5)
                {
                    string ordercode = locOrderCode.Remove(locOrderCode.Length - 5, 5);
                    if (ordercode == code && category == (byte)OrganizationalUnitCategory.Department)
                    {
                        loctemp = new KDTreeNode();
                        loctemp.ID = locId.ToString();
                        loctemp.Text = locName;
                        loctemp.NodeData = locName + "~" + locId.ToString() + "~" + locCode + "~" + category;
                        treenode.Nodes.Add(loctemp);
                        //递归调用,将当前部门下的所有子机构按层次关系加入树区中
                        this.InitTreeViewSubNodeHaveCode(tv, loctemp, datatable, locOrderCode);
                    }
                }
            }
        }
	}
}
