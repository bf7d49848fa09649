/*
 * Manages the links between saved report filter schemes and the categories they are filed under,
 * stored in PUB_CategorySchemes and joined to PUB_SchemeCategory and PUB_Filter_Schema. An
 * instance maps one link row. It is built empty for a new link, loaded by a query from a scheme id
 * and a category type, or wrapped around an existing DataRow. Save or SaveWithTrans then inserts
 * or updates it through CategorySchemesDB, and a private flag and a cached row decide which. The
 * static members run SQL directly to read scheme and category names, test category membership,
 * adjust sort codes and build the scheme lists shown to a user or employee. Categories of type 0
 * and of types 1 or 2 are queried as two separate groups, category codes are matched as a dotted
 * hierarchy, and GetRptHistoryList builds a permission-filtered query whose number of positional
 * parameters depends on the data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.EnterpriseServices;
using System.Text;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

using Kingdee.ERP.HRMS.DataAccess.ReportDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem {
    /// <summary>
    /// Each instance keeps its four column values in fields. Once loaded or inserted, it also keeps
    /// the DataRow they came from, so later saves write back through that row's table.
    /// </summary>
    public class CategorySchemes {
        /// <summary>
        /// Marks the instance as not yet stored, so the first Save or SaveWithTrans inserts a new
        /// row.
        /// </summary>
        public CategorySchemes() {
            _isNullInstance = true;
        }

        /// <summary>
        /// Loads the link for schemeid from the category group chosen by type, then fills the
        /// fields from the row found.
        /// </summary>
        public CategorySchemes(Guid schemeid, int type) {
            _isNullInstance = false;
            Initialize(schemeid, type);
        }

        /// <summary>
        /// The caller's row becomes the cache that DoUpdate writes into, so a later save updates it
        /// through its own DataTable.
        /// </summary>
        public CategorySchemes(DataRow row) {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }

        private void Initialize(Guid schemeid, int type) {
            DataTable dtq;
            string sql;
            // Type 0 searches categories of type 0, and any other value, not only 1 or 2, searches
            // categories of type 1 or 2. TOP 1 keeps only the first row returned when a scheme is
            // filed more than once in the group.
            if (type == 0) {
                sql = @"SELECT TOP 1 A.*
								FROM PUB_CategorySchemes A INNER JOIN  PUB_SchemeCategory B ON A.CategoryID = B.ID
								WHERE B.Type = 0 AND A.SchemeID = ?";
            } else {
                sql = @"SELECT TOP 1 A.*
								FROM PUB_CategorySchemes A INNER JOIN  PUB_SchemeCategory B ON A.CategoryID = B.ID
								WHERE (B.Type = 1 OR B.Type = 2) AND A.SchemeID = ?";
            }
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@SchemeID", schemeid));
            // A missing link is reported as ArgumentNullException, so callers of this constructor
            // get an exception rather than an empty instance.
            if (dtq.Rows.Count == 0)
                throw new ArgumentNullException();
            _valueCache = dtq.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// Reads the four columns through DbUtils helpers. The row must have ID, CategoryID,
        /// SchemeID and SortCode columns, or the DataRow indexer throws.
        /// </summary>
        private void Initialize(DataRow row) {
            _id = DbUtils.GetGuidValue(row["ID"]);
            _categoryid = DbUtils.GetGuidValue(row["CategoryID"]);
            _schemeid = DbUtils.GetGuidValue(row["SchemeID"]);
            _sortcode = DbUtils.GetInt32Value(row["SortCode"]);
        }

        public Guid ID {
            get { return _id; }
            set { _id = value; }
        }

        public Guid CategoryID {
            get { return _categoryid; }
            set { _categoryid = value; }
        }

        public Guid SchemeID {
            get { return _schemeid; }
            set { _schemeid = value; }
        }

        public int SortCode {
            get { return _sortcode; }
            set { _sortcode = value; }
        }

        /// <summary>
        /// Chooses insert or update from how the instance was constructed and whether it was
        /// inserted already, not from whether the ID already exists.
        /// </summary>
        public void Save() {
            // The flag is true only for instances made with the parameterless constructor that
            // have not been inserted yet. DoInsert clears it, so a second Save on the same
            // instance updates instead of inserting again.
            if (_isNullInstance) {
                DoInsert();
            } else {
                DoUpdate();
            }
        }

        /// <summary>
        /// Looks up the entity by this instance's ID and parses the first column of the first row
        /// as a Guid. Returns Guid.Empty when nothing is found.
        /// </summary>
        public Guid GetCategorySchemesID() {
            DataTable dtq;
            dtq = CategorySchemesDB.Instance.GetEntityData(this.ID.ToString());
            if (dtq.Rows.Count > 0) {
                return new Guid(dtq.Rows[0][0].ToString());
            }
            return Guid.Empty;
        }

        public void SaveWithTrans() {
            // Chooses the same insert-or-update step as Save, but hands it to RunInTransaction as
            // a delegate so that the write runs through that object's Run.
            RunInTransaction tran = new RunInTransaction();
            RunInTransactionDelegate del;
            if (_isNullInstance) {
                del = new RunInTransactionDelegate(DoInsert);
            } else {
                del = new RunInTransactionDelegate(DoUpdate);
            }
            tran.Run(del);
            tran.Dispose();
        }

        public void Delete() {
            RunInTransaction tran = new RunInTransaction();
            // Deletes the stored row with this instance's ID inside a RunInTransaction run. The
            // fields, the cached row and the insert flag are left as they were.
            RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
            tran.Run(del);
            tran.Dispose();
        }

        /// <summary>
        /// Both Exist overloads pass their arguments straight to CategorySchemesDB.Instance and
        /// return its answer.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue) {
            return CategorySchemesDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues) {
            return CategorySchemesDB.Instance.Exist(fieldNames, fieldValues);
        }

        /// <summary>
        /// Builds a new row in the empty table from CategorySchemesDB, fills it from the properties
        /// and saves the table. The new row then becomes the cache and the flag is cleared, so
        /// later saves go to DoUpdate and write over this same row.
        /// </summary>
        private void DoInsert() {
            DataTable table = CategorySchemesDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            CopyTo(row);
            table.Rows.Add(row);
            CategorySchemesDB.Instance.Save(table);
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// Copies the current property values over the cached row and saves that row's whole table.
        /// This relies on _valueCache having been set by a constructor or by DoInsert.
        /// </summary>
        private void DoUpdate() {
            CopyTo(_valueCache);
            CategorySchemesDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete() {
            CategorySchemesDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// DoInsert and DoUpdate both fill rows through this method, so a column added here must
        /// also be read back in Initialize(DataRow).
        /// </summary>
        private void CopyTo(DataRow row) {
            if (row == null)
                throw new ArgumentNullException();
            row["ID"] = DbUtils.GetNullValue(ID);
            row["CategoryID"] = DbUtils.GetNullValue(CategoryID);
            row["SchemeID"] = DbUtils.GetNullValue(SchemeID);
            row["SortCode"] = DbUtils.GetNullValue(SortCode);
        }

        /// <summary>
        /// Delegates entirely to CategorySchemesDB with the scheme id and the owner id.
        /// </summary>
        public static void DelFavCategorySchemes(Guid schemeid, Guid ownerid) {
            CategorySchemesDB.DelFavCategorySchemes(schemeid, ownerid);
        }

        /// <summary>
        /// GetSchemeName, GetSchemeReportName and GetSchemeRemark each read one column of the
        /// PUB_Filter_Schema row with this ID. They return it as a string, or null when no such row
        /// exists.
        /// </summary>
        public static string GetSchemeName(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT SchemaName FROM PUB_Filter_Schema where ID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@ID", schemeid));
            if (dtq.Rows.Count > 0) {
                return dtq.Rows[0][0].ToString();
            }
            return null;
        }

        public static string GetSchemeReportName(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT ReportName FROM PUB_Filter_Schema where ID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@ID", schemeid));
            if (dtq.Rows.Count > 0) {
                return dtq.Rows[0][0].ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the type 0 category the scheme is filed under, taking the first row
        /// if there are several, or null when the scheme has no type 0 category.
        /// </summary>
        public static string GetCategoryName(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT PUB_SchemeCategory.Name
								FROM PUB_CategorySchemes INNER JOIN PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE PUB_SchemeCategory.Type = 0 AND PUB_CategorySchemes.SchemeID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@SchemeID", schemeid));
            if (dtq.Rows.Count > 0) {
                return dtq.Rows[0][0].ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns PUB_CategorySchemes.ID, the id of the link row, not PUB_SchemeCategory.ID, for
        /// the scheme's type 0 category. Returns null when there is none.
        /// </summary>
        public static string GetCategoryID(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT PUB_CategorySchemes.ID
								FROM PUB_CategorySchemes INNER JOIN PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE PUB_SchemeCategory.Type = 0 AND PUB_CategorySchemes.SchemeID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@SchemeID", schemeid));
            if (dtq.Rows.Count > 0) {
                return dtq.Rows[0][0].ToString();
            }
            return null;
        }

        public static string GetSchemeRemark(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT Remark From PUB_Filter_Schema WHERE ID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@ID", schemeid));
            if (dtq.Rows.Count > 0) {
                return dtq.Rows[0][0].ToString();
            }
            return null;
        }

        /// <summary>
        /// Moves a link to another category by rewriting CategoryID on the PUB_CategorySchemes row
        /// whose ID is id. The placeholders are filled in argument order, category first.
        /// </summary>
        public static void UpdateSchemeType(Guid id, Guid categoryid) {
            string sql = "UPDATE PUB_CategorySchemes SET CategoryID = ? Where ID = ?";
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("@CategoryID", categoryid),
                                    DbUtils.MakeGuidInParam("@ID", id)
                                    );
        }

        /// <summary>
        /// Writes remark into PUB_Filter_Schema.Remark for the scheme whose ID is id. The parameter
        /// is declared as a varchar of length 500.
        /// </summary>
        public static void UpdateSchemeInfo(Guid id, string remark) {
            string sql = "UPDATE PUB_Filter_Schema SET Remark = ? Where ID = ?";
            DbUtils.RunCommand(sql, DbUtils.MakeVarCharInParam("@Remark", remark, 500),
                                    DbUtils.MakeGuidInParam("@ID", id)
                                    );
        }

        /// <summary>
        /// Compares the scheme's UserId column with userid, and a scheme that does not exist counts
        /// as not the user's. The value is parsed with new Guid, which throws FormatException if it
        /// is not a Guid string.
        /// </summary>
        public static bool IsMyScheme(Guid schemeid, Guid userid) {
            DataTable dtq;
            Guid oid = Guid.Empty;
            string sql = "select UserId,SchemaName from PUB_Filter_Schema where ID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@ID", schemeid));
            if (dtq.Rows.Count > 0) {
                oid = new Guid(dtq.Rows[0][0].ToString());
                if (userid == oid) {
                    return true;
                } else {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// IsSchemeTypeExist and IsFavSchemeTypeExist check whether the scheme is filed in a
        /// category belonging to ownerid, type 0 for the first and type 1 or 2 for the second.
        /// IsSchemeType and IsFavSchemeType run the same tests without the owner filter. Each
        /// returns true when at least one row matches.
        /// </summary>
        public static bool IsSchemeTypeExist(Guid schemeid, Guid ownerid) {
            DataTable dtq;
            string sql = @"SELECT PUB_SchemeCategory.Type
								FROM PUB_CategorySchemes INNER JOIN PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE PUB_SchemeCategory.Type = 0 AND PUB_CategorySchemes.SchemeID = ? AND PUB_SchemeCategory.OwnerID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@SchemeID", schemeid), DbUtils.MakeGuidInParam("@OwnerID", ownerid));
            if (dtq.Rows.Count > 0) {
                return true;
            } else {
                return false;
            }
        }

        public static bool IsFavSchemeTypeExist(Guid schemeid, Guid ownerid) {
            DataTable dtq;
            string sql = @"SELECT PUB_SchemeCategory.Type
								FROM PUB_CategorySchemes INNER JOIN PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE (PUB_SchemeCategory.Type = 1 OR PUB_SchemeCategory.Type = 2) AND PUB_CategorySchemes.SchemeID = ? AND PUB_SchemeCategory.OwnerID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@SchemeID", schemeid), DbUtils.MakeGuidInParam("@OwnerID", ownerid));
            if (dtq.Rows.Count > 0) {
                return true;
            } else {
                return false;
            }
        }

        public static bool IsFavSchemeType(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT PUB_SchemeCategory.Type
								FROM PUB_CategorySchemes INNER JOIN PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE (PUB_SchemeCategory.Type = 1 OR PUB_SchemeCategory.Type = 2) AND PUB_CategorySchemes.SchemeID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@SchemeID", schemeid));
            if (dtq.Rows.Count > 0) {
                return true;
            } else {
                return false;
            }
        }

        public static bool IsSchemeType(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT PUB_SchemeCategory.Type
								FROM PUB_CategorySchemes INNER JOIN PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE PUB_SchemeCategory.Type = 0 AND PUB_CategorySchemes.SchemeID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@SchemeID", schemeid));
            if (dtq.Rows.Count > 0) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// The argument is matched against PUB_SchemeCategory.ID, so only a category id finds a
        /// row. Returns that category's Code, or null when no category has this id.
        /// </summary>
        public static string GetSchemeTypeCode(Guid schemeid) {
            DataTable dtq;
            string sql = @"SELECT Code FROM PUB_SchemeCategory where ID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@ID", schemeid));
            if (dtq.Rows.Count > 0) {
                return dtq.Rows[0][0].ToString();
            }
            return null;
        }

        public static string GetSchemeTypeName(Guid schemeid) {
            DataTable dtq;
            string SchemeTypeName = "";
            string sql = @"SELECT Name FROM PUB_SchemeCategory where ID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@ID", schemeid));
            if (dtq.Rows.Count > 0) {
                string SchemeTypeCode = dtq.Rows[0][0].ToString();
                // Three built-in category names are replaced by their localized text from
                // HRResource. Any other name is returned as stored, and null is returned when the
                // category is missing.
                switch (SchemeTypeCode) {
                    case "报表统一分类":
                        SchemeTypeName = HRResource.GetResource("报表统一分类", "009004026879");
                        break;
                    case "我的收藏夹":
                        SchemeTypeName = HRResource.GetResource("我的收藏夹", "009004026880");
                        break;
                    case "常用报表":
                        SchemeTypeName = HRResource.GetResource("常用报表", "009004026881");
                        break;
                    default:
                        SchemeTypeName = dtq.Rows[0][0].ToString();
                        break;
                }

                return SchemeTypeName;
            }
            return null;
        }



        /// <summary>
        /// Returns the highest SortCode among the category's links, or 1 when the category has
        /// none. With sort codes 2, 7 and 4 the result is 7. An empty categoryid throws before any
        /// query runs.
        /// </summary>
        public static int GetMaxSortCode(Guid categoryid) {
            if (categoryid == Guid.Empty) {
                throw new Exception("The categoryid is null");
            }

            DataTable dtq;
            string sql = @"SELECT Max(SortCode) FROM PUB_CategorySchemes where CategoryID = ?";
            DbUtils.RunSelectCommand(sql, out dtq, DbUtils.MakeGuidInParam("@CategoryID", categoryid));
            // MAX over no rows still returns one row holding NULL, so it is the DBNull test, not
            // the row count, that catches an empty category.
            if (dtq.Rows.Count > 0 && !(dtq.Rows[0][0] is DBNull)) {
                return int.Parse(dtq.Rows[0][0].ToString());
            }
            return 1;
        }

        /// <summary>
        /// Lists the user's own schemes in category parentcode and in every category below it. With
        /// parentcode 0001, the LIKE pattern 0001.% matches 0001.0002 and 0001.0002.0003, the
        /// equality test matches 0001 itself, and 00010 matches neither. The read runs under
        /// ReadUncommited isolation.
        /// </summary>
        public static DataTable GetSchemeListByUser(Guid userid, string parentcode) {
            DataTable dtq;
            string sql = @"SELECT PUB_SchemeCategory.ID AS SchemeTypeID,PUB_SchemeCategory.Code,PUB_SchemeCategory.Name,PUB_Filter_Schema.ID AS SchemeID,PUB_Filter_Schema.SchemaName, 
								PUB_Filter_Schema.Remark,PUB_Filter_Schema.UserId
								FROM PUB_CategorySchemes INNER JOIN
									PUB_Filter_Schema ON PUB_CategorySchemes.SchemeID = PUB_Filter_Schema.ID LEFT OUTER JOIN
      								PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE (PUB_Filter_Schema.UserId = ?) AND (PUB_SchemeCategory.Code LIKE ? OR PUB_SchemeCategory.Code = ?)";
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommited, out dtq,
                                                DbUtils.MakeGuidInParam("@OwnerID", userid),
                                                DbUtils.MakeVarCharInParam("@Code", parentcode + ".%", 500),
                                                DbUtils.MakeVarCharInParam("@Code", parentcode, 500)
                                                );
            return dtq;
        }

        /// <summary>
        /// Lists schemes in the owner's categories of type 1 or 2 under parentcode, with the
        /// creating employee's name, ordered by SortCode. The inner joins leave out any scheme
        /// whose user has no matching HM_Employees row.
        /// </summary>
        public static DataTable GetFavSchemaListByEmployee(Guid userID, string parentcode) {
            DataTable dtq, platformReports;
            string sql = @"SELECT CONVERT(varchar(36),PUB_Filter_Schema.ID) AS ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.ReportName,PUB_Filter_Schema.Remark,PUB_Filter_Schema.UserId,HM_Employees.Name
								FROM PUB_CategorySchemes INNER JOIN PUB_Filter_Schema ON PUB_CategorySchemes.SchemeID = PUB_Filter_Schema.ID INNER JOIN
                                    HRMS_Users U ON U.ID=PUB_Filter_Schema.UserId INNER JOIN
								    HM_Employees ON U.FempId = HM_Employees.EM_ID LEFT OUTER JOIN
								    PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
							  WHERE (PUB_SchemeCategory.Type = 1 OR PUB_SchemeCategory.Type = 2) AND 
								(PUB_SchemeCategory.OwnerID = ?) AND (PUB_SchemeCategory.Code LIKE ? OR PUB_SchemeCategory.Code = ?) Order by PUB_CategorySchemes.SortCode";
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommited, out dtq,
                DbUtils.MakeGuidInParam("@OwnerID", userID),
                DbUtils.MakeVarCharInParam("@Code", parentcode + ".%", 500),
                DbUtils.MakeVarCharInParam("@Code", parentcode, 500)
              );

            #region 增加取统计分析平台所有报表
            // Only for the exact parentcode 0001.0001 are rows from t_Gartedor_WebUserRpt joined
            // to t_Gartedor_WebPublish appended for the user. They are added after the sorted
            // query rows, and among themselves they are ordered by FName.
            if (parentcode == "0001.0001") {
                sql = @"Select FID,FName,FClassName,fuserid from t_Gartedor_WebUserRpt a 
							Inner join t_Gartedor_WebPublish b on a.freportid = b.fid 
							Where a.fuserid = ? 
							Order by FName";

                DbUtils.RunSelectCommand(sql, out platformReports, DbUtils.MakeGuidInParam("", userID));
                for (int i = 0; i < platformReports.Rows.Count; i++) {
                    // Columns are set by position to match the SELECT list. ID gets FID,
                    // SchemaName gets FName, ReportName gets the marker TGFX, Remark gets
                    // FClassName, UserId gets fuserid parsed as a Guid, and Name gets a localized
                    // label.
                    DataRow dr = dtq.NewRow();
                    dr[0] = platformReports.Rows[i]["FID"].ToString();
                    dr[1] = platformReports.Rows[i]["FName"].ToString();
                    dr[2] = "TGFX";
                    dr[3] = platformReports.Rows[i]["FClassName"].ToString();
                    dr[4] = new Guid(platformReports.Rows[i]["fuserid"].ToString());
                    dr[5] = HRResource.GetResource("统计分析平台", "009004026878");
                    dtq.Rows.Add(dr);
                }

            }
            #endregion
            return dtq;
        }

        /// <summary>
        /// Lists the links in one category by the link row's PUB_CategorySchemes.ID, with the
        /// scheme name, the creator id and the creator's employee name, ordered by SortCode. An
        /// empty parentid throws before the query runs.
        /// </summary>
        public static DataTable GetSchemaListDTByEmployee(Guid parentid) {
            if (parentid == Guid.Empty) {
                throw new Exception("The parentid is null");
            }
            DataTable dtq;
            string sql = @"SELECT PUB_CategorySchemes.ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.UserID,HM_Employees.Name
								FROM PUB_CategorySchemes INNER JOIN PUB_Filter_Schema ON PUB_CategorySchemes.SchemeID = PUB_Filter_Schema.ID 
									INNER JOIN HRMS_Users U ON U.ID=PUB_Filter_Schema.UserId INNER JOIN
                                HM_Employees ON U.FEmpId =HM_Employees.EM_ID
								WHERE PUB_CategorySchemes.CategoryID = ? Order by PUB_CategorySchemes.SortCode";
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommited, out dtq,
                DbUtils.MakeGuidInParam("@CategoryID", parentid)
            );
            return dtq;
        }

        /// <summary>
        /// Sets the SortCode of one link row. The placeholders take sortcode first and id second,
        /// matching their order in the statement. An empty id throws before any update.
        /// </summary>
        public static void UpDateSortCode(Guid id, int sortcode) {
            if (id == Guid.Empty) {
                throw new Exception("The parentid is null");
            }
            string sql = @"UPDATE PUB_CategorySchemes SET SortCode= ? WHERE ID= ?";
            DbUtils.RunCommand(sql, DbUtils.MakeInt32InParam("@SortCode", sortcode), DbUtils.MakeGuidInParam("@ID", id)
               );
        }

        /// <summary>
        /// Uses the same category filter and order as GetSchemaListDTByEmployee, but returns the
        /// scheme's own ID with its report name and remark instead of the link row id. The nested
        /// ON clauses join employees to users, users to schemes and schemes to their links.
        /// </summary>
        public static DataTable GetSchemaListByEmployee(Guid parentid) {
            if (parentid == Guid.Empty) {
                throw new Exception("The parentid is null");
            }
            DataTable dtq;
            string sql = @"SELECT PUB_Filter_Schema.ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.ReportName,PUB_Filter_Schema.Remark,PUB_Filter_Schema.UserId,HM_Employees.Name
								FROM HM_Employees INNER JOIN HRMS_Users U INNER JOIN PUB_CategorySchemes INNER JOIN PUB_Filter_Schema ON 
									PUB_CategorySchemes.SchemeID = dbo.PUB_Filter_Schema.ID ON U.ID = dbo.PUB_Filter_Schema.UserId ON U.FEmpID=HM_Employees.EM_ID
								WHERE PUB_CategorySchemes.CategoryID = ? ORDER BY PUB_CategorySchemes.SortCode";
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommited, out dtq,
                DbUtils.MakeGuidInParam("@CategoryID", parentid)
            );
            return dtq;
        }

        public static DataTable GetSchemaListByEmployee(Guid empID, Guid userID, string parentcode) {
            // This overload leaves out the rows from the t_Gartedor tables.
            return GetSchemaListByEmployee(empID, userID, parentcode, false);
        }

        /// <summary>
        /// Unions four sources of type 0 schemes under parentcode: schemes created by userID,
        /// Status 0 shares whose OwnerID is empID, Status 1 shares to a position with IsDelete 0
        /// that empID holds, and Status 2 shares to a unit with StatusID 1. UNION and DISTINCT drop
        /// only rows identical in all seven columns, and the result is ordered by SortCode.
        /// </summary>
        public static DataTable GetSchemaListByEmployee(Guid empID, Guid userID, string parentcode, bool hasStRpt) {
            DataTable dtq;
            // The employee's unit code feeds the Status 2 branch. CharIndex(ORG_Unit.Code, ouCode)
            // is non-zero when the shared unit's code occurs anywhere in it, so a scheme shared to
            // unit 01.02 reaches an employee in 01.02.03.
            string ouCode = HumanSystem.Employee.GetOrganizationalUnit(empID).Code;

            string sql = @"Select DISTINCT * from 
								(SELECT CONVERT(varchar(36),PUB_Filter_Schema.ID) AS ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.ReportName,PUB_Filter_Schema.Remark,PUB_Filter_Schema.UserId,HM_Employees.Name,PUB_CategorySchemes.SortCode
								FROM PUB_CategorySchemes 
                                    INNER JOIN PUB_Filter_Schema ON PUB_CategorySchemes.SchemeID = PUB_Filter_Schema.ID 
                                    INNER JOIN HRMS_Users U ON PUB_Filter_Schema.UserId = U.ID
                                    INNER JOIN	HM_Employees  ON U.FEmpID=HM_Employees.EM_ID LEFT OUTER JOIN
									PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID
								WHERE PUB_SchemeCategory.Type = 0 AND (PUB_Filter_Schema.UserId = ?) AND (PUB_SchemeCategory.Code LIKE ? OR PUB_SchemeCategory.Code = ?)
								union
								SELECT CONVERT(varchar(36),PUB_Filter_Schema.ID) AS ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.ReportName,PUB_Filter_Schema.Remark,PUB_Filter_Schema.UserId,HM_Employees.Name,PUB_CategorySchemes.SortCode
								FROM PUB_Filter_Schema INNER JOIN PUB_Schema_Owners ON PUB_Filter_Schema.ID = PUB_Schema_Owners.SchemaID INNER JOIN
									PUB_CategorySchemes ON PUB_Filter_Schema.ID = PUB_CategorySchemes.SchemeID INNER JOIN
									PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID 
									INNER JOIN HRMS_Users U ON PUB_Filter_Schema.UserId = U.ID
                                    INNER JOIN	HM_Employees  ON U.FEmpID=HM_Employees.EM_ID 
								WHERE PUB_SchemeCategory.Type = 0 AND (PUB_Schema_Owners.Status = 0) AND 
									(PUB_Schema_Owners.OwnerID = ?) AND (PUB_SchemeCategory.Code LIKE ? OR PUB_SchemeCategory.Code = ?)
								union
								SELECT CONVERT(varchar(36),PUB_Filter_Schema.ID) AS ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.ReportName,PUB_Filter_Schema.Remark,PUB_Filter_Schema.UserId,HM_Employees.Name,PUB_CategorySchemes.SortCode
								FROM PUB_Filter_Schema INNER JOIN PUB_Schema_Owners ON PUB_Filter_Schema.ID = PUB_Schema_Owners.SchemaID INNER JOIN
									PUB_CategorySchemes ON PUB_Filter_Schema.ID = PUB_CategorySchemes.SchemeID INNER JOIN
									PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID 
									INNER JOIN HRMS_Users U ON PUB_Filter_Schema.UserId = U.ID
                                    INNER JOIN	HM_Employees  ON U.FEmpID=HM_Employees.EM_ID 
								WHERE PUB_SchemeCategory.Type = 0 AND (PUB_Schema_Owners.Status = 1) AND (PUB_SchemeCategory.Code LIKE ? OR PUB_SchemeCategory.Code = ?) AND 
									PUB_Schema_Owners.OwnerID In
									(Select D.ID From ORG_Position D
									Inner Join ORG_Position_Employee E On D.ID = E.PositionId
									Where D.IsDelete = 0
									And E.EmID = ?)
								union
								SELECT CONVERT(varchar(36),PUB_Filter_Schema.ID) AS ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.ReportName,PUB_Filter_Schema.Remark,PUB_Filter_Schema.UserId,HM_Employees.Name,PUB_CategorySchemes.SortCode
								FROM PUB_Schema_Owners INNER JOIN PUB_Filter_Schema ON PUB_Schema_Owners.SchemaID = PUB_Filter_Schema.ID INNER JOIN
									ORG_Unit ON PUB_Schema_Owners.OwnerID = ORG_Unit.ID INNER JOIN
									PUB_CategorySchemes ON PUB_Filter_Schema.ID = PUB_CategorySchemes.SchemeID
                                    INNER JOIN PUB_SchemeCategory ON PUB_CategorySchemes.CategoryID = PUB_SchemeCategory.ID 
									INNER JOIN HRMS_Users U ON PUB_Filter_Schema.UserId = U.ID
                                    INNER JOIN	HM_Employees  ON U.FEmpID=HM_Employees.EM_ID 
									WHERE PUB_SchemeCategory.Type = 0 AND (PUB_Schema_Owners.Status = 2) AND (ORG_Unit.StatusID = 1)
										AND	(CharIndex(ORG_Unit.Code,?) <> 0) AND (PUB_SchemeCategory.Code LIKE ? OR PUB_SchemeCategory.Code = ?)
								) Result
								Order by SortCode";
            // Twelve parameters fill the twelve ? marks branch by branch: userID and the two code
            // patterns; empID and the patterns; the patterns and then empID for the position
            // lookup; and ouCode and then the patterns. Reordering either the parameters or the
            // SQL breaks the match.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommited, out dtq,
                DbUtils.MakeGuidInParam("@UserId", userID),
                DbUtils.MakeVarCharInParam("@Code", parentcode + ".%", 500),
                DbUtils.MakeVarCharInParam("@Code", parentcode, 500),
                DbUtils.MakeGuidInParam("UserId", empID),
                DbUtils.MakeVarCharInParam("@Code", parentcode + ".%", 500),
                DbUtils.MakeVarCharInParam("@Code", parentcode, 500),
                DbUtils.MakeVarCharInParam("@Code", parentcode + ".%", 500),
                DbUtils.MakeVarCharInParam("@Code", parentcode, 500),
                DbUtils.MakeGuidInParam("EmID", empID),
                DbUtils.MakeVarCharInParam("@OUCode", ouCode, 500),
                DbUtils.MakeVarCharInParam("@Code", parentcode + ".%", 500),
                DbUtils.MakeVarCharInParam("@Code", parentcode, 500)
            );

            #region 增加取统计分析报表

            // When hasStRpt is true, rows from the t_Gartedor report tables for userID are
            // appended after the ordered results, filled by column position as in
            // GetFavSchemaListByEmployee.
            if (hasStRpt) {
                sql = @"Select FID,FName,FClassName,fuserid from t_Gartedor_WebUserRpt a 
							Inner join t_Gartedor_WebPublish b on a.freportid = b.fid 
							Where a.fuserid = ? 
							Order by FName";
                DataTable platformReports;
                DbUtils.RunSelectCommand(sql, out platformReports, DbUtils.MakeGuidInParam("", userID));
                for (int i = 0; i < platformReports.Rows.Count; i++) {
                    DataRow dr = dtq.NewRow();
                    dr[0] = platformReports.Rows[i]["FID"].ToString();
                    dr[1] = platformReports.Rows[i]["FName"].ToString();
                    dr[2] = "TGFX";
                    dr[3] = platformReports.Rows[i]["FClassName"].ToString();
                    dr[4] = new Guid(platformReports.Rows[i]["fuserid"].ToString());
                    dr[5] = HRResource.GetResource("统计分析平台", "009004026878");
                    // SortCode is set to 0 for these rows, but they stay after the query rows
                    // because the table is not sorted again.
                    dr[6] = 0;  //取统计表标识
                    dtq.Rows.Add(dr);
                }

            }
            #endregion
            return dtq;
        }

        /// <summary>
        /// Wraps every type 0 category row, ordered by Code, in a Report object and returns them in
        /// an untyped ArrayList.
        /// </summary>
        public static System.Collections.ArrayList GetSchemeTypeList() {
            DataTable dtq;
            string sql = "SELECT * FROM PUB_SchemeCategory where type = 0  Order by Code";
            DbUtils.RunSelectCommand(sql, out dtq);

            System.Collections.ArrayList list = new System.Collections.ArrayList();
            for (int i = 0; i < dtq.Rows.Count; i++) {
                list.Add(new Report(dtq.Rows[i]));
            }
            return list;
        }

        /// <summary>
        /// Builds the report history visible to userID through permission rows that match the EmID,
        /// posID and unitID values returned by CategorySchemesDB.GetAllPostionsAndUnits. The name
        /// columns are chosen by the current culture.
        /// </summary>
        public static DataTable GetRptHistoryList(Guid userID) {
            string FName = "";
            string FHistoryName = "";
            string currentCultureInfo = HRResource.GetCultureInfo().Name;

            // The upper-cased culture name selects column names that are spliced into the SQL
            // text. CHT and EN have their own suffixed columns, and every other culture uses the
            // base ones.
            switch (currentCultureInfo.ToUpper()) {
                case "CHT":      //繁体中文
                    FName = "FName_Cht";
                    FHistoryName = "FHistoryName_Cht";
                    break;

                case "EN":      //英语
                    FName = "FName_EN";
                    FHistoryName = "FHistoryName_EN";
                    break;
                default:     //简体中文
                    FName = "FName";
                    FHistoryName = "FHistoryName";
                    break;
            }
            DataTable res = CategorySchemesDB.GetAllPostionsAndUnits(userID);
            StringBuilder posBuilder = new StringBuilder(" (");
            StringBuilder unitBuilder = new StringBuilder("(");
            StringBuilder empBuilder = new StringBuilder("(");
            List<IDbDataParameter> posParams = new List<IDbDataParameter>();
            List<IDbDataParameter> empParams = new List<IDbDataParameter>();
            List<IDbDataParameter> unitParams = new List<IDbDataParameter>();
            // Each row adds one placeholder and one parameter to each of the three lists. With two
            // rows, the employee group reads (PES.FPermissionid= ? OR PES.FPermissionid= ? ) after
            // trimming and closing.
            for (int iii = 0; iii < res.Rows.Count; iii++) {
                posBuilder.Append("PES.FPermissionid= ? OR ");
                posParams.Add(DbUtils.MakeVarCharInParam("@PosID", res.Rows[iii]["posID"].ToString(), 500));
                empBuilder.Append("PES.FPermissionid= ? OR ");
                empParams.Add(DbUtils.MakeVarCharInParam("@EmID", res.Rows[iii]["EmID"].ToString(), 500));
                // Matches a unit whose Code is a prefix of the supplied value. For Code 01 and
                // value 01.03, substring(value,1,2) gives 01.
                unitBuilder.Append(" U.Code = substring(?,1, len(U.Code)) OR ");
                unitParams.Add(DbUtils.MakeVarCharInParam("@UnitID", res.Rows[iii]["unitID"].ToString(), 500));
            }

            // Cutting at the last separator removes the trailing OR left by the loop. With no rows
            // there is no separator, and the text stays as the opening parenthesis.
            string posCondition = posBuilder.ToString();
            if (posCondition.IndexOf(" OR ") != -1) {
                int charlen = posCondition.LastIndexOf(" OR ");
                posCondition = posCondition.Substring(0, charlen);
            }
            string empCondition = empBuilder.ToString();
            if (empCondition.IndexOf("OR") != -1) {
                int charlen = empCondition.LastIndexOf("OR");
                empCondition = empCondition.Substring(0, charlen);
            }
            string unitCondition = unitBuilder.ToString();
            if (unitCondition.IndexOf(" OR ") != -1) {
                int charlen = unitCondition.LastIndexOf(" OR ");
                unitCondition = unitCondition.Substring(0, charlen);
            }
            // With no rows, every group becomes (1=0), which matches nothing, instead of empty
            // parentheses that SQL would reject.
            if (res.Rows.Count == 0) {
                posCondition += "1=0";
                empCondition += "1=0";
                unitCondition += "1=0";
            }
            posCondition += ") ";
            empCondition += ") ";
            unitCondition += ") ";

            // The first branch matches permission rows by employee or position id on
            // PES.FPermissionid, and the second matches them by unit through the join condition.
            // Both keep FIDType 4, the union is ordered newest first by FCreateTime, and FFileType
            // 0 is shown as PDF.
            string sql = @"Select Distinct H.FHistoryCode,H.FRptHistoryID,H." + FHistoryName + @" as FHistoryName,p." + FName + @"  as FShowRptType,R.FRptType,
                                 H.FCreateTime,H.FDescript,
                                 em.account as FUserName,H.FFileType AS FRptCategory ,(CASE H.FFileType WHEN 0 THEN 'PDF' ELSE ' ' END)  AS RptCategory,P2." + FName + @"   as RptOrigin 
                            From hr_rpt_permission PES
                            Inner Join hr_rpt_historyshot H On H.FRptHistoryID=PES.FRptID
                            Inner Join hr_rpt_schema R On R.FrptID=H.FRptID 
                            Left join hrms_users em on em.id=H.FUserID
                            Left Join  HR_Base_PublicCode P On R.FRptType=P.FID And P.Fcategorytypeid='B33B91DC-A7EC-4662-A64C-74B516F7B0A8'
                            Left Join  HR_Base_PublicCode P1 On R.FRptCategory=P1.FEnum And P1.Fcategorytypeid='3B33FC86-1A39-47AA-8FEA-690B6E7CC894'                                   
                            Left Join  HR_Base_PublicCode P2 On R.FIsDefault =P2.FEnum and P2.Fcategorytypeid='DCED6185-62C6-4191-927F-E23423A78A33' 
                        Where FIDType=4 And (" + empCondition + " or " + posCondition + @")   
                        Union
                        Select Distinct H.FHistoryCode,H.FRptHistoryID,H." + FHistoryName + @" as FHistoryName,p." + FName + @"  as FShowRptType,R.FRptType,
                                 H.FCreateTime,H.FDescript,
                                 em.account as FUserName,H.FFileType AS FRptCategory ,(CASE H.FFileType WHEN 0 THEN 'PDF' ELSE ' ' END)  AS RptCategory,P2." + FName + @"   as RptOrigin 
                           From hr_rpt_permission PES
                              inner Join hr_rpt_historyshot H On H.FRptHistoryID=PES.FRptID
                              inner Join hr_rpt_schema R On R.FrptID=H.FRptID
                              Inner Join Org_Unit U ON U.ID= PES.FPermissionid    And " + unitCondition + @"
                              Left join hrms_users em on em.id=H.FUserID
                              Left Join  HR_Base_PublicCode P On R.FRptType=P.FID And P.Fcategorytypeid='B33B91DC-A7EC-4662-A64C-74B516F7B0A8'
                              Left Join  HR_Base_PublicCode P1 On R.FRptCategory=P1.FEnum And P1.Fcategorytypeid='3B33FC86-1A39-47AA-8FEA-690B6E7CC894'                                   
                              Left Join  HR_Base_PublicCode P2 On R.FIsDefault =P2.FEnum and P2.Fcategorytypeid='DCED6185-62C6-4191-927F-E23423A78A33'
                        Where FIDType=4  order by H.FcreateTime desc";
            // Parameters must follow the placeholder order in the SQL: the employee list (empCondition)
            // first, then positions (posCondition), then units (unitCondition).
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.AddRange(empParams);
            parameters.AddRange(posParams);
            parameters.AddRange(unitParams);
            DataTable dtq = new DataTable();
            DbUtils.RunSelectCommand(sql, out dtq, parameters.ToArray());
            return dtq;
        }

        /// <summary>
        /// Passes the history id to CategorySchemesDB and returns the bytes it gives back.
        /// </summary>
        public static byte[] GetHistoryRptFileByID(Guid historyID) {
            return CategorySchemesDB.GetHistoryRptFileByID(historyID);
        }
        /// <summary>
        /// Holds the row the instance was loaded from or last inserted. DoUpdate copies into it and
        /// saves its table, and it is null only for an instance made empty that has never been
        /// inserted.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True from the parameterless constructor until the first insert. Save and SaveWithTrans
        /// use it to choose between DoInsert and DoUpdate.
        /// </summary>
        private bool _isNullInstance;
        private Guid _id;
        private Guid _categoryid;
        private Guid _schemeid;
        private int _sortcode;


    }

}
