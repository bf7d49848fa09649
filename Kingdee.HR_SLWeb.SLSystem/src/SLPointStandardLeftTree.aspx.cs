/*
 * Builds the left-hand navigation tree of salary point standards for one scheme, on the first
 * request only. Each version row found for the scheme becomes a top node. Under it, each salary
 * item of that version gets a node with two children, one for its salary points and one for its
 * salary standard. Every node opens its page in the frame named frmright, and the version's state
 * code is passed along in each URL. The scheme id and selected node id come from the query string
 * and are kept in view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using System.Web.Configuration ;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base ;
using Kingdee.HR_SLBF;
namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLPointStandardLeftTree 的摘要说明。
	/// </summary>
	public class SLPointStandardLeftTree : KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDTreeView treeview;
        /// <summary>
        /// Scheme id from the query string, kept in view state so it survives postbacks; it is an
        /// empty string when never set.
        /// </summary>
        public string SchemeID
        {
            get
            {
                if (this.ViewState["SchemeID"] == null)
                {
                    return "";
                }
                else
                {
                    return this.ViewState["SchemeID"].ToString();
                }
            }
            set
            {
                this.ViewState["SchemeID"] = value;
            }
        }
        /// <summary>
        /// Follows the same view-state pattern as SchemeID and reads as empty when unset.
        /// </summary>
        public string SelectedNodeID
        {
            get
            {
                if (this.ViewState["SelectedNodeID"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["SelectedNodeID"].ToString();
                }
            }
            set
            {
                this.ViewState["SelectedNodeID"] = value;
            }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLPointStandardLeftTree));

            // The tree is filled only on the first request; postbacks do not rebuild it here.
            if (!Page.IsPostBack)
            {
                int startTime = SystemManager.K3Log.LogStart(this);
                if (Request["schemeID"] != null)
                {
                    SchemeID = Request["schemeID"].ToString();
                }
                if (Request["SelectedNodeID"] != null)
                {
                    this.SelectedNodeID = Request["SelectedNodeID"].ToString ();
                }

                InitTreeView();
                SystemManager.K3Log.LogEnd(startTime, 0);
            }
		}

        /// <summary>
        /// 初始化treeview
        /// </summary>
        private void InitTreeView()
        {
           
            // Rows come back for this scheme only, filtered on FID. Each row must carry FID,
            // FName, FState and FStateName for the reads below.
            DataTable dtData = GetVersionDataSource(SchemeID);

            if (dtData.Rows.Count > 0)
            {
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    KDTreeNode node = new KDTreeNode();
                    string treeNodeIndexID = dtData.Rows[i]["FID"].ToString();
                    string versionCode = dtData.Rows[i]["FCode"].ToString();
                    string versionName = dtData.Rows[i]["FName"].ToString();

                    string state = dtData.Rows[i]["FState"].ToString();
                    string stateName = dtData.Rows[i]["FStateName"].ToString();

                    node.NodeData = "version";
                    node.ID = treeNodeIndexID;
                    // The label is the version name followed by the state name in localized
                    // brackets; for example, version "V1" with state name "Draft" shows as
                    // "V1（Draft）".
                    node.Text = versionName + HRResource.GetResource("（", "009024037585") + stateName + HRResource.GetResource("）", "009024037586");
                    node.Target = "frmright";
                    // The state is kept as a node attribute as well as in every URL built below.
                    node.Attributes.Add("State", state);

                    // The version node opens the item page for this scheme, tagged with the
                    // version state.
                    node.NavigateUrl = "SLStandardItem.aspx?FState=" + state + "&NodeType=item&schemeID=" + this.SchemeID ;

                    treeview.Nodes.Add(node);

                    DataTable dt = new DataTable();
                    // Items are fetched per version; the version's FID must parse as a GUID or
                    // GetSLItmByVersion throws.
                    dt =  GetSLItmByVersion(treeNodeIndexID);

                    if (dt.Rows.Count > 0)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            KDTreeNode nodeCate = new KDTreeNode();

                            string subIndexID = dt.Rows[j]["FSItemID"].ToString();
                            string subName = dt.Rows[j]["FItemName"].ToString();
                            string slItemID = dt.Rows[j]["FID"].ToString();

                            // NodeData carries the item row's FID after "SItem~" while the node ID
                            // is FSItemID, so both ids reach the client.
                            nodeCate.NodeData = "SItem~" + slItemID;
                            nodeCate.ID = subIndexID;
                            nodeCate.Text = subName;
                            nodeCate.Target = "frmright";
                            
                            #region TreeViewNode
                            
                            nodeCate.NavigateUrl = "SLPointStandardSLPoint.aspx?itemType=item&fStandardSItemID=" + slItemID + "&FState=" + state;
                            node.Nodes.Add(nodeCate);

                            KDTreeNode nodeSLPoint = new KDTreeNode();
                            nodeSLPoint.NodeData = "SLPoint";
                            nodeSLPoint.Text = HRResource.GetResource("薪点项目", "009024037584");
                            // Both child nodes use the item row's FID as their ID; NodeData
                            // ("SLPoint" or "SLStandard") tells them apart.
                            nodeSLPoint.ID = slItemID;
                            nodeSLPoint.NavigateUrl = "SLPointStandardSLPoint.aspx?fStandardSItemID=" + slItemID + "&FState=" + state;
                            nodeSLPoint.Target = "frmright";

                            nodeCate.Nodes.Add(nodeSLPoint );

                            KDTreeNode nodeStandard = new KDTreeNode();
                            nodeStandard.NodeData = "SLStandard";
                            nodeStandard.Text = HRResource.GetResource("薪酬标准", "009024037398");
                            nodeStandard.ID = slItemID;
                            SalaryPointstandard bill = new SalaryPointstandard();
                            bill.FStandardSItemID = new Guid (slItemID);
                            // The standard node links to the standard page only when data already
                            // exists for this item; otherwise it opens the welcome page. This
                            // costs one lookup per item.
                            bool boolCheckDataInSPStandard = bill.IsExistDataInSPStandard();

                            if (boolCheckDataInSPStandard == true)
                            {
                                nodeStandard.NavigateUrl = "SLPointStandard.aspx?fStandardSItemID=" + slItemID + "&FState=" + state;
                            }
                            else
                            {
                                nodeStandard.NavigateUrl = "../Public/WelCome.aspx";
                            }
                            nodeStandard.Target = "frmright";

                            nodeCate.Nodes.Add(nodeStandard);        
                        
                            #endregion
                        }
                    }
                }
            }
        }

        // 获取方案版本数据源
        private DataTable GetVersionDataSource(string SchemeID)
        {
            //方案

            string filter = " And FID ='" + (SchemeID ?? "").Replace("'", "''") + "'";

            DataTable dt = new DataTable();

            // The filter built above doubles single quotes in the scheme id and turns null into an
            // empty string; an id O'K, for example, gives FID ='O''K'.
            ISLBFObject sl = SLBF.Instance.GetTypeObject(typeof(SalaryPointstandard));

            dt = sl.GetAnyTable(filter);

            return dt;
        }

        /// <summary>
        /// 获取版本下的薪酬项目
        /// </summary>
        /// <returns></returns>
        private DataTable GetSLItmByVersion(string sFVersionID)
        {
            DataTable dt = new DataTable();

            // The version id is set on the object returned here, and GetSItemByVersion is then
            // called on that same object. new Guid throws if sFVersionID is not a valid GUID.
            ISLBFObject sl = SLBF.Instance.GetTypeObject(typeof(SalaryPointstandard));

            ((SalaryPointstandard)sl).FVersionID = new Guid(sFVersionID);

            dt = ((SalaryPointstandard)sl).GetSItemByVersion();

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
