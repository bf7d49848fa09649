namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    using System;
    using System.Data;
    using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;

    /// <summary>
    /// 任务目录
    /// </summary>
    public class TaskFolder : IFolder
    {
        /// <summary>
        /// the id of this folder
        /// </summary>
        private Guid _id;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="id">the id of this task folder</param>
        public TaskFolder(Guid id)
        {
            // The id is the only state kept; Tasks looks up tasks by it.
            this._id = id;
        }

        /// <summary>
        /// 记录的唯一标识
        /// </summary>
        public Guid ID
        {
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// 任务名称
        /// </summary>
        public string Name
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
        /// 属于该目录的任务集合
        /// </summary>
        public TaskCollection Tasks
        {
            get
            {
                DataTable dt;
                // Each read calls the data layer again and builds a new collection, so callers
                // should keep the result rather than reading Tasks repeatedly.
                dt = TaskFolderDB.GetTasks(this._id);
                return new TaskCollection(dt);
            }
        }
    }
}
