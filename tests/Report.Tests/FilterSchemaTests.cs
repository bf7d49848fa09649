using System;
using System.Collections;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// Saved filter schemes of a report (FilterSchema), as the report query pages keep them.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class FilterSchemaTests
    {
        public FilterSchemaTests()
        {
            TestDatabase.Connect();
        }

        private static Guid Create(Guid user, string report, string name)
        {
            Guid id = Guid.NewGuid();
            FilterSchema.CreateSchema(id, user, name, report, false, false, false, "<Schema><StatMode>1</StatMode></Schema>", "c", "s", "p", "where 1=1");
            return id;
        }

        [Fact]
        public void A_scheme_is_created_read_back_listed_changed_and_dropped()
        {
            Guid user = Guid.NewGuid();
            string report = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid id = Create(user, report, "mine");

            FilterSchema schema = new FilterSchema(id);
            Assert.Equal("mine", schema.Name);
            Assert.Equal(report, schema.ReportName);
            Assert.Equal(user, schema.Creator);
            Assert.Equal("c", schema.Conditions);
            Assert.Equal("1", schema.StatMode);
            Assert.Equal("where 1=1", schema.ParseSql);
            Assert.Equal(FilterSchemeType.PersonalScheme, schema.SchemeType);
            Assert.True(FilterSchema.IsExistUserScheme("mine", user, report));
            ArrayList listed = FilterSchema.ListByUser(user, report);
            Assert.Equal(id, ((FilterSchema)listed[0]).Id);
            Assert.Empty(FilterSchema.ListByUser(Guid.NewGuid(), report));

            FilterSchema.UpdateSchema(id, "renamed", true, false, true, "<Schema/>", "c2", "s2", "p2");
            schema = new FilterSchema(id);
            Assert.Equal("renamed", schema.Name);
            Assert.True(schema.IsPublic);
            Assert.True(schema.SendResult);
            Assert.Equal("c2", schema.Conditions);

            FilterSchema.Drop(id);
            Assert.Throws<ArgumentNullException>(() => new FilterSchema(id));
        }

        [Fact]
        public void A_user_has_one_personal_default_scheme_per_report()
        {
            Guid user = Guid.NewGuid();
            string report = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid first = Create(user, report, "first"), second = Create(user, report, "second");

            FilterSchema.SetAsPersonalDefault(first.ToString(), user.ToString(), report);
            Assert.Equal(FilterSchemeType.PersonalDefaultScheme, new FilterSchema(first).SchemeType);

            FilterSchema.SetPersonalSchemeType(second, user, report, FilterSchemeType.PersonalDefaultScheme);
            Assert.Equal(FilterSchemeType.PersonalScheme, new FilterSchema(first).SchemeType);
            DataTable defaults = FilterSchema.GetPersonalSchemeByType(user, report, FilterSchemeType.PersonalDefaultScheme);
            Assert.Equal(new[] { second }, defaults.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
            Assert.Equal(2, FilterSchema.GetSchemeByReportName(user, report).Rows.Count);
        }

        // The columns of a scheme whose stored list ends in a separator (ReportFilter.aspx reads ProjectsXML): the entries given.
        [Fact]
        public void A_column_list_ending_in_a_separator_gives_its_entries()
        {
            Guid id = Guid.NewGuid();
            FilterSchema.CreateSchema(id, Guid.NewGuid(), "cols", "R" + Guid.NewGuid().ToString("N").Substring(0, 8), false, false, false,
                "<Schema><StatMode>1</StatMode></Schema>", "", "", "HM_Employees,Name,Name,true~", "where 1=1");
            Assert.Equal("<Default  table=\"HM_Employees\" field=\"Name\" fieldName=\"Name\" checked=\"true\"></Default>", new FilterSchema(id).ProjectsXML);
        }
    }
}
