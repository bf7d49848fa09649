using System;
using System.Collections;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class SolutionPerformer
    {
        /// <summary>
        /// 方案的不参评人员（AP_Solution_NotIncludeEmpList）：Id、Name、PositionName、UnitName、UnitCode、Code，按姓名。
        /// filter 为过滤条件（这些列上的 SQL 条件，空为不过滤，推断：没有文件给出过滤页的格式）；reportNode 为报表过滤定义，不用于取数。
        /// </summary>
        public static DataTable GetSolutionNotIncludeEmployee(XmlNode reportNode, string solutionId, string filter)
        {
            return SolutionChooseDB.GetExcludedEmployees(new Guid(solutionId), filter);
        }

        /// <summary>
        /// 已分到方案的职位级流程 processId 的考核对象的名称，以“,”连接。
        /// </summary>
        public static string PerformersNameByProcessID(Guid solutionId, Guid processId)
        {
            ArrayList names = new ArrayList();
            foreach (MyTriplet triplet in PerformersListByProcessID(solutionId, processId))
            {
                names.Add(triplet.Five);
            }
            return string.Join(",", (string[])names.ToArray(typeof(string)));
        }

        /// <summary>
        /// 方案中还可分给流程的考核对象（MyTriplet，见 Solution.PerformersList）：名称不在 positionNames（“,”分隔）中，
        /// 满足 where（考核对象列表 Name、Code、FObjectType 上的 SQL 条件，推断），按 sort 排序（空为按类型、名称）。
        /// </summary>
        public static ArrayList GetPerformersBySolution(Guid solutionId, string positionNames, string where, string sort)
        {
            ArrayList list = new ArrayList();
            ArrayList names = new ArrayList(positionNames.Split(','));
            foreach (MyTriplet triplet in Solution.PerformerTriplets(SolutionChooseDB.GetPerformers(solutionId, where, sort)))
            {
                if (!names.Contains(triplet.Five))
                {
                    list.Add(triplet);
                }
            }
            return list;
        }
    }
}
