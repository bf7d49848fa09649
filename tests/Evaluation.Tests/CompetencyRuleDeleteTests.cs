using System;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;
using Xunit;

namespace Evaluation.Tests
{
    /// <summary>
    /// Deleting a competency on the competency list (Mcompetencylist) also deletes its matching rules.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class CompetencyRuleDeleteTests
    {
        public CompetencyRuleDeleteTests()
        {
            TestDatabase.Connect();
        }

        private static void AddRule(Guid competencyId)
        {
            CompetencyRule rule = new CompetencyRule();
            rule.ID = Guid.NewGuid();
            rule.CompetencyID = competencyId;
            rule.CompetencyLevelID = Guid.NewGuid();
            rule.RealLevelID = Guid.NewGuid();
            rule.MatchID = Guid.NewGuid();
            rule.Save();
        }

        private static int Rules(Guid competencyId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_CMP_CompetencyRule WHERE CompetencyID = ?",
                DbUtils.MakeGuidInParam("CompetencyID", competencyId)));
        }

        [Fact]
        public void Only_the_deleted_competencys_rules_go()
        {
            Guid deleted = Guid.NewGuid(), kept = Guid.NewGuid();
            AddRule(deleted);
            AddRule(deleted);
            AddRule(kept);

            new CompetencyRuleDB().DeleteRulesByCompetency(deleted.ToString());

            Assert.Equal(0, Rules(deleted));
            Assert.Equal(1, Rules(kept));
        }
    }
}
