using System;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 职员编码：系统生成编码开关（HRMS_IsUseSysGen）打开时，新职员的编码为当前最大号（HM_AutoCodingBase）加一。
    /// </summary>
    public class EmployeeCodingMaintain
    {
        /// <summary>
        /// 生成并写入新职员的编码，返回它；开关关闭时不生成，返回空串（职员沿用所填的编码）。
        /// 推断：没有文件给出编码规则，编码为 6 位顺序号；出生日期、性别和入职日期不参与。
        /// </summary>
        public string GenerateEmpCode(Guid empID, DateTime birthday, SexCode gender, DateTime enterDate)
        {
            EmployeeCodingDB codingDB = new EmployeeCodingDB();
            if (codingDB.GetCodingSetting() != 1)
            {
                return "";
            }
            int next = codingDB.GetBaseNumber() + 1;
            codingDB.SetBaseNumber(next);
            string code = next.ToString("000000");
            codingDB.UpdateEmployeeCode(code, empID);
            return code;
        }
    }
}
