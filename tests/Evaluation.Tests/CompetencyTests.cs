using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Evaluation.Tests
{
    /// <summary>
    /// The competency pages' jobs through CompetencySystem, against PostgreSQL.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class CompetencyTests
    {
        public CompetencyTests()
        {
            TestDatabase.Connect();
        }

        private static string NewCode()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static CompetencyCategory AddCategory(Guid parentId, string code, string name, string fullName, int level)
        {
            CompetencyCategory category = new CompetencyCategory();
            category.ID = Guid.NewGuid();
            category.ParentID = parentId;
            category.Code = code;
            category.Name = name;
            category.FullName = fullName;
            category.FLevel = level;
            category.IsLeaf = true;
            category.Save();
            return new CompetencyCategory(category.ID);
        }

        private static CompetencyLevel AddLevel(string name, int index)
        {
            CompetencyLevel level = new CompetencyLevel();
            level.ID = Guid.NewGuid();
            level.Code = name;
            level.Name = name;
            level.FIndex = index;
            level.Save();
            return level;
        }

        private static Competency AddCompetency(Guid categoryId, string code)
        {
            Competency competency = new Competency();
            competency.ID = Guid.NewGuid();
            competency.CategoryID = categoryId;
            competency.Code = code;
            competency.Content = "content " + code;
            competency.Save();
            return new Competency(competency.ID);
        }

        private static CompetencyStandard AddStandard(Guid competencyId, Guid levelId)
        {
            CompetencyStandard standard = new CompetencyStandard();
            standard.ID = Guid.NewGuid();
            standard.CompetencyID = competencyId;
            standard.LevelID = levelId;
            standard.LevelDescription = "description";
            standard.Save();
            return new CompetencyStandard(standard.ID);
        }

        [Fact]
        public void A_category_tree_is_created_recoded_and_deleted()
        {
            string code = NewCode();
            CompetencyCategory parent = AddCategory(Guid.Empty, code, "Parent", "Parent", 1);
            CompetencyCategory child = AddCategory(parent.ID, code + "01", "Child", "Parent/Child", 2);

            Assert.Equal("Child", new CompetencyCategory(child.ID).Name);
            Assert.Single(CompetencyCategory.ChildList(parent.ID).Rows);
            Assert.Equal(parent.ID, CompetencyCategory.GetCategoryID(code));
            Assert.Equal(parent.ID, CompetencyCategory.GetParentID(child.ID));
            Assert.True(CompetencyCategory.IsExistCompetencyCategory(code + "01"));
            Assert.True(CompetencyCategory.IsExistSubName(parent.ID, "Child"));
            // A code is taken under the same parent, except the record's own current code.
            Assert.True(CompetencyCategory.IsExistSubCode(parent.ID, code + "01", ""));
            Assert.False(CompetencyCategory.IsExistSubCode(parent.ID, code + "01", code + "01"));
            Assert.True(parent.IsExistSubCategory());
            Assert.True(parent.IsExistLeafNode());
            Assert.False(child.IsExistSubCategory());

            // The edit page's change of code: sub-categories first, then the category itself.
            string newCode = NewCode();
            CompetencyCategory.BatchUpdateSubCategoryLevel(code, 1);
            CompetencyCategory.BatchUpdateSubCategoryFullName("Parent", "Top");
            CompetencyCategory.BatchUpdateSubCategoryCode(code, newCode);
            parent.Code = newCode;
            parent.Name = "Top";
            parent.FullName = "Top";
            parent.SingleUpdate();

            CompetencyCategory movedChild = new CompetencyCategory(child.ID);
            Assert.Equal(newCode + "01", movedChild.Code);
            Assert.Equal("Top/Child", movedChild.FullName);
            Assert.Equal(3, movedChild.FLevel);
            CompetencyCategory movedParent = new CompetencyCategory(parent.ID);
            Assert.Equal(newCode, movedParent.Code);
            Assert.Equal(1, movedParent.FLevel);

            movedChild.Delete();
            movedParent.Delete();
            Assert.Throws<ArgumentNullException>(() => new CompetencyCategory(parent.ID));
        }

        [Fact]
        public void A_competency_is_created_with_its_levels_and_deleted_with_its_standards()
        {
            string code = NewCode();
            CompetencyCategory category = AddCategory(Guid.Empty, code, "Category " + code, "Category " + code, 1);
            CompetencyLevel low = AddLevel("L" + code, 1);
            CompetencyLevel high = AddLevel("H" + code, 2);
            Competency competency = AddCompetency(category.ID, "C1");
            CompetencyStandard highStandard = AddStandard(competency.ID, high.ID);
            CompetencyStandard lowStandard = AddStandard(competency.ID, low.ID);

            Assert.Equal("content C1", competency.Content);
            Assert.True(CompetencyCategory.IsExistCompRef(category.ID));
            Assert.Contains(Competency.List(code).Rows.Cast<DataRow>(), r => (Guid)r["ID"] == competency.ID);
            DataTable levels = Competency.GetCompetencyLevels(category.ID);
            Assert.Equal(new[] { "L" + code, "H" + code }, levels.Rows.Cast<DataRow>().Select(r => (string)r["LevelName"]).ToArray());
            Assert.Equal(2, CompetencyStandard.List(competency.ID).Count);
            Assert.Equal("L" + code, ((CompetencyStandard)CompetencyStandard.List(competency.ID)[0]).LevelName);
            // The selection page hands back the chosen standards as a comma-separated list.
            DataTable chosen = Competency.GetList(highStandard.ID + "," + lowStandard.ID);
            Assert.Equal(new[] { "L" + code, "H" + code }, chosen.Rows.Cast<DataRow>().Select(r => (string)r["LevelName"]).ToArray());
            Assert.Equal("content C1", chosen.Rows[0]["Content"]);

            // A code is unique within its category; the competency's own code does not count.
            Assert.True(Competency.IsExistCode("C1", category.ID, Guid.Empty));
            Assert.False(Competency.IsExistCode("C1", category.ID, competency.ID));

            competency.Code = "C2";
            competency.Save();
            Assert.Equal("C2", new Competency(competency.ID).Code);

            competency.Delete();
            Assert.Empty(CompetencyStandard.List(competency.ID));
            Assert.Throws<ArgumentNullException>(() => new Competency(competency.ID));
            Assert.False(new CompetencyCategory(category.ID).IsLeaf);
            category.Delete();
            low.Delete();
            high.Delete();
        }

        // Deleting a competency (Mcompetencylist.aspx) marks its category as empty only when no
        // other competency is left in it.
        [Fact]
        public void Deleting_one_of_two_competencies_keeps_the_category_marked_as_holding_competencies()
        {
            string code = NewCode();
            CompetencyCategory category = AddCategory(Guid.Empty, code, "Category " + code, "Category " + code, 1);
            Competency first = AddCompetency(category.ID, "C1");
            Competency second = AddCompetency(category.ID, "C2");

            first.Delete();
            Assert.True(new CompetencyCategory(category.ID).IsLeaf);
            second.Delete();
            category.Delete();
        }

        [Fact]
        public void Positions_require_a_competency_level_and_the_standard_counts_as_referenced()
        {
            string code = NewCode();
            CompetencyCategory category = AddCategory(Guid.Empty, code, "Category " + code, "Category " + code, 1);
            CompetencyLevel low = AddLevel("L" + code, 1);
            CompetencyLevel high = AddLevel("H" + code, 2);
            Competency competency = AddCompetency(category.ID, "C1");
            CompetencyStandard standard = AddStandard(competency.ID, low.ID);
            Assert.False(standard.IsRef);

            Guid position1 = Guid.NewGuid(), position2 = Guid.NewGuid();
            PositionCompetency.BatchInsert(position1 + "," + position2, competency.ID, low.ID, Guid.Empty);
            Assert.True(new CompetencyStandard(standard.ID).IsRef);
            DataTable required = PositionCompetency.List(position2);
            Assert.Single(required.Rows);
            Assert.Equal("L" + code, required.Rows[0]["LevelName"]);

            // A position that already requires the competency gets the new level, not a second row.
            PositionCompetency.BatchInsert(position1.ToString(), competency.ID, high.ID, Guid.Empty);
            required = PositionCompetency.List(position1);
            Assert.Single(required.Rows);
            Assert.Equal(high.ID, (Guid)required.Rows[0]["LevelID"]);

            foreach (Guid position in new[] { position1, position2 })
                new PositionCompetency((Guid)PositionCompetency.List(position).Rows[0]["ID"]).Delete();
            competency.Delete();
            category.Delete();
            low.Delete();
            high.Delete();
        }

        // The level list (Mcompetencylist.aspx) keys its rows by the competency, shows the level's
        // remark and whether a position, employee or applicant refers to that level.
        [Fact]
        public void The_level_list_of_a_category_keys_rows_by_competency_and_marks_referenced_levels()
        {
            string code = NewCode();
            CompetencyCategory category = AddCategory(Guid.Empty, code, "Category " + code, "Category " + code, 1);
            CompetencyLevel low = AddLevel("L" + code, 1);
            CompetencyLevel high = AddLevel("H" + code, 2);
            Competency competency = AddCompetency(category.ID, "C1");
            AddStandard(competency.ID, low.ID);
            AddStandard(competency.ID, high.ID);
            Guid position = Guid.NewGuid();
            PositionCompetency.BatchInsert(position.ToString(), competency.ID, high.ID, Guid.Empty);

            DataTable levels = Competency.GetCompetencyLevels(code, false);
            Assert.All(levels.Rows.Cast<DataRow>(), r => Assert.Equal(competency.ID, (Guid)r["ID"]));
            Assert.Equal(new[] { "no", "yes" }, levels.Rows.Cast<DataRow>().Select(r => (string)r["IsRef"]).ToArray());
            Assert.True(levels.Columns.Contains("LevelComment"));

            new PositionCompetency((Guid)PositionCompetency.List(position).Rows[0]["ID"]).Delete();
            competency.Delete();
            category.Delete();
            low.Delete();
            high.Delete();
        }

        // The rule-setting page (CompetencyRuleSet.aspx) names its columns as 'ID' = CASE ... and
        // hands its competency IDs as SqlParameters named @id0, @id1 ... to DbUtils.
        [Fact]
        public void The_rule_setting_query_takes_string_aliases_and_named_sql_parameters()
        {
            string code = NewCode();
            CompetencyCategory category = AddCategory(Guid.Empty, code, "Category " + code, "Category " + code, 1);
            Competency competency = AddCompetency(category.ID, "C1");

            DataTable table;
            DbUtils.RunSelectCommand("select f.code, 'IsNull' = CASE WHEN f.ID is null THEN '0' ELSE '1' END from HR_CMP_Competency f where f.ID in (@id0)",
                out table, new System.Data.SqlClient.SqlParameter("@id0", competency.ID.ToString()));
            Assert.Single(table.Rows);
            Assert.Equal("1", table.Rows[0]["IsNull"]);

            competency.Delete();
            category.Delete();
        }

        [Fact]
        public void A_matching_rule_scheme_is_saved_with_its_rules_and_its_name_stays_unique()
        {
            CompetencyLevel low = AddLevel("L" + NewCode(), 1);
            CompetencyLevel high = AddLevel("H" + NewCode(), 2);
            string name = "Scheme " + NewCode();
            string rules = "<DATA><ROWGROUP><ROW><CELL value='" + high.ID + "'/><CELL value='" + low.ID + "'/><CELL value='" + Guid.NewGuid() + "'/></ROW></ROWGROUP></DATA>";

            MatchingRuleScheme scheme = new MatchingRuleScheme();
            scheme.ID = Guid.NewGuid();
            scheme.Name = name;
            scheme.CreateDate = DateTime.Today;
            scheme.Rules = rules;
            scheme.Save();

            DataTable saved = MatchingRules.GetListByScheme(scheme.ID.ToString());
            Assert.Single(saved.Rows);
            Assert.Equal(high.Name, saved.Rows[0]["ReqLevelName"]);
            Assert.Equal(low.Name, saved.Rows[0]["RealLevelName"]);
            Assert.Contains(MatchingRuleScheme.GetList().Rows.Cast<DataRow>(), r => (string)r["Name"] == name);

            MatchingRuleScheme other = new MatchingRuleScheme();
            other.ID = Guid.NewGuid();
            other.Name = name;
            other.Rules = rules;
            Assert.ThrowsAny<Exception>(() => other.Save());
            Assert.Equal(1, MatchingRuleScheme.GetList().Rows.Cast<DataRow>().Count(r => (string)r["Name"] == name));

            // Saving again replaces the rules instead of adding to them.
            MatchingRuleScheme loaded = new MatchingRuleScheme(scheme.ID);
            loaded.Rules = rules;
            loaded.Remark = "changed";
            loaded.Save();
            Assert.Single(MatchingRules.GetListByScheme(scheme.ID.ToString()).Rows);
            Assert.Equal("changed", new MatchingRuleScheme(scheme.ID).Remark);

            loaded.Delete();
            Assert.Empty(MatchingRules.GetListByScheme(scheme.ID.ToString()).Rows);
            low.Delete();
            high.Delete();
        }

        [Fact]
        public void A_competency_exam_is_saved_found_and_deleted()
        {
            string name = "Exam " + NewCode();
            CompetencyExam exam = new CompetencyExam();
            exam.ID = Guid.NewGuid();
            exam.Name = name;
            exam.Url = "http://localhost/exam";
            exam.IsDefaultInsert = 1;
            exam.SaveWithTrans();

            Assert.True(CompetencyExam.Exist("FName", name));
            Assert.True(CompetencyExam.Exist(new[] { "FName", "FUrl" }, new[] { name, "http://localhost/exam" }));
            Assert.Contains(CompetencyExam.GetList().Rows.Cast<DataRow>(), r => (string)r["FName"] == name);

            CompetencyExam loaded = new CompetencyExam(exam.ID);
            Assert.Equal(1, loaded.IsDefaultInsert);
            loaded.Delete();
            Assert.False(CompetencyExam.Exist("FName", name));
        }
    }
}
