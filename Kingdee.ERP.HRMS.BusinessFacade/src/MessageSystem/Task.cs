#region Using Directives

using System;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    using System.Data;

    // TaskStatus, Importance and TaskResponse stand in Enum.cs, whose copy builds.
#if TASK_ENUMS
    #region Enum
    /// <summary>
    /// Task状态
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        NotStarted=0,
        /// <summary>
        /// 进行中
        /// </summary>
        InProgrees=1,
        /// <summary>
        /// 已完成
        /// </summary>
        Completed = 2,
        /// <summary>
        /// 等待其它人
        /// </summary>
        WaitingForOtherPerson = 3,
        /// <summary>
        /// Task已被推迟
        /// </summary>
        Deferred=4
    }

    /// <summary>
    /// Task重要级别
    /// </summary>
    public enum Importance
    {
        /// <summary>
        /// 低
        /// </summary>
        Low=0,
        /// <summary>
        /// 普通
        /// </summary>
        Normal=1,
        /// <summary>
        /// 高 
        /// </summary>
        High=2
    }
    /// <summary>
    /// 任务反馈
    /// </summary>
    public enum TaskResponse
    {
        /// <summary>
        /// 不适应于所有人
        /// </summary>
        NotApplicable=0,

        /// <summary>
        /// 没有响应
        /// </summary>
        NoResponseReceived=1,

        /// <summary>
        /// 接受
        /// </summary>
        Accepted=2,

        /// <summary>
        /// 拒绝
        /// </summary>
        Declined=3,

        /// <summary>
        /// 已完成
        /// </summary>
        Completed=4
    }
    #endregion
#endif
    
    /// <summary>
    /// 便签
    /// </summary>
    public class Task : IFolderItem
    {
        /// <summary>
        /// The object holds only the key; every property below reads or writes the data layer on
        /// each access, so two reads of the same property can differ if the row changes in between,
        /// and nothing is cached.
        /// </summary>
        private Guid m_id = Guid.Empty;
        /// <summary>
        /// 任务构造函数
        /// </summary>
        /// <param name="id">待创建的任务ID,例如：Guid.NewGuid()。创建时需特别注意此参数</param>
        public Task(Guid id)
        {
            // The id is not checked against the data layer here; a Task built from an id with no
            // row only fails, or returns defaults, when a property is first read.
            m_id = id;
        }
        /// <summary>
        /// Task主键
        /// </summary>
        public Guid ID
	    {
		    get{ return m_id;}
	    }
        
        /// <summary>
        /// 父级项目（关于该参数的使用中，只有当新创建Task时可以使用，其他情况下请慎用该参数。【1】父项已经是设置请忽略该参数，【2】使用此参数易导致其他问题，课使用Folder参数）
        /// </summary>
        public IFolder Parent
        {
            // Goes through Folder, so each read costs one data-layer query and returns a new
            // TaskFolder object, not a shared one.
            get {return Folder;}
            // Writes the same parent column as the Folder setter, so Parent and Folder always
            // agree; a null value throws NullReferenceException before anything is written.
            set{ TaskDB.SetParentID(m_id,value.ID);}
        }
        /// <summary>
        /// 获取或设置父级目录
        /// </summary>
        public TaskFolder Folder
        {
            get
            {
                // Whatever id comes back is wrapped as-is; if the task has no folder, the caller
                // still receives a TaskFolder built from that id.
                Guid id = TaskDB.GetFolderID(m_id);
                return new TaskFolder(id);
            }
            set{TaskDB.SetParentID(m_id,value.ID);}
        }
        /// <summary>
        ///  获取或设置任务的主题
        /// </summary>
         public string Subject
        {
            get { return TaskDB.GetSubject(m_id); }
            set { TaskDB.SetSubject(m_id, value); }
        }
         /// <summary>
         /// 获取或设置Task的完成状态
         /// </summary>
         public bool Complete
        {
            get { return TaskDB.GetComplete(m_id); }
            set { TaskDB.SetComplete(m_id, value); }
        }
         /// <summary>
         /// 获取任务创建时间
         /// </summary>
    	public DateTime CreationTime
        {
            get { return TaskDB.GetCreationTime(m_id); }
        }
         /// <summary>
         /// 获取或设置任务完成时间
         /// </summary>
        public DateTime DateCompleted
        {
            get { return TaskDB.GetDateCompleted(m_id); }
            set { TaskDB.SetDateCompleted(m_id, value); }
        }
         /// <summary>
         /// 获取任务最后修改时间
         /// </summary>
        public DateTime LastModificationTime
        {
            get { return TaskDB.GetLastModificationTime(m_id); }
        }
         /// <summary>
         /// 获取或设置任务的未读状态(读取状态)
         /// </summary>
        public bool UnRead
        {
            get { return TaskDB.GetUnRead(m_id); }
            set { TaskDB.SetUnRead(m_id, value); }
        }
         /// <summary>
         /// 获取附件
         /// </summary>
       public AttachmentCollection Attachments
        {
            get
            {
                throw new Exception("To be suplied");
            }
        }
         /// <summary>
         /// 获取或设置任务预期完成的日期
         /// </summary>
        public DateTime DueDate
        {
            get { return TaskDB.GetDueDate(m_id); }
            set { TaskDB.SetDueDate(m_id, value); }
        }
         /// <summary>
         /// 实际工时
         /// </summary>
        public TimeSpan ActualWork
        {
            get { return TaskDB.GetActualWork(m_id); }
            set { TaskDB.SetActualWork(m_id, value); }
        }
         /// <summary>
         /// 获取或设置分类属性
         /// </summary>
        public TaskCategory Categories
        {
            get
            {
                // Like Folder, a fresh TaskCategory is built on every read, so comparing two reads
                // by reference is always false.
                Guid id = TaskDB.GetCategoryID(m_id);
                return new TaskCategory(id);
            }
            set
            {
                // A null category throws before the write; there is no path here to clear the
                // category.
                TaskDB.SetCategoryID(m_id, value.ID);
            }
        }
         /// <summary>
         /// 获取或设置Task重要级别
         /// </summary>
        public Importance Importance
        {
            // Same rule as Status: a stored short of, say, 5 becomes (Importance)5, which matches
            // none of Low, Normal or High.
            get { short I = TaskDB.GetImportance(m_id); Importance importance = (Importance)Enum.ToObject(typeof(Importance), I); return importance; }
            set { TaskDB.SetImportance(m_id, (short)value); }
        }
         /// <summary>
         /// 获取是否被其他任务请求编辑
         /// </summary>
        public bool IsConflict
        {
            get { return TaskDB.GetIsConflict(m_id); }
            set { TaskDB.SetIsConflict(m_id, value); }
        }
        public bool IsRecurring
        {
            get { return TaskDB.GetIsRecurring(m_id); }
            set { TaskDB.SetIsRecurring(m_id, value); }
        }
        public bool NoAging
        {
            get { return TaskDB.GetNoAging(m_id); }
            set { TaskDB.SetNoAging(m_id, value); }
        }
        /// <summary>
        /// 获取Task属主
        /// </summary>
         public User Owner
        {
            get
            {
                Guid OwnerID = TaskDB.GetOwnerID(m_id);
                // The owner is looked up on every read; whatever User.GetUser returns for an
                // unknown id is passed straight to the caller.
                return User.GetUser(OwnerID);
            }
            set
            {
                // Needs a non-null User; setting null throws rather than clearing the owner.
                TaskDB.SetOwnerID(m_id, value.ID);
            }
        }
         /// <summary>
         /// 获取或设置完成的百分比
         /// </summary>
         public short PercentComplete
        {
            get { return TaskDB.GetPercentComplete(m_id); }
            // The value is passed through unchecked, so nothing here keeps it within 0..100.
            set { TaskDB.SetPercentComplete(m_id, value); }

        }
        public UserCollection Recipients
        {
            get
            {
                // Recipients are read-only here and rebuilt from a fresh table on each access;
                // changes to the returned collection are not written back.
                DataTable dt = TaskDB.GetRecipients(m_id);
                return new UserCollection(dt);
            }
        }
         /// <summary>
         /// 获取或设置提醒时间
         /// </summary>
        public DateTime ReminderTime
        {
            get { return TaskDB.GetReminderTime(m_id); }
            set { TaskDB.SetReminderTime(m_id, value); }
        }
         /// <summary>
         /// 获取或设置回复状态
         /// </summary>
        public TaskResponse TaskResponse
        {
            // The stored short is cast without range checking; a value outside 0..4 yields an
            // undefined TaskResponse rather than an exception.
            get { short rep = TaskDB.GetTaskResponse(m_id); TaskResponse response = (TaskResponse)Enum.ToObject(typeof(TaskResponse), rep); return response; }
            set { TaskDB.SetTaskResponse(m_id, (short)value); }
        }
        /// <summary>
        /// 设置或获取角色名称
        /// </summary>
        public object Role 
        {
            get 
            {
                throw new Exception("To be suplied");
            }
            set 
            {
                throw new Exception("To be suplied");            
            }
        }
         /// <summary>
         /// 设置或获取开始日期
         /// </summary>
    	public DateTime StartDate
        {
            get { return TaskDB.GetStartDate(m_id); }
            set { TaskDB.SetStartDate(m_id, value); }
        }
         /// <summary>
         /// 获取或设置Task状态
         /// </summary>
        public TaskStatus Status
        {
            get { short S = TaskDB.GetTaskStatus(m_id); TaskStatus status = (TaskStatus)Enum.ToObject(typeof(TaskStatus), S); return status; }
            set { TaskDB.SetTaskStatus(m_id, (short)value); }

        }
        /// <summary>
        /// 是否组任务
        /// </summary>
        public bool TeamTask
        {
            get { return TaskDB.GetTeamTask(m_id); }
            set { TaskDB.SetTeamTask(m_id, value); }
        }
         /// <summary>
         /// 实际完成总工时
         /// </summary>
        public TimeSpan TotalWork
        {
            get { return TaskDB.GetTotalWork(m_id); }
            set { TaskDB.SetTotalWork(m_id, value); }
        }
        /// <summary>
        /// 创建Task
        /// </summary>
        /// <param name="subject">邮件主题</param>
        /// <param name="body">邮件内容</param>
        ///<param name="folder">邮件所在的文件夹</param> 
        public static Task CreateTask(string subject, string body, TaskFolder folder)
        {
            // The data layer assigns the id; Guid.Empty signals that no row was created.
            Guid idm = TaskDB.CreateTask(subject, body, folder.ID);
            if (idm != Guid.Empty)
            {
                Task newTask = new Task(idm);
                return newTask;
            }
            // Callers must check for null: a failed insert returns null instead of throwing.
            return null;
        }
    }
}
