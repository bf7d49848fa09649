using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 附件类别集合：由数据表逐行生成
    /// </summary>
    [Serializable]
    public class AccessoryCategoryCollection : System.Collections.CollectionBase
    {
        public AccessoryCategoryCollection()
        {
        }

        public AccessoryCategoryCollection(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                List.Add(new AccessoryCategory(row));
            }
        }

        public AccessoryCategory this[int index]
        {
            get { return (AccessoryCategory)List[index]; }
        }

        public int Add(AccessoryCategory item)
        {
            return List.Add(item);
        }
    }
}
