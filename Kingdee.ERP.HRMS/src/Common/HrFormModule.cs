using System;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 表单信息的类别：行的错误信息中带有提示代码的为提示，其余为错误；主表新增的行有错误时（职员没有加入），
    /// 子表的新增行不能保存（推断：与错误同值）
    /// </summary>
    public enum HrFormInfoType
    {
        Information = 0,
        Error = 1,
        主表要求必须更新 = Error
    }

    /// <summary>
    /// 人员信息录入的表单模块：客户端表单（015 HrForm）交给服务端保存（014 HrFormProvider.SaveForm）的表和主表。
    /// 表单、表、字段的类在 Kingdee.ERP.HRMS.Common（010）。
    /// </summary>
    [Serializable]
    public class HrFormModule
    {
        /// <summary>
        /// 表单的表
        /// </summary>
        public List<HrTable> hrTableList;

        /// <summary>
        /// 主表（单行表）
        /// </summary>
        public HrTable primaryTable;

        public HrFormModule(List<HrTable> hrTableList, HrTable primaryTable)
        {
            this.hrTableList = hrTableList;
            this.primaryTable = primaryTable;
        }

        /// <summary>
        /// 行信息的类别：带有提示代码（1656470913、250850795、1306818687、1306818689）的为提示，其余为错误（同 HrForm.GetInfoType）
        /// </summary>
        public static HrFormInfoType GetInfoType(string info)
        {
            if (info.Length == 0) throw new Exception("GetInfoType is wrong");
            HrFormInfoType type = HrFormInfoType.Error;
            if (info.IndexOf((1656470913).ToString()) > -1 || info.IndexOf((250850795).ToString()) > -1 || info.IndexOf((1306818687).ToString()) > -1 || info.IndexOf((1306818689).ToString()) > -1)
            {
                type = HrFormInfoType.Information;
            }
            return type;
        }
    }
}
