/*
 * Wraps a training category by its ID and reads or writes its data straight through database
 * helper objects, keeping no state but the ID. Each property get builds a new
 * ProjectCategoryDBInfo and queries again, and the Category setter writes immediately through
 * ProjectCategoryDBUpdate. The static methods add, look up, delete and list categories and book
 * categories. The two add methods first call the matching Has method and return Guid.Empty when a
 * match already exists for that name and code.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    public class ProjectCategory
    {
        /// <summary>
        /// The only state held; everything else is read from the database on demand.
        /// </summary>
        private Guid m_id;
        /// <summary>
        /// 培训栏目构造函数
        /// </summary>
        /// <param name="id"></param>
        public ProjectCategory(Guid id)
        {
            m_id=id;
        }

        public Guid ID {
            get { return m_id; }
        }

        /// <summary>
        /// Queried on each read; nothing is cached.
        /// </summary>
        public short type { 
            get 
            {
                ProjectCategoryDBInfo dbInfo = new ProjectCategoryDBInfo();
                return dbInfo.GetType(m_id);
            }
        }

        public string Category { 
            get 
            {
                ProjectCategoryDBInfo dbInfo = new ProjectCategoryDBInfo();
                return dbInfo.GetCategory(m_id);
            }
            set 
            {
                // Assigning writes to the database at once, so there is no separate save step.
                ProjectCategoryDBUpdate dbUpdate = new ProjectCategoryDBUpdate();
                dbUpdate.SetCategoy(m_id, value);
            }
        }

        public static ProjectCategory GetProjectCategory(Guid id)
        {
            // Guid.Empty counts as no category and gives null; any other ID is wrapped without
            // checking that it exists, so a missing row shows up only when a property is read.
            if (id == Guid.Empty)
            {
                return null;
            }
            return new ProjectCategory(id);
        }

        public static Guid AddCategory(string category, string code)
        {
            // A non-empty result from the lookup means the category already exists, and that is
            // reported by returning Guid.Empty rather than the existing ID.
            if (HasCategory(category, code) != Guid.Empty)
            {
                return Guid.Empty;
            }
            ProjectCategoryDBUpdate dbUpdate = new ProjectCategoryDBUpdate();
            return dbUpdate.AddCategory(category ,code);
        }

        /// <summary>
        /// 增加图书类目
        /// </summary>
        /// <param name="category">类目</param>
        /// <param name="code">编码</param>
        /// <returns></returns>
        public static Guid AddBookCategory(string category,string code)
        {
            // Same rule as AddCategory, but checked against book categories through
            // HasBookCategory.
            if (HasBookCategory(category, code) != Guid.Empty)
            {
                return Guid.Empty;
            }
            ProjectCategoryDBUpdate dbUpdate = new ProjectCategoryDBUpdate();
            return dbUpdate.AddBookCategory(category,code);
        }
        public static void DeleteCategory(Guid id)
        {
            ProjectCategoryDBUpdate dbUpdate = new ProjectCategoryDBUpdate();
            // Deletes at once by ID; wrappers that still hold this ID then read a row that is
            // gone.
            dbUpdate.DeleteCategory(id);
        }

        public static Guid HasCategory(string category, string code)
        {
            ProjectCategoryDBInfo dbInfo = new ProjectCategoryDBInfo();
            return dbInfo.HasCategory(category ,code);
        }

        public static Guid HasCategory(string category, string code, short type)
        {
            ProjectCategoryDBInfo dbInfo = new ProjectCategoryDBInfo();
            // Same lookup narrowed by type, which is passed through unchanged.
            return dbInfo.HasCategory(category, code,type);
        }

        /// <summary>
        /// 是否已经增加该类目
        /// </summary>
        /// <param name="category">类目</param>
        /// <param name="code">编码</param>
        /// <returns></returns>
        public static Guid HasBookCategory(string category,string code)
        {
            ProjectCategoryDBInfo dbInfo = new ProjectCategoryDBInfo();
            return dbInfo.HasBookCategory(category,code);
        }

        public static ProjectCategoryCollection GetCategorys(string code)
        {
            ProjectCategoryDBInfo dbInfo = new ProjectCategoryDBInfo();
            // The collection is built from whatever GetCategorys returns for this code.
            return new ProjectCategoryCollection(dbInfo.GetCategorys(code));
        }
        /// <summary>
        /// 获取图书类目
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static ProjectCategoryCollection GetBookCategorys(string code)
        {
            ProjectCategoryDBInfo dbInfo = new ProjectCategoryDBInfo();
            return new ProjectCategoryCollection(dbInfo.GetBookCategorys(code));
        }
    }
}
