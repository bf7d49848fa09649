/*
 * Represents one competency record that is loaded from a CompetencyDB row into plain fields,
 * edited through properties and written back. The constructor picks the mode: a parameterless
 * instance is new and its first Save inserts it, while instances built from an ID or a DataRow
 * keep that row and Save updates it. Delete removes the dependent CompetencyStandard records
 * first, then the competency, then may update its CompetencyCategory. The static methods pass
 * queries straight through to the shared CompetencyDB instance.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
    /// <summary>
    /// 胜任力标准
    /// </summary>
    public class Competency
    {
        #region Private Members
        /// <summary>
        /// The row the fields came from, or the row written by the last insert; updates write back
        /// into it, so it must be set before DoUpdate runs.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only for an instance that has not been inserted yet; this flag, not the ID, decides
        /// between insert and update.
        /// </summary>
        private bool _isNullInstance = false;

        private Guid _id;
        private Guid _categoryid;
        private String _code;
        private String _content;
        private String _remark;
        #endregion

        #region Constructors
        public Competency()
        {
            // No row is cached here, so every field starts at its default until the caller sets
            // it.
            this._isNullInstance = true;
        }

        public Competency(Guid ID)
        {
            this._isNullInstance = false;
            Initialize(ID);
        }

        public Competency(DataRow row)
        {
            this._isNullInstance = false;
            this._valueCache = row;
            Initialize(this._valueCache);
        }
        #endregion

        private void Initialize(Guid ID)
        {
            DataTable dataTable;
            // An ID with no matching row makes this throw ArgumentNullException rather than return
            // an empty object.
            dataTable = CompetencyDB.Instance.GetEntityData(ID.ToString());
            if (dataTable.Rows.Count == 0)
                throw new ArgumentNullException();
            this._valueCache = dataTable.Rows[0];
            Initialize(this._valueCache);
        }

        /// <summary>
        /// Copies each column through DbUtils, so the row must contain all five named columns.
        /// </summary>
        private void Initialize(DataRow row)
        {
            this._id = DbUtils.GetGuidValue(row["ID"]);
            this._categoryid = DbUtils.GetGuidValue(row["CategoryID"]);
            this._code = DbUtils.GetStringValue(row["Code"]);
            this._content = DbUtils.GetStringValue(row["Content"]);
            this._remark = DbUtils.GetStringValue(row["Remark"]);
        }

        #region Properties
        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// CategoryID
        /// </summary>
        public Guid CategoryID
        {
            get { return _categoryid; }
            set { _categoryid = value; }
        }

        /// <summary>
        /// Code
        /// </summary>
        public String Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Content
        /// </summary>
        public String Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Remark
        /// </summary>
        public String Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// 保存数据
        /// </summary>
        public void Save()
        {
            // A new instance inserts once and then clears the flag in DoInsert, so a second Save
            // on the same object becomes an update.
            if (this._isNullInstance)
            {
               DoInsert(); 
           }
            else
            {
                DoUpdate();
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete()
        {
            // DoDelete is passed as a delegate to RunInTransaction.Run, and the runner is disposed
            // afterwards.
            RunInTransaction runInTransaction = new RunInTransaction();
            RunInTransactionDelegate runInTransactionDelegate = new RunInTransactionDelegate(DoDelete);
            runInTransaction.Run(runInTransactionDelegate);
            runInTransaction.Dispose();
            runInTransaction = null;
        }

        #endregion

        #region Private Method
        private void DoInsert()
        {
            // The new row is filled before it is added to the table and saved, and afterwards it
            // becomes the cache for later updates. The ID is whatever the caller set, since
            // nothing here generates one.
            DataTable dataTable = CompetencyDB.Instance.EmptyTable;
            DataRow row = dataTable.NewRow();
            this.CopyTo(row);
            dataTable.Rows.Add(row);
            CompetencyDB.Instance.Save(dataTable);
            this._valueCache = row;
            this._isNullInstance = false;
        }

        private void DoUpdate()
        {
            // The whole table that owns the cached row is passed to Save. For an instance built
            // from a caller's DataRow, that is the caller's table.
            CopyTo(_valueCache);
            CompetencyDB.Instance.Save(this._valueCache.Table);
        }

        private void DoDelete()
        {
            // Child standards are deleted before the competency row so that none is left pointing
            // at it. The category check comes last so that the deleted competency no longer
            // counts.
            ArrayList competencyLevelsList = CompetencyStandard.List(this.ID);
            foreach (CompetencyStandard competencyLevel in competencyLevelsList)
            {
                competencyLevel.Delete();
            }
            CompetencyDB.Instance.Delete(this.ID.ToString());
            
            // The category is reloaded by ID and its IsLeaf is set to false only when no other
            // competencies remain in it.
            if (!CompetencyCategory.IsExistCompRef(this.CategoryID))
            {
                CompetencyCategory category = new CompetencyCategory(this.CategoryID);
                category.IsLeaf = false;
                category.Save();
            }
        }

        /// <summary>
        /// Every property goes through DbUtils.GetNullValue before being stored. A null row throws
        /// before any column is touched.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
                throw new ArgumentNullException();
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["CategoryID"] = DbUtils.GetNullValue(this.CategoryID);
            row["Code"] = DbUtils.GetNullValue(this.Code);
            row["Content"] = DbUtils.GetNullValue(this.Content);
            row["Remark"] = DbUtils.GetNullValue(this.Remark);
        }

        #endregion

        #region static methods
        /// <summary>
        ///  List
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable List(string code)
        {
            // Each static method below forwards directly to CompetencyDB.Instance and returns its
            // DataTable unchanged.
            CompetencyDB competencyStandardDb = CompetencyDB.Instance;
            return competencyStandardDb.List(code);
        }

        /// <summary>
        /// 得到胜任力标准DataTable
        /// </summary>
        /// <param name="competencyStandardIds">以逗号分隔</param>
        /// <returns>DataTable</returns>
        public static DataTable GetList(string competencyStandardIds)
        {
            CompetencyDB competencyStandardDb = CompetencyDB.Instance;
            return competencyStandardDb.GetList(competencyStandardIds);
        }

        /// <summary>
        /// 得到胜任力标准全部DataTable
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllList()
        {
            CompetencyDB competencyStandardDb = CompetencyDB.Instance;
            return competencyStandardDb.GetAllList();
        }

        /// <summary>
        /// 根据权重ID得到胜任力等级信息(级别、描述)
        /// </summary>
        public static DataTable GetCompetencyLevels(Guid categoryId)
        {
            CompetencyDB competentyDb = CompetencyDB.Instance;
            return competentyDb.GetCompetencyLevels(categoryId);
        }


        public static DataTable GetCompetencyLevels(string categoryCode, bool isShowAllNode)
        {
            CompetencyDB competentyDb = CompetencyDB.Instance;
            return competentyDb.GetCompetencyLevels(categoryCode, isShowAllNode);
        }
        /// <summary>
        /// 判断胜任力编码是否重复
        /// </summary>
        /// <returns>仅当编码有重复时返回true,否则返回为false</returns>
        public static bool IsExistCode(string code, Guid categoryId, Guid currentCompetencyId)
        {
            CompetencyDB competentyDb = CompetencyDB.Instance;
            return competentyDb.IsExistCode(code, categoryId, currentCompetencyId);
        }
        #endregion
    }
}
