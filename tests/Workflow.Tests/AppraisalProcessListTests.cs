using System;
using System.Data;
using System.Linq;
using Kingdee.Erp.Base.Workflow;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The proxy's process list for appraisal solutions (WFProxy_F7ProcessContent?type=APP: ProcessInfo.GetProcessByAP_Solutions):
    /// a solution's own process and its position processes (AP_SolutionProcess, levels 1 and 2), each once.
    /// </summary>
    public class AppraisalProcessListTests
    {
        [Fact]
        public void ASolutionListsItsOwnAndItsPositionProcessesOnce()
        {
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), Environment.GetEnvironmentVariable("HR_DB_CONNECTION"));
            Guid solution = Guid.NewGuid(), other = Guid.NewGuid(), own = Guid.NewGuid(), position = Guid.NewGuid(), elsewhere = Guid.NewGuid();
            foreach (Guid id in new[] { solution, other })
                DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name) VALUES (?, 'Solution')", DbUtils.MakeGuidInParam("ID", id));
            foreach (Guid process in new[] { own, position, elsewhere })
                DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FCode, FName, FPublishStatus, FUseStatus) VALUES (?, ?, 'Appraisal', 1, 1)",
                    DbUtils.MakeVarCharInParam("FProcessID", process.ToString(), 36), DbUtils.MakeVarCharInParam("FCode", process.ToString(), 80));
            // The solution's process, its position process registered and given to a post, the other solution's process.
            Add(solution, own, Guid.Empty, 1);
            Add(solution, position, Guid.Empty, 2);
            Add(solution, position, Guid.NewGuid(), 2);
            Add(other, elsewhere, Guid.Empty, 1);

            DataTable list = ProcessInfo.GetProcessByAP_Solutions(new[] { solution });
            Assert.Equal(new[] { own.ToString(), position.ToString() }.OrderBy(s => s),
                list.Rows.Cast<DataRow>().Select(r => r["FProcessID"].ToString()).OrderBy(s => s));
        }

        private static void Add(Guid solution, Guid process, Guid position, int type)
        {
            DbUtils.RunCommand("INSERT INTO AP_SolutionProcess (FID, FSolutionID, FProcessID, FPositionID, FProcessType) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeGuidInParam("FSolutionID", solution), DbUtils.MakeGuidInParam("FProcessID", process),
                position == Guid.Empty ? DbUtils.MakeGuidInParam("FPositionID") : DbUtils.MakeGuidInParam("FPositionID", position),
                DbUtils.MakeInt32InParam("FProcessType", type));
        }
    }
}
