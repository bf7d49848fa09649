using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 过程管理：职员的多层下属（沿主职位的下级职位逐层往下的任职者）。
    /// </summary>
    public partial class ProcessManager
    {
        /// <summary>
        /// 职员的多层下属：EM_ID、Name、PName（下属所任的下级职位）。
        /// </summary>
        public static DataTable GetUnderling(Employee employee)
        {
            DataTable table = new DataTable();
            table.Columns.Add("EM_ID", typeof(Guid));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("PName", typeof(string));
            foreach (KeyValuePair<Employee, Position> pair in GetUnderlingPositions(employee))
            {
                table.Rows.Add(pair.Key.ID, pair.Key.Name, pair.Value.Name);
            }
            return table;
        }

        internal static List<Employee> GetUnderlings(Employee employee)
        {
            List<Employee> answer = new List<Employee>();
            foreach (KeyValuePair<Employee, Position> pair in GetUnderlingPositions(employee))
            {
                answer.Add(pair.Key);
            }
            return answer;
        }

        /// <summary>
        /// 自主职位起逐层的下级职位与其任职者，每人一次，不含本人。
        /// </summary>
        private static List<KeyValuePair<Employee, Position>> GetUnderlingPositions(Employee employee)
        {
            List<KeyValuePair<Employee, Position>> answer = new List<KeyValuePair<Employee, Position>>();
            Position primary = employee.PrimaryPosition;
            if (primary == null)
            {
                return answer;
            }
            HashSet<Guid> seenPositions = new HashSet<Guid> { primary.ID };
            HashSet<Guid> seenEmployees = new HashSet<Guid> { employee.ID };
            Queue<Position> queue = new Queue<Position>();
            queue.Enqueue(primary);
            while (queue.Count > 0)
            {
                foreach (Position next in queue.Dequeue().NextPositions)
                {
                    if (!seenPositions.Add(next.ID))
                    {
                        continue;
                    }
                    foreach (Employee owner in next.Owners)
                    {
                        if (seenEmployees.Add(owner.ID))
                        {
                            answer.Add(new KeyValuePair<Employee, Position>(owner, next));
                        }
                    }
                    queue.Enqueue(next);
                }
            }
            return answer;
        }
    }
}
