using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// PositionDescDuty 集合：由数据表逐行生成
    /// </summary>
    [Serializable]
    public class PositionDescDutyCollection : System.Collections.CollectionBase
    {
        public PositionDescDutyCollection()
        {
        }

        public PositionDescDutyCollection(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                List.Add(new PositionDescDuty(row));
            }
        }

        public PositionDescDuty this[int index]
        {
            get { return (PositionDescDuty)List[index]; }
        }

        public int Add(PositionDescDuty item)
        {
            return List.Add(item);
        }
    }
}
