/*
 * Builds the navigation tree for setting employee data rights. Its nodes open the table-level and
 * field-level rights editors in the "frmright" frame. On the first request, Page_Load reads
 * EmployeeID, userid, Type and SchemeID from the request and settles the type and scheme fields.
 * SetEmployeeRight then puts those fields into every node's query string. Postbacks skip both
 * steps.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.SysManage
{

	public class EmployeeRightTableTree : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected KDTreeView treeveiw;

		/// <summary>
		/// Stays "1" when no Type arrives. It becomes "3" when Type is "1" and the employee has a
		/// scheme row, and "2" for any other non-empty Type.
		/// </summary>
		private string type = "1";
		private string schemeID = "";
		private string employeeID = "";
	    private string userid = "";

		private void Page_Load(object sender, System.EventArgs e)
    {
			base.PrepareResources(typeof(EmployeeRightTableTree));
			                                      
            
			this.MyBanner1.text = HRResource.GetResource("职员信息表","009019028015");
			if ( !this.IsPostBack ) 
			{ 
				if (Request["EmployeeID"] != null && Request["EmployeeID"] != string.Empty)
				{
					employeeID = Request["EmployeeID"];
				}
				if(Request["userid"] != null && Request["userid"] != string.Empty)
				{
					userid = Request["userid"];
				}

				if (Request["Type"] != null && Request["Type"] != string.Empty)
				{
				    if (Request["Type"].Equals("1"))
				    {
						if (Request["EmployeeID"] != null && Request["EmployeeID"] != string.Empty)
						{
							// The Guid constructor throws if EmployeeID is not a valid GUID
							// string.
							Guid empID = new Guid(Request["EmployeeID"]);
							DataRightScheme dataScheme = new DataRightScheme();
							DataTable dt = dataScheme.GetEmployeeScheme(empID);
							if (dt.Rows.Count > 0)
							{
								// When several scheme rows come back, only the first row's scheme
								// ID is used.
								schemeID = dt.Rows[0]["FDataRightSchemeID"].ToString();
								type = "3";
							}
						}				        
				    }
				    else
				    {
						if (Request["SchemeID"] != null && Request["SchemeID"] != string.Empty)
						{
							schemeID = Request["SchemeID"];
						}
						type = "2";				        
				    }
				}			
				SetEmployeeRight();	
			}
		}

		private void SetEmployeeRight()
		{
			DataTable dt;
			// The rows from EmployeeRightTables become the child nodes of the first root, one node
			// per table.
			TableRight table = new TableRight(Guid.Empty);

			dt = table.EmployeeRightTables();

			this.treeveiw.ExpandLevel = 2;

			KDTreeNode tableRoot = new KDTreeNode();

			tableRoot.ID = "tndeventlogmanager";

			tableRoot.Text = HRResource.GetResource("职员信息表","009019028015");
			tableRoot.NodeData = "table";
			tableRoot.NavigateUrl = "EmployeeRightSetForTable.aspx?Type="+ type +"&EmployeeID=" + employeeID + "&SchemeID=" + schemeID + "&userid=" + userid;
			tableRoot.Target = "frmright";

			this.treeveiw.Nodes.Add(tableRoot);

            tableRoot.Expanded = true;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				KDTreeNode modelNode = new KDTreeNode();
				modelNode.ID = dt.Rows[i]["TableID"].ToString();

				// Chooses the name column by culture. The check lowercases the name, so "zh-CHT"
				// matches Name_CHT, but "en-US" falls through to Name because only an exact "en"
				// picks Name_EN.
				if (Resources.Culture.Name.ToLower() == "zh-cht")
				{
					modelNode.Text = dt.Rows[i]["Name_CHT"].ToString();
				}
				else if(Resources.Culture.Name.ToLower() == "en")
				{
					modelNode.Text = dt.Rows[i]["Name_EN"].ToString();
				}
				else
				{
					modelNode.Text = dt.Rows[i]["Name"].ToString();
				}

				modelNode.NodeData = "field";
				modelNode.NavigateUrl = "EmployeeRightSetForField.aspx?Type=" + type + "&EmployeeID=" + employeeID + "&SchemeID=" + schemeID + "&TableID=" + dt.Rows[i]["TableID"].ToString()+ "&userid=" + userid;
				modelNode.Target = "frmright";

				tableRoot.Nodes.Add(modelNode);
			}

		    // A second top-level root, a sibling of tableRoot. It opens the same table page but
		    // adds mode=changeHisNode to the query string.
		    KDTreeNode changeHisNode = new KDTreeNode();
		    changeHisNode.ID = "changeHisNode";
		    changeHisNode.Text = HRResource.GetResource("职员业务信息表", "009019028017");
		    changeHisNode.NodeData = "table";
		    changeHisNode.NavigateUrl = "EmployeeRightSetForTable.aspx?mode=changeHisNode&Type=" + type + "&EmployeeID=" + employeeID + "&SchemeID=" + schemeID + "&userid=" + userid;
		    changeHisNode.Target = "frmright";

		    this.treeveiw.Nodes.Add(changeHisNode);
		}

        protected override void OnInit(EventArgs e)
        {
            // Runs before base.OnInit so that Page_Load is attached before the Load event fires.
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
	}
}
