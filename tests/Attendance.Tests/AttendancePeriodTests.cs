using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class AttendancePeriodTests
    {
        public AttendancePeriodTests()
        {
            TestDatabase.Connect();
        }

        internal static AttBizPeriodType NewType(DateTime start, DateTime end)
        {
            AttBizPeriodType type = new AttBizPeriodType();
            type.Number = TestDatabase.Unique("P");
            type.Name = TestDatabase.Unique("Month");
            type.PeriodType = 1;
            type.Step = 1;
            type.StartDate = start;
            type.EndDate = end;
            type.Comment = "";
            type.Create();
            return type;
        }

        internal static AttBizPeriod NewPeriod(Guid typeID, int no, DateTime from, DateTime to)
        {
            AttBizPeriod period = new AttBizPeriod();
            period.BizPeriodTypeID = typeID;
            period.PeriodNo = no;
            period.FromDate = from;
            period.ToDate = to;
            period.Status = (int)BizPeriodStatusTypeEnum.Idle;
            period.Create();
            return period;
        }

        // A period type is created, read back by id, changed and deleted (AttendancePeriodSetEdit/List).
        [Fact]
        public void Period_type_is_created_read_changed_and_deleted()
        {
            AttBizPeriodType type = NewType(new DateTime(2026, 1, 1), new DateTime(2026, 1, 31));

            AttBizPeriodType read = new AttBizPeriodType(type.ID);
            Assert.Equal(type.Number, read.Number);
            Assert.Equal(type.Name, read.Name);
            Assert.Equal(new DateTime(2026, 1, 31), read.EndDate);

            read.Name = TestDatabase.Unique("Renamed");
            read.Step = 2;
            read.Update();
            AttBizPeriodType changed = new AttBizPeriodType(type.ID);
            Assert.Equal(read.Name, changed.Name);
            Assert.Equal(2, changed.Step);
            Assert.Contains(AttBizPeriodType.GetList().Rows.Cast<DataRow>(), r => (Guid)r["ID"] == type.ID);

            changed.Delete();
            Assert.Equal(0, changed.GetListByID().Rows.Count);
        }

        // Number required and unique, name unique, start not after end; an update may keep its own
        // number and name but not take another type's.
        [Fact]
        public void Period_type_rules_are_enforced_on_create_and_update()
        {
            DateTime day = new DateTime(2026, 2, 1);
            AttBizPeriodType first = NewType(day, day);
            AttBizPeriodType second = NewType(day, day.AddDays(27));
            try
            {
                AttBizPeriodType bad = new AttBizPeriodType();
                bad.Name = TestDatabase.Unique("N");
                bad.StartDate = day;
                bad.EndDate = day;
                Assert.Contains("编码不能为空", Assert.ThrowsAny<Exception>(() => bad.Create()).Message);

                bad.Number = first.Number;
                Assert.Contains("编码不能重复", Assert.ThrowsAny<Exception>(() => bad.Create()).Message);

                bad.Number = TestDatabase.Unique("P");
                bad.Name = first.Name;
                Assert.Contains("规则名称不能重复", Assert.ThrowsAny<Exception>(() => bad.Create()).Message);

                bad.Name = TestDatabase.Unique("N");
                bad.EndDate = day.AddDays(-1);
                Assert.Contains("开始日期不能大于结束日期", Assert.ThrowsAny<Exception>(() => bad.Create()).Message);

                second.Comment = "kept";
                second.Update();
                second.Number = first.Number;
                Assert.Contains("编码不能重复", Assert.ThrowsAny<Exception>(() => second.Update()).Message);
            }
            finally
            {
                first.Delete();
                second.Delete();
            }
        }

        // Periods of a type: their borders, the no-overlap rule (an edited period is not compared
        // with itself), the started periods, the period list by ids, change and delete.
        [Fact]
        public void Periods_keep_borders_do_not_overlap_and_are_listed()
        {
            AttBizPeriodType type = NewType(new DateTime(2026, 1, 1), new DateTime(2026, 1, 31));
            try
            {
                AttBizPeriod jan = NewPeriod(type.ID, 1, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31));
                AttBizPeriod feb = NewPeriod(type.ID, 2, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28));
                AttBizPeriod future = NewPeriod(type.ID, 3, DateTime.Today.AddYears(5), DateTime.Today.AddYears(5).AddDays(30));

                DataRow border = AttBizPeriod.GetBorderdDate(type.ID).Rows[0];
                Assert.Equal(future.ToDate, DateTime.Parse(border["MAXDATE"].ToString()));
                Assert.Equal(jan.FromDate, DateTime.Parse(border["MINDATE"].ToString()));
                Assert.Equal(3, int.Parse(border["PERIODNO"].ToString()));

                Assert.False(AttBizPeriod.IsLegal(new DateTime(2026, 1, 20), new DateTime(2026, 2, 10), type.ID));
                Assert.True(AttBizPeriod.IsLegal(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), type.ID));
                Assert.True(AttBizPeriod.IsLegal(new DateTime(2026, 2, 1), new DateTime(2026, 2, 27), type.ID, feb.ID));
                Assert.False(AttBizPeriod.IsLegal(new DateTime(2026, 1, 31), new DateTime(2026, 2, 27), type.ID, feb.ID));

                AttBizPeriodCollection ofType = new AttBizPeriodCollection(type.ID.ToString());
                Assert.Equal(new[] { jan.ID, feb.ID, future.ID }, ofType.Cast<AttBizPeriod>().Select(p => p.ID).ToArray());

                Guid[] started = AttBizPeriod.GetPreviousPeriods().Cast<AttBizPeriod>().Select(p => p.ID).ToArray();
                Assert.Contains(jan.ID, started);
                Assert.DoesNotContain(future.ID, started);

                DataTable list = AttBizPeriod.GetPeriodList("'" + feb.ID + "'," + jan.ID);
                Assert.Equal(2, list.Rows.Count);
                Assert.Contains(list.Rows.Cast<DataRow>(), r => (Guid)r["ID"] == feb.ID
                    && (string)r["PeriodName"] == type.Name + "[" + feb.FromDate.ToShortDateString() + "-" + feb.ToDate.ToShortDateString() + "]");

                AttBizPeriod read = new AttBizPeriod(feb.ID);
                Assert.Equal(type.ID, read.BizPeriodTypeID);
                read.ToDate = new DateTime(2026, 2, 27);
                read.Status = 1;
                read.Update();
                Assert.Equal(new DateTime(2026, 2, 27), new AttBizPeriod(feb.ID).ToDate);
                Assert.Equal(1, new AttBizPeriod(feb.ID).Status);

                future.Delete();
                Assert.Equal(2, int.Parse(AttBizPeriod.GetBorderdDate(type.ID).Rows[0]["PERIODNO"].ToString()));
            }
            finally
            {
                type.Delete();
            }
            Assert.Equal(DBNull.Value, AttBizPeriod.GetBorderdDate(type.ID).Rows[0]["MAXDATE"]);
        }

        // 删除 on the period type list with several types chosen: the delete page's 确定 deletes every chosen type.
        [Fact]
        public void Deleting_several_period_types_deletes_each()
        {
            DateTime day = new DateTime(2026, 4, 1);
            AttBizPeriodType first = NewType(day, day), second = NewType(day, day);
            HttpContext.Current = new HttpContext(new HttpRequest("AttendancePeriodDelete.aspx", "http://127.0.0.1/Attendance/AttendancePeriodDelete.aspx",
                "DeleteType=periodtype&DeleteItemID=" + first.ID + "," + second.ID), new HttpResponse(TextWriter.Null));
            try
            {
                HrWebUIV92.Attendance.AttendancePeriodDelete page = new HrWebUIV92.Attendance.AttendancePeriodDelete();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                page.PrepareResources(page.GetType(), "zh-chs");
                foreach (string field in new[] { "ltDeleteItemInfo", "ltscript" })
                    page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new Literal());
                page.GetType().GetField("lbShowText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new Label());
                page.GetType().GetMethod("LinkButton1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
            }
            finally { HttpContext.Current = null; }
            Assert.Equal(0, first.GetListByID().Rows.Count);
            Assert.Equal(0, second.GetListByID().Rows.Count);
        }

        // 确定 on a monthly period type that has periods, its start moved two months earlier: the new periods run from the new
        // start up to the day before the first period.
        [Fact]
        public void Moving_a_type_start_earlier_adds_periods_up_to_the_first()
        {
            AttBizPeriodType type = NewType(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));
            type.PeriodType = 3;
            type.Update();
            NewPeriod(type.ID, 1, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));
            HttpContext.Current = new HttpContext(new HttpRequest("AttendancePeriodSetEdit.aspx", "http://127.0.0.1/Attendance/AttendancePeriodSetEdit.aspx",
                "type=edit&id=" + type.ID), new HttpResponse(TextWriter.Null));
            try
            {
                HrWebUIV92.Attendance.AttendancePeriodSetEdit page = new HrWebUIV92.Attendance.AttendancePeriodSetEdit();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                page.PrepareResources(page.GetType(), "zh-chs");
                DropDownList month = new DropDownList();
                month.Items.Add(new ListItem("月", "3"));
                object[] fields = { "_type", "edit", "status", new HtmlInputHidden { Value = "edit1" }, "periodid", new HtmlInputHidden { Value = type.ID.ToString() },
                    "hdStartDate", new HtmlInputHidden { Value = "2026-01-01" }, "hdEndDate", new HtmlInputHidden { Value = "2026-03-31" }, "ddlType", month,
                    "txtStep", new TextBox { Text = "1" }, "txtNum", new TextBox { Text = type.Number }, "txtName", new TextBox { Text = type.Name },
                    "txtComment", new TextBox(), "lbShowText", new Label(), "ltscript", new Literal() };
                for (int i = 0; i < fields.Length; i += 2)
                    page.GetType().GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, fields[i + 1]);
                page.GetType().GetMethod("LinkButton2_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
                Assert.Equal(new[] { "0101-0131", "0201-0228", "0301-0331" }, new AttBizPeriodCollection(type.ID.ToString()).Cast<AttBizPeriod>()
                    .OrderBy(p => p.FromDate).Select(p => p.FromDate.ToString("MMdd") + "-" + p.ToDate.ToString("MMdd")).ToArray());
            }
            finally
            {
                HttpContext.Current = null;
                foreach (AttBizPeriod period in new AttBizPeriodCollection(type.ID.ToString()))
                    period.Delete();
                type.Delete();
            }
        }
    }
}
