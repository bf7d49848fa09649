/*
 * Builds the organisation tree used to view unit objectives. Each node links to
 * ObjectiveSearchDetail.aspx with the unit id and opens it in the "frmright" frame. Page_Load
 * stores permission codes and runs the CheckDog check on the first request only, then calls
 * Init_TreeView on every request. Init_TreeView reads the current employee's units and adds upper
 * units as roots, walking their descendants through the recursive InitUnitObjectiveSubTree, which
 * depends on dotted ACode values. It then adds part-time units under a node for their upper unit,
 * and every link is built from the shared _url format string.
 */
namespace HrWebUIV92.Appraisal
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.WebUI;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.Web.UI.WebControls;
	using Kingdee.HR.Base;

	public class ObjectiveSearchList : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;

		/// <summary>
		/// Kept in ViewState so it survives postbacks; reads as an empty string until Page_Load
		/// fills it on the first request.
		/// </summary>
		protected string RangeCodes
		{
			get
			{
				if(ViewState["RangeCodes"] != null)
				{
				    return ViewState["RangeCodes"].ToString();
				}
                return "";
            }
			set
			{
				ViewState["RangeCodes"] =value;
			}
        }

		/// <summary>
		/// Falls back to "0" when ViewState has no entry; Page_Load writes "0" on every request,
		/// and the tree links pass a literal "1" rather than this value.
		/// </summary>
		protected string ExamType
		{
			get
			{
				if(ViewState["ExamType"] != null)
                {
                    return ViewState["ExamType"].ToString();
                }
                return "0";
            }
			set
			{
				ViewState["ExamType"] =value;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ObjectiveSearchList));
            ExamType = "0";
            this.MyBanner1.text = HRResource.GetResource("组织目标查看", "009036042918");
			// Permission codes for the fixed module id and the CheckDog("jx") call run only on the
			// first request; if CheckDog throws, the user is sent to the error page and the return
			// skips building the tree.
			if (!IsPostBack)
			{
				Guid mid=new Guid("{ca4e8920-7c72-4219-92e9-ab3fe288b622}");
				RangeCodes=WebUtils.GetPermissionCodeString(mid);
			    try
			    {
			        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");
			    }
			    catch
			    (Exception ex)
			    {
                    RedirectErrorPage(this,ex);                    
                    return;
			    }
			}

			//生成tree
			this.Init_TreeView();			
		}
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		/// <summary>
		/// 初始化树
		/// </summary>
		private void Init_TreeView(  )
        {
            // Works in two passes: units flagged IsUpUnit=1 become root nodes with their
            // descendants attached by ACode, then each part-time unit is placed beneath a newly
            // created node for its upper unit.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp=WebUtils.CurrentEmployee;
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Objective.GetUnitListByEmid(emp.ID.ToString());
            DataTable dtJianZhi;

            DataRow[] rows = dt.Select("IsUpUnit=1");
            foreach(DataRow row in rows)
            {
                string code = row["ID"].ToString();
                string url = string.Format(_url, code, "1");
                KDTreeNode treeNode = new KDTreeNode();
                treeNode.ID = code;
                treeNode.Text = row["FULLNAME"].ToString();
                treeNode.Target = "frmright";
                treeNode.NavigateUrl = url;

                this.kdtreeview.Nodes.Add(treeNode);

                string accode = row["ACode"].ToString();
                InitUnitObjectiveSubTree(treeNode, dt, accode);
            }

            //处理兼职
            dtJianZhi = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Objective.GetJianZhiUnitListByEmid(emp.ID.ToString());
            // Each part-time row finds its upper unit in the same table by matching upUnitCode
            // against ACode; a fresh root node is built per row, so two part-time units under one
            // upper unit appear under two separate root nodes.
            rows = dtJianZhi.Select("IsUpUnit=0");
            foreach (DataRow row in rows)
            {
                string code = row["ID"].ToString();
                string url = string.Format(_url, code, "1");
                KDTreeNode treeNode = new KDTreeNode();
                treeNode.ID = code;
                treeNode.Text = row["NAME"].ToString();
                treeNode.Target = "frmright";
                treeNode.NavigateUrl = url;

                string upCode = row["upUnitCode"].ToString();
                DataRow[] rowsFullName = dtJianZhi.Select("ACode='" + upCode + "'");
                DataRow rowFullName = rowsFullName[0];
                string upId = rowFullName["ID"].ToString();
                string upUrl = string.Format(_url, upId, "1");
                KDTreeNode upTreeNode = new KDTreeNode();
                upTreeNode.ID = upId;
                upTreeNode.Text = rowFullName["FULLNAME"].ToString();
                upTreeNode.Target = "frmright";
                upTreeNode.NavigateUrl = upUrl;

                this.kdtreeview.Nodes.Add(upTreeNode);
                upTreeNode.Nodes.Add(treeNode);
            }
        }

		/// <summary>
		/// 初始化树的下级节点
		/// </summary>
		/// <param name="treenode">treenodes</param>
		/// <param name="datatable">datatable</param>
		private void InitUnitObjectiveSubTree( KDTreeNode treenode , DataTable datatable, string code)
		{		
            // Matching "code.%" picks up every descendant, and rows with a further dot after the
            // prefix are skipped so only direct children are added here; sorting by
            // ACode keeps siblings in code order.
            DataRow[] rows = datatable.Select("ACode like '"+code+".%'", "ACode");

            foreach(DataRow row in rows)
            {
                // Example with code "01": for row "01.02", IndexOf('.', 3) returns -1, so it is
                // added; for "01.02.03" it finds the dot at index 5, so the row is skipped here
                // and added by the recursive call for "01.02".
                if (row["ACode"].ToString().IndexOf('.', code.Length + 1) >= 0)
                {
                    continue;
                }
                string subid = row["ID"].ToString();
                string subUrl= string.Format(_url,subid,"1");
                KDTreeNode subNode = new KDTreeNode();
                subNode.ID=subid;
                subNode.Text=row["NAME"].ToString();
                subNode.Target="frmright";
                subNode.NavigateUrl=subUrl;
                treenode.Nodes.Add(subNode);
                string accode = row["ACode"].ToString();
                InitUnitObjectiveSubTree(subNode, datatable, accode);
            }
        }

		/// <summary>
		/// The body is empty; a click still posts back, and Page_Load rebuilds the tree on every
		/// request.
		/// </summary>
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// {0} takes the unit id and {1} the exam type; the period and solution parameters are
		/// always sent empty.
		/// </summary>
		private string _url = "ObjectiveSearchDetail.aspx?id={0}&examtype={1}&gatherperiodid=&gatherperiodname=&solutionid=&solutionname=";
	}
}
