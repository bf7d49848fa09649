/*
 * Enumerates right-group kinds, with the implicit values 0, 1 and 2 running from OtherGroup to
 * CEOGroup.
 */
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;
namespace Kingdee.K3.HR.DataAccess
{
    public enum RightGroupClass
    {
        /// <summary>
        /// 普通分组,AttrID为0
        /// 管理组的AttrID一定为1
        /// CEO组的AttrID一定为2
        /// </summary>
        OtherGroup=0,
        ManagerGroup,
        CEOGroup
    }
}
