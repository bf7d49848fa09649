/*
 * Lists the receivers stored for a workflow process, with their name, type, condition and view
 * flag, and lets the user delete them. Page_Load fetches the process on every request and, on
 * first load only, saves the process id in a hidden field and binds the grid. The grid's
 * GetDataSource handler then rebuilds a DataTable from ProcessOverReceiver records for that id.
 * Each receiver's name is looked up from Position, Employee or the process's activities, depending
 * on its type. Both buttons end by rebinding the grid, so it always shows the records as they are
 * after the action.
 */
namespace HrWebUIV92.Workflow
{
    using HRMSUIV92.UserControls;
    using Kingdee.Erp.Base.Workflow.Client;
    using Kingdee.Erp.Base.Workflow.Model;
    using Process = Kingdee.Erp.Base.Workflow.Model.Process;
    using Activity = Kingdee.Erp.Base.Workflow.Model.Activity;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Base.Workflow;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ProcessOverMessageCopy : KDBasePage
    {
        protected framebase MyBanner1;
        protected KDGrid dgItemList;
        protected HtmlInputHidden inp_ProcessID;
        protected HtmlInputHidden obj_name;
        protected HtmlInputHidden ids;
        protected HtmlInputHidden obj_receiverID;
        protected HtmlInputHidden obj_receiverType;
        protected HtmlInputHidden obj_condition;
        protected LinkButton pb_button;
        protected LinkButton Btn_delete;
        /// <summary>
        /// Loaded on every request, postbacks included, because GetNodeName reads it whenever the
        /// grid rebinds; if it is null, node receivers show a blank name.
        /// </summary>
        private Process process;

        /// <summary>
        /// Sets localised headers for columns 1 to 4 only; column 0 keeps the header from the
        /// markup.
        /// </summary>
        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("接收者名称", "009001024569");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("类型", "009001024397");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("条件", "009001024545");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("审批表单查看控制", "009001024331");
            this.dgItemList.RegisteRequireGenerateAttribute("name", "name");
            this.dgItemList.RegisteRequireGenerateAttribute("condition", "condition");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.Workflow.ProcessOverMessageCopy), true);
            this.MyBanner1.text = HRResource.GetResource("消息抄送", "009001024568");
            WfClientManager manager = new WfClientManager();
            // Fetched before the postback check so the process is also available when delete or
            // refresh rebinds the grid.
            this.process = manager.Client.GetProcess(base.Request["ProcessId"]);
            if (!base.IsPostBack)
            {
                this.InitialGrid();
                // The hidden field carries the id across postbacks; CreateTableForBind reads it,
                // not the query string.
                this.inp_ProcessID.Value = base.Request["ProcessId"];
                this.dgItemList.DataBind();
            }
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            this.dgItemList.DataSource = this.CreateTableForBind();
            // The key field matches the Guid "id" column, so each grid row is keyed by the
            // receiver record id.
            this.dgItemList.DataKeyField = "id";
        }

        /// <summary>
        /// ids holds comma-separated record GUIDs, and each one is deleted in turn.
        /// </summary>
        private void Btn_delete_click(object sender, EventArgs e)
        {
            if (this.ids.Value == null)
            {
                throw new Exception();
            }
            string[] id = this.ids.Value.Split(new char[] { ',' });
            // Any failure is swallowed and ends the loop: with "a,b,x", a and b are deleted and x
            // stops it silently. An empty value splits to a single "" entry, which throws at once,
            // so nothing is deleted.
            try
            {
                for (int i = 0; i < id.Length; i++)
                {
                    Guid recordId = new Guid(id[i]);
                    ProcessOverReceiver.DeleteRecord(recordId);
                }
            }
            catch
            {
            }
            // Rebinds whether or not the deletes succeeded, so the grid reflects what is actually
            // stored.
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Always returns a table with the five columns. With no process id, or no receivers, it
        /// has zero rows, so the grid renders empty.
        /// </summary>
        private DataTable CreateTableForBind()
        {
            DataColumn textColumn;
            DataRow row;
            DataTable table = new DataTable("tempTable");
            DataColumn column = new DataColumn("id", typeof(Guid));
            table.Columns.Add(column);
            textColumn = new DataColumn("name", typeof(string));
            table.Columns.Add(textColumn);
            textColumn = new DataColumn("type", typeof(string));
            table.Columns.Add(textColumn);
            textColumn = new DataColumn("condition", typeof(string));
            table.Columns.Add(textColumn);
            textColumn = new DataColumn("viewcontrol", typeof(string));
            table.Columns.Add(textColumn);

            if ((this.inp_ProcessID.Value != null) && (this.inp_ProcessID.Value != ""))
            {
                Guid processId;
                ArrayList receivers;
                // A value that is not in GUID format throws here; this method does not catch it.
                processId = new Guid(this.inp_ProcessID.Value);
                receivers = ProcessOverReceiver.ListReceiversOfProcess(processId);
                if (receivers != null)
                {
                    foreach (ProcessOverReceiver receiver in receivers)
                    {
                        String name;
                        string typeText;
                        string conditionText;
                        // Passes the enum member name, such as "Position", which GetReceiverName
                        // lowercases and matches against "node", "position" and "employee".
                        name = this.GetReceiverName(receiver.ReceiverID, receiver.Type.ToString());
                        row = table.NewRow();
                        // Starts empty so that a type not handled below shows a blank cell; the
                        // condition text below works the same way.
                        typeText = "";
                        switch (receiver.Type)
                        {
                            case ReceiverTypes.Employee:
                                typeText = HRResource.GetResource("职员", "009001024570");
                                break;

                            case ReceiverTypes.Position:
                                typeText = HRResource.GetResource("职位", "009001024318");
                                break;

                            case ReceiverTypes.Node:
                                typeText = HRResource.GetResource("节点", "009001024320");
                                break;
                        }
                        conditionText = "";
                        switch (receiver.Condition)
                        {
                            case Conditions.All:
                                conditionText = HRResource.GetResource("全部", "009001024323");
                                break;

                            case Conditions.Fail:
                                conditionText = HRResource.GetResource("审批不通过", "009001024571");
                                break;

                            case Conditions.Pass:
                                conditionText = HRResource.GetResource("审批通过", "009001024324");
                                break;
                        }
                        row["id"] = receiver.ID;
                        row["name"] = name;
                        row["type"] = typeText;
                        row["condition"] = conditionText;
                        // Only a value of exactly 1 shows "yes"; 0 or any other number shows "no".
                        row["viewcontrol"] =  receiver.IsCanView == 1?HRResource.GetResource("是", "009001024572"): HRResource.GetResource("否", "009001024573");
                        table.Rows.Add(row);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Dispatches on the lowercased type. For example, " Employee" becomes "employee" and the
        /// name comes from Employee.GetEmployee. Lookups that find nothing, and unknown types,
        /// return "".
        /// </summary>
        private string GetReceiverName(Guid receiverId, string type)
        {
            string name = "";
            string receiverType = type.Trim().ToLower();
            if (receiverType != null)
            {
                if (!(receiverType == "node"))
                {
                    if (receiverType == "position")
                    {
                        Position position = Position.GetPosition(receiverId);
                        if (position == null)
                        {
                            return name;
                        }
                        return position.Name;
                    }
                    if (receiverType == "employee")
                    {
                        Employee employee = Employee.GetEmployee(receiverId);
                        if (employee != null)
                        {
                            name = employee.Name;
                        }
                    }
                    return name;
                }
                // Guid.ToString gives the lowercase hyphenated form, so a match needs activity ids
                // stored in that same text format.
                name = this.GetNodeName(receiverId.ToString());
            }
            return name;
        }

        /// <summary>
        /// Linear search of the loaded process's activities. The first activity whose id matches
        /// wins; it returns "" when there is no process or no match.
        /// </summary>
        private string GetNodeName(string nodeId)
        {
            if (this.process == null)
            {
                return "";
            }
            foreach (Activity activity in this.process.Activities)
            {
                if (activity.Id == nodeId)
                {
                    return activity.Name;
                }
            }
            return "";
        }

        private void pb_button_click(object sender, EventArgs e)
        {
            // The refresh button only rebinds, rereading the receiver records for the stored
            // process id.
            this.dgItemList.DataBind();
        }

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs first so the handlers, Load included, are attached before
            // the base class raises Init and the later page events.
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.pb_button.Click += new System.EventHandler(this.pb_button_click);
            this.Btn_delete.Click += new System.EventHandler(this.Btn_delete_click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        }
    }
}
