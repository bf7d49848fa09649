/*
 * Forwards flow-chart operations to a ModuleFlowChartDB created once per instance. Most methods
 * pass through unchanged. GetChartByID maps its single result row to a ModuleChartInfo, Create
 * assigns a new ID before inserting, and Release turns any failure into false.
 */
using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary> 
    ///  人力资源建模工具-流程图业务实现类
    /// </summary> 
     public class ModuleFlowChart : MarshalByRefObject, IModuleFlowChart
    {

         ModuleFlowChartDB _chartDb;

         public ModuleFlowChart()
         {
             _chartDb = new ModuleFlowChartDB();
               
         }

         public DataTable GetAllChart()
         {
             return _chartDb.GetAllChart();
         }

         public DataTable GetAllSubChart()
         {
             return _chartDb.GetAllSubChart();
         }
         public ModuleChartInfo GetChartByID(Guid chartID)
         {
             DataTable result = _chartDb.GetChartByID(chartID);
             // Exactly one row is required; zero or several rows both raise the not-found
             // exception. The columns are cast directly, so a null in any of them would throw.
             // FCode alone is read through ToString.
             if (result.Rows.Count == 1)
             {
                 ModuleChartInfo chartInfo = new ModuleChartInfo();
                 chartInfo.ChartID=chartID;
                 chartInfo.MenuID = (Guid)result.Rows[0]["FMenuID"];
                 chartInfo.GUIMenuID =(int)result.Rows[0]["FGUIMenuID"];
                 chartInfo.Name=(string)result.Rows[0]["FName"];
                 chartInfo.Code=result.Rows[0]["FCode"].ToString();
                 chartInfo.System=(int)result.Rows[0]["FSystem"];
                 chartInfo.Content=(string)result.Rows[0]["FChartContent"];
                 chartInfo.ModuleCategory=(int)result.Rows[0]["FModuleCategory"];
                 chartInfo.Status=(int)result.Rows[0]["FStatus"];
                 chartInfo.ChartType = (int)result.Rows[0]["FChartType"];
                 chartInfo.Description=(string)result.Rows[0]["FDescription"];
                 chartInfo.CreatorId=(Guid)result.Rows[0]["FCreatorID"];
                 chartInfo.CreateTime=(DateTime)result.Rows[0]["FCreateTime"];
                 chartInfo.UserId=(int)result.Rows[0]["FUserID"];
                 return chartInfo;
             }
             throw new Exception(ResManager.LoadKDString("此流程图不存在!", "005036014881",
                 Common.Resource.ResourceProxy.Language, SubSystemType.HR));
         }
        
         public ModuleChartInfo GetReleasedChartByModuleID(Guid moduleId)
         {
             return _chartDb.GetReleasedChartByModuleID(moduleId);
         }


         public ModuleChartInfo GetReleasedChartByGuiMenuID(int guiMenuID)
         {
             return _chartDb.GetReleasedChartByGUIMenuID(guiMenuID);
         }

         /// <summary>
         /// Any exception from ReleaseChart is caught and reported as false, so callers cannot see
         /// why the release failed.
         /// </summary>
         public bool Release(Guid chartID, int system)
         {
            try
            {
                _chartDb.ReleaseChart(chartID, system);
                return true;
            }
            catch 
            {
                return false;
            }

         }

         public Guid Create(ModuleChartInfo chartInfo)
         {   
                // The caller's object is changed in place: any ChartID it already had is replaced
                // by a new GUID, which is also returned.
                chartInfo.ChartID = Guid.NewGuid();
                _chartDb.Create(chartInfo);
                return chartInfo.ChartID;       
         }

         public void Update(ModuleChartInfo chartInfo)
         {            
             _chartDb.Update(chartInfo);
         }


         /// <summary>
         /// Update, UpdateInfo and UpdateChartContent all make the same full Update call, whatever
         /// part of the chart changed.
         /// </summary>
         public void UpdateInfo(ModuleChartInfo chartInfo)
         {           
             _chartDb.Update(chartInfo);
         }

         public void UpdateChartContent(ModuleChartInfo chartInfo)
         {
             _chartDb.Update(chartInfo);
         }

         public void  Delete(Guid chartID)
         {
              _chartDb.Delete(chartID);       
         }

         public bool HasReleasedChartOfThisModule(Guid moduleId)
         {
             return _chartDb.HasReleasedChartOfThisModule(moduleId);
         }


         public bool IsCodeExist(string code)
         {
             return _chartDb.IsCodeExist(code);
         }

         public bool IsExist(Guid chartId)
         {
             return _chartDb.IsExist(chartId);
         }
         

        

    }






    
}
