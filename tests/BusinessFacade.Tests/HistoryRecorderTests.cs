using System;
using System.Collections;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class HistoryRecorderTests
    {
        public HistoryRecorderTests()
        {
            TestDatabase.Connect();
        }

        private static readonly DateTime Today = DateTime.Today;

        // As the page that quashes a unit does it: the recorder notes the deletion, records it, and the unit's history
        // lists it with what was recorded; a record read back can be rewritten and deleted.
        [Fact]
        public void Quashing_a_unit_is_recorded_in_its_history()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "R" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(group);
            Guid operatorId = Guid.NewGuid();

            OrgUnitRecoder recoder = new OrgUnitRecoder();
            recoder.OperatorID = operatorId;
            recoder.Delete(unit);
            recoder.Record();

            ArrayList history = OrgUnitRecoder.List(group);
            OrgUnitRecoder read = (OrgUnitRecoder)history.Cast<object>().Single();
            Assert.Equal(group, read.ObjectID);
            Assert.Equal("集团" + suffix, read.ObjectName);
            Assert.Equal("2", read.LogType);
            Assert.Equal("orgUnit", read.ObjectType);
            Assert.Equal(operatorId, read.OperatorID);
            Assert.Equal("集团" + suffix, read.EventSource);

            read.Delete();
            Assert.Empty(OrgUnitRecoder.List(group));
        }

        // A unit named with an ampersand and angle brackets: its history reads the name back as it was given.
        [Fact]
        public void A_unit_name_with_markup_characters_reads_back_from_its_history()
        {
            string name = "研发&测试<" + Guid.NewGuid().ToString("N").Substring(0, 6) + ">";
            Guid group = BusinessGroup.Create(name, Today, "M" + name.Substring(6, 6), Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            OrgUnitRecoder recoder = new OrgUnitRecoder();
            recoder.Delete(OrganizationalUnit.GetOrganizationalUnit(group));
            recoder.Record();

            OrgUnitRecoder read = (OrgUnitRecoder)OrgUnitRecoder.List(group).Cast<object>().Single();
            Assert.Equal(name, read.ObjectName);
            Assert.Equal(group, read.ObjectID);
        }

        // Record writes the recorder's own entry only when something was noted (IsNeedToRecord).
        [Fact]
        public void A_recorder_with_nothing_noted_records_nothing()
        {
            int before = OrgUnitRecoder.List(Guid.Empty).Count;
            new OrgUnitRecoder().Record();
            Assert.Equal(before, OrgUnitRecoder.List(Guid.Empty).Count);
        }
    }
}
