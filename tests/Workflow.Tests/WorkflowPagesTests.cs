using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Human;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using DataType = Kingdee.ERP.HRMS.Base.Workflow.DataType;

namespace Workflow.Tests
{
    /// <summary>
    /// What the workflow pages of part 020 do with the data: a process service's variables and its dictionary table
    /// (ProcessServiceForm, ProcessServiceList2Dict), a business object's operations with their parameters
    /// (WfTaskMaintainList, read back by the HR adapter), a bill's accessories (AccessoryUpload), a process's owners
    /// (ClientGetData zjyyz/gbyyz).
    /// </summary>
    public class WorkflowPagesTests
    {
        [Fact]
        public void ANewServiceHasTheEmployeeVariableAndItsDictionaryTableHasAColumnForEachVariable()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            Kingdee.ERP.HRMS.Human.Service service = ServiceFactory.Instance.CreateService("Request " + Guid.NewGuid(), "requests", 0);
            ProcessServiceVariantFactory.Instance.CloneProcessServiceVariant(service.ID, 0);
            ProcessServiceVariantFactory.Instance.CreateProcessServiceVariant(service.ID, DataType.Decimal, "Amount", "0");
            DataTable variants = ProcessServiceVariantFactory.Instance.GetProcessServiceVariantList(service.ID);
            DataRow employee = variants.Rows.Cast<DataRow>().Single(r => (int)r["DataType"] == (int)DataType.Employee);
            Assert.Equal("职员姓名", employee["Name"]);
            Assert.False(ProcessServiceVariantFactory.Instance.IsAllowUpdate((Guid)employee["ID"]));

            ProcessServiceVariant variant = ProcessServiceVariantFactory.Instance.GetVariant((Guid)employee["ID"]);
            ServiceData2Table.Load(service, variant, "Requests " + service.ID);

            Table table = ServiceFactory.Instance.GetService(service.ID).Table;
            DataTable fields;
            DbUtils.RunSelectCommand("SELECT Name, sys_field_name_ FROM HRMS_Fields WHERE TableID = ?", out fields,
                DbUtils.MakeGuidInParam("TableID", table.ID));
            Assert.Equal(new[] { "EM_ID", "F1", "ID" }, fields.Rows.Cast<DataRow>().Select(r => r["sys_field_name_"].ToString()).OrderBy(n => n));
            Assert.NotNull(DbUtils.RunScalarCommand("SELECT FID FROM T_WF_BusinessObject WHERE FRelativeTable = ?",
                DbUtils.MakeVarCharInParam("FRelativeTable", table.ID.ToString(), 100)));
            Assert.Throws<Exception>(() => ServiceData2Table.Load(ServiceFactory.Instance.GetService(service.ID), variant, "Again"));
        }

        [Fact]
        public void AManualOperationsParametersAreReadBackByTheAdapter()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            string businessObject = Guid.NewGuid().ToString(), operate = Guid.NewGuid().ToString();
            DbUtils.RunCommand("INSERT INTO T_WF_BusinessObject (FID, FName, FAlias) VALUES (?, 'RequestBill', 'Request bill')",
                DbUtils.MakeVarCharInParam("FID", businessObject, 36));
            new Operate
            {
                ID = operate, Name = "Fill", OperateType = 0, Url = "Request/Bill.aspx", Sequence = 1, Alias = "Fill in",
                BizObjId = businessObject, BOMethodId = Guid.Empty.ToString()
            }.Add(connInfo, null);
            new Parameter { ID = Guid.NewGuid().ToString(), Name = "BillId", Alias = "Bill", DataType = 0, Mode = 0, ParentId = operate }.Add(connInfo, null);

            string xml = new Kingdee.Erp.Base.Workflow.WfAdapter.BOSManager().Adapter.GetOperateXmlStringById(operate, false);

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal("False", doc.SelectSingleNode("/Operate/@IsStatic").Value);
            Assert.Equal("Request/Bill.aspx", doc.SelectSingleNode("/Operate/Page/@TargetUrl").Value);
            Assert.Equal("BillId", doc.SelectSingleNode("/Operate/Page/Parameters/Parameter/@Name").Value);
        }

        // The operations tree (WfTaskTree) built from the adapter's packages: an operation whose alias has an apostrophe and an
        // ampersand is a node of it.
        [Fact]
        public void AnOperationWhoseAliasHasAnApostropheAndAnAmpersandIsANodeOfTheOperationsTree()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            string type = Guid.NewGuid().ToString(), businessObject = Guid.NewGuid().ToString(), operate = Guid.NewGuid().ToString();
            DbUtils.RunCommand("INSERT INTO T_WF_BusinessType (FID, FName) VALUES (?, 'Requests')", DbUtils.MakeVarCharInParam("FID", type, 36));
            DbUtils.RunCommand("INSERT INTO T_WF_BusinessObject (FID, FName, FAlias, FBusinessTypeID) VALUES (?, 'RequestBill', 'Request bill', ?)",
                DbUtils.MakeVarCharInParam("FID", businessObject, 36), DbUtils.MakeVarCharInParam("FBusinessTypeID", type, 36));
            DbUtils.RunCommand("INSERT INTO T_WF_Operate (FID, FName, FAlias, FBusinessObjectID, FSequence) VALUES (?, 'Approve', ?, ?, 1)",
                DbUtils.MakeVarCharInParam("FID", operate, 36), DbUtils.MakeNVarCharInParam("FAlias", "Manager's R&D approval", 100),
                DbUtils.MakeVarCharInParam("FBusinessObjectID", businessObject, 36));

            System.Xml.XmlDocument packages = new System.Xml.XmlDocument();
            packages.LoadXml(new Kingdee.Erp.Base.Workflow.WfAdapter.BOSManager().Adapter.GetPackagesXmlString(false));
            System.Xml.XmlDocument tree = new System.Xml.XmlDocument();
            tree.LoadXml((string)typeof(WfTaskTree).GetMethod("CreateXml", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new WfTaskTree(), new object[] { packages.DocumentElement }));

            Assert.Equal("Manager's R&D approval", tree.SelectSingleNode("//TreeNode[@ID='" + operate + "']/@Text").Value);
        }

        // The process diagram (WfProcInsWatchCanvas) draws a transition taken (green) when an activity was entered by it, or by
        // a join of it with the others into the same activity, and not when a taken transition's id only contains its id.
        [Fact]
        public void OnlyTheTransitionsTakenOrJoinedAreDrawnTaken()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            string[] ids = { "t-1", "t-11", "t-2", "t-3" };
            WfProcInsWatchCanvas page = new WfProcInsWatchCanvas();
            Func<string, System.Reflection.FieldInfo> field = name => typeof(WfProcInsWatchCanvas).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            ((System.Xml.XmlDocument)field("xmlLayout").GetValue(page)).LoadXml("<Package><WorkflowProcesses><WorkflowProcess><Transitions>" +
                "<Transition Id='t-1' From='a' To='b'/><Transition Id='t-11' From='b' To='c'/><Transition Id='t-2' From='a' To='d'/>" +
                "<Transition Id='t-3' From='c' To='d'/></Transitions></WorkflowProcess></WorkflowProcesses></Package>");
            System.Xml.XmlDocument layout = new System.Xml.XmlDocument(), doc = (System.Xml.XmlDocument)field("_doc").GetValue(page);
            layout.LoadXml("<svg>" + string.Concat(ids.Select(id => "<g id='" + id + "'><path style='stroke:black'/></g>")) + "</svg>");
            doc.LoadXml("<svg><g id='canvas'/></svg>");
            field("_defNode").SetValue(page, layout.DocumentElement);
            field("_canvasNode").SetValue(page, doc.DocumentElement.FirstChild);

            typeof(WfProcInsWatchCanvas).GetMethod("ChangeTranStyle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[]
            {
                new[] { new Kingdee.Erp.Base.Workflow.Client.ActivityDefState { tranId = "t-11" }, new Kingdee.Erp.Base.Workflow.Client.ActivityDefState { tranId = "t-2t-3" } }
            });

            Assert.Equal(new[] { false, true, true, true }, doc.DocumentElement.FirstChild.ChildNodes.Cast<System.Xml.XmlNode>().Select(g => g.InnerXml.Contains("#1AA739")));
        }

        [Fact]
        public void AnOwnerOfAServicesProcessIsNamedBackAndMovedToAnotherProcessOfTheService()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            string service = ServiceFactory.Instance.CreateService("Owned " + Guid.NewGuid(), "owners", 0).ID.ToString();
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString(), unit = Guid.NewGuid().ToString();
            foreach (string id in new[] { first, second })
                new ProcessManage().Add(connInfo, new Kingdee.Erp.Base.Workflow.Process
                {
                    ProcessID = id, Code = id.Substring(0, 8), Name = "Owned " + id, ServiceId = service, CreateDate = DateTime.Today,
                    ValidFrom = new DateTime(2000, 1, 1), ValidTo = new DateTime(2099, 12, 31), AuthorID = connInfo.UserID, ProcessXml = "<Package/>"
                });
            ServiceDB.AddProcessOwner(connInfo, first, unit, 15);

            // zjyyz: the unit already owns a process of the service, so it is named back; gbyyz moves it to the second one.
            Assert.True(ServiceDB.CheckOwnerExist(connInfo, service, unit));
            Assert.False(ServiceDB.CheckOwnerExist(connInfo, Guid.NewGuid().ToString(), unit));
            ServiceDB.ChangeProcessOwner(connInfo, second, service, "( b.OwnerId='" + unit + "' or  1=2)");

            Assert.Equal(second, DbUtils.RunScalarCommand("SELECT ProcessId FROM HRMS_ServiceProcesses WHERE OwnerId = ?",
                DbUtils.MakeVarCharInParam("OwnerId", unit, 36)).ToString());
        }

        [Fact]
        public void AnAccessoryKeepsWhoUploadedIt()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            Guid bill = Guid.NewGuid(), employee = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, 'Uploader', 1)",
                DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeNVarCharInParam("Code", employee.ToString().Substring(0, 8), 50));
            new PubAttachmentFile
            {
                ID = Guid.NewGuid(), Name = "quote.txt", FileName = "quote.txt", Content = new byte[] { 65 }, ContentType = "text/plain",
                FileSize = 1, UploadDate = DateTime.Now, SourceID = bill, Type = "SLWageAttachFile", EM_ID = employee
            }.Save();

            DataRow row = PubAttachmentFile.GetListBySourceId("SLWageAttachFile", bill.ToString()).Rows.Cast<DataRow>().Single();

            Assert.Equal("Uploader", row["FCreatorName"]);
        }

        // 流程实例表 → 过滤 with a 流程名称: the table builds the engine's condition from what the filter page hands over and
        // lists only the activities of the processes of that name (the column named by its table, as the engine's join needs).
        [Fact]
        public void TheInstanceTableFilteredByAProcessNameListsOnlyItsActivities()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            string leave = "请假" + Guid.NewGuid().ToString("N"), expense = "报销" + Guid.NewGuid().ToString("N");
            foreach (string name in new[] { leave, expense })
            {
                string def = Guid.NewGuid().ToString(), inst = Guid.NewGuid().ToString();
                DbUtils.RunCommand("INSERT INTO T_WF_RunProcessDef (FUniqueId, FDocumentHashCode, FPackageId, FProcessId, FProcessName) VALUES (?, 7, ?, ?, ?)",
                    DbUtils.MakeVarCharInParam("u", def, 36), DbUtils.MakeVarCharInParam("k", def, 36), DbUtils.MakeVarCharInParam("p", def, 36),
                    DbUtils.MakeNVarCharInParam("n", name, 50));
                foreach (string type in new[] { "WfProcess", "WfActivity" })
                    DbUtils.RunCommand("INSERT INTO T_WF_RunObject (FKey, FName, FObjectType, FState, FCreationTime, FPackageId, FProcessDefId, FProcessDefName, " +
                        "FProcessUniqueId, FProcessDefType, FDocHashCode, FProcessInstId, FInitiatorName) VALUES (?, ?, ?, 'open.running', getdate(), ?, ?, ?, ?, 'Wf', 7, ?, 'Clerk')",
                        DbUtils.MakeVarCharInParam("key", type == "WfProcess" ? inst : Guid.NewGuid().ToString(), 36), DbUtils.MakeNVarCharInParam("name", name, 50),
                        DbUtils.MakeVarCharInParam("type", type, 50), DbUtils.MakeVarCharInParam("k", def, 36), DbUtils.MakeVarCharInParam("p", def, 36),
                        DbUtils.MakeNVarCharInParam("n", name, 50), DbUtils.MakeVarCharInParam("u", def, 36), DbUtils.MakeVarCharInParam("i", inst, 36));
            }

            Kingdee.Erp.Base.Workflow.WfTableProcessInstance page = new Kingdee.Erp.Base.Workflow.WfTableProcessInstance();
            System.Reflection.FieldInfo ledger = page.GetType().GetField("myLedger", BindingFlags.NonPublic | BindingFlags.Instance);
            ledger.SetValue(page, Activator.CreateInstance(ledger.FieldType));
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("WfTableProcessInstance.aspx", "http://127.0.0.1/Workflow/WfTableProcessInstance.aspx",
                "ProcessDefName=" + Uri.EscapeDataString(leave) + "&ActivityState=open.running"), new HttpResponse(TextWriter.Null));
            System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new System.Web.SessionState.HttpSessionStateContainer(
                Guid.NewGuid().ToString("N"), new System.Web.SessionState.SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, System.Web.SessionState.SessionStateMode.InProc, false));
            HttpContext.Current.Session["ConnectionInfo"] = connInfo;
            try
            {
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                foreach (string step in new[] { "GetTransferParameter", "InitailizeInterface" })
                    page.GetType().GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
            }
            finally { HttpContext.Current = null; }

            DataTable listed = (DataTable)ledger.FieldType.GetProperty("DataSource").GetValue(ledger.GetValue(page));
            Assert.Equal(new object[] { leave }, listed.Rows.Cast<DataRow>().Select(r => r["FProcessDefName"]).ToArray());
        }
    }
}
