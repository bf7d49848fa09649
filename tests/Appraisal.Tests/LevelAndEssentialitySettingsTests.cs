using System;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class LevelAndEssentialitySettingsTests
    {
        public LevelAndEssentialitySettingsTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // As LevelScoreGroupEdit.aspx (pageType=2, 绩效等级) saves a group and LevelScoreEdit.aspx its levels:
        // the tree of that type lists the group, its name is taken in that type only, a level name is taken
        // within the group, and LevelScoreList.aspx lists the levels with their scores.
        [Fact]
        public void A_result_level_group_is_listed_by_its_type_with_its_levels()
        {
            LevelScoreGroup group = new LevelScoreGroup();
            group.ID = Guid.NewGuid();
            group.Name = "绩效五级 " + group.ID.ToString("N").Substring(0, 6);
            group.LevelScoreMetric = 100;
            group.Type = 2;
            group.Save();
            foreach (string[] level in new[] { new[] { "1", "优秀", "95" }, new[] { "2", "良好", "80" } })
            {
                LevelScore score = new LevelScore();
                score.ID = Guid.NewGuid();
                score.GroupId = group.ID;
                score.Code = level[0];
                score.Name = level[1];
                score.FValue = decimal.Parse(level[2]);
                score.Save();
            }

            Assert.Single(LevelScoreGroup.List(2).Select("ID = '" + group.ID + "'"));
            Assert.Empty(LevelScoreGroup.List(1).Select("ID = '" + group.ID + "'"));
            Assert.True(LevelScoreGroup.ExistGroupName(group.Name, 2));
            Assert.False(LevelScoreGroup.ExistGroupName(group.Name, 1));
            Assert.True(LevelScore.ExistNameByGroup(group.ID, "优秀"));
            DataTable levels = LevelScore.List(group.ID);
            Assert.Equal(new object[] { "优秀", "良好" }, new object[] { levels.Rows[0]["Name"], levels.Rows[1]["Name"] });
            Assert.Equal(80m, Convert.ToDecimal(levels.Rows[1]["FValue"]));
        }

        // EssentialityList.aspx reads each level's value as FValue from the group's list, which
        // EssentialityEdit.aspx saves as Value.
        [Fact]
        public void An_essentiality_group_lists_its_levels_with_the_value_the_list_reads()
        {
            EssentialityGroup group = new EssentialityGroup { ID = Guid.NewGuid(), Name = "目标重要性 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            group.Save();
            new Essentiality { ID = Guid.NewGuid(), GroupId = group.ID, Code = "1", Name = "关键", Value = 3 }.Save();
            new Essentiality { ID = Guid.NewGuid(), GroupId = group.ID, Code = "2", Name = "一般", Value = 1 }.Save();

            DataTable levels = Essentiality.List(group.ID);
            Assert.Equal(2, levels.Rows.Count);
            Assert.Equal("关键", levels.Rows[0]["Name"]);
            Assert.Equal(3, Convert.ToInt32(levels.Rows[0]["FValue"]));
            Assert.Equal(1, Convert.ToInt32(levels.Rows[1]["FValue"]));
        }
    }
}
