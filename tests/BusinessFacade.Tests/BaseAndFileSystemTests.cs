using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.FileSystem;
using Kingdee.ERP.HRMS.BusinessFacade.FlowChart;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class BaseAndFileSystemTests
    {
        public BaseAndFileSystemTests()
        {
            TestDatabase.Connect();
        }

        // A temporary value is stored (and stored again once changed), found by source and type,
        // changed and deleted.
        [Fact]
        public void A_temporary_value_is_stored_found_changed_and_deleted()
        {
            string source = Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.False(PubTmpDataStore.IsExistByTypeValue(source, "Import"));

            PubTmpDataStore store = new PubTmpDataStore();
            store.FID = Guid.NewGuid();
            store.FType = "Import";
            store.FSourceID = source;
            store.FName = "columns";
            store.FValue = "<a/>";
            store.Save();
            store.FName = "cols";
            store.Save();

            Assert.True(PubTmpDataStore.IsExistByTypeValue(source, "Import"));
            Assert.False(PubTmpDataStore.IsExistByTypeValue(source, "Export"));
            Assert.Equal("<a/>", (string)PubTmpDataStore.GetValueByType(source, "Import").Rows[0]["FValue"]);

            PubTmpDataStore read = new PubTmpDataStore(store.FID);
            Assert.Equal("cols", read.FName);
            read.FValue = "<b/>";
            read.Save();
            Assert.Equal("<b/>", new PubTmpDataStore(store.FID).FValue);
            Assert.True(PubTmpDataStore.Exist("FSourceID", source));

            read.Delete();
            Assert.False(PubTmpDataStore.Exist("FSourceID", source));
        }

        // Folders hang under the shipped root; a path is created folder by folder.
        [Fact]
        public void Folders_are_created_found_renamed_and_listed()
        {
            Directory root = Directory.GetRootDirectory();
            Assert.True(Directory.IsRootDirectory(root));

            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory folder = Directory.CreateDirectory(root, name);
            Assert.True(Directory.Exists(root, name));
            Assert.False(Directory.IsRootDirectory(folder));
            Assert.Equal(name, folder.Name);
            Assert.Equal(root.ID, folder.Parent.ID);

            Directory child = folder.CreateDirectory("child");
            Assert.Equal(1, folder.SubFolders.Count);
            Assert.Equal(child.ID, Directory.GetDirectory(folder, "child").ID);

            folder.Name = name + "x";
            Assert.True(Directory.Exists(root, name + "x"));
            Assert.False(Directory.Exists(root, name));
        }

        // Only a released chart (FStatus 1) is the module's chart.
        [Fact]
        public void Only_a_released_chart_is_shown_for_its_module()
        {
            Guid module = Guid.NewGuid();
            Guid draft = Guid.NewGuid();
            Guid released = Guid.NewGuid();
            AddChart(draft, module, 0);
            Assert.False(ModuleFlowChart.HasReleasedChartOfThisModule(module));
            Assert.Null(ModuleFlowChart.GetReleasedChartByModuleID(module));

            AddChart(released, module, 1);
            Assert.True(ModuleFlowChart.HasReleasedChartOfThisModule(module));
            Assert.Equal(released, ModuleFlowChart.GetReleasedChartByModuleID(module).ChartID);
            Assert.Equal(draft, ModuleFlowChart.GetChartByID(draft).ChartID);
        }

        private static void AddChart(Guid chart, Guid module, int status)
        {
            DbUtils.RunCommand(
                "INSERT INTO t_Base_ModuleChart (FChartID, FMenuID, FName, FChartContent, FModuleCategory, FStatus, FChartType, FDescription, FCreatorID, FCreateTime, FUserID) " +
                "VALUES (?, ?, 'chart', '<svg/>', 0, ?, 0, '', ?, ?, 16394)",
                DbUtils.MakeGuidInParam("FChartID", chart),
                DbUtils.MakeGuidInParam("FMenuID", module),
                DbUtils.MakeInt32InParam("FStatus", status),
                DbUtils.MakeGuidInParam("FCreatorID", Guid.NewGuid()),
                DbUtils.MakeDateTimeInParam("FCreateTime", DateTime.Now));
        }
    }
}
