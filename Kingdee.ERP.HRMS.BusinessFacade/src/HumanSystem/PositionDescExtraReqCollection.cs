using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// PositionDescExtraReq 集合：由数据表逐行生成
    /// </summary>
    [Serializable]
    public class PositionDescExtraReqCollection : System.Collections.CollectionBase
    {
        public PositionDescExtraReqCollection()
        {
        }

        public PositionDescExtraReqCollection(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                List.Add(new PositionDescExtraReq(row));
            }
        }

        public PositionDescExtraReq this[int index]
        {
            get { return (PositionDescExtraReq)List[index]; }
        }

        public int Add(PositionDescExtraReq item)
        {
            return List.Add(item);
        }
    }
}
