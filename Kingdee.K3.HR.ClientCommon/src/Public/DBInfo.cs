/*
 * Builds HR metadata objects and runs ad-hoc SQL by sending queries to server-side providers
 * through remoting proxies. GetDataTable is the single channel every metadata query goes through,
 * and each query's column list is localized by GetName and GetRefShowFieldName, which read the
 * current session language. Field and table rows from hrms_fields and hrms_tables become
 * HrFieldMetaData and HrTableMetaData objects, and table loading can also pull in all of that
 * table's fields. CreateHrTableMetaData is the entry point that turns a key into table metadata,
 * either a hand-built view definition or the database-backed one.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.Core.MFC.Log;
namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// Stateless static helpers apart from the cached form-provider proxy at the end; every query
    /// method fetches its data fresh from the server on each call, so nothing here is cached
    /// between calls.
    /// </summary>
    public class DBInfo
    {
        /// <summary>
        /// Sends the SQL text unchanged to the server through IBaseProvider.GetInfoBySQL and
        /// returns the resulting table; the callers in this class build that text by string
        /// concatenation and formatting.
        /// </summary>
        public static DataTable GetDataTable(string sql)
        {
            // A new proxy is created on every call rather than reused, unlike HrFormProvider
            // below.
            IBaseProvider provider = RemotingHelper.CreateProxy<IBaseProvider>();
            return provider.GetInfoBySQL(sql);
        }

        /// <summary>
        /// Passes the builder straight to the server's paging query and returns its PageData;
        /// nothing is changed on the client side.
        /// </summary>
        public static PageData GetPageDataByStringBuilder(Common.SqlBuilder.SqlBuildFacotry sqlBuild)
        {
            IBaseProvider provider = RemotingHelper.CreateProxy<IBaseProvider>();
            return provider.GetPageDataByStringBuilder(sqlBuild);
        }

        /// <summary>
        /// Returns the select-list fragment for the display name column, chosen by session
        /// language, always exposed under the column name Name so row constructors read one column
        /// whatever the language.
        /// </summary>
        private static string GetName()
        {
            string name = "";
            // ToLower makes the match case-insensitive; for example "EN" becomes "en" and yields
            // "Name_En AS Name".
            switch (ClientInfo.Session.Language.ToLower())
            {
                case "chs":
                    name = "Name";
                    break;
                case "cht":
                    name = "Name_Cht AS Name";
                    break;
                // Any language other than cht or en, including chs, falls through to the plain
                // Name column.
                case "en": name = "Name_En AS Name";
                    break;
               default:
                    name = "Name";
                    break;


            }

            return name;
        }

        /// <summary>
        /// Same scheme as GetName for the reference display column: the localized variant is
        /// aliased back to FRefShowFieldName, so "cht" gives "FRefShowFieldName_CHT AS
        /// FRefShowFieldName" and unknown languages get the base column.
        /// </summary>
        private static string GetRefShowFieldName()
        {
            string name = "";
            // The language is lowercased first, so "CHT" and "cht" select the same column.
            switch (ClientInfo.Session.Language.ToLower())
            {
                case "chs":
                    name = "FRefShowFieldName";
                    break;
                case "cht":
                    name = "FRefShowFieldName_CHT AS FRefShowFieldName";
                    break;
                case "en": name = "FRefShowFieldName_EN AS FRefShowFieldName";
                    break;
                default:
                    name = "FRefShowFieldName";
                    break;


            }

            return name;

        }

        /// <summary>
        /// 获取指定的hrms_field对象
        /// </summary>
        public static HrFieldMetaData GetHrFieldMetaData(Guid fieldID)
        {
             // This instance is replaced once a row is found; the method never returns it as is.
             HrFieldMetaData metaData = new HrFieldMetaData();
            // The column list below appears identically in every hrms_fields query in this class,
            // so adding or renaming a column means editing all of them.
            string sql ="SELECT ID,";
            sql += GetName() + ",";
            sql += @"sys_field_name_,DataType,DataLength,TableID,RefFieldID,RefShowFieldID,AllowNull,DefaultExpress,
                InputType,Remark,Status,Built_in,Category,Alias,Sequence_,FWeiSu,ImpPaDisPlay,IsLocked,FBusinessTypeID,
                FIsWorkFlowLock,FisNoTranToPa,FF7Parameter,FF7NameFieldID,FRefFieldName,FRefTableName,FRefTableNameAS,
                FToteFieldName1,FToteFieldName2,FToteFieldName3,FRefViewFieldID,FRefViewFieldName,FRefViewName,
                FRefViewNameAS,FOperator,FOperatorIP,FOperateTime,FOperatorHost,FDataTypeFormat,";
            // The fixed list ends with a comma, so this appended localized column completes it;
            // with cht the tail reads "FDataTypeFormat,FRefShowFieldName_CHT AS
            // FRefShowFieldName".
            sql += GetRefShowFieldName();
            // The placeholder is filled by string.Format with the Guid's hyphenated text, giving
            // for example WHERE ID = '8b27d948-c2ec-41cd-86ee-2b01ff91f97b'.
            sql += " FROM hrms_fields WHERE ID = '{0}'";
            DataTable dt = DBInfo.GetDataTable(string.Format(sql, fieldID.ToString()));
            // Both zero rows and more than one row count as not found, so the caller always gets
            // exactly one matching field or an exception.
            if (dt.Rows.Count != 1)
            {
                throw new Exception(string.Format("field[{0}] is not found in hrms_fields", fieldID.ToString()));
            }
            // The row constructor reads the aliased columns, so Name already holds the text for
            // the session language.
            metaData = new HrFieldMetaData(dt.Rows[0]);
            return metaData;
        }

        /// <summary>
        /// 获取指定的hrms_field对象Collection
        /// </summary>
        public static Hashtable GetHrFieldsMeta(string fieldIDs)
        {
            // Returns a table keyed by the field ID's string form; an empty condition string skips
            // the query and returns an empty table, and a null string throws on Length.
            Hashtable hashtable = new Hashtable();

            if (fieldIDs.Length > 0)
            {
               string sql  ="SELECT ID,";
                sql += GetName() + ",";
                sql += @"sys_field_name_,DataType,DataLength,TableID,RefFieldID,RefShowFieldID,AllowNull,DefaultExpress,
                InputType,Remark,Status,Built_in,Category,Alias,Sequence_,FWeiSu,ImpPaDisPlay,IsLocked,FBusinessTypeID,
                FIsWorkFlowLock,FisNoTranToPa,FF7Parameter,FF7NameFieldID,FRefFieldName,FRefTableName,FRefTableNameAS,
                FToteFieldName1,FToteFieldName2,FToteFieldName3,FRefViewFieldID,FRefViewFieldName,FRefViewName,
                FRefViewNameAS,FOperator,FOperatorIP,FOperateTime,FOperatorHost,FDataTypeFormat,";
                sql += GetRefShowFieldName();
                // fieldIDs is appended verbatim after WHERE, so the caller passes a complete SQL
                // condition such as ID IN ('…','…') rather than a plain list of IDs.
                sql += " FROM hrms_fields WHERE " + fieldIDs;
                DataTable dt = DBInfo.GetDataTable(sql);
                // This check only catches a null result; a query matching no rows still returns
                // normally with an empty hashtable.
                if (dt == null)
                {
                    throw new Exception(string.Format("fields is not found in hrms_fields", fieldIDs));
                }
                HrFieldMetaData fieldMetaData;
                foreach (DataRow dr in dt.Rows)
                {
                    // If the query returns the same ID twice, only the first row is kept, which
                    // also keeps Hashtable.Add from throwing on a duplicate key.
                    if (!hashtable.Contains(dr["ID"].ToString()))
                    {
                        fieldMetaData = new HrFieldMetaData();
                        fieldMetaData = new HrFieldMetaData(dr);
                        hashtable.Add(dr["ID"].ToString(), fieldMetaData);
                    }

                }

            }

            return hashtable;
        }

        /// <summary>
        /// Table-level counterpart of GetHrFieldsMeta: same rules for the condition string, empty
        /// input, null results and duplicate IDs, but it reads hrms_tables and does not load each
        /// table's fields.
        /// </summary>
        public static Hashtable GetHrTablesMeta(string tabIDs)
        {
            Hashtable hashtable = new Hashtable();
            if (tabIDs.Length > 0)
            {
               string sql = "SELECT ID,";
                sql += GetName() + ",";
                sql += @"sys_table_name,Description,Built_in,Category,PrimaryKeyID,IsView,FSequence,IsAllowAddNew,
                    IsAllowEditField,IsEditOption,ViewStatus,TableType,IsLocked,FIsSameStruct,FIsFormulaUpdate,
                    FOperator,FOperatorIP,FOperateTime,FOperatorHost ";
                // tabIDs is a full SQL condition inserted after WHERE, for example ID IN ('…'),
                // and is not a bare list of IDs.
                sql += " FROM hrms_tables WHERE " + tabIDs;
                DataTable dt = DBInfo.GetDataTable(sql);
                if (dt == null)
                {
                    throw new Exception(string.Format("tables is not found in hrms_tables", tabIDs));
                }
                HrTableMetaData htMetaData;
                foreach (DataRow dr in dt.Rows)
                {
                    // The first row for a given ID wins, and later rows with the same ID are
                    // skipped.
                    if (!hashtable.Contains(dr["ID"].ToString()))
                    {
                        htMetaData = new HrTableMetaData();
                        htMetaData = new HrTableMetaData(dr);
                        hashtable.Add(dr["ID"].ToString(), htMetaData);
                    }

                }

            }

            return hashtable;
        }

        /// <summary>
        /// 获取指定的hrms_table对象
        /// </summary>
        public static HrTableMetaData GetHrTableMetaData(Guid tableID, bool isInitFields)
        {
            // Placeholder only; it is overwritten by the row-built instance once the single table
            // row is confirmed.
            HrTableMetaData metaData = new HrTableMetaData();
            string sql ="SELECT ID,";
            sql += GetName() + ",";
            sql += @"sys_table_name,Description,Built_in,Category,PrimaryKeyID,IsView,FSequence,IsAllowAddNew,
                    IsAllowEditField,IsEditOption,ViewStatus,TableType,IsLocked,FIsSameStruct,FIsFormulaUpdate,
                    FOperator,FOperatorIP,FOperateTime,FOperatorHost ";
            // This column list matches the one in GetHrTablesMeta; keep the two in step when
            // either changes.
            sql += " FROM hrms_tables WHERE ID = '{0}'";
            DataTable dt = DBInfo.GetDataTable(string.Format(sql, tableID.ToString()));

            // Exactly one row is required; a missing ID or a duplicated one throws before any
            // field loading happens.
            if (dt.Rows.Count != 1)
            {
                throw new Exception(string.Format("table[{0}] is not found in hrms_tables", tableID.ToString()));
            }

            metaData = new HrTableMetaData(dt.Rows[0]);
            
            // When false, the result carries only the table row and its field list is left as the
            // constructor built it; when true, every hrms_fields row whose TABLEID equals this
            // table is loaded into HtFieldList.
            if (isInitFields)
            {
                sql = "SELECT ID,";
                sql += GetName() + ",";
                sql += @"sys_field_name_,DataType,DataLength,TableID,RefFieldID,RefShowFieldID,AllowNull,DefaultExpress,
                InputType,Remark,Status,Built_in,Category,Alias,Sequence_,FWeiSu,ImpPaDisPlay,IsLocked,FBusinessTypeID,
                FIsWorkFlowLock,FisNoTranToPa,FF7Parameter,FF7NameFieldID,FRefFieldName,FRefTableName,FRefTableNameAS,
                FToteFieldName1,FToteFieldName2,FToteFieldName3,FRefViewFieldID,FRefViewFieldName,FRefViewName,
                FRefViewNameAS,FOperator,FOperatorIP,FOperateTime,FOperatorHost,FDataTypeFormat,";
                sql += GetRefShowFieldName();
                // Fields are selected by owning table rather than by their own ID, and their order
                // follows whatever the server returns, which matters for the key assignments
                // below.
                sql += " FROM hrms_fields WHERE TABLEID = '{0}'";
                string sqlfields = string.Format(sql, tableID.ToString());
                DataTable dtFields = DBInfo.GetDataTable(sqlfields);
                HrFieldMetaData fieldMetaData;
                foreach (DataRow drField in dtFields.Rows)
                {
                    fieldMetaData = new HrFieldMetaData(drField);
                    // For a real table, not a view, the field stored as em_id (any case) becomes
                    // the foreign key; views skip this rule.
                    if (!metaData.IsView && fieldMetaData.Sys_field_name_.ToLower() == "em_id")
                    {
                        metaData.ForeignKeyID = fieldMetaData.ID;
                    }

                    // Records which field holds the default-singleton flag, again only for tables
                    // that are not views; if several rows matched, the last one in row order would
                    // win.
                    if (!metaData.IsView && fieldMetaData.Sys_field_name_.ToLower() == "isdefaultsingletonvalue")
                    {
                        metaData.DefaultSingletonValueFieldID = fieldMetaData.ID;
                    }

                    // One specific field always gets its display name replaced by a localized
                    // resource string whatever the session language, and its Traditional Chinese
                    // and English names are blanked.
                    if (fieldMetaData.ID == new Guid("8B27D948-C2EC-41CD-86EE-2B01FF91F97B"))
                    {
                        fieldMetaData.Name = ResManager.LoadKDString("录用组织单元名称", "005042048651", SubSystemType.HR, new object[0]);
                        fieldMetaData.Name_Cht = "";
                        fieldMetaData.Name_En = "";
                    }


                // These two ID checks still run once per field row inside the loop; they set
                // ForeignKeyID with no view check, and because they come after the em_id rule, a
                // later matching row overwrites an earlier assignment.
                if (fieldMetaData.ID == new Guid("4F9292C3-FAA2-4994-A63A-C5CBDDBDE490"))
                {
                    metaData.ForeignKeyID = fieldMetaData.ID;
                }

                if (fieldMetaData.ID == new Guid("D27E8702-4970-405E-9F71-7D33BE68A400"))
                {
                    metaData.ForeignKeyID = fieldMetaData.ID;
                }

                // Each field is stored under its Guid ID after all adjustments, so the name
                // override and key assignments above are reflected in the stored object.
                metaData.HtFieldList.Add(fieldMetaData.ID, fieldMetaData);
            }

        }

        // With isInitFields false, ForeignKeyID and DefaultSingletonValueFieldID are never set by
        // this method.
        return metaData;
    }

        /// <summary>
        /// 类型转换
        /// </summary>
        public static SqlDbType ConvertToSqlDbType(string datatype)
        {
            // This starting value is never returned as a fallback: every listed type overwrites it
            // and anything else throws.
            SqlDbType dbType = SqlDbType.UniqueIdentifier;
            // Matching is case-insensitive, so "NVarChar" and "nvarchar" both give
            // SqlDbType.NVarChar.
            switch (datatype.ToLower())
            {
                case "uniqueidentifier":
                    dbType = SqlDbType.UniqueIdentifier;
                    break;
                case "nvarchar":
                    dbType = SqlDbType.NVarChar;
                    break;
                case "varchar":
                    dbType = SqlDbType.VarChar;
                    break;
                case "int":
                    dbType = SqlDbType.Int;
                    break;
                case "datetime":
                    dbType = SqlDbType.DateTime;
                    break;
                case "decimal":
                    dbType = SqlDbType.Decimal;
                    break;
                case "bit":
                    dbType = SqlDbType.Bit;
                    break;
                case "tinyint":
                    dbType = SqlDbType.TinyInt;
                    break;
                case "nchar":
                    dbType = SqlDbType.NChar;
                    break;
                // Names outside the list, for example "text" or "money", throw an Exception whose
                // message is just the type name.
                default:
                    throw new Exception(datatype);
            }


            return dbType;
        }

        /// <summary>
        /// 创建元数据表
        /// </summary>
        public static HrTableMetaData CreateHrTableMetaData(string key)
        {
            // Every failure inside, including a malformed key, a missing table row or a query
            // error, is caught below and reported as one localized exception.
            try
            {
                //特殊处理
                key = key.ToLower();
                HrTableMetaData tableInfo;
                // Keys are compared after lowercasing, so the special view is matched in any
                // letter case.
                if (key == "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB".ToLower())//职员维护记录表
                {
                    #region
                    tableInfo = new HrTableMetaData();



                    #region 添加表定义和字段定义
                    // This table is assembled in code instead of being read from hrms_tables,
                    // pointing at a view name with a fixed ID and a localized display name.
                    tableInfo.Sys_table_name = "v_HR_EmployeeMaintainInfo";
                    tableInfo.ID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    tableInfo.Name = ResManager.LoadKDString("职员信息表", "005042013947", SubSystemType.HR, new object[0]);

                    // Uses the same column list and language aliasing as the other hrms_fields
                    // queries, but selects nine fixed field IDs instead of filtering by table.
                    string sql = "SELECT ID,";
                    sql += GetName() + ",";
                    sql += @"sys_field_name_,DataType,DataLength,TableID,RefFieldID,RefShowFieldID,AllowNull,DefaultExpress,
                            InputType,Remark,Status,Built_in,Category,Alias,Sequence_,FWeiSu,ImpPaDisPlay,IsLocked,FBusinessTypeID,
                            FIsWorkFlowLock,FisNoTranToPa,FF7Parameter,FF7NameFieldID,FRefFieldName,FRefTableName,FRefTableNameAS,
                            FToteFieldName1,FToteFieldName2,FToteFieldName3,FRefViewFieldID,FRefViewFieldName,FRefViewName,
                            FRefViewNameAS,FOperator,FOperatorIP,FOperateTime,FOperatorHost,FDataTypeFormat,";
                    sql += GetRefShowFieldName();
                    sql +=@" FROM HRMS_FIELDS WHERE ID IN
                               (
                                'CB25FACB-5849-47AB-8142-CDD91F1FA3A3',
                                'B6A68988-EC02-4397-A650-1FA54F4DBEB4',
                                'DA7DC23B-441F-493E-AA4D-B51BAD2E784D',
                                '44879B49-3073-4331-B6AD-02777D27C211',
                                '8762B980-A695-4C87-8BF3-B21060D8C920',
                                'C1647046-78CA-48D8-9DFA-08C88776E1B1',
                                '0314703F-843C-46F1-8887-DF363372523A',
                                '46AADBBE-A802-481F-8CBA-9230D4C64F16',
                                '9AF80184-3E19-4A05-AF69-37802AA6ADF0'
                                ) ";
                    // Each database-backed field is reassigned to the synthetic table's ID so that
                    // all entries in HtFieldList report the same owner, whatever table they are
                    // stored under in hrms_fields.
                    DataTable dt = DBInfo.GetDataTable(sql);
                    foreach (DataRow dr in dt.Rows)
                    {
                        HrFieldMetaData field = new HrFieldMetaData(dr);
                        field.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                        tableInfo.HtFieldList.Add(field.ID, field);
                    }
                    
                    //PositionID
                    HrFieldMetaData fieldPositionID = new HrFieldMetaData();
                    // From here on, each extra column of the view gets a hand-built field with a
                    // fixed ID, a system column name, a data type of "text" or "datetime", an
                    // empty input type and a localized name; none of these fields is read from
                    // hrms_fields.
                    fieldPositionID.ID = new Guid("0D5724CD-3DAF-4DD9-BDA7-913FEAAF50AC");
                    fieldPositionID.Sys_field_name_ = "PositionID";
                    // "text" is not one of the names ConvertToSqlDbType accepts, so these
                    // synthetic fields cannot be passed through that conversion.
                    fieldPositionID.DataType = "text";
                    fieldPositionID.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldPositionID.InputType = "";
                    fieldPositionID.Name = ResManager.LoadKDString("职位", "005042010972", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldPositionID.ID, fieldPositionID);

                    //Account
                    HrFieldMetaData fieldAccount = new HrFieldMetaData();
                    fieldAccount.ID = new Guid("A4AE6646-46FD-4501-89AB-450DAFE150F3");
                    fieldAccount.Sys_field_name_ = "Account";
                    fieldAccount.DataType = "text";
                    fieldAccount.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldAccount.InputType = "";
                    fieldAccount.Name = ResManager.LoadKDString("用户名", "005042048655", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldAccount.ID, fieldAccount);
                    //Number
                    HrFieldMetaData fieldNumber = new HrFieldMetaData();
                    fieldNumber.ID = new Guid("EE73F110-E2A8-4C1B-A4C1-2E8825441E5B");
                    fieldNumber.Sys_field_name_ = "FNumber";
                    fieldNumber.DataType = "text";
                    fieldNumber.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldNumber.InputType = "";
                    fieldNumber.Name = ResManager.LoadKDString("K/3ERP统一代码", "005042048656", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldNumber.ID, fieldNumber);
                    //PositionName
                    HrFieldMetaData fieldPositionName = new HrFieldMetaData();
                    fieldPositionName.ID = new Guid("AC875681-330F-4C8F-95F4-DAE175884A1E");
                    fieldPositionName.Sys_field_name_ = "PositionName";
                    fieldPositionName.DataType = "text";
                    fieldPositionName.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldPositionName.InputType = "";
                    fieldPositionName.Name = ResManager.LoadKDString("职位名称", "005042013979", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldPositionName.ID, fieldPositionName);
                    //FUnitID
                    HrFieldMetaData fieldUnitID = new HrFieldMetaData();
                    fieldUnitID.ID = new Guid("1C500A52-99BA-44AC-A33A-45028F0B1935");
                    fieldUnitID.Sys_field_name_ = "UnitID";
                    fieldUnitID.DataType = "text";
                    fieldUnitID.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldUnitID.InputType = "";
                    fieldUnitID.Name = ResManager.LoadKDString("组织单元", "005042013982", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldUnitID.ID, fieldUnitID);

                    //UnitName
                    HrFieldMetaData fieldUnitName = new HrFieldMetaData();
                    fieldUnitName.ID = new Guid("6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3");
                    fieldUnitName.Sys_field_name_ = "UnitName";
                    fieldUnitName.DataType = "text";
                    fieldUnitName.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldUnitName.InputType = "";
                    fieldUnitName.Name = ResManager.LoadKDString("组织单元名称", "005042013984", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldUnitName.ID, fieldUnitName);

                    //ReJoinGroupDate
                    HrFieldMetaData fieldReJoinGroupDate = new HrFieldMetaData();
                    fieldReJoinGroupDate.ID = new Guid("63405BD7-BC77-4496-B27F-D1D7AC5E2799");
                    fieldReJoinGroupDate.Sys_field_name_ = "ReJoinGroupDate";
                    // Date columns of the view are marked "datetime", which ConvertToSqlDbType
                    // does map, to SqlDbType.DateTime.
                    fieldReJoinGroupDate.DataType = "datetime";
                    fieldReJoinGroupDate.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldReJoinGroupDate.InputType = "";
                    fieldReJoinGroupDate.Name = ResManager.LoadKDString("再次入集团日期", "005042013985", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldReJoinGroupDate.ID, fieldReJoinGroupDate);
                    //InDueDate
                    HrFieldMetaData fieldInDueDate = new HrFieldMetaData();
                    fieldInDueDate.ID = new Guid("C5187708-EDE6-4130-94F1-558B980DC906");
                    fieldInDueDate.Sys_field_name_ = "InDueDate";
                    fieldInDueDate.DataType = "datetime";
                    fieldInDueDate.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldInDueDate.InputType = "";
                    fieldInDueDate.Name = ResManager.LoadKDString("转正日期", "005042013986", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldInDueDate.ID, fieldInDueDate);
                    //CertificateType
                    HrFieldMetaData fieldCertificateType = new HrFieldMetaData();
                    fieldCertificateType.ID = new Guid("10C948A6-DA13-4AF1-977D-2FB54550E196");
                    fieldCertificateType.Sys_field_name_ = "UniqueCertificateClass";
                    fieldCertificateType.DataType = "text";
                    fieldCertificateType.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldCertificateType.InputType = "";
                    fieldCertificateType.Name = ResManager.LoadKDString("唯一标识类型", "005042013988", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldCertificateType.ID, fieldCertificateType);
                    //Code
                    HrFieldMetaData fieldCode = new HrFieldMetaData();
                    fieldCode.ID = new Guid("E4CF25D5-BE8E-44F5-B171-73E938735E8A");
                    fieldCode.Sys_field_name_ = "Code";
                    fieldCode.DataType = "text";
                    fieldCode.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldCode.InputType = "";
                    fieldCode.Name = ResManager.LoadKDString("职员代码", "005042013990", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldCode.ID, fieldCode);
                    //FReviewStartDate
                    HrFieldMetaData fieldFReviewStartDate = new HrFieldMetaData();
                    fieldFReviewStartDate.ID = new Guid("9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4");
                    fieldFReviewStartDate.Sys_field_name_ = "FReviewStartDate";
                    fieldFReviewStartDate.DataType = "datetime";
                    fieldFReviewStartDate.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldFReviewStartDate.InputType = "";
                    fieldFReviewStartDate.Name = ResManager.LoadKDString("试用考察期开始日期", "005042010985", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldFReviewStartDate.ID, fieldFReviewStartDate);
                    //FReviewEndDate
                    HrFieldMetaData fieldFReviewEndDate = new HrFieldMetaData();
                    fieldFReviewEndDate.ID = new Guid("D7B78689-E622-4D1D-A2D9-37858DD3E35F");
                    fieldFReviewEndDate.Sys_field_name_ = "FReviewEndDate";
                    fieldFReviewEndDate.DataType = "datetime";
                    fieldFReviewEndDate.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldFReviewEndDate.InputType = "";
                    fieldFReviewEndDate.Name = ResManager.LoadKDString("试用考察期转正日期", "005042010986", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldFReviewEndDate.ID, fieldFReviewEndDate);

                    //FPAEffectiveDate
                    HrFieldMetaData fieldFPAEffectiveDate = new HrFieldMetaData();
                    fieldFPAEffectiveDate.ID = new Guid("EC78C84E-006E-4B90-9D03-7B59F89340D9");
                    fieldFPAEffectiveDate.Sys_field_name_ = "FPAEffectiveDate";
                    fieldFPAEffectiveDate.DataType = "datetime";
                    fieldFPAEffectiveDate.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldFPAEffectiveDate.InputType = "";
                    fieldFPAEffectiveDate.Name = ResManager.LoadKDString("同步工资生效日期", "005042053474", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldFPAEffectiveDate.ID, fieldFPAEffectiveDate);

                    //UnitFullName
                    HrFieldMetaData fieldUnitFullName = new HrFieldMetaData();
                    fieldUnitFullName.ID = new Guid("17228F52-5217-4A39-92FD-9B5456760758");
                    fieldUnitFullName.Sys_field_name_ = "UnitFullName";
                    fieldUnitFullName.DataType = "text";
                    fieldUnitFullName.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldUnitFullName.InputType = "";
                    fieldUnitFullName.Name = ResManager.LoadKDString("组织单元全名称", "005042013994", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldUnitFullName.ID, fieldUnitFullName);
                    //Birthday
                    HrFieldMetaData fieldbirthday = new HrFieldMetaData();
                    fieldbirthday.ID = new Guid("8BB8F360-7599-4768-B678-EDD447FA4B28");
                    fieldbirthday.Sys_field_name_ = "Birthday";
                    fieldbirthday.DataType = "datetime";
                    fieldbirthday.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldbirthday.InputType = "";
                    fieldbirthday.Name = ResManager.LoadKDString("出生日期", "005042048657", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldbirthday.ID, fieldbirthday);
                    //EnterType
                    HrFieldMetaData fieldenterType = new HrFieldMetaData();
                    fieldenterType.ID = new Guid("A2AF9A1A-C845-4A4D-9B0F-A192885A3E85");
                    fieldenterType.Sys_field_name_ = "EnterType";
                    fieldenterType.DataType = "text";
                    fieldenterType.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldenterType.InputType = "";
                    fieldenterType.Name = ResManager.LoadKDString("入职类别", "005042048658", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldenterType.ID, fieldenterType);

                    //Password
                    HrFieldMetaData fieldPassword = new HrFieldMetaData();
                    fieldPassword.ID = new Guid("011C5024-C62F-4499-9391-7CDDC2F7F426");
                    fieldPassword.Sys_field_name_ = "Password";
                    fieldPassword.DataType = "text";
                    fieldPassword.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fieldPassword.InputType = "";
                    fieldPassword.Name = ResManager.LoadKDString("密码", "005042048659", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fieldPassword.ID, fieldPassword);
                    //IsFromK3
                    HrFieldMetaData fIsFromK3 = new HrFieldMetaData();
                    fIsFromK3.ID = new Guid("6CA55A59-181D-4F77-A8D2-F87A5D3B2CAC");
                    fIsFromK3.Sys_field_name_ = "IsFromK3";
                    fIsFromK3.DataType = "text";
                    fIsFromK3.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fIsFromK3.InputType = "";
                    fIsFromK3.Name = ResManager.LoadKDString("是否从K3来", "005042013995", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fIsFromK3.ID, fIsFromK3);
                    //InterViewID
                    HrFieldMetaData interViewID = new HrFieldMetaData();
                    interViewID.ID = new Guid("42B004ED-E015-4B48-8B5D-26C7A598225C");
                    interViewID.Sys_field_name_ = "InterViewID";
                    interViewID.DataType = "text";
                    interViewID.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    interViewID.InputType = "";
                    interViewID.Name = ResManager.LoadKDString("面试ID", "005042013997", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(interViewID.ID, interViewID);
                    //IsKingdeeVersion
                    HrFieldMetaData isKingdeeVersion = new HrFieldMetaData();
                    isKingdeeVersion.ID = new Guid("903E2E8C-3616-4229-AAE0-4727CDEFBA3A");
                    isKingdeeVersion.Sys_field_name_ = "IsKingdeeVersion";
                    isKingdeeVersion.DataType = "text";
                    isKingdeeVersion.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    isKingdeeVersion.InputType = "";
                    // This field's display name is the fixed column name itself and is not loaded
                    // from resources, so it is the same in every language.
                    isKingdeeVersion.Name = "IsKingdeeVersion";
                    tableInfo.HtFieldList.Add(isKingdeeVersion.ID, isKingdeeVersion);
                    //GradeID
                    HrFieldMetaData fGradeID = new HrFieldMetaData();
                    fGradeID.ID = new Guid("BA67FADA-E67A-46AF-9E02-CB5D0CD13281");
                    fGradeID.Sys_field_name_ = "GradeID";
                    fGradeID.DataType = "text";
                    fGradeID.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fGradeID.InputType = "";
                    fGradeID.Name = ResManager.LoadKDString("职级", "005042010975", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fGradeID.ID, fGradeID);
                    //FInJobLevelDate
                    HrFieldMetaData fInJobLevelDate = new HrFieldMetaData();
                    fInJobLevelDate.ID = new Guid("C7B96546-4178-4F07-9C1B-B53D6F878A26");
                    fInJobLevelDate.Sys_field_name_ = "FInJobLevelDate";
                    fInJobLevelDate.DataType = "datetime";
                    fInJobLevelDate.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fInJobLevelDate.InputType = "";
                    fInJobLevelDate.Name = ResManager.LoadKDString("担任当前职级日期", "005042014002", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fInJobLevelDate.ID, fInJobLevelDate);
                    //Content
                    HrFieldMetaData fContent = new HrFieldMetaData();
                    fContent.ID = new Guid("21A912B3-0BE1-4771-A1A8-0A497101D05F");
                    fContent.Sys_field_name_ = "Content";
                    fContent.DataType = "text";
                    fContent.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fContent.InputType = "";
                    fContent.Name = ResManager.LoadKDString("照片", "005042014005", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fContent.ID, fContent);
                    //FileName
                    HrFieldMetaData fFileName = new HrFieldMetaData();
                    fFileName.ID = new Guid("46D36104-08D7-4C4C-B488-9195759FAA19");
                    fFileName.Sys_field_name_ = "FileName";
                    fFileName.DataType = "text";
                    fFileName.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fFileName.InputType = "";
                    fFileName.Name = ResManager.LoadKDString("照片名", "005042014084", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fFileName.ID, fFileName);
                    //Email
                    HrFieldMetaData fEmail = new HrFieldMetaData();
                    fEmail.ID = new Guid("CA0EBD54-318F-4F71-BC4E-E3A726BD2A1D");
                    fEmail.Sys_field_name_ = "Email";
                    fEmail.DataType = "text";
                    fEmail.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fEmail.InputType = "";
                    fEmail.Name = ResManager.LoadKDString("Email地址", "005042048660", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fEmail.ID, fEmail);
                    //EM_ID
                    HrFieldMetaData fEM_ID = new HrFieldMetaData();
                    // The EM_ID field is added last and then serves as both key columns of the
                    // view.
                    fEM_ID.ID = new Guid("85050625-01CB-4844-8CFD-A0E027DF8F8D");
                    fEM_ID.Sys_field_name_ = "EM_ID";
                    fEM_ID.DataType = "text";
                    fEM_ID.TableID = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");
                    fEM_ID.InputType = "";
                    fEM_ID.Name = ResManager.LoadKDString("HumanMainEntry主键", "005042014085", SubSystemType.HR, new object[0]);
                    tableInfo.HtFieldList.Add(fEM_ID.ID, fEM_ID);


                    // Primary and foreign key both point to EM_ID, so rows of this view link to
                    // other records through the same column that identifies them.
                    tableInfo.PrimaryKeyID = fEM_ID.ID;
                    tableInfo.ForeignKeyID = fEM_ID.ID;
                    #endregion

                    // Only this hand-built branch sets the meta type explicitly; the database
                    // branch keeps whatever the HrTableMetaData constructor assigns.
                    tableInfo.TableMetaType = TableMetaDataType.MetaFile;
                    #endregion
                }
                else
                {
                    // Any other key must be Guid text; it is parsed and loaded with its fields, so
                    // a malformed key fails at parsing and lands in the catch below.
                    tableInfo = GetHrTableMetaData(new Guid(key), true);
                }

                return tableInfo;
            }
            catch (Exception)
            {
                // The original exception is discarded, not attached as an inner exception, and the
                // message shows the lowercased key, for example "元数据创建失败[ce4b97ee-…]".
                throw new Exception(string.Format(ResManager.LoadKDString("元数据创建失败[{0}]", "005042014074", SubSystemType.HR, new object[0]), key));
            }

        }

        #region
        /// <summary>
        /// Cached proxy shared by every caller in the process once created; it is static and never
        /// reset.
        /// </summary>
        private static IHrFormProvider provider;
        /// <summary>
        /// Lazily creates the IHrFormProvider proxy on first read and returns the same instance on
        /// every later read, unlike GetDataTable, which makes a new proxy per call.
        /// </summary>
        public static IHrFormProvider HrFormProvider
        {
            get
            {
                // The proxy is created only while the field is still null, so creation happens on
                // first use rather than when the type loads.
                if (provider == null)
                {
                    provider = RemotingHelper.CreateProxy<IHrFormProvider>();
                }
                return provider;
            }
        }

        #endregion
    }
}
