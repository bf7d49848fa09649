using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Human;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// A service of one's own defined and watched through the workflow pages: the service page's new service imported into
    /// the dictionary (ProcessServiceList2Dict) for the process wizard, and the status page's walk over a process whose
    /// approval can send the form back.
    /// </summary>
    public class CustomServiceTests
    {
        /// <summary>
        /// ProcessServiceForm creates the service, ProcessServiceList2Dict imports it with its employee variable as the
        /// business object; the wizard's operation list (ServiceDB.GetServiceOperate, through the table's key field) then
        /// offers the new application on the table's ID.
        /// </summary>
        [Fact]
        public void AnImportedServiceOffersItsNewApplicationToTheWizard()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "Admin");
            string name = "请示" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Service service = ServiceFactory.Instance.CreateService(name, "", 0);
            ProcessServiceVariantFactory.Instance.CloneProcessServiceVariant(service.ID, 0);
            DataRow employee = ProcessServiceVariantFactory.Instance.GetProcessServiceVariantList(service.ID).Rows[0];
            ProcessServiceVariant variant = (ProcessServiceVariant)ProcessServiceVariantFactory.Instance.GetVariant(DbUtils.GetGuidValue(employee["ID"]));

            ServiceData2Table.Load(ServiceFactory.Instance.GetService(service.ID), variant, "T" + name);

            DataTable operations = Kingdee.Erp.Base.Workflow.ServiceDB.GetServiceOperate(service.ID);
            Assert.Single(operations.Rows);
            Assert.Equal("New", operations.Rows[0]["OperateName"]);
            Assert.Equal("ID", operations.Rows[0]["sys_field_name_"].ToString(), true);
        }

        /// <summary>
        /// ShowProcessInsStatus walks from the start along each activity's first following activity until one has none. The
        /// wizard writes the approval's send-back route before its way on; the walk passes it by and ends at the end.
        /// </summary>
        [Fact]
        public void TheStatusWalkOfAProcessWithASendBackRouteEndsAtItsEnd()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "Admin");
            string processId = Guid.NewGuid().ToString();
            string xpdl = @"<Package Id='Global' Name='Global'>
  <Applications>
    <Application Id='app-form' Name='Form'><ExtendedAttributes>
      <ExtendedAttribute Name='Url'>FormManage/FormRander.aspx</ExtendedAttribute>
      <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application>
  </Applications>
  <WorkflowProcesses>
    <WorkflowProcess Id='" + processId + @"' Name='Request'>
      <ProcessHeader><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation></Activity>
        <Activity Id='a-approve' Name='Approve' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation></Activity>
        <Activity Id='a-back' Name='Router' Type='router'/>
        <Activity Id='a-end' Name='End' Type='end'/>
      </Activities>
      <Transitions>
        <Transition Id='t-1' From='a-start' To='a-fill'/>
        <Transition Id='t-2' From='a-fill' To='a-approve'/>
        <Transition Id='t-back' From='a-approve' To='a-back'/>
        <Transition Id='t-again' From='a-back' To='a-fill'/>
        <Transition Id='t-pass' From='a-approve' To='a-end'/>
      </Transitions>
      <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
    </WorkflowProcess>
  </WorkflowProcesses>
</Package>";
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FName, FProcessXml, FPublishStatus) VALUES (?, 'Global', 'Request', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeTextInParam("FProcessXml", xpdl));
            new WfClientManager().Client.LoadXpdlDocument(xpdl);

            Activity activity = ProcessFactory.Instance.GetProcess(new Guid(processId)).StartActivity;
            List<string> walk = new List<string> { activity.Id };
            while (activity.PostActivities.Count > 0 && walk.Count < 10)
            {
                activity = activity.PostActivities[0];
                walk.Add(activity.Id);
            }
            Assert.Equal(new[] { "a-start", "a-fill", "a-approve", "a-end" }, walk);
        }
    }
}
