using System.Collections.Generic;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The client's menu: MenuManager reads the HR menu (top class 40) from the server's module
    /// tree over .NET Remoting and builds modules and items from it.
    /// </summary>
    public class MenuTests
    {
        public MenuTests()
        {
            TestServer.Serve(typeof(ModuleTree));
        }

        [Fact]
        public void ClientMenuIsBuiltFromTheVisibleHrModules()
        {
            DbUtils.ExecuteNonQuery("delete from t_DataFlowDetailFunc; delete from t_DataFlowSubFunc; delete from t_DataFlowSubSystem; delete from t_DataFlowTopClass");
            DbUtils.ExecuteNonQuery(@"insert into t_DataFlowTopClass (FTopClassID, FTopClassName, FTopClassName_CHT, FTopClassName_EN, FIndex) values (40, '人力资源', '人力資源', 'HR', 1)");
            DbUtils.ExecuteNonQuery(@"insert into t_DataFlowSubSystem (FSubSysID, FTopClassID, FSubID, FName, FName_CHT, FName_EN, FIndex, FVisible, FIsEdit) values
                (207, 40, 'A', '考勤', '考勤', 'ATS', 2, 0, 0),
                (4002, 40, 'B', '人事', '人事', 'HR', 1, 0, 0),
                (4003, 40, 'C', '隐藏', '隱藏', 'Hidden', 3, 1, 0)");
            DbUtils.ExecuteNonQuery(@"insert into t_DataFlowSubFunc (FSubFuncID, FSubSysID, FFuncName, FFuncName_CHT, FFuncName_EN, FIndex, FClassName, FClassParam) values
                (20701, 207, '排班', '排班', 'Shift', 1, 'Frm.Shift', 'a=1')");

            MenuManager manager = new MenuManager();
            List<MenuNode> menu = manager.GetMenuList();

            MenuNode hr = Assert.Single(menu);
            Assert.IsType<MenuModule>(hr);
            Assert.Equal(new[] { "4002", "207" }, hr.ChildNodes.ConvertAll(n => n.ID).ToArray());
            Assert.Equal(EncryptSite.HRATS.ToString(), hr.ChildNodes[1].SubSystemCode);
            MenuItem shift = Assert.IsType<MenuItem>(manager.GetMenuNode("20701"));
            Assert.Equal("Frm.Shift", shift.FormClass);
            Assert.Equal("a=1", shift.Argument);
        }
    }
}
