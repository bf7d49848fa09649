using System;
using System.Collections.Generic;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 模块流程图
    /// </summary>
    [Serializable]
    public class ModuleChartInfo
    {
        public Guid ChartID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Content { get; set; }
        public int ChartType { get; set; }
        public int ModuleCategory { get; set; }
        public int Status { get; set; }
        public int System { get; set; }
        public Guid MenuID { get; set; }
        public int GUIMenuID { get; set; }
        public int UserId { get; set; }
        public Guid CreatorId { get; set; }
        public DateTime CreateTime { get; set; }
    }

    /// <summary>
    /// 控件布局(按用户保存的界面布局)
    /// </summary>
    [Serializable]
    public class CtrlLayout
    {
        public LayoutActionStatus LayoutStatus { get; set; }
        public int LayoutID { get; set; }
        public Guid UserID { get; set; }
        public string NameSpaceName { get; set; }
        public string FormName { get; set; }
        public string CtrlID { get; set; }
        public byte[] UserCtrlLayout { get; set; }
    }

    /// <summary>
    /// 布局的改动状态
    /// </summary>
    public enum LayoutActionStatus
    {
        Unchange,
        Add,
        Update
    }

    /// <summary>
    /// 窗体的控件布局集合
    /// </summary>
    [Serializable]
    public class CtrlLayouts : List<CtrlLayout>
    {
        /// <summary>
        /// 按"用户ID.命名空间.窗体名.控件ID"查找布局，没有时返回-1
        /// </summary>
        public int IndexOf(string key)
        {
            return FindIndex(delegate(CtrlLayout l) { return l.UserID + "." + l.NameSpaceName + "." + l.FormName + "." + l.CtrlID == key; });
        }

        /// <summary>
        /// 集合中布局所属的窗体数(按命名空间和窗体名)
        /// </summary>
        public int GetFromCount()
        {
            List<string> forms = new List<string>();
            foreach (CtrlLayout l in this)
            {
                if (!forms.Contains(l.NameSpaceName + "." + l.FormName))
                    forms.Add(l.NameSpaceName + "." + l.FormName);
            }
            return forms.Count;
        }
    }

    /// <summary>
    /// HR基础代码
    /// </summary>
    [Serializable]
    public class HrBasePublicCode
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string NameEn { get; set; }
        public string NameCht { get; set; }
        public Guid CategorytypeId { get; set; }
        public int Index { get; set; }
        public int Enum { get; set; }
        public int IsFixed { get; set; }
        public string Remark { get; set; }
    }

    /// <summary>
    /// 计划任务
    /// </summary>
    [Serializable]
    public class Schedule
    {
        public int ScheduleID { get; set; }
        public Guid Type { get; set; }
        public int BusinessID { get; set; }
        public int Status { get; set; }
        public int ExecuteType { get; set; }
        public int ExecuteDay { get; set; }
        public int ExecuteWeekDay { get; set; }
        public DateTime ExecuteTime { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// 后台作业项
    /// </summary>
    [Serializable]
    public class ScheduledJobEntry
    {
        public ScheduledJobEntry()
        {
        }

        /// <summary>
        /// 新的作业：开始时间、任务（"类型,程序集"）、参数串
        /// </summary>
        public ScheduledJobEntry(DateTime startAtTime, string taskName, string argsString)
        {
            JobID = Guid.NewGuid();
            StartAtTime = startAtTime;
            TaskName = taskName;
            ArgsString = argsString;
        }

        public Guid JobID { get; set; }
        public string TaskName { get; set; }
        public DateTime StartAtTime { get; set; }
        public string ArgsString { get; set; }
    }

    /// <summary>
    /// 通知(邮件)设置
    /// </summary>
    [Serializable]
    public class NoticeSetting
    {
        public string SMTPAddress { get; set; }
        public string AdminEmail { get; set; }
        public string AuthenAccount { get; set; }
        public string AuthenPassword { get; set; }
    }

    /// <summary>
    /// F7查询条件
    /// </summary>
    [Serializable]
    public class F7FieldCondition
    {
        public F7FieldCondition()
        {
        }

        /// <summary>
        /// 条件：字段名、比较符、数据类型(表名另设)
        /// </summary>
        public F7FieldCondition(string fieldName, string fieldOperator, string dataType)
            : this(string.Empty, fieldName, fieldOperator, dataType)
        {
        }

        /// <summary>
        /// 条件：表名、字段名、比较符(=、like ...)、数据类型(string、int ...)
        /// </summary>
        public F7FieldCondition(string tableName, string fieldName, string fieldOperator, string dataType)
        {
            TableName = tableName;
            FieldName = fieldName;
            FieldOperator = fieldOperator;
            DataType = dataType;
        }

        public string DataType { get; set; }
        public string TableName { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string FieldOperator { get; set; } = string.Empty;
        public object FieldValue { get; set; }
        public int GroupIndex { get; set; }
    }

    /// <summary>
    /// F7显示字段
    /// </summary>
    [Serializable]
    public class F7FieldProject
    {
        public F7FieldProject()
        {
        }

        /// <summary>
        /// 显示字段：字段名、标题、列宽
        /// </summary>
        public F7FieldProject(string fieldName, string caption, int width)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
        }

        public string Caption { get; set; }
        public int Width { get; set; }
        public string TableName { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
    }

    /// <summary>
    /// F7参数
    /// </summary>
    [Serializable]
    public class F7Parameter
    {
        public string F7Title { get; set; }
        public string GroupTitle { get; set; }
        public string GroupKeyField { get; set; }
        public string GroupParentField { get; set; }
        public string KeyFieldName { get; set; }
        public List<F7FieldProject> GroupDisplayFields { get; set; } = new List<F7FieldProject>();
        public List<F7FieldCondition> ConditionList { get; set; } = new List<F7FieldCondition>();
        public string TableName { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public List<F7FieldProject> DetailDisplayFields { get; set; } = new List<F7FieldProject>();
    }
}

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 交给客户端计划任务(IClientScheduleService.Execute)的计划
    /// </summary>
    [Serializable]
    public class ClientSchedule : Schedule
    {
    }
}
