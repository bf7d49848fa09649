using System;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The appraisal process wizard's second step asks WorkflowEnactment/ClientGetData (source=checkprocess) whether the
    /// process name and code it was given are taken (Process.IsExistSameName / IsExistSameCode) before it goes on.
    /// </summary>
    public class AppraisalWizardCheckTests
    {
        [Fact]
        public void AStoredProcessesNameAndCodeAreTakenOthersAreFree()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            string id = Guid.NewGuid().ToString(), name = "考核流程 " + id, code = id.Substring(0, 8);
            new ProcessManage().Add(connInfo, new Process
            {
                ProcessID = id, Code = code, Name = name, Description = "Appraisal Process", CreateDate = DateTime.Today,
                ValidFrom = DateTime.Today, ValidTo = DateTime.Today.AddYears(10), AuthorID = connInfo.UserID, ProcessXml = "<Package/>"
            });

            Assert.True(Process.IsExistSameName(name));
            Assert.True(Process.IsExistSameCode(code));
            Assert.False(Process.IsExistSameName(name + "2"));
            Assert.False(Process.IsExistSameCode(code + "2"));
        }
    }
}
