using System;
using System.Collections;
using System.Xml;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.Xml;
using Xunit;

namespace Kingdee.ERP.HRMS.Tests
{
    public class XmlAndScheduleTests
    {
        [Fact]
        public void XmlUtilsReadsTagsAndDefaultsMissingOnes()
        {
            XmlDocument doc = new XmlDocument();
            Guid id = Guid.NewGuid();
            doc.LoadXml("<Row><ID>" + id + "</ID><Active>TRUE</Active><Count>4</Count><Name></Name></Row>");
            XmlNode row = doc.DocumentElement;

            Assert.Equal(id, XmlUtils.GetGuid(row, "ID"));
            Assert.Equal(Guid.Empty, XmlUtils.GetGuid(row, "Missing"));
            Assert.True(XmlUtils.GetBoolean(row, "Active", false));
            Assert.False(XmlUtils.GetBoolean(row, "Missing", false));
            Assert.Equal(4, XmlUtils.GetInt32(row, "Count"));
            Assert.Equal("", XmlUtils.GetString(row, "Name"));
            Assert.Null(XmlUtils.GetString(row, "Missing"));
            Assert.Throws<Exception>(() => XmlUtils.TransBool("yes"));
        }

        [Fact]
        public void JobsAreOrderedByStartTimeAndKnownByTheirID()
        {
            JobEntry late = new JobEntry(new DateTime(2026, 1, 2), typeof(SimpleJob), "a");
            JobEntry early = new JobEntry(new DateTime(2026, 1, 1), typeof(SimpleJob), "b", 1);
            ArrayList jobs = new ArrayList { late, early };
            jobs.Sort();

            Assert.Same(early, jobs[0]);
            Assert.Equal(3, late.Priority);
            Assert.Equal(typeof(SimpleJob).FullName + ",Kingdee.ERP.HRMS", late.TaskName);
            Assert.NotEqual(late, early);
            Assert.Equal(-1, early.CompareTo(null));
        }
    }
}
