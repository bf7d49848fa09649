/*
 * Keeps one competency exam record in memory as plain fields and writes it back through
 * CompetencyExamDB. An instance can start empty, from an ID that is looked up at once, or from a
 * DataRow the caller already holds. Loading copies the FID, FName, FUrl, FDesc and
 * FIsDefaultInsert columns into the fields, and the properties change only those fields. Nothing
 * reaches the database until Save or SaveWithTrans, which copy the fields back into a row with
 * CopyTo and then insert a new row or update the cached one. Delete and the static Exist and
 * GetList calls go straight to the data layer.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
    public class CompetencyExam 
    {
        /// <summary>
        /// The row the fields were loaded from or last inserted as. DoUpdate copies into this row
        /// and saves its table, so an update needs a loaded or already inserted instance.
        /// </summary>
        private DataRow _valueCache;
		
        /// <summary>
        /// True for the parameterless constructor until the first insert, and makes Save insert
        /// rather than update.
        /// </summary>
        private bool _isNullInstance;
        /// <summary>
        /// ID
        /// </summary>
        private Guid _id;
        /// <summary>
        /// 标题
        /// </summary>
        private string _name;
        /// <summary>
        /// 点击查询的SP名称
        /// </summary>
        private string _url;
        /// <summary>
        /// 描述
        /// </summary>
        private string _desc;
        /// <summary>
        /// It is read with GetInt32Value and written back as it is, and the code puts no range on
        /// it.
        /// </summary>
        private int _isDefaultInsert;
        /// <summary>
        /// ID stays Guid.Empty until the ID property is set, and CopyTo writes whatever ID holds
        /// when the row is inserted.
        /// </summary>
        public CompetencyExam()
        {
            _isNullInstance = true;
        }

        public CompetencyExam(Guid id)
        {
            _isNullInstance = false;
            // Loads at once, so an ID with no matching row makes the constructor throw rather than
            // return an empty object.
            Initialize(id);
        }

        public CompetencyExam(DataRow row)
        {
            _isNullInstance = false;
            // The caller's row is kept rather than copied, so later saves write into that same row
            // and save its table. The row must have the five columns Initialize reads.
            _valueCache = row;
            Initialize(_valueCache);
        }
        private void Initialize(Guid id)
        {
            // if object not exist the m_datasource will be a empty table
            DataTable m_datasource = CompetencyExamDB.Instance.GetEntityData(id.ToString());
            // An unknown ID surfaces as ArgumentNullException, and only the first row is used if
            // several come back.
            if (m_datasource.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }

            _valueCache = m_datasource.Rows[0];
            Initialize(_valueCache);
        }
        private void Initialize(DataRow row)
        {
            // The column names here must match the ones in CopyTo. A column missing from the row
            // makes the DataRow indexer throw.
            _id = DbUtils.GetGuidValue(row["FID"]);
            _name = DbUtils.GetStringValue(row["FName"]);
            _url = DbUtils.GetStringValue(row["FUrl"]);
            _desc = DbUtils.GetStringValue(row["FDesc"]);
            _isDefaultInsert = DbUtils.GetInt32Value(row["FIsDefaultInsert"]);
        }
        #region Properties

        public Guid ID
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
            }
        }

        public string Desc
        {
            get { return _desc; }
            set
            {
                _desc = value;
            }
        }

        public int IsDefaultInsert
        {
            get { return _isDefaultInsert; }
            set
            {
                _isDefaultInsert = value;
            }
        }
        #endregion

        /// <summary>
        /// Opens no transaction of its own; SaveWithTrans is the variant that runs in one.
        /// </summary>
        public void Save()
        {
            if (_isNullInstance)
                DoInsert();
            else
                DoUpdate();
        }
        /// <summary>
        /// 在Transaction中保存对象
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction taskis = new RunInTransaction();
            RunInTransactionDelegate task;

            // After a successful insert _isNullInstance is cleared, so saving the same object
            // again updates the inserted row.
            if (_isNullInstance)
                task = new RunInTransactionDelegate(DoInsert);
            else
                task = new RunInTransactionDelegate(DoUpdate);

            taskis.Run(task);
            taskis.Dispose();
        }
        /// <summary>
        /// 删除对象
        /// </summary>
        public void Delete()
        {

            // Deletes by the current ID inside a transaction. The fields and the cached row are
            // left as they were.
            RunInTransaction taskis = new RunInTransaction();

            RunInTransactionDelegate task = new RunInTransactionDelegate(DoDelete);

            taskis.Run(task);
            taskis.Dispose();
        }
        /// <summary>
        /// 根据传入的字段名和字段值查找是否存在记录值
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return CompetencyExamDB.Instance.Exist(fieldName, fieldValue);
        }
        /// <summary>
        /// 根据传入的字段名和字段值查找是否存在记录值
        /// </summary>
        /// <param name="fieldNames"></param>
        /// <param name="fieldValues"></param>
        /// <returns></returns>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return CompetencyExamDB.Instance.Exist(fieldNames, fieldValues);
        }
        private void DoInsert()
        {
            // The new row is built from the data layer's empty table, so it takes that table's
            // schema.
            DataTable table = CompetencyExamDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            CopyTo(row);
            table.Rows.Add(row);
            CompetencyExamDB.Instance.Save(table);
            // Caching the inserted row and clearing the flag turn the next Save into an update of
            // this row rather than a second insert.
            _valueCache = row;
            _isNullInstance = false;

        }

        private void DoUpdate()
        {
            // Every column is overwritten from the fields, so any edits made directly to the
            // cached row are replaced.
            CopyTo(_valueCache);
            CompetencyExamDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            CompetencyExamDB.Instance.Delete(ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            // Guards against an update with no cached row. DoInsert always passes a fresh row.
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            row["FID"] = DbUtils.GetNullValue(ID);
            row["FName"] = DbUtils.GetNullValue(Name);
            row["FUrl"] = DbUtils.GetNullValue(Url);
            row["FDesc"] = DbUtils.GetNullValue(Desc);
            row["FIsDefaultInsert"] = DbUtils.GetNullValue(IsDefaultInsert);
        }

        /// <summary>
        /// Returns the data layer's table directly, without wrapping its rows in CompetencyExam
        /// objects.
        /// </summary>
        public static DataTable GetList()
        {
            return CompetencyExamDB.Instance.GetList();
        }
    }
}
