/*
 * Reads and writes position staffing history rows in ORG_PositionSettingHistory, where each row
 * holds a position, a year and one integer per month. An instance loads one row by ID or wraps a
 * given DataRow, exposes its columns as properties, and on Save copies them back into a row that
 * PositionSettingHistoryDB persists. Other methods skip the entity and build INSERT and UPDATE
 * statements as text. SetPosSetttingHistory finds the last month with a value for a position and
 * hands it to DoSetPosSettingHistory, which carries that value forward year by year up to a change
 * date. The collection class reloads one entity for each ID it is given.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// Entity for one history row. The instance members Save, Delete and CopyTo work on the fields,
    /// while the SQL-building methods use only their arguments and can be called on any instance.
    /// </summary>
    public class PositionSettingHistory
    {
        /// <summary>
        /// Row the entity was loaded from or last inserted into. DoUpdate writes into it and saves
        /// its table, so it must be set before an update.
        /// </summary>
        private DataRow _valueCache;

        /// <summary>
        /// True only for an instance made with the parameterless constructor that has not been
        /// inserted yet. It makes Save and SaveWithTrans choose insert over update.
        /// </summary>
        private bool _isNullInstance;

        private System.Guid _id;

        private System.Guid _positionid;

        private int _dec;

        private int _sep;

        private int _oct;

        private int _nov;

        private int _jun;

        private int _jul;

        private int _aug;

        private int _mar;

        private int _apr;

        private int _may;

        private int _year;

        private int _jan;

        private int _feb;

        /// <summary>
        /// Starts a new, unsaved entity. Every field keeps its default (Guid.Empty and zeros) until
        /// a property is set, and the first Save inserts it.
        /// </summary>
        public PositionSettingHistory()
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// Loads the row whose ID matches through PositionSettingHistoryDB. Throws
        /// ArgumentNullException if no row is found.
        /// </summary>
        public PositionSettingHistory(System.Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        /// <summary>
        /// Wraps an existing row without querying. The row is kept by reference, so a later update
        /// writes back into this row and its table.
        /// </summary>
        public PositionSettingHistory(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }

        /// <summary>
        /// Only the first returned row is used. An empty result is reported as
        /// ArgumentNullException, not as a missing record.
        /// </summary>
        private void Initialize(System.Guid ID)
        {
            DataTable dataTable = PositionSettingHistoryDB.Instance.GetEntityData(ID.ToString());

            if (dataTable.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }

            _valueCache = dataTable.Rows[0];

            Initialize(_valueCache);
        }

        /// <summary>
        /// Copies each column by name into its field through DbUtils. The row must have all fifteen
        /// named columns, or the indexer throws.
        /// </summary>
        private void Initialize(DataRow row)
        {
			_id = DbUtils.GetGuidValue(row["ID"]);
			_positionid = DbUtils.GetGuidValue(row["PositionID"]);
			_dec = DbUtils.GetInt32Value(row["Dec"]);
			_sep = DbUtils.GetInt32Value(row["Sep"]);
			_oct = DbUtils.GetInt32Value(row["Oct"]);
			_nov = DbUtils.GetInt32Value(row["Nov"]);
			_jun = DbUtils.GetInt32Value(row["Jun"]);
			_jul = DbUtils.GetInt32Value(row["Jul"]);
			_aug = DbUtils.GetInt32Value(row["Aug"]);
			_mar = DbUtils.GetInt32Value(row["Mar"]);
			_apr = DbUtils.GetInt32Value(row["Apr"]);
			_may = DbUtils.GetInt32Value(row["May"]);
			_year = DbUtils.GetInt32Value(row["Year"]);
			_jan = DbUtils.GetInt32Value(row["Jan"]);
			_feb = DbUtils.GetInt32Value(row["Feb"]);
        }

        /// <summary>
        /// ID
        /// </summary>
        public System.Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        
        /// <summary>
        /// 岗位ID
        /// </summary>
        public System.Guid PositionID
        {
            get { return _positionid; }
            set { _positionid = value; }
        }
        
        /// <summary>
        /// 十二月
        /// </summary>
        public int Dec
        {
            get { return _dec; }
            set { _dec = value; }
        }
        
        /// <summary>
        /// 九月
        /// </summary>
        public int Sep
        {
            get { return _sep; }
            set { _sep = value; }
        }
        
        /// <summary>
        /// 十月
        /// </summary>
        public int Oct
        {
            get { return _oct; }
            set { _oct = value; }
        }
        
        /// <summary>
        /// 十一月
        /// </summary>
        public int Nov
        {
            get { return _nov; }
            set { _nov = value; }
        }
        
        /// <summary>
        /// 六月
        /// </summary>
        public int Jun
        {
            get { return _jun; }
            set { _jun = value; }
        }
        
        /// <summary>
        /// 七月
        /// </summary>
        public int Jul
        {
            get { return _jul; }
            set { _jul = value; }
        }        
        
        /// <summary>
        /// 八月
        /// </summary>
        public int Aug
        {
            get { return _aug; }
            set { _aug = value; }
        }        
        
        /// <summary>
        /// 三月
        /// </summary>
        public int Mar
        {
            get { return _mar; }
            set { _mar = value; }
        }        
        
        /// <summary>
        /// 四月
        /// </summary>
        public int Apr
        {
            get { return _apr; }
            set { _apr = value; }
        }        
        
        /// <summary>
        /// 五月
        /// </summary>
        public int May
        {
            get { return _may; }
            set { _may = value; }
        }        
        
        /// <summary>
        /// 年
        /// </summary>
        public int Year
        {
            get { return _year; }
            set { _year = value; }
        }        
        
        /// <summary>
        /// 一月
        /// </summary>
        public int Jan
        {
            get { return _jan; }
            set { _jan = value; }
        }        
        
        /// <summary>
        /// 二月
        /// </summary>
        public int Feb
        {
            get { return _feb; }
            set { _feb = value; }
        }
        
        /// <summary>
        /// Save inserts or updates according to the constructor that was used and whether the
        /// instance was inserted already, not according to whether the row exists.
        /// </summary>
        public void Save()
        {
            if (_isNullInstance)
            {
                DoInsert();
            }
            else
            {
                DoUpdate();
            }
        }

        /// <summary>
        /// Makes the same insert or update choice as Save, but wraps the chosen method in a
        /// RunInTransactionDelegate and runs it through RunInTransaction.
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction HD = new RunInTransaction();
            RunInTransactionDelegate del;

            if (_isNullInstance)
            {
                del = new RunInTransactionDelegate(DoInsert);
            }
            else
            {
                del = new RunInTransactionDelegate(DoUpdate);
            }
            // Dispose follows Run directly, so it is reached only when Run returns normally.
            HD.Run(del);
            HD.Dispose();
        }

        /// <summary>
        /// Deletes by the current ID property, not by the cached row. On an instance that was never
        /// loaded or given an ID, this is Guid.Empty.
        /// </summary>
        public void Delete()
        {
            RunInTransaction HD = new RunInTransaction();
            RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
            HD.Run(del);
            HD.Dispose();
        }


        /// <summary>
        /// Both Exist overloads hand their field names and values straight to
        /// PositionSettingHistoryDB and return its answer.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return PositionSettingHistoryDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return PositionSettingHistoryDB.Instance.Exist(fieldNames, fieldValues);
        }

        private void DoInsert()
        {
            // A fresh row from the table shape supplied by the DB layer is filled by CopyTo and
            // then saved as an added row.
            DataTable dt = PositionSettingHistoryDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            CopyTo(row);

            dt.Rows.Add(row);

            PositionSettingHistoryDB.Instance.Save(dt);
            // Keeping the inserted row and clearing the flag makes the next Save an update of this
            // same row instead of a second insert.
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// Needs _valueCache from a loaded or inserted row. After CopyTo the whole owning table is
        /// saved, including any other rows changed in it.
        /// </summary>
        private void DoUpdate()
        {
            CopyTo(_valueCache);

            PositionSettingHistoryDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            // Deletion is by ID alone, so the row in _valueCache, if any, is left as it was.
            PositionSettingHistoryDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// Writes every property into the named column through DbUtils.GetNullValue. Throws
        /// ArgumentNullException for a null row.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }

            row["ID"] = DbUtils.GetNullValue(ID);
            row["PositionID"] = DbUtils.GetNullValue(PositionID);
            row["Dec"] = DbUtils.GetNullValue(Dec);
            row["Sep"] = DbUtils.GetNullValue(Sep);
            row["Oct"] = DbUtils.GetNullValue(Oct);
            row["Nov"] = DbUtils.GetNullValue(Nov);
            row["Jun"] = DbUtils.GetNullValue(Jun);
            row["Jul"] = DbUtils.GetNullValue(Jul);
            row["Aug"] = DbUtils.GetNullValue(Aug);
            row["Mar"] = DbUtils.GetNullValue(Mar);
            row["Apr"] = DbUtils.GetNullValue(Apr);
            row["May"] = DbUtils.GetNullValue(May);
            row["Year"] = DbUtils.GetNullValue(Year);
            row["Jan"] = DbUtils.GetNullValue(Jan);
            row["Feb"] = DbUtils.GetNullValue(Feb);
        }

        /// <summary>
        /// Passes through to PositionSettingHistoryDB and returns its table unchanged.
        /// </summary>
        public static DataTable GetPosSetttingListByPosId(Guid positionId)
        {
            return PositionSettingHistoryDB.GetPosSetttingListByPosId(positionId);
        }

        /// <summary>
        /// Turns a text number into a plain integer literal for SQL text. Null becomes NULL.
        /// Otherwise the value is trimmed and parsed with the invariant culture, so " 12 " gives
        /// "12" and "-3" gives "-3". Text that is not an integer throws FormatException, and values
        /// outside the int range throw OverflowException.
        /// </summary>
        private static string SqlNumber(string value)
        {
            if (value == null)
            {
                return "NULL";
            }
            return int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// 插入岗位编制历史
        /// </summary>
        /// <param name="postionId"></param>
        /// <param name="year"></param>
        /// <param name="Jan"></param>
        /// <param name="Feb"></param>
        /// <param name="Mar"></param>
        /// <param name="Apr"></param>
        /// <param name="May"></param>
        /// <param name="Jun"></param>
        /// <param name="Jul"></param>
        /// <param name="Aug"></param>
        /// <param name="Sep"></param>
        /// <param name="Oct"></param>
        /// <param name="Nov"></param>
        /// <param name="Dec"></param>
        public void InsertPosSettting( Guid postionId, string year, string Jan, string Feb, string Mar,
                                       string Apr, string May, string Jun, string Jul, string Aug,string Sep
                                      , string Oct, string Nov, string Dec   )
        {
            // Builds the column list and value list side by side, so each month that is added must
            // append to both in the same order.
            string fieldStr, valuesStr;
            System.Guid newId = Guid.NewGuid();
            fieldStr = "ID,PositionID";
            // Each call generates a new row ID, so calling it twice inserts two rows. The new ID
            // is not returned.
            valuesStr = "'" + newId + "','" + postionId + "'";           

            // An empty string leaves the column out of the INSERT, so the database default
            // applies. A null argument is not equal to string.Empty, so it is kept and written as
            // NULL by SqlNumber.
            if (year != string.Empty)
            {
                fieldStr += ",Year";
                valuesStr = valuesStr + "," + SqlNumber(year);
            }

            if (Jan != string.Empty)
            {
                fieldStr += ",Jan";
                valuesStr = valuesStr + "," + SqlNumber(Jan);
            }

            if (Feb != string.Empty)
            {
                fieldStr += ",Feb";
                valuesStr = valuesStr + "," + SqlNumber(Feb);
            }
            if (Mar != string.Empty)
            {
                fieldStr += ",Mar";
                valuesStr = valuesStr + "," + SqlNumber(Mar);
            }
            if (Apr != string.Empty)
            {
                fieldStr += ",Apr";
                valuesStr = valuesStr + "," + SqlNumber(Apr);
            }
            if (May != string.Empty)
            {
                fieldStr += ",May";
                valuesStr = valuesStr + "," + SqlNumber(May);
            }
            if (Jun!= string.Empty)
            {
                fieldStr += ",Jun";
                valuesStr = valuesStr + "," + SqlNumber(Jun);
            }
            if (Jul != string.Empty)
            {
                fieldStr += ",Jul";
                valuesStr = valuesStr + "," + SqlNumber(Jul);
            }
            if (Aug != string.Empty)
            {
                fieldStr += ",Aug";
                valuesStr = valuesStr + "," + SqlNumber(Aug);
            }
            if (Sep != string.Empty)
            {
                fieldStr += ",Sep";
                valuesStr = valuesStr + "," + SqlNumber(Sep);
            }
            if (Oct != string.Empty)
            {
                fieldStr += ",Oct";
                valuesStr = valuesStr + "," + SqlNumber(Oct);
            }
            if (Nov != string.Empty)
            {
                fieldStr += ",Nov";
                valuesStr = valuesStr + "," + SqlNumber(Nov);
            }
            if (Dec != string.Empty)
            {
                fieldStr += ",Dec";
                valuesStr = valuesStr + "," + SqlNumber(Dec);
            }
            // Runs as a single statement through PositionSettingHistoryDB.ExecuteSql, with no
            // parameters.
            string sql = "Insert into ORG_PositionSettingHistory (" + fieldStr + ") Values(" + valuesStr + ")";
            PositionSettingHistoryDB.ExecuteSql(sql);
        }


        /// <summary>
        /// 根据ID修改岗位编制
        /// </summary>
        /// <param name="rowId"></param>
        /// <param name="year"></param>
        /// <param name="Jan"></param>
        /// <param name="Feb"></param>
        /// <param name="Mar"></param>
        /// <param name="Apr"></param>
        /// <param name="May"></param>
        /// <param name="Jun"></param>
        /// <param name="Jul"></param>
        /// <param name="Aug"></param>
        /// <param name="Sep"></param>
        /// <param name="Oct"></param>
        /// <param name="Nov"></param>
        /// <param name="Dec"></param>
        public void UpdatePosSetting(Guid rowId, string year, string Jan, string Feb, string Mar,
                                       string Apr, string May, string Jun, string Jul, string Aug,string Sep
                                      , string Oct, string Nov, string Dec)
        {
            // Unlike the insert, every column is always written. An empty string sets the column
            // to NULL rather than leaving it unchanged. Year comes first with no leading comma,
            // and each month after it adds its own comma.
            string setStr = "";
            if (year != string.Empty)
            {
                setStr += " Year =" + SqlNumber(year);
            }
            else
            {
                setStr += " Year =NULL";
            }
            if (Jan != string.Empty)
            {
                setStr = setStr + ",Jan =" + SqlNumber(Jan);
            }
            else
            {
                setStr += ",Jan =NULL";
            }

            if (Feb != string.Empty)
            {
                setStr = setStr + ",Feb =" + SqlNumber(Feb);
            }
            else
            {
                setStr += ",Feb =NULL";
            }
            if (Mar != string.Empty)
            {
                setStr = setStr + ",Mar =" + SqlNumber(Mar);
            }
            else
            {
                setStr += ",Mar =NULL";
            }
            if (Apr != string.Empty)
            {
                setStr = setStr + ",Apr =" + SqlNumber(Apr);
            }
            else
            {
                setStr += ",Apr =NULL";
            }
            if (May != string.Empty)
            {
                setStr = setStr + ",May =" + SqlNumber(May);
            }
            else
            {
                setStr += ",May =NULL";
            }
            if (Jun != string.Empty)
            {
                setStr = setStr + ",Jun =" + SqlNumber(Jun);
            }
            else
            {
                setStr += ",Jun =NULL";
            }
            if (Jul != string.Empty)
            {
                setStr = setStr + ",Jul =" + SqlNumber(Jul);
            }
            else
            {
                setStr += ",Jul =NULL";
            }
            if (Aug != string.Empty)
            {
                setStr = setStr + ",Aug =" + SqlNumber(Aug);
            }
            else
            {
                setStr += ",Aug =NULL";
            }
            if (Sep != string.Empty)
            {
                setStr = setStr + ",Sep =" + SqlNumber(Sep);
            }
            else
            {
                setStr += ",Sep =NULL";
            }
            if (Oct != string.Empty)
            {
                setStr = setStr + ",Oct =" + SqlNumber(Oct);
            }
            else
            {
                setStr += ",Oct =NULL";
            }
            if (Nov != string.Empty)
            {
                setStr = setStr + ",Nov =" + SqlNumber(Nov);
            }
            else
            {
                setStr += ",Nov =NULL";
            }
            if (Dec != string.Empty)
            {
                setStr = setStr + ",Dec =" + SqlNumber(Dec);
            }
            else
            {
                setStr += ",Dec =NULL";
            }

            // Only the row with this ID is changed. The position and the row ID themselves are
            // never updated.
            string whereStr = "ID='" + rowId + "'";

            string sql = "Update ORG_PositionSettingHistory Set " + setStr + " Where " + whereStr;
            PositionSettingHistoryDB.ExecuteSql(sql);
        }

        public static DataTable GetPosSetttingListByRowId(Guid rowId)
        {
            return PositionSettingHistoryDB.GetPosSetttingListByRowId(rowId);
        }

        /// <summary>
        /// Records a staffing change for a position. It reads the position's history through
        /// GetPosSetttingByPosId, takes its latest non-empty month and year as the starting point,
        /// and then runs DoSetPosSettingHistory with number as the value for changeDate's month.
        /// The oldNumber parameter is only used as an initial value that every branch that reaches
        /// a Run call overwrites.
        /// </summary>
        public  void SetPosSetttingHistory(Guid positionId,int oldNumber,int number,DateTime changeDate)
        {
            DataTable dTable = PositionSettingHistoryDB.GetPosSetttingByPosId(positionId);
            int newNumber = oldNumber;            
            int changeYear,  changeMonth = oldNumber;
            // With a history row, the starting point is its latest month. Without one, it is the
            // position's current Number and creation date.
            if (dTable != null && dTable.Rows.Count > 0)
            {                
                // Scans from December back to January, so the first non-empty month found is the
                // latest one.
                for (int i = 12; i > 0;i--)
                {
                    // Months are read by column position, month i from column i + 2, so December
                    // is column 14 and January is column 3. This relies on the column order
                    // GetPosSetttingByPosId returns. DBNull values turn into an empty string
                    // through ToString, so the second test is what skips them.
                    if (dTable.Rows[0][i + 2] != null && dTable.Rows[0][i + 2].ToString() != string.Empty)
                    {
                        newNumber = int.Parse(dTable.Rows[0][i+2].ToString());
                        changeYear =int.Parse( dTable.Rows[0]["Year"].ToString());
                        changeMonth = i;                     
                        RunInTransaction HD = new RunInTransaction();
                        RunInTransactionWithParamsDelegate del;
                        del = new RunInTransactionWithParamsDelegate(DoSetPosSettingHistory);
                        // The arguments go in a fixed order that DoSetPosSettingHistory unpacks by
                        // index: row ID, year, month, value, position ID, change date, new number.
                        HD.Run(del, new System.Guid(dTable.Rows[0]["ID"].ToString()), changeYear, changeMonth, newNumber, positionId, changeDate, number);  
                        return;
                    }
                }
                // A history row where every month is empty ends here, and nothing is written.
                return;
            }
            else
            {
                // With no history, the Position is loaded by ID and the description's creation
                // date supplies the year and month to start from. Guid.Empty then tells
                // DoSetPosSettingHistory to insert rows instead of updating one.
                Position pos = new Position(positionId);
                DateTime cDate = PositionDescription.GetCreateDateByPositionID(positionId);
                newNumber = pos.Number;
                changeYear = cDate.Year;
                changeMonth = cDate.Month;
            }

            RunInTransaction H = new RunInTransaction();
            RunInTransactionWithParamsDelegate del1;
            del1 = new RunInTransactionWithParamsDelegate(DoSetPosSettingHistory);
            H.Run(del1,Guid.Empty, changeYear, changeMonth, newNumber, positionId, changeDate, number);
        }
 

        /// <summary>
        /// Expects exactly seven arguments in the order SetPosSetttingHistory passes them. Each one
        /// is converted back through ToString and parse calls, so an argument out of place throws a
        /// format error.
        /// </summary>
        private void DoSetPosSettingHistory(params object[] objlist)
        {
            Guid id = new System.Guid(objlist[0].ToString());
            int historyYear = int.Parse(objlist[1].ToString());
            int historyMonth = int.Parse(objlist[2].ToString());
            int historyNumber = int.Parse(objlist[3].ToString());
            System.Guid posId = new System.Guid(objlist[4].ToString());
            DateTime changeDate = Convert.ToDateTime(objlist[5]);
            int number = int.Parse(objlist[6].ToString());
            
            int year = historyYear;
            bool firstdo = false;

            // A real row ID means a history row exists. It is first filled forward from its last
            // filled month, then new rows are added for the later years.
            if (id != Guid.Empty)
            {
                // The existing row already covers historyYear, so any inserted rows start with the
                // following year.
                year = year + 1;
                string historySql = "";
                int sss = historyMonth;
                // Picks the columns from the last filled month through December. For example,
                // month 9 with value 5 becomes " Set Sep =5,Oct =5,Nov =5,Dec =5 ". The default
                // case covers month 12.
                switch (sss)
                {
                    case 1:

                        historySql = " Set Jan =?,Feb =?,Mar =?,Apr =?,May =?,Jun =?,Jul =?,Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 2:

                        historySql = " Set Feb =?,Mar =?,Apr =?,May =?,Jun =?,Jul =?,Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 3:

                        historySql = " Set Mar =?,Apr =?,May =?,Jun =?,Jul =?,Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 4:

                        historySql = " Set Apr =?,May =?,Jun =?,Jul =?,Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 5:

                        historySql = " Set May =?,Jun =?,Jul =?,Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 6:

                        historySql = " Set Jun =?,Jul =?,Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 7:

                        historySql = " Set Jul =?,Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 8:

                        historySql = " Set Aug =?,Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 9:

                        historySql = " Set Sep =?,Oct =?,Nov =?,Dec =? ";
                        break;
                    case 10:

                        historySql = " Set Oct =?,Nov =?,Dec =? ";
                        break;
                    case 11:

                        historySql = " Set Nov =?,Dec =? ";
                        break;
                    default:
                        historySql = " Set Dec =? ";
                        break;
                }
                // The placeholder is a literal question mark that is replaced in the text. It is
                // not a bound parameter.
                historySql = historySql.Replace("?", historyNumber.ToString());
                UpdateLastYearPosSetting(id, historyYear.ToString(), historySql);

                // If the change falls in the same year as the existing row, that row is rewritten
                // again from the change month on, and nothing is inserted.
                if (historyYear == changeDate.Year)
                {
                    historySql = GetCurrentYearSetSql(changeDate.Month, number);
                    UpdateLastYearPosSetting(id, changeDate.Year.ToString(), historySql);
                    return;
                }
                // Setting this flag skips the partial first-year insert below, because that year's
                // row already exists and has just been updated.
                firstdo = true;
            }
            else
            {
                id = Guid.NewGuid();
            }
            #region
            // Each inserted row gets its months from a ListDictionary keyed "1" to "12". An empty
            // string leaves that month out of the INSERT.
            int currentYear = changeDate.Year, currentMonth = changeDate.Month;
            ListDictionary dic = new ListDictionary();

            // Only on the no-history path: the creation year gets a row with the months before the
            // creation month left empty, and the creation month through December set to the
            // position's number.
            if (year < currentYear && !firstdo)
            {
                for (int i = 1; i < historyMonth; i++)
                {
                    dic.Add(i.ToString(), string.Empty);
                }
                for (int j = historyMonth; j < 13; j++)
                {
                    dic.Add(j.ToString(), historyNumber.ToString());
                }
                InsertPosSettting(posId, year.ToString(), dic);
                dic.Clear();
                year++;
            }
            // hasYear counts the years covered. It only reaches currentYear when year was at or
            // below it. If the history year is already later than the change year, no current-year
            // row is inserted.
            int hasYear = year;
            // Every full year between the starting year and the change year gets a row with all
            // twelve months set to historyNumber. For example, with history year Y, last month 9
            // at 5, and a change in Y+2 month 4 to 7, row Y gets Sep to Dec set to 5, and a new
            // row Y+1 gets all twelve months set to 5.
            for (int i = year; i < currentYear; i++)
            {
                for (int j = 1; j < 13; j++)
                {
                    dic.Add(j.ToString(), historyNumber.ToString());
                }
                InsertPosSettting(posId, i.ToString(), dic);
                dic.Clear();
                hasYear++;
            }
         
            // The change year row keeps historyNumber before the change month, puts number in the
            // change month, and leaves later months empty. In the example above, row Y+2 gets Jan
            // to Mar at 5, Apr at 7, and the rest omitted.
            if (hasYear == currentYear)
            {
                for (int t = 1; t < currentMonth; t++)
                {
                    dic.Add(t.ToString(), historyNumber.ToString());
                }
                dic.Add(currentMonth.ToString(), number.ToString());
                for (int j = currentMonth + 1; j < 13; j++)
                {
                    dic.Add(j.ToString(), string.Empty);
                }
                InsertPosSettting(posId, currentYear.ToString(), dic);
                dic.Clear();
            }
            #endregion


        }

        /// <summary>
        /// Builds a SET clause that puts number in the given month and NULL in every later month.
        /// changeDate.Month is always 1 to 12, so one case always matches. Month 12 has no later
        /// months and sets only Dec.
        /// </summary>
        private string GetCurrentYearSetSql(int currentmonth, int number)
        {
            string whereStr = "";
            int sss = currentmonth;
            switch (sss)
            {
                case 1:

                    whereStr = " Set Jan = ?,Feb ={0},Mar ={0},Apr ={0},May ={0},Jun ={0},Jul ={0},Aug ={0},"+
                    "Sep ={0},Oct ={0},Nov ={0},Dec ={0}";                    
                    whereStr = whereStr.Replace("?", number.ToString());
                    // "{0}" is replaced as plain text, not through string.Format.
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 2:

                    whereStr = " Set Feb =? ,Mar ={0},Apr ={0},May ={0},Jun ={0},Jul ={0},Aug ={0},Sep ={0},Oct ={0},Nov ={0},Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 3:

                    whereStr = " Set Mar =?,Apr ={0},May ={0},Jun ={0},Jul ={0},Aug ={0},Sep ={0},Oct ={0},Nov ={0},Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 4:

                    whereStr = " set  Apr =?,May ={0},Jun ={0},Jul ={0},Aug ={0},Sep ={0},Oct ={0},Nov ={0},Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 5:

                    whereStr = " Set May =?,Jun ={0},Jul ={0},Aug ={0},Sep ={0},Oct ={0},Nov ={0},Dec ={0}  ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 6:

                    whereStr = " Set Jun =?,Jul ={0},Aug ={0},Sep ={0},Oct ={0},Nov ={0},Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 7:

                    whereStr = "  Set Jul =?,Aug ={0},Sep ={0},Oct ={0},Nov ={0},Dec ={0}  ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 8:

                    whereStr = " Set Aug =? ,Sep ={0},Oct ={0},Nov ={0},Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 9:

                    whereStr = " Set Sep =? ,Oct ={0},Nov ={0},Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 10:

                    whereStr = " Set Oct =? ,Nov ={0},Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 11:

                    whereStr = " Set Nov =?,Dec ={0} ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    whereStr = whereStr.Replace("{0}", "Null");
                    break;
                case 12:

                    whereStr = " Set Dec =? ";
                    whereStr = whereStr.Replace("?", number.ToString());
                    break;
            }
            return whereStr;
        }

        /// <summary>
        /// Updates the row with this ID, restricted to the given year, using a SET clause built by
        /// the caller. If the row's Year differs, no row changes.
        /// </summary>
        private void UpdateLastYearPosSetting(Guid rowId, string year, string sqlSetStr)
        {
            // The clause and year are joined into the text as is, and RunCommand gets an empty
            // parameter array.
            string sql = @"Update ORG_PositionSettingHistory  " + sqlSetStr +
                   " Where ID='" + rowId + "' And Year=" + year;
            DbUtils.RunCommand(sql, new IDbDataParameter[0]);
        }

        private void DoLastYearData()
        {

        }

        public static void DeletePositionSettingByPosId(Guid positionId)
        {
            PositionSettingHistoryDB.DeletePositionSettingByPosId(positionId);
        }

        /// <summary>
        /// Keys must run from "1" to list.Count with no gaps. A missing key makes the indexer
        /// return null, and ToString then throws. The callers in this class always add twelve keys,
        /// one per month.
        /// </summary>
        public void InsertPosSettting(Guid postionId, string year, ListDictionary list)
        {

            string fieldStr, valuesStr;
            System.Guid newId = Guid.NewGuid();
            fieldStr = "ID,PositionID";
            valuesStr = "'" + newId + "','" + postionId + "'";

            if (year != string.Empty)
            {
                fieldStr += ",Year";
                valuesStr = valuesStr + "," + year;
            }

            // The loop index is both the dictionary key and the month number, so the i-th entry
            // always maps to the i-th month column.
            for (int i = 1; i < list.Count + 1; i++)
            {
                // Empty values are left out of the column list, so those months take the column
                // default. Other values are added as they are, without SqlNumber.
                if (list[i.ToString()].ToString() != string.Empty)
                {
                    fieldStr = fieldStr + "," + GetMonthField(i);
                    valuesStr = valuesStr + "," + list[i.ToString()].ToString();
                }                
            }
            string sql = "Insert into ORG_PositionSettingHistory (" + fieldStr + ") Values(" + valuesStr + ")";
            PositionSettingHistoryDB.ExecuteSql(sql);
        }
        /// <summary>
        /// Maps 1 to 12 to the month column names. Any other number falls through and returns
        /// "Jan".
        /// </summary>
        private string GetMonthField(int month)
        {
            string monthField = "Jan";
            int ss = month;
            switch (ss)
            {
                case 1:
                    monthField = "Jan";
                    break;
                case 2:
                    monthField = "Feb";
                    break;
                case 3:
                    monthField = "Mar";
                    break;
                case 4:
                    monthField = "Apr";
                    break;
                case 5:
                    monthField = "May";
                    break;
                case 6:
                    monthField = "Jun";
                    break;
                case 7:
                    monthField = "Jul";
                    break;
                case 8:
                    monthField = "Aug";
                    break;
                case 9:
                    monthField = "Sep";
                    break;
                case 10:
                    monthField = "Oct";
                    break;
                case 11:
                    monthField = "Nov";
                    break;
                case 12:
                    monthField = "Dec";
                    break;


            }
            return monthField; 
        }
    }

    /// <summary>
    /// A non-generic list of history entities. The indexer, Add and Remove are typed, while
    /// enumeration and CopyTo return plain objects.
    /// </summary>
    public class PositionSettingHistoryCollection : ICollection
    {
        private ArrayList _arrayList;        
        
        /// <summary>
        /// Reads the ID from column 0 of each reader row and loads each entity with its own query.
        /// The reader is closed afterwards, unless an exception is thrown while reading.
        /// </summary>
        public PositionSettingHistoryCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                System.Guid dataField = datareader.GetGuid(0);
                Add(new PositionSettingHistory(dataField));
            }
            datareader.Close();
        }
        
        public PositionSettingHistoryCollection()
        {
            _arrayList = new ArrayList();
        }
        
        /// <summary>
        /// Only column 0 of each row is used, and it must hold a Guid or the cast throws. Each
        /// entity is then loaded again from the database by that ID rather than built from the row.
        /// </summary>
        public PositionSettingHistoryCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            
            _arrayList = new ArrayList(dataTable.Rows.Count);
            
            System.Guid id;
            
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                id = (System.Guid)dataTable.Rows[i][0];
                Add(new PositionSettingHistory(id));
            }
        }
        
        #region ICollection 成员


        public int Count
        {
            get { return _arrayList.Count; }
        }



        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }
        #endregion

        #region IEnumerable 成员

        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        #endregion
        
        #region 索引器

        /// <summary>
        /// Casts the stored object back. Out-of-range indexes throw as ArrayList does.
        /// </summary>
        public PositionSettingHistory this[int index]
        {
            get { return (PositionSettingHistory)_arrayList[index]; }
        }

        #endregion
        
        public int Add(PositionSettingHistory item)
        {          
            return _arrayList.Add(item);
        }
        
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        
        public void Remove(PositionSettingHistory item)
        {
            // ArrayList.Remove uses Equals, and this class does not override it, so only the same
            // instance is removed and a missing item is ignored.
            _arrayList.Remove(item);
        }
    }
}
