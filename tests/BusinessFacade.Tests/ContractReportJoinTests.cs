using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class ContractReportJoinTests
    {
        public ContractReportJoinTests()
        {
            TestDatabase.Connect();
        }

        // 职员合同's list joins a chosen field's table when it has not joined it yet: the contract field refers to a
        // column of another table (found through syscolumns and systypes, names and types compared ignoring case).
        [Fact]
        public void A_field_of_a_table_the_list_has_not_joined_gives_its_join()
        {
            Guid id = Guid.NewGuid();
            string alias = "s__U" + id.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, FRefTableName, FRefTableNameAs, " +
                "FRefFieldName, FRefShowFieldName) VALUES (?, '95526CA7-4FDB-4584-9138-BC7715938274', '甲方单位', 'A_UnitID', " +
                "'UniqueIdentifier', 'ORG_Unit', ?, 'ID', 'Name')",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("FRefTableNameAs", alias, 50));
            try
            {
                Assert.Equal("\r\nLEFT JOIN ORG_Unit AS " + alias + " ON " + alias + ".ID = s__HM_EM_Contracts.A_UnitID",
                    ContractControlReport.GetSqlFromPart("Name", alias));
            }
            finally
            {
                DbUtils.RunCommand("DELETE FROM HRMS_Fields WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
            }
        }

        // 职员合同's list (ContractOfEmployeesManage) with 甲方单位 chosen in its filter: the contract's unit (s__OrgUnitA), which
        // the list always joins, is joined once.
        [Fact]
        public void The_contract_unit_chosen_in_the_filter_is_joined_once()
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, FRefTableName, FRefTableNameAs, " +
                "FRefFieldName, FRefShowFieldName) VALUES (?, '95526CA7-4FDB-4584-9138-BC7715938274', '甲方单位', 'A_UnitID', " +
                "'UniqueIdentifier', 'ORG_Unit', 's__OrgUnitA', 'ID', 'Name')", DbUtils.MakeGuidInParam("ID", id));
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("ContractOfEmployeesManage.aspx",
                "http://127.0.0.1/HumanManage/ContractOfEmployeesManage.aspx", "Type=HTGL"), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                SchemaSession schema = new SchemaSession();
                schema.SchemaContent = new XmlDocument();
                schema.SchemaContent.LoadXml("<Schema><Select><Field sysName=\"Name\" tableName=\"s__OrgUnitA\" /></Select><Where /><Order /></Schema>");
                SchemaSessionFactory.Instance.SaveSchemaSession("HTGL", schema);
                HrWebUIV92.HumanManage.ContractOfEmployeesManage page = new HrWebUIV92.HumanManage.ContractOfEmployeesManage();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                string from = (string)page.GetType().GetMethod("GetFromSql", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { "", "", "" });
                Assert.Single(Regex.Matches(from, @"JOIN ORG_Unit (AS )?s__OrgUnitA ON"));
            }
            finally
            {
                HttpContext.Current = null;
                DbUtils.RunCommand("DELETE FROM HRMS_Fields WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
            }
        }
    }
}
