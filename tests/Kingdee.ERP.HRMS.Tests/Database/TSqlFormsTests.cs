using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Kingdee.ERP.HRMS.Tests.Database
{
    /// <summary>The T-SQL forms the program sends, run through DbUtils on PostgreSQL.</summary>
    [Collection(TestDatabase.Collection)]
    public class TSqlFormsTests
    {
        [Fact]
        public void BuiltInFunctionsAndConvertGiveSqlServerResults()
        {
            TestDatabase.Connect();
            DataTable dt;
            DbUtils.RunSelectCommand(@"select isnull(null, 'x') as A, len('ab  ') as B, charindex('c', 'abcabc', 4) as C,
                    'a' + N'中' + ? as D, convert(varchar(10), convert(datetime, '2007-06-12 17:43:50', 120), 120) as E,
                    convert(nvarchar(30), CONVERT(DATETIME, '2007-06-12 17:43:50', 120), 108) as F,
                    datediff(dd, '2024-01-31', '2024-03-01') as G, DATEADD(Month, 1, '2024-01-31') as H,
                    DATEDIFF(year, '2023-12-31', '2024-01-01') as I, year(getdate()) - year(dateadd(yyyy, -1, getdate())) as J,
                    len(convert(nvarchar(200), newid())) as K",
                out dt, DbUtils.MakeNVarCharInParam("D", "b", 10));
            DataRow r = dt.Rows[0];
            Assert.Equal("x", r["A"]);
            Assert.Equal(2, r["B"]);
            Assert.Equal(6, r["C"]);
            Assert.Equal("a中b", r["D"]);
            Assert.Equal("2007-06-12", r["E"]);
            Assert.Equal("17:43:50", r["F"]);
            Assert.Equal(30, r["G"]);
            Assert.Equal(new DateTime(2024, 2, 29), r["H"]);
            Assert.Equal(1, r["I"]);
            Assert.Equal(1, r["J"]);
            Assert.Equal(36, r["K"]);
        }

        [Fact]
        public void TopBracketsBitsAndTempTablesRunInOneBatch()
        {
            TestDatabase.Connect();
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();
            DbUtils.RunCommand(@"insert into hrms_tables (ID, Name, IsView, TableType) values (?, 'T1', 0, 5)
                                insert into [dbo].[hrms_tables] ([ID], [Name], [IsView], [TableType]) values (?, 'T2', 1, 5)",
                DbUtils.MakeGuidInParam("a", a), DbUtils.MakeGuidInParam("b", b));

            DataTable dt;
            DbUtils.RunSelectCommand("select top 1 [Name], IsView from dbo.hrms_tables where TableType = 5 and IsView = 1 order by Name", out dt);
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("T2", dt.Rows[0]["Name"]);
            Assert.Equal(true, dt.Rows[0]["IsView"]);

            object views = DbUtils.RunScalarCommand(@"
                SET NOCOUNT ON
                create table #t (ID uniqueidentifier, Name nvarchar(20))
                insert into #t select ID, Name from hrms_tables where ID in (?, ?)
                select ID into #v from #T where Name = (select top 1 Name from hrms_tables where TableType = 5 order by Name desc)
                select count(*) from #t inner join #v on #v.ID = #t.ID",
                DbUtils.MakeGuidInParam("a", a), DbUtils.MakeGuidInParam("b", b));
            Assert.Equal(1, views);

            DbUtils.RunSelectCommand("select TOP 100 PERCENT Kind = TableType + 1, Name as '名称' from hrms_tables where ID = ?", out dt,
                DbUtils.MakeGuidInParam("a", a));
            Assert.Equal(6, dt.Rows[0]["Kind"]);
            Assert.Equal("T1", dt.Rows[0]["名称"]);

            // update T ... from T join ...: only the joined rows change.
            DbUtils.RunCommand(@"update hrms_tables set Name = 'T3' from hrms_tables inner join hrms_tables v on v.ID = hrms_tables.ID
                                 where hrms_tables.TableType = 5 and v.IsView = 1");
            Assert.Equal("T1", DbUtils.RunScalarCommand("select Name from hrms_tables where ID = ?", DbUtils.MakeGuidInParam("a", a)));
            Assert.Equal("T3", DbUtils.RunScalarCommand("select Name from hrms_tables where ID = ?", DbUtils.MakeGuidInParam("b", b)));

            int deleted;
            DbUtils.RunCommand("delete hrms_tables where TableType = 5 and ID in (?, ?)", out deleted,
                DbUtils.MakeGuidInParam("a", a), DbUtils.MakeGuidInParam("b", b));
            Assert.Equal(2, deleted);
        }

        [Fact]
        public void ProceduralBatchRunsItsVariablesLoopsConditionsAndExec()
        {
            TestDatabase.Connect();
            // Levels as columns, as the appraisal level statistics build them: a row-by-row SELECT @v = @v + …, a WHILE
            // over an identity column, IF … ELSE with RETURN, and EXEC of the T-SQL built.
            const string batch = @"
                SET NOCOUNT ON
                Create Table #Levels(FID INT IDENTITY, ALEVEL NVARCHAR(100) NOT NULL)
                INSERT INTO #Levels select 'A' union all select 'B' union all select char(67)
                declare @fields nvarchar(1024)
                set @fields = ''
                select @fields = @fields + ',[' + ALEVEL + ']' from #Levels order by FID
                DECLARE @I INT, @sql NVARCHAR(4000)
                SELECT @I = 1
                SET @sql = 'create table #r(N int'
                WHILE @I <= (SELECT MAX(FID) FROM #Levels)
                BEGIN
                    DECLARE @level NVARCHAR(50)
                    SELECT @level = ALEVEL FROM #Levels WHERE FID = @I
                    set @sql = @sql + ', [' + @level + '] int'
                    SET @I = @I + 1
                END
                IF (SELECT COUNT(1) FROM #Levels WHERE ALEVEL = ?) = 0
                BEGIN
                    SELECT 1 FROM #Levels
                    DROP TABLE #Levels
                    RETURN
                END
                ELSE
                    set @sql = @sql + ') insert into #r values (3, 1, 2, 3) '
                EXEC (@sql + 'select N' + @fields + ' from #r')
                DROP TABLE #Levels
                DROP TABLE #r";
            DataTable dt;
            DbUtils.RunSelectCommand(batch, out dt, DbUtils.MakeNVarCharInParam("L", "B", 10));
            Assert.Equal(new[] { "N", "A", "B", "C" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName, dt.Columns[2].ColumnName, dt.Columns[3].ColumnName });
            Assert.Equal(new object[] { 3, 1, 2, 3 }, dt.Rows[0].ItemArray);

            DbUtils.RunSelectCommand(batch, out dt, DbUtils.MakeNVarCharInParam("L", "Z", 10));
            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(1, dt.Columns.Count);
        }
    }
}
