using System;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SysManageSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 描述： 专业信息
    /// </summary>
    public interface ISpeciality
    {
        /// <summary>
        /// 专业名称属性
        /// </summary>
        string Name
        {
            // A speciality is either a category or a leaf. When IsCatrgory is true, SubItems holds
            // the children.
            get;
        }
        /// <summary>
        /// 属性指定专业说明
        /// </summary>
        string Description
        {
            get;
        }
        /// <summary>
        /// 属性指定专业编号
        /// </summary>
        string Code
        {
            get;
        }
        /// <summary>
        /// 属性指定是否是目录
        /// </summary>
        bool IsCatrgory
        {
            get;
        }

        /// <summary>
        /// 此类的子项
        /// </summary>
        ArrayList SubItems
        {
            // An untyped list, so callers have to cast each item to the type they expect.
            get;
        }
        /// <summary>
        /// Attaches this speciality to the employee whose ID is passed in.
        /// </summary>
        void Grant(Guid emID);
    }
}
