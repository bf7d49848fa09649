/*
 * Loads module flow chart records through ModuleFlowChartDB and turns the first matching row into
 * a ModuleChartInfo. The static lookups can be used on their own, either by chart id or by the
 * released chart of a module. An instance wraps one ModuleChartInfo, which the id constructor
 * fills from the database and the settable ChartInfo property can replace.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.FlowChartDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.FlowChart
{
    public class ModuleFlowChart
    {
        /// <summary>
        /// Null when the id constructor found no matching row.
        /// </summary>
        private ModuleChartInfo _chartInfo;

        public ModuleFlowChart(Guid chartID)
        {
            // Gets null if no chart has this id, so callers must check ChartInfo before using it.
            _chartInfo = GetChartByID(chartID);
        }

        public ModuleFlowChart()
        {
            // Starts from an empty ModuleChartInfo, for a chart that has not been loaded from
            // storage.
            _chartInfo = new ModuleChartInfo();
        }

        public ModuleChartInfo ChartInfo
        {
            get { return _chartInfo; }
            set { _chartInfo = value; }
        }

        public static ModuleChartInfo GetChartByID(Guid chartID)
        {
            ModuleFlowChartDB moduleFlowChartDB = new ModuleFlowChartDB();
            DataRowCollection dataRowCollection = moduleFlowChartDB.GetChartByID(chartID).Rows;
            // Only the first row is mapped; with no rows the method returns null.
            if (dataRowCollection.Count > 0)
            {
                // Each column is cast directly, so every one must be present, non-null and of
                // exactly the cast type. A DBNull value, for example in FDescription, makes its
                // cast throw InvalidCastException.
                ModuleChartInfo moduleChartInfo = new ModuleChartInfo(
                                                             (int)dataRowCollection[0]["FID"],
                                                             (Guid)dataRowCollection[0]["FChartID"],
                                                             (Guid)dataRowCollection[0]["FMenuID"],
                                                             (string)dataRowCollection[0]["FName"],
                                                             (string)dataRowCollection[0]["FChartContent"],
                                                             (int)dataRowCollection[0]["FModuleCategory"],
                                                             (int)dataRowCollection[0]["FStatus"],
                                                             (int)dataRowCollection[0]["FChartType"],
                                                             (string)dataRowCollection[0]["FDescription"],
                                                             (Guid)dataRowCollection[0]["FCreatorID"],
                                                             (DateTime)dataRowCollection[0]["FCreateTime"],
                                                             (int)dataRowCollection[0]["FUserID"]);
                return moduleChartInfo;
            }
            return null;
        }

        public static ModuleChartInfo GetReleasedChartByModuleID(Guid moduleId)
        {
            ModuleFlowChartDB moduleFlowChartDB = new ModuleFlowChartDB();
            // If several released charts come back for a module, only the first row is used. The
            // column mapping repeats GetChartByID's, so the two must change together.
            DataRowCollection dataRowCollection = moduleFlowChartDB.GetReleasedChartByModuleID(moduleId).Rows;
            if (dataRowCollection.Count > 0)
            {
                ModuleChartInfo moduleChartInfo = new ModuleChartInfo(
                                                             (int)dataRowCollection[0]["FID"],
                                                             (Guid)dataRowCollection[0]["FChartID"],
                                                             (Guid)dataRowCollection[0]["FMenuID"],
                                                             (string)dataRowCollection[0]["FName"],
                                                             (string)dataRowCollection[0]["FChartContent"],
                                                             (int)dataRowCollection[0]["FModuleCategory"],
                                                             (int)dataRowCollection[0]["FStatus"],
                                                             (int)dataRowCollection[0]["FChartType"],
                                                             (string)dataRowCollection[0]["FDescription"],
                                                             (Guid)dataRowCollection[0]["FCreatorID"],
                                                             (DateTime)dataRowCollection[0]["FCreateTime"],
                                                             (int)dataRowCollection[0]["FUserID"]);
                return moduleChartInfo;
            }
            return null;
        }

        public static bool HasReleasedChartOfThisModule(Guid moduleId)
        {
            ModuleFlowChartDB moduleFlowChartDB = new ModuleFlowChartDB();
            // Gets the yes/no answer from the data layer without building a ModuleChartInfo.
            return moduleFlowChartDB.HasReleasedChartOfThisModule(moduleId);
        }
    }
}
