/*
 * Builds the tree the proxy page uses to pick a process. On the first request each ProcessType
 * name becomes a top-level node with a localized label. APP gets a child for each solution row,
 * Custom gets the custom services, and every other type gets the services for its integer value.
 * Each node opens WFProxy_F7ProcessContent.aspx in the "content" frame with its type and svcid. A
 * top-level node's svcid collects its children's ids, so clicking a type opens the page with all
 * of its services.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.ParameterSystem;


namespace Kingdee.Erp.Base.Workflow.workflow
{
    public class WFProxy_ProcessTree : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;

        #region Method
        /// <summary>
        /// Maps a process type to its localized label; a value not listed here gives a node with
        /// empty text.
        /// </summary>
        private string GetServiceTypeNameByType(ProcessType type)
        {
             switch (type)
            {
                case ProcessType.HR:
                    return HRResource.GetResource("人事业务流程", "009001058433");

                case ProcessType.Salary:
                    return HRResource.GetResource("薪酬业务流程", "009001058434");

                case ProcessType.ATS:
                    return HRResource.GetResource("考勤业务流程", "009001058481");

                case ProcessType.Recruit:
                    return HRResource.GetResource("招聘业务流程", "009001058436");
                case ProcessType.Training:
                    return HRResource.GetResource("培训业务流程", "009001058437");

                case ProcessType.APP:
                    return HRResource.GetResource("绩效考核业务流程", "009001058480");
                case ProcessType.Custom:
                    return HRResource.GetResource("自定义流程", "009001058439");
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region Event
        protected void Page_Load(object sender, EventArgs e)
        {
            if (! IsPostBack)
            {
                initDefProcessTree();
            }
        }
        #endregion

        private void initDefProcessTree()
        {
            // Each enum name is parsed back to its value, so one top-level node is created per
            // name.
            string[] types = Enum.GetNames(typeof(ProcessType));
            foreach (string strType in types)
            {
                ProcessType type = (ProcessType)Enum.Parse(typeof(ProcessType), strType);
                Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();
                node.Text = GetServiceTypeNameByType(type);
                // The node id is the enum's integer value as text, while NodeData holds its name.
                node.ID = ((int)type).ToString();
                node.NodeData = type.ToString();
                node.Target = "content";
                // svcid starts empty; each child added below appends its id and a comma.
                node.NavigateUrl = "../Workflow/WFProxy_F7ProcessContent.aspx?type="
                    + type.ToString() + "&svcid=";
                kdtreeview.Nodes.Add(node);

                switch (type)
                {
                    case ProcessType.APP:
                        DataTable solutionTable =
                            ServiceFactory.Instance.GetSolutionListData();
                        foreach (DataRow row in solutionTable.Rows)
                        {
                            Kingdee.Web.UI.WebControls.KDTreeNode solutionNode =
                                new Kingdee.Web.UI.WebControls.KDTreeNode();
                            solutionNode.Text = row["name"].ToString();
                            solutionNode.ID = row["Id"].ToString();
                            solutionNode.LeafImageUrl = "../images/tree-task.gif";
                            solutionNode.NavigateUrl = "../Workflow/WFProxy_F7ProcessContent.aspx?type="
                                + ProcessType.APP.ToString() + "&svcid=" + solutionNode.ID;
                            solutionNode.Target = "content";
                            node.Nodes.Add(solutionNode);
                            // With solutions "s1" and "s2", the parent URL ends in "svcid=s1,s2,".
                            // With no rows it ends in "svcid=".
                            node.NavigateUrl += solutionNode.ID + ",";
                        }
                        break;

                    case ProcessType.Custom:
                        ServiceCollection collection = ServiceFactory.Instance.GetCustomServiceList();
                        addServiceCollectionToNode(collection, node, ProcessType.Custom);
                        break;

                    default:
                        // Services are looked up by the type's integer value.
                        ServiceCollection services = ServiceFactory.Instance.GetServicesByType((int)type);
                        addServiceCollectionToNode(services, node, type);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds one leaf per service, pointing to the content page with that service's id, and
        /// appends the id plus a comma to the root's svcid list.
        /// </summary>
        private void addServiceCollectionToNode(Kingdee.ERP.HRMS.Human.ServiceCollection collection, Kingdee.Web.UI.WebControls.KDTreeNode root, ProcessType type)
        {
            foreach (Service service in collection)
            {
                Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();
                node.Text = service.Name;
                node.ID = service.ID.ToString();
                // For service nodes NodeData holds the service id, not the type name as on
                // top-level nodes.
                node.NodeData = service.ID.ToString();
                node.NavigateUrl = "../Workflow/WFProxy_F7ProcessContent.aspx?type="
                    + type.ToString() + "&svcid=" + node.ID;
                node.LeafImageUrl = "../images/tree-task.gif";
                node.Target = "content";

                root.Nodes.Add(node);
                root.NavigateUrl += node.ID + ",";
            }
        }
    }
}
