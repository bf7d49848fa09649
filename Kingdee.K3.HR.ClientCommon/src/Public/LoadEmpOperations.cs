/*
 * Plain parameter holders that callers fill in and pass to the daily-data query window's loaders.
 * One carries employee ids and a date range, one adds a DataTable of the chosen attendance
 * columns, and one carries a list of employee id and date pairs. None of them validates anything:
 * each property stores and returns its field as set, and the lists stay null until they are
 * assigned.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.Controls;
using System.Data;
using System.Windows.Forms;
using Kingdee.K3.HR.ClientCommon.Interface;
using Kingdee.K3.HR.Common;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 日常数据查询窗口--加载数据通用参数，供外部调用
    /// </summary>
    public class LoadEmpDataGeneralArgs
    {
        /// <summary>
        /// 人员ID列表
        /// </summary>
        private List<Guid> _empIdList;

        /// <summary>
        /// 日期范围参数
        /// </summary>
        private DateTime _start;
        /// <summary>
        /// Nothing here requires End to be on or after Start; the range is handed on exactly as
        /// set.
        /// </summary>
        private DateTime _end;

        /// <summary>
        /// 人员ID列表
        /// </summary>
        public List<Guid> EmpIdList
        {
            get { return _empIdList; }
            set { _empIdList = value; }
        }

        /// <summary>
        /// 查询开始时间
        /// </summary>
        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        /// <summary>
        /// 查询结束时间
        /// </summary>
        public DateTime End
        {
            get { return _end; }
            set { _end = value; }
        }
    }

    /// <summary>
    /// 日常数据查询窗口--加载考勤数据参数，供外部调用
    /// </summary>
    public class LoadEmpAttendDailyArgs
    {
        /// <summary>
        /// 人员ID列表
        /// </summary>
        private List<Guid> _empIdList;

        /// <summary>
        /// 日期范围参数
        /// </summary>
        private DateTime _start;
        /// <summary>
        /// Same unchecked start/end pair as in LoadEmpDataGeneralArgs.
        /// </summary>
        private DateTime _end;

        /// <summary>
        /// 选择的考勤项目显示列
        /// </summary>
        private DataTable _selectedFields;

        /// <summary>
        /// 选择的考勤项目显示列
        /// </summary>
        public DataTable SelectedFields
        {
            // Holds whatever table the caller assigns; this class reads no columns from it.
            get { return _selectedFields; }
            set { _selectedFields = value; }
        }

        /// <summary>
        /// 人员ID列表
        /// </summary>
        public List<Guid> EmpIdList
        {
            get { return _empIdList; }
            set { _empIdList = value; }
        }

        /// <summary>
        /// 查询开始时间
        /// </summary>
        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        /// <summary>
        /// 查询结束时间
        /// </summary>
        public DateTime End
        {
            get { return _end; }
            set { _end = value; }
        }
    }

    /// <summary>
    /// 日常数据查询窗口--加载单据参数，供外部调用
    /// </summary>
    public class LoadEmpBillArgs
    {
        /// <summary>
        /// 人员ID列表
        /// </summary>
        private List<KeyValuePair<Guid, DateTime>> _empDataList;

        /// <summary>
        /// 人员ID列表
        /// </summary>
        public List<KeyValuePair<Guid, DateTime>> EmpDataList
        {
            // Each pair ties one employee id to one date. Because it is a List, the same id may
            // appear several times with different dates.
            get { return _empDataList; }
            set { _empDataList = value; }
        }
    }
}
