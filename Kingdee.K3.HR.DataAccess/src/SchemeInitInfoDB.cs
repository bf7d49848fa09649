/*
 * Builds the field and table lists, with one employee's access rights, behind a dynamic
 * employee-maintenance scheme, and reconciles them with a saved scheme. FieldSql, FieldRightSql,
 * SingleTableSql, GetMultiTableSql and TableRightSql assemble SQL text. When the system profile
 * enables data rights, that SQL keeps only what the employee holds a positive right to; otherwise
 * it returns every eligible field with right 2. Public methods run the SQL with @empID and then
 * patch rows in memory: HandleSpecalMultiTable forces fixed rights, and AndNoNullFieldsForNewEmp
 * marks fields that are required for new employees. The results prune a SchemeInfo, or come back
 * as DataTables and DataSets whose rows carry FChecked and sequence values from the scheme.
 * Nothing is kept between calls, so each public method queries the database again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using System.Globalization;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 动态表维护方案数据处理类
    /// </summary>
    public class SchemeInitInfoDB
    {
        //定义员工类型标识
        public  const string NEW_EMPLOYEE_TYPE = "F335F7DB-BBBC-42D3-B0F4-6296C039B63A";    // 新建员工
        /// <summary>
        /// Each public method compares these constants with typeID.ToString().ToUpper(), so they
        /// must stay in upper-case hyphenated form; a lower-case letter here would make its branch
        /// never run.
        /// </summary>
        public  const string EDIT_EMPLOYEE_TYPE = "66E9B02C-7C69-4D0A-B776-2566210B79BE";   // 编辑员工
        /// <summary>
        /// For this type, GetOriginSingleDetailSource also drops text and ntext fields, and
        /// GetMultiTableSql excludes two more one-to-many tables.
        /// </summary>
        public  const string BATCH_EDIT_EMPLOYEE_TYPE = "F0B3A1E7-62DB-4430-A6E5-E94FA457BD01"; // 批量编辑员工

        #region 获取业务方案信息

        //提供一个业务方案，然后检查所有的字段权限是否有效
        /// <summary>
        /// 获取业务方案的默认配置
        ///  依赖于方案中单行表的设置进行检查
        /// </summary>
        /// <param name="sourceScheme">原始方案信息</param>
        /// <param name="empID">员工标识</param>
        /// <returns></returns>
        public SchemeInfo GetDefaultScheme(SchemeInfo sourceScheme,Guid empID)
        {
            // Reading FieldSql runs the IsEnableDataRight query first, so this line alone makes a
            // database round trip. The result has one row per visible field, with the columns ID,
            // RightType and FAllowNull that are read below.
            string sql = this.FieldSql;
            // @empID is referenced only by the data-rights branch of FieldSql; in the other branch
            // the parameter is passed but unused.
            DataTable fieldRightInfo = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                sql,
                DbUtils.MakeGuidInParam("@empID", empID));
            // Taken from the scheme itself, so the same scheme object decides whether the
            // new-employee merge below runs.
            Guid typeID = sourceScheme.TypeID;//操作类型的标识
            //如果是新增员工则静态配置字段
            if (typeID.ToString().ToUpper()==SchemeInitInfoDB.NEW_EMPLOYEE_TYPE)
            {
                // Runs before the lookups so that required new-employee fields are present with
                // RightType 2 and FAllowNull false, even when the rights query left them out;
                // otherwise they would be removed from the scheme below.
                AndNoNullFieldsForNewEmp(fieldRightInfo);
            }
            // Must come after the new-employee merge and before the lookups. The fixed rights it
            // writes (2 for six fields, 1 for two fields) then override both the query and the
            // merge.
            HandleSpecalMultiTable(fieldRightInfo);//对于特殊需求的多行表进行处理

            // Reused as the match holder for every Select call in the three loops below.
            DataRow[] rows = null;
            //先处理表头信息
            List<SchemeDisplayItem> items = sourceScheme.SchemeDisplayItemList;
            string id = string.Empty;
            // Walks backward because items.RemoveAt(i) shifts later entries down. Going forward
            // would skip the entry that slides into slot i.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                // Upper-cased so that the literal ID comparisons below match; Guid.ToString()
                // yields lower case.
                id = items[i].FieldID.ToString().ToUpper();

                // When the field is in the query result, only the first matching row is read, even
                // if the DISTINCT query returned several rows for the same ID.
                if ((rows = fieldRightInfo.Select(string.Format("ID = '{0}'", id))).Length > 0)
                {
                    // This field always becomes Write, whatever the query says;
                    // GetOriginSingleDetailSource likewise gives the same ID RightType 1.
                    if (id == "C5D5AEE2-56A5-4607-901D-33A1383E64B9")
                    {
                        items[i].FieldRightType = FieldRihtType.Write;
                    }
                    else
                    {
                        // RightType comes from hrf.rightType, a constant 2 or a value forced by
                        // the helpers above; it is converted to the enum by its integer value.
                        items[i].FieldRightType = (FieldRihtType)(int)rows[0]["RightType"];
                    }
                    // Nullability comes from the same row, so a field marked required by
                    // AndNoNullFieldsForNewEmp reaches the scheme as AllowNull false.
                    items[i].AllowNull = (bool)rows[0]["FAllowNull"];
                }
                else
                {
                     //有两个组织单元权限必须是只读权限
                    if (id=="AC875681-330F-4C8F-95F4-DAE175884A1E"||
                        id=="6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3"||
                        id=="17228F52-5217-4A39-92FD-9B5456760758")
                    {
                        // These three IDs are missing from the query result, but
                        // GetInitDisplayItem inserts them as fixed rows. They stay in the scheme
                        // as ReadOnly, and continue skips the removal; AllowNull keeps whatever
                        // the scheme already had.
                        items[i].FieldRightType = FieldRihtType.ReadOnly;
                        continue;
                    }
                    else if(id=="8B27D948-C2EC-41CD-86EE-2B01FF91F97B")
                    {
                        //职员作为业务主题中的录用组织单元可能和新员工设定的组织单元权限不同
                        //但是录用组织单元与组织单元属性相近，取一样的权限即可
                        if ((rows = fieldRightInfo.Select("ID = '1CC9063C-52D1-416D-AB69-F25A5F9F7E37'")).Length > 0)
                        {
                            // 8B27D948 is excluded by ID in the non-rights FieldSql, so it borrows
                            // the right and nullability of the 1CC9063C row. If that row is also
                            // absent, control falls through to the removal below.
                            items[i].FieldRightType = (FieldRihtType)(int)rows[0]["RightType"];
                            items[i].AllowNull = (bool)rows[0]["FAllowNull"];
                            continue;
                        }
                    }

                    // Any other field absent from the query is dropped, so a field the employee
                    // has no right to disappears from the returned scheme.
                    items.RemoveAt(i);//查询出来的信息中没有该项信息，则为不可显示
                }
            
            }
            //然后是一对一表头信息
            List<SchemeSingleGroup> singleGroups = sourceScheme.SchemeSingleGroupList;
            List<SchemeSingleDetail> details = null;
            // Only details are removed; a group whose details all disappear stays in the list with
            // an empty SchemeSingleDetailList.
            for (int i = singleGroups.Count - 1; i >= 0; i--)
            {
                details = singleGroups[i].SchemeSingleDetailList;
                for (int j = details.Count-1; j >= 0; j--)
                {
                    id = details[j].FieldID.ToString().ToUpper();
                    if ((rows = fieldRightInfo.Select(string.Format("ID = '{0}'", id))).Length > 0)
                    {
                        details[j].FieldRightType = (FieldRihtType)(int)rows[0]["RightType"];
                        details[j].AllowNull = (bool)rows[0]["FAllowNull"];
                    }
                    else if (id == "8B27D948-C2EC-41CD-86EE-2B01FF91F97B" &&
                        (rows = fieldRightInfo.Select("ID = '1CC9063C-52D1-416D-AB69-F25A5F9F7E37'")).Length > 0)
                    {
                        // The same substitute rule as for header items. There is no read-only
                        // exception here, so the three org and position IDs are removed unless the
                        // query returned them.
                        details[j].FieldRightType = (FieldRihtType)(int)rows[0]["RightType"];
                        details[j].AllowNull = (bool)rows[0]["FAllowNull"];
                    }
                    else
                    {
                        // Backward iteration over details keeps the indexes valid after this
                        // removal.
                        details.RemoveAt(j);//查询出来的信息中没有该项信息，则为不可显示
                    }
                }
            }

            //多行表头信息
            List<SchemeMultiGroup> multiGroups = sourceScheme.SchemeMultiGroupList;
            List<SchemeMultiDetail> multiDetails = null;
            for (int m = multiGroups.Count - 1; m >= 0; m--)
            {
                multiDetails = multiGroups[m].SchemeMultiDetailList;
                for (int n = multiDetails.Count - 1; n >= 0; n--)
                {
                    // FieldID is formatted as-is here, without the upper-casing used in the two
                    // loops above.
                    if ((rows = fieldRightInfo.Select(string.Format("ID = '{0}'", multiDetails[n].FieldID))).Length > 0)
                    {
                        multiDetails[n].FieldRightType = (FieldRihtType)(int)rows[0]["RightType"];
                        multiDetails[n].AllowNull = (bool)rows[0]["FAllowNull"];
                    }
                    else
                    {
                        multiDetails.RemoveAt(n);//查询出来的信息中没有该项信息，则为不可显示
                    }
                }
            }
            // Returns the same instance that was passed in, changed in place; callers holding
            // sourceScheme see the pruned lists and updated rights.
            return sourceScheme;
        }

        /// <summary>
        /// 合并方案信息到表头显示项
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="schemeDisplayItemList">方案中的显示项</param>
        /// <returns></returns>
        public DataTable GetMergeDisplayItem(Guid empID, List<SchemeDisplayItem> schemeDisplayItemList)
        {
            // One row per single-row-table field, plus three fixed org and position rows, each
            // with FChecked 0 and FAllowNull 1.
            DataTable displayTable = this.GetInitDisplayItem(empID);
            // Added after loading, so existing rows receive the default 9999. Fields the scheme
            // does not list therefore carry the highest sequence, while listed ones get their own
            // Sequence value below.
            DataColumn sequenceColumn = new DataColumn("FDisplaySequence");
            sequenceColumn.DataType = Type.GetType("System.Int16");
            sequenceColumn.DefaultValue = 9999;
            displayTable.Columns.Add(sequenceColumn);
            DataRow[] findRows = null;//查找行
            // With an empty table or an empty scheme list, the table is returned with every row at
            // sequence 9999 and unchecked.
            if (displayTable != null && displayTable.Rows.Count > 0 &&
                schemeDisplayItemList != null && schemeDisplayItemList.Count > 0)
            {
                foreach (SchemeDisplayItem item in schemeDisplayItemList)
                {
                    // Requires exactly one match. A field ID that appears in two rows, for example
                    // because its table belongs to more than one category, is left unselected.
                    if ((findRows = displayTable.Select(string.Format("FFieldID = '{0}'", item.FieldID))).Length == 1)
                    {
                        findRows[0]["FDisplaySequence"] = item.Sequence;
                        // Marks the field as chosen in the scheme; rows not matched keep the
                        // FChecked 0 from the temporary table.
                        findRows[0]["FChecked"] = true;
                    }
                }
            }
            return displayTable;
        }

        /// <summary>
        /// 读取员工的所有单行表数据
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <returns></returns>
        private DataTable GetOriginSingleDetailSource(Guid empID,Guid typeID)
        {
            // Starts from the field query and restricts it to the category that SingleTableSql
            // labels as the one-to-one employee tables.
            string sql = this.FieldSql;
            sql += " AND HRMS_TableCategoryMembers.CategoryID = 'A0BD2295-E955-488E-AE6B-974918722F77'";
            // Kept separate and appended last, because each type branch first adds its own AND
            // conditions after FieldSql's WHERE clause.
            string order = " ORDER BY B.FSequence,HRMS_Fields.Sequence_,HRMS_Fields.Name ";
            DataTable table = null;
            string type = typeID.ToString().ToUpper();
            // Callers must pass one of the three type constants. Any other value leaves table null
            // before the loop below reads it.
            switch (type)
            {
                case NEW_EMPLOYEE_TYPE:
                    // Excludes the fixed new-employee fields, then AndNoNullFieldsForNewEmp adds
                    // required new-employee fields missing from the result. That merge query has
                    // no category filter, so rows are added whatever table their field belongs to.
                    sql += this.NewEmpFixedFieldSubSql;
                    string newEmpSql = sql + order;
                    table = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                                newEmpSql,
                                DbUtils.MakeGuidInParam("@empID",empID));
                    // 对数据进行调整处理，批量编辑和新增是一样的
                    this.AndNoNullFieldsForNewEmp(table);
                    break;
                // Removes from the editable list the IDs named in the SQL comments, such as name,
                // employee code, ID numbers, account and position or org unit names.
                case EDIT_EMPLOYEE_TYPE:
                    //屏蔽不需要维护的字段 ,并对个别字段的特殊改造进行处理
                    sql += @"
And HRMS_Fields.ID Not In( 
'CB25FACB-5849-47AB-8142-CDD91F1FA3A3',	--姓名
'E4CF25D5-BE8E-44F5-B171-73E938735E8A', --职员代码
'DA7DC23B-441F-493E-AA4D-B51BAD2E784D',--护照号码
'B6A68988-EC02-4397-A650-1FA54F4DBEB4',--身份证号码IDCardID
'A4AE6646-46FD-4501-89AB-450DAFE150F3',	--账号
'42B004ED-E015-4B48-8B5D-26C7A598225C',	--所属面试ID
'8BB8F360-7599-4768-B678-EDD447FA4B28',	--出生日期
'9AF80184-3E19-4A05-AF69-37802AA6ADF0',	--性别
'21A912B3-0BE1-4771-A1A8-0A497101D05F', --照片内容
'AC875681-330F-4C8F-95F4-DAE175884A1E', --职位名称
'6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3', --组织单元名称
'17228F52-5217-4A39-92FD-9B5456760758', -- 组织单元全称
'BA67FADA-E67A-46AF-9E02-CB5D0CD13281',	--职级
'BAB07409-E2C1-441B-A187-4A501C20E9D6', --薪酬标准分类
'EC78C84E-006E-4B90-9D03-7B59F89340D9'  --同步工资生效日期
)
";
                    string editEmpSql = sql + order;
                    table = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                                editEmpSql,
                                DbUtils.MakeGuidInParam("@empID", empID));
                    break;
                case BATCH_EDIT_EMPLOYEE_TYPE:
                    // Batch edit also drops text and ntext data types, and uses a shorter ID list:
                    // passport, ID card, birth date and sex remain available here, unlike single
                    // edit.
                    sql += @"
 AND HRMS_Fields.DataType NOT IN('text','ntext','iamge')  
And HRMS_Fields.ID Not In( 
'CB25FACB-5849-47AB-8142-CDD91F1FA3A3',	--姓名
'E4CF25D5-BE8E-44F5-B171-73E938735E8A', --职员代码
'21A912B3-0BE1-4771-A1A8-0A497101D05F', --照片内容
'A4AE6646-46FD-4501-89AB-450DAFE150F3',	--账号
'42B004ED-E015-4B48-8B5D-26C7A598225C',	--所属面试ID
'AC875681-330F-4C8F-95F4-DAE175884A1E', --职位名称
'6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3', --组织单元名称
'17228F52-5217-4A39-92FD-9B5456760758', -- 组织单元全称
'BA67FADA-E67A-46AF-9E02-CB5D0CD13281',	--职级
'BAB07409-E2C1-441B-A187-4A501C20E9D6', --薪酬标准分类
'EC78C84E-006E-4B90-9D03-7B59F89340D9'  --同步工资生效日期
)
";
                    string batchEmpSql = sql + order;
                    table = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                                batchEmpSql,
                                DbUtils.MakeGuidInParam("@empID", empID));
                    
                    break;
            }

            //设置单行表的固定字段信息
            string id = null;
            // Post-processing applies to every returned row, whichever branch produced it.
            foreach (DataRow item in table.Rows)
            {
                id = item["ID"].ToString().ToUpper();
                switch (id)
                {
                        
                    // These fields are moved into a synthetic group: TableID CE4B97EE, FSequence
                    // -100 so it sorts before real tables, trilingual names and the view
                    // v_HR_EmployeeMaintainInfo. The values match the row GetSingleDetailTable
                    // inserts at position 0, so these fields fall under that group.
                    case "B6A68988-EC02-4397-A650-1FA54F4DBEB4":
                    case "DA7DC23B-441F-493E-AA4D-B51BAD2E784D":
                    case "44879B49-3073-4331-B6AD-02777D27C211":
                    case "8762B980-A695-4C87-8BF3-B21060D8C920":
                    case "C1647046-78CA-48D8-9DFA-08C88776E1B1":
                    case "0314703F-843C-46F1-8887-DF363372523A":
                    case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
                    case "9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4":
                    case "D7B78689-E622-4D1D-A2D9-37858DD3E35F":
                    case "63405BD7-BC77-4496-B27F-D1D7AC5E2799":
                    case "E4CF25D5-BE8E-44F5-B171-73E938735E8A":
                    case "8BB8F360-7599-4768-B678-EDD447FA4B28":
                    case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    case "C5187708-EDE6-4130-94F1-558B980DC906":
                    case "C7B96546-4178-4F07-9C1B-B53D6F878A26":
                        item["TableID"] = "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB";
                        item["FSequence"] = -100;
                        item["TableName"] = "基础信息";
                        item["TableName_CHT"] = "基礎資訊";
                        item["TableName_EN"] = "Base Information";
                        item["sys_table_name"] = "v_HR_EmployeeMaintainInfo";
                        break;
                    case "C5D5AEE2-56A5-4607-901D-33A1383E64B9":
                        // Matches the Write right GetDefaultScheme forces for the same field ID.
                        item["RightType"] = 1;
                        break;
                    case "1CC9063C-52D1-416D-AB69-F25A5F9F7E37":
                        // Relabels the row as 8B27D948, the same substitution GetDefaultScheme and
                        // AndNoNullFieldsForNewEmp apply. A scheme detail stored under 8B27D948
                        // can then find this row.
                        item["ID"] = "8B27D948-C2EC-41CD-86EE-2B01FF91F97B";
                        break;
                    default:
                        break;
                }
                // For edit and batch edit every field becomes optional, so required flags only
                // survive for new employees.
                if (type==EDIT_EMPLOYEE_TYPE||type==BATCH_EDIT_EMPLOYEE_TYPE)
                {
                    item["FAllowNull"] = true;
                }
            }
            
            // The table is still attached to the DataSet it was loaded into; GetMergeSingleDetail
            // removes it from there.
            return table;

        }

        /// <summary>
        /// 读取一对一表结构信息
        /// 本次不进行权限分析
        /// </summary>
        /// <returns></returns>
        public DataTable GetSingleDetailTable(Guid empID, Guid typeID)
        {
            // Tables in the single-row category; with data rights on, only those the employee
            // holds a positive table right to.
            string sql = this.SingleTableSql;
            if (typeID.ToString().ToUpper()==SchemeInitInfoDB.NEW_EMPLOYEE_TYPE)
            {
                // For new employees, UNION adds every table that holds a field in
                // HRMS_NewEmpSetting, even without a table right, and removes duplicate rows. This
                // appended SELECT carries no IsView filter.
                sql += @" UNION 
                           SELECT ht.ID AS [TableID],ht.Name AS [TableName],ht.Name_CHT AS [TableName_CHT],
                                   ht.Name_EN AS [TableName_EN],ht.sys_table_name,ht.FSequence  
                                FROM HRMS_TABLES ht
                                    INNER JOIN HRMS_Fields hf ON ht.ID = hf.TableID
                                    INNER JOIN HRMS_NewEmpSetting hn ON hf.ID = hn.FieldID ";
            }
            // No ORDER BY is appended, so row order is whatever the server returns; only the
            // synthetic row below has a fixed place.
            string sqlWithOrder = sql ;

            DataTable table;
            table = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                                sqlWithOrder,
                                DbUtils.MakeGuidInParam("@empID", empID));
            // Adds the synthetic base-information table that GetOriginSingleDetailSource assigns
            // the fixed fields to; these values must stay identical to the values set there.
            DataRow insertRow = table.NewRow();
            insertRow["TableID"] = "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB";
            insertRow["TableName"] = "基础信息";
            insertRow["TableName_CHT"] = "基礎資訊";
            insertRow["TableName_EN"] = "Base Information";
            insertRow["sys_table_name"] = "v_HR_EmployeeMaintainInfo";
            insertRow["FSequence"] = -100;
            // InsertAt 0 puts it first regardless of the query order.
            table.Rows.InsertAt(insertRow, 0);
            return table;
        }

        /// <summary>
        /// 合并方案信息到一对一表
        /// </summary>
        /// <param name="schemeSingleGroupList"></param>
        /// <returns></returns>
        public DataSet GetMergeSingleDetail(Guid empID, Guid typeID,
            List<Kingdee.K3.HR.Common.Model.DynamicMaintainScheme.SchemeSingleGroup> schemeSingleGroupList)
        {
            // Session culture used as the Locale of the destination and group tables, which
            // affects string comparison and sorting in them.
            CultureInfo ci = ClientGroup.GetCurrent().Session.CultureInfo;
            //获取方案信息内容
            DataTable origin = this.GetOriginSingleDetailSource(empID, typeID);
            //原始表设置
            origin.DataSet.Tables.Remove(origin);
            // Renamed after being detached from the DataSet ExecuteDataTable loaded it into. A
            // DataTable can belong to only one DataSet, so without that removal
            // ds.Tables.Add(origin) below would throw.
            origin.TableName = "SourceTable";
            // Stays DBNull on origin rows that no scheme group uses; matched rows get their group
            // ID below, so the source table shows which fields are already placed.
            DataColumn newColumn = new DataColumn("FGroupID", typeof(Guid));
            newColumn.DefaultValue = DBNull.Value;
            origin.Columns.Add(newColumn);
            //显示数据表设置
            DataTable destination = origin.Clone();
            // Clone copies the schema, including FGroupID, but no rows.
            destination.TableName = "DestinationTable";
            destination.Locale = ci;
            //表组信息
            DataTable groupTable = new DataTable();
            // One row per scheme group; it becomes the parent side of the OneGroup relation.
            groupTable.TableName = "GroupTable";
            DataColumn column1 = new DataColumn("FGroupName", typeof(string));
            column1.DefaultValue = System.DBNull.Value;
            DataColumn column2 = new DataColumn("FGroupID", typeof(Guid));
            groupTable.Columns.Add(column1);
            groupTable.Columns.Add(column2);
            groupTable.Locale = ci;
            //获取碎片数据表
            DataRow[] findRows = null;//查找碎片行
            DataRow drowGroup = null;//碎片表行
            // Groups are processed in list order. For each detail, exactly one origin row with the
            // same ID is required; otherwise the detail is silently skipped.
            foreach (SchemeSingleGroup group in schemeSingleGroupList)
            {
                drowGroup = groupTable.NewRow();
                drowGroup[column1] = group.GroupName;
                drowGroup[column2] = group.GroupID;
                groupTable.Rows.Add(drowGroup);

                foreach (SchemeSingleDetail detail in group.SchemeSingleDetailList)
                {
                    // Thanks to the 1CC9063C to 8B27D948 relabelling in
                    // GetOriginSingleDetailSource, a detail stored under 8B27D948 can match here.
                    if ((findRows = origin.Select(string.Format("ID = '{0}'", detail.FieldID))).Length == 1)
                    {
                        drowGroup = destination.NewRow();
                        //先添加所有原始信息
                        foreach (DataColumn dcol in origin.Columns)
                        {
                            // Copies every origin column by name, after which Sequence_ is
                            // overwritten with the scheme's own sequence.
                            drowGroup[dcol.ColumnName] = findRows[0][dcol.ColumnName];
                        }
                        //再添加扩展信息
                        drowGroup["Sequence_"] =detail.Sequence;
                        drowGroup["FGroupID"] = group.GroupID;
                        // Marks the source row as used. If one field appears in two groups, two
                        // destination rows are created and the source row keeps the later group's
                        // ID.
                        findRows[0]["FGroupID"] = group.GroupID;
                        //添加到新表中
                        destination.Rows.Add(drowGroup);
                    }
                }
            }
            //最后排序处理
            DataView dv = destination.DefaultView;
            // Sorts all groups' fields together by scheme sequence. ToTable returns a new table,
            // so destination now refers to the sorted copy.
            dv.Sort="Sequence_";
            destination = dv.ToTable("DestinationTable");

            //先创建数据集
            DataSet ds = new DataSet();
            //添加数据表
            ds.Tables.Clear();
            // The DataSet holds SourceTable, the sorted DestinationTable and GroupTable, in that
            // order.
            ds.Tables.Add(origin);
            ds.Tables.Add(destination);
            ds.Tables.Add(groupTable);
            //建立关系
            DataColumn parentColumn = groupTable.Columns["FGroupID"];
            DataColumn childColumn = destination.Columns["FGroupID"];
            // Created with constraints, so adding it requires unique GroupIDs in groupTable. A
            // scheme list with a repeated GroupID makes Relations.Add throw. Every destination
            // FGroupID comes from a group row, so the child side always has a parent.
            DataRelation relation = new DataRelation("OneGroup", parentColumn, childColumn);
            ds.Relations.Add(relation);

            return ds;

        }

        /// <summary>
        /// Returns each distinct table holding a new-employee setting field. A setting whose
        /// SysFieldName is a column of the view v_HR_EmployeeMaintainInfo is reported as the
        /// synthetic base-information table CE4B97EE instead of its own table. That keeps it
        /// consistent with the grouping in GetOriginSingleDetailSource.
        /// </summary>
        public List<Guid> GetNoNullTableForNewEmp()
        {
            // The LEFT JOIN against syscolumns finds view columns by name; when no column matches,
            // EmpInfo.Name is NULL and the field's real TableID is used.
            string sql = @"SELECT DISTINCT TableID = 
                                      case when EmpInfo.Name IS NOT NULL then 'CE4B97EE-3898-4B2B-820B-7D4DA02C07FB'
                                        ELSE  hf.TableID END
                                FROM HRMS_NewEmpSetting hn 
                                             INNER JOIN hrms_Fields hf ON hn.FieldID = hf.ID
                                             LEFT JOIN (SELECT Name,FableID = 'CE4B97EE-3898-4B2B-820B-7D4DA02C07FB' 
                                                        FROM syscolumns WHERE id = object_id(N'v_HR_EmployeeMaintainInfo')) 
                                                        AS EmpInfo ON EmpInfo.Name = hn.SysFieldName";

            List<Guid> tables = new List<Guid>();
            using (IDataReader reader = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteReader(
                                            sql,
                                            new IDbDataParameter[0]))
            {
                while (reader.Read())
                {
                    // DISTINCT in the query means each table ID is added once.
                    tables.Add(reader.GetGuid(0));
                }
            }

            return tables;
        }


        #endregion

        #region 帮助方法

        /// <summary>
        /// 获取所有显示项的信息
        /// </summary>
        /// <returns>初始化后的表数据</returns>
        private DataTable GetInitDisplayItem(Guid empID)
        {
            // A single batch creates a temporary table, fills it, adjusts it, selects it and drops
            // it. It runs as one command, so the temporary table exists only for that execution,
            // and the final DROP removes it.
            StringBuilder sql = new StringBuilder();

            sql.Append(@"/*一对一员工信息表*/ 
                         /*FDefault 用于表示是否默认显示，如姓名、组织单元、职位等*/
	                    CREATE TABLE #TEMPSINGLETABLE(FTableID UNIQUEIDENTIFIER,FTableSequence INT,
                        TableName NVARCHAR(50),TableName_CHT NVARCHAR(100),TableName_EN NVARCHAR(100),
	                    FSysTableName NVARCHAR(50),FFieldID UNIQUEIDENTIFIER,
	                    FieldName NVARCHAR(50),FieldName_CHT NVARCHAR(100),FieldName_EN NVARCHAR(100),
                        FSysFieldName NVARCHAR(50),
	                    FFieldSequence INT,FDefault INT,FAllowNull Bit,FRightType INT,FChecked bit default 0)
                    	
	                    --添加单行表字段数据
	                    INSERT INTO #TEMPSINGLETABLE(FTableID,FTableSequence,
                        TableName,TableName_CHT,TableName_EN,
	                    FSysTableName,FFieldID,
                        FieldName,FieldName_CHT,FieldName_EN,FSysFieldName,
	                    FFieldSequence,FDefault,FAllowNull,FRightType) ");
            // The INSERT column list is positional. FieldSql's 15 selected columns (TableID
            // through RightType) must stay in the same order and count as the list above.
            sql.Append(FieldSql);
            // Appended after FieldSql's WHERE clause, limiting the rows to the single-row table
            // category, before the rest of the batch continues.
            sql.Append(" AND HRMS_TableCategoryMembers.CategoryID='A0BD2295-E955-488E-AE6B-974918722F77' ");
            // Every copied field becomes optional. Three fixed org and position rows follow with
            // RightType 2 under the base-information table, and name and employee code are flagged
            // FDefault 1. The result is ordered by table sequence, table name, field sequence and
            // field name.
            sql.Append(@"--添加数据字典中没有的数据
                        UPDATE #TEMPSINGLETABLE SET FAllowNull = 1  
                        INSERT INTO #TEMPSINGLETABLE(FTableID,FTableSequence,
                        TableName,TableName_CHT,TableName_EN,
	                    FSysTableName,FFieldID,
                        FieldName,FieldName_CHT,FieldName_EN,FSysFieldName,
	                    FFieldSequence,FDefault,FAllowNull,FRightType,FChecked)
	                    VALUES('CE4B97EE-3898-4B2B-820B-7D4DA02C07FB',0,'基础信息','基礎資訊','Base Information','v_HR_EmployeeMaintainInfo',
	                    '6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3','组织单元名称','組織單元名稱','Org Unit Name','UnitName',0,1,1,2,0)

	                    INSERT INTO #TEMPSINGLETABLE(FTableID,FTableSequence,
                        TableName,TableName_CHT,TableName_EN,
	                    FSysTableName,FFieldID,
                        FieldName,FieldName_CHT,FieldName_EN,FSysFieldName,
	                    FFieldSequence,FDefault,FAllowNull,FRightType,FChecked)
	                    VALUES('CE4B97EE-3898-4B2B-820B-7D4DA02C07FB',0,'基础信息','基礎資訊','Base Information','v_HR_EmployeeMaintainInfo',
	                    'AC875681-330F-4C8F-95F4-DAE175884A1E','职位名称','職位名稱','Position Title','PositionName',0,1,1,2,0)

	                    INSERT INTO #TEMPSINGLETABLE(FTableID,FTableSequence,
                        TableName,TableName_CHT,TableName_EN,
	                    FSysTableName,FFieldID,
                        FieldName,FieldName_CHT,FieldName_EN,FSysFieldName,
	                    FFieldSequence,FDefault,FAllowNull,FRightType,FChecked)
	                    VALUES('CE4B97EE-3898-4B2B-820B-7D4DA02C07FB',1,'基础信息','基礎資訊','Base Information','v_HR_EmployeeMaintainInfo',
	                    '17228F52-5217-4A39-92FD-9B5456760758','组织单元全称','組織單元全稱','Org Unit Full Name','UnitFullName',5,0,1,2,0)

	                    --将默认选中的数据进行设置
	                    --1、职员姓名
	                    UPDATE #TEMPSINGLETABLE SET FDefault=1,FAllowNull = 1,FChecked=0 
	                    WHERE FFieldID = 'CB25FACB-5849-47AB-8142-CDD91F1FA3A3'
	                    --2、职员代码
	                    UPDATE #TEMPSINGLETABLE SET FDefault=1,FAllowNull = 1,FChecked=0 
	                    WHERE FFieldID = 'E4CF25D5-BE8E-44F5-B171-73E938735E8A'

                    	
	                    SELECT * FROM #TEMPSINGLETABLE 
	                    ORDER BY FTableSequence,TableName,FFieldSequence,FieldName

	                    DROP TABLE #TEMPSINGLETABLE");

            string finalSql = sql.ToString();
            // @empID is needed only when FieldSql took the data-rights branch.
            DataTable fieldTable = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                                    finalSql,
                                    DbUtils.MakeGuidInParam("@empID", empID));
            return fieldTable;
        }

        /// <summary>
        /// 读取员工的所有多行表数据
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="typeID"></param>
        /// <returns></returns>
        private DataTable GetOriginMultiGroup(Guid empID,Guid typeID)
        {
           // Tables in the one-to-many category, minus the excluded ones, ordered by FSequence and
           // name.
           string sql = this.GetMultiTableSql(typeID);
            DataTable table = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                            sql,
                            DbUtils.MakeGuidInParam("@empID", empID));

            // Added after loading so that every table row starts unchecked; the scheme merge sets
            // it later.
            DataColumn newColumn = new DataColumn("FChecked");
            newColumn.DataType = Type.GetType("System.Boolean");
            newColumn.DefaultValue = false;
            table.Columns.Add(newColumn);
            return table;
        }

        /// <summary>
        /// 获取多行表中指定表结构
        /// </summary>
        /// <param name="tableID"></param>
        /// <returns></returns>
        private DataTable GetOriginMultiDetail(Guid empID, Guid tableID)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.FieldSql);
            // Restricts the field query to one table, ordered by field sequence; @tableID is the
            // second parameter.
            sb.Append(" AND B.ID=@tableID ORDER BY HRMS_Fields.Sequence_");

            string sql = sb.ToString();
            DataTable table = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                          sql,
                          DbUtils.MakeGuidInParam("@empID", empID),
                          DbUtils.MakeGuidInParam("@tableID", tableID));
            // Forces the fixed rights before rows are flagged, so those fields carry RightType 2
            // or 1 in the result.
            this.HandleSpecalMultiTable(table);//处理特殊多行表
            DataColumn newColumn = new DataColumn("FChecked");
            newColumn.DataType = Type.GetType("System.Boolean");
            newColumn.DefaultValue = false;
            table.Columns.Add(newColumn);
            foreach (DataRow item in table.Rows)
            {
                // Compares the lower-cased text form, so a Boolean False ("False") and the text
                // "false" both count. Required fields start checked.
                if (item["FAllowNull"].ToString().ToLower() == "false")
                {
                    item["FChecked"] = true;
                }
            }
            return table;
        }

        /// <summary>
        /// 判断是否有启用数据权限
        /// </summary>
        /// <returns></returns>
        private bool IsEnableDataRight()
        {
            // Defaults to enabled. Only a single profile row whose FValue is not "1" turns rights
            // off: no row, or two rows, leaves it true, and FValue "0" gives false.
            bool isEnable=true;
            string sql = @"SELECT FKey,FValue 
                        FROM t_SystemProfile 
                        WHERE FCategory = 'HRMS' and FKey = 'EmpDataRight'";
            DataTable dataTable = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                                            sql,new IDbDataParameter[0]);

            if (dataTable!=null&&dataTable.Rows.Count==1)
            {
                isEnable=((dataTable.Rows[0]["FValue"].ToString()=="1")?true:false);
            }
            return isEnable;
        }

        /// <summary>
        /// 针对新建员工对数据进行相应处理
        /// </summary>
        /// <param name="source"></param>
        private void AndNoNullFieldsForNewEmp(DataTable source)
        {
            //新增员工的必录字段设置到单行表中权限中
            string sql = @"SELECT DISTINCT B.ID AS TableID, B.FSequence,B.Name AS [TableName],B.Name_CHT AS [TableName_CHT],B.Name_EN AS [TableName_EN],
                        B.sys_table_name,HRMS_Fields.ID,HRMS_Fields.Name AS [FieldName],HRMS_Fields.Name_CHT AS [FieldName_CHT],
                        HRMS_Fields.Name_EN AS [FieldName_EN],HRMS_Fields.sys_field_name_,HRMS_Fields.Sequence_,
                        0 AS [FDefault],0 AS FAllowNull,2 AS [RightType] 
                        FROM HRMS_Fields 
                        INNER JOIN hrms_tables B on HRMS_Fields.tableid=B.id 
                        INNER JOIN HRMS_NewEmpSetting HN ON HN.FieldID = HRMS_Fields.ID {0} ";

            // Reads every field configured for new employees, except the fixed list, with
            // FAllowNull 0, RightType 2 and the same column names as FieldSql, so rows can be
            // copied into source by name. No @empID is involved, and NewEmpFixedFieldSubSql
            // becomes part of the INNER JOIN condition.
            DataTable newEmpTable = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                string.Format(sql, this.NewEmpFixedFieldSubSql),
                new IDbDataParameter[0]);

            DataRow[] rows = null;
            DataRow newRow = null;
            
            foreach (DataRow row in newEmpTable.Rows)
            {
                // A field already in source keeps its row but becomes required with RightType 2;
                // only the first matching row is changed.
                if ((rows = source.Select(string.Format("ID = '{0}'", row["ID"]))).Length > 0)
                {
                    rows[0]["FAllowNull"] = false;
                    rows[0]["RightType"] = 2;
                }
                else
                {
                    // A missing 8B27D948 is mapped to an existing 1CC9063C row, which is made
                    // required instead; a new row is added only when neither ID is present.
                    if (row["ID"].ToString().ToUpper() == "8B27D948-C2EC-41CD-86EE-2B01FF91F97B")
                    {
                        //录用组织单元可能和新员工设定的组织单元权限不同
                        //但是录用组织单元与组织单元属性相近，取一样的权限即可
                        if ((rows = source.Select("ID = '1CC9063C-52D1-416D-AB69-F25A5F9F7E37'")).Length > 0)
                        {
                            rows[0]["FAllowNull"] = false;
                            rows[0]["RightType"] = 2;
                            continue;
                        }
                    }
                    //增加新行数据
                    newRow = source.NewRow();
                    // Copies each source column by name from the new-employee row. source must
                    // therefore have only columns this query also returns; both callers pass the
                    // raw FieldSql result.
                    foreach (DataColumn col in source.Columns)
                    {
                        newRow[col.ColumnName] = row[col.ColumnName];
                    }
                    // Added rows get whatever table and sequence the new-employee query supplied;
                    // callers then treat them like queried rows.
                    source.Rows.Add(newRow);
                }
            }

        }

        /// <summary>
        /// 对于特殊需求的多行表进行处理
        /// </summary>
        /// <param name="source"></param>
        private void HandleSpecalMultiTable(DataTable source)
        {
                //则将人事调动中的字段设置为只读权限
            DataRow[] rows = source.Select(@" ID = '198D6B22-77D4-4304-9997-622E254C6072'
                                              OR ID = '43EA7EF2-8B48-4603-8DED-867E2413B24B'
                                              OR ID = 'ED448BB8-92DB-4C8F-B1FB-02CF7AABBC17'
                                              OR ID = 'A38C93B9-2563-411B-9AD4-832C8232390B'
                                              OR ID = '4AC748D1-D2DB-4F02-A5C1-02536A964F23'
                                              OR ID = 'D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C'
                                           ");
            // The six IDs become RightType 2 and the two below become RightType 1, whatever the
            // query returned. Rows that are not in source are left alone, and nothing is added.
            foreach (DataRow item in rows)
            {
                item["RightType"] = 2;
            }
            //而兼职信息中的字段默认设置为可写，不受现有数据权限影响
            rows = source.Select(@" ID = '51C8538A-A616-4DC7-B03F-581196CC619F'
                                   OR ID = '144E664C-3805-4D03-B0A1-5CB49C906727'
                                 ");
            foreach (DataRow item in rows)
            {
                item["RightType"] = 1;
            }
        }

        #region Sql语句属性
        /// <summary>
        /// 获取指定员工的指定字段相关属性语句
        /// </summary>
        private string FieldSql
        {
            get
            {

                // Both branches end inside a WHERE clause without ORDER BY, so callers append "
                // AND ..." conditions and then their own ordering.
                string sql = "";//最终的sql语句
                // With rights on, a field is kept when it is unlocked with a positive right, or
                // when it is one of the eight listed IDs. The listed IDs still need a row from
                // FieldRightSql, because the join to hrf is an inner join.
                if (this.IsEnableDataRight())
                {
                    // hrms_tables is joined only when the field is not the table's primary key.
                    // The following INNER JOIN on B.ID then drops rows where B is null, so
                    // primary-key fields never appear. The InputOptions join adds no selected
                    // columns, and DISTINCT collapses the duplicates it can create.
                    sql=string.Format(@"SELECT DISTINCT B.ID AS TableID, B.FSequence,B.Name AS [TableName],B.Name_CHT AS [TableName_CHT],B.Name_EN AS [TableName_EN],
                        B.sys_table_name,HRMS_Fields.ID,HRMS_Fields.Name AS [FieldName],HRMS_Fields.Name_CHT AS [FieldName_CHT],
                        HRMS_Fields.Name_EN AS [FieldName_EN],HRMS_Fields.sys_field_name_,HRMS_Fields.Sequence_,
                        0 AS [FDefault],HRMS_Fields.AllowNull AS FAllowNull,hrf.rightType AS [RightType]
                        FROM HRMS_Fields
                        INNER JOIN 
                             ( 
                               {0}
                             ) hrf on HRMS_Fields.ID = hrf.FieldID
                        LEFT JOIN HRMS_Fields_InputOptions ON HRMS_Fields.ID = HRMS_Fields_InputOptions.FieldID 
                        AND HRMS_Fields_InputOptions.ID IS NOT NULL
                        LEFT JOIN hrms_tables B on HRMS_Fields.tableid=B.id AND (HRMS_Fields.ID != B.PrimaryKeyID OR B.PrimaryKeyID IS NULL)
                        INNER JOIN HRMS_TableCategoryMembers  ON HRMS_TableCategoryMembers.TableID=B.ID 
                        WHERE ((HRMS_Fields.IsLocked = 0 AND hrf.rightType > 0)
                             OR HRMS_Fields.ID IN ('198D6B22-77D4-4304-9997-622E254C6072',/*兼职信息表---职位*/
                                 '51C8538A-A616-4DC7-B03F-581196CC619F',/*组织单元ID*/
                                 '144E664C-3805-4D03-B0A1-5CB49C906727',/*职务*/
                                 '43EA7EF2-8B48-4603-8DED-867E2413B24B',/*开始时间*/
                                 'ED448BB8-92DB-4C8F-B1FB-02CF7AABBC17',/*是否占编制*/
                                 'A38C93B9-2563-411B-9AD4-832C8232390B',/*是否占组织单元人数*/
                                 '4AC748D1-D2DB-4F02-A5C1-02536A964F23',/*职位分类属性---职位分类属性的名称*/
                                 'D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C'/*开始日期*/
                                 ))  ", FieldRightSql);
                }
                else
                {
                    // With rights off, every field gets RightType 2, except fields of table
                    // 573E2872, the EM_ID column and field 8B27D948.
                    sql = @"SELECT DISTINCT B.ID AS TableID, B.FSequence,B.Name AS [TableName],B.Name_CHT AS [TableName_CHT],B.Name_EN AS [TableName_EN],
                        B.sys_table_name,HRMS_Fields.ID,HRMS_Fields.Name AS [FieldName],HRMS_Fields.Name_CHT AS [FieldName_CHT],
                        HRMS_Fields.Name_EN AS [FieldName_EN],HRMS_Fields.sys_field_name_,HRMS_Fields.Sequence_,
                        0 AS [FDefault],HRMS_Fields.AllowNull AS FAllowNull,2 AS [RightType] 
                        FROM HRMS_Fields 
                        LEFT JOIN hrms_tables B on HRMS_Fields.tableid=B.id AND (HRMS_Fields.ID != B.PrimaryKeyID OR B.PrimaryKeyID IS NULL)
                        INNER JOIN HRMS_TableCategoryMembers  ON HRMS_TableCategoryMembers.TableID=B.ID 
                        WHERE HRMS_Fields.TableID <> '573E2872-9FE7-44D8-BFCA-394332BE3976'/*员工职称表*/
                              AND HRMS_Fields.sys_field_name_ != 'EM_ID' 
                              AND HRMS_Fields.ID NOT IN 
                              ('8B27D948-C2EC-41CD-86EE-2B01FF91F97B'/*录用组织单元ID*/
                              )";
                }
                return sql;
            }
        }

        /// <summary>
        /// 获取指定员工的指定字段相关属性权限
        /// </summary>
        private string FieldRightSql
        {
            get
            {
                // Merges direct employee grants with grants from non-deleted schemes owned by the
                // employee, by a non-deleted position they hold, or by an active org unit whose
                // code prefixes their unit's code (LIKE code+'%'). GROUP BY keeps the highest
                // right per field: a direct 1 and a scheme 2 give 2.
                return @"SELECT Fr.FieldID as FieldID,max(Fr.rightType) as rightType
                        FROM (
                        SELECT FieldID,rightType from HRMS_EmployeeRight_Field where em_id=@empID
                        UNION
                        SELECT DISTINCT hdf.FFieldID as FieldID,hdf.FRightType as rightType from HRMS_DataRightScheme_Field hdf 
                        join (SELECT hdo.schemaid as SchemaId
                        FROM hm_employees hm
	                        join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
	                        join org_position op on op.id = ope.positionid and op.isdelete=0
	                        join org_unit ou on ou.id = op.unitid and ou.statusid=1 
	                        join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') 
                        or (hdo.ownerid =op.id and hdo.ownertype='position'))
	                        WHERE hdo.schemaid is not null and hm.EM_ID = @empID
                        UNION
                        SELECT hou.schemaid as SchemaId
                        FROM hm_employees hm
	                        join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
	                        join org_position op on op.id = ope.positionid and op.isdelete=0
	                        join org_unit ou on ou.id = op.unitid and ou.statusid=1 
	                        join (SELECT a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id 
                        and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
	                        WHERE hou.schemaid is not null and hm.EM_ID = @empID) hs 
                        on hs.SchemaID = hdf.FSchemeID
                        INNER JOIN HRMS_DataRightScheme hd on hdf.FSchemeID = hd.FID And hd.FIsDeleted = 0
                        ) Fr  GROUP BY Fr.FieldID ";
            }
        }

        /// <summary>
        /// 一对一表获取Sql语句
        /// </summary>
        private string SingleTableSql
        {
            get
            {
                string sql = null;
                // With rights on, tables need a positive table right and membership in both
                // category 6E1D1B8A and the single-row category A0BD2295. With rights off, the
                // single-row category alone suffices, minus table 573E2872.
                if (this.IsEnableDataRight())
                {
                    sql = string.Format(@" SELECT ht.ID AS [TableID],ht.Name AS [TableName],ht.Name_CHT AS [TableName_CHT],
                    ht.Name_EN AS [TableName_EN],ht.sys_table_name,ht.FSequence  
                    FROM HRMS_TABLES ht
                    INNER JOIN
                    (             
                         {0}
                    )hrt ON hrt.tableid = ht.id 
                        JOIN HRMS_TableCategoryMembers htcmA ON htcmA.tableid = ht.id 
                        AND htcmA.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'--人事信息表
                        JOIN HRMS_TableCategoryMembers htcmB ON htcmB.tableid = hrt.tableid 
                        AND  htcmB.CategoryID='A0BD2295-E955-488E-AE6B-974918722F77'", TableRightSql);
                }
                else
                {
                    sql = @"--单行表信息获取
                        SELECT ht.ID AS [TableID],ht.Name AS [TableName],ht.Name_CHT AS [TableName_CHT],
                        ht.Name_EN AS [TableName_EN],ht.sys_table_name,ht.FSequence  
                        FROM HRMS_TABLES ht
                        JOIN HRMS_TableCategoryMembers htcmB ON htcmB.tableid = ht.ID 
                        AND  htcmB.CategoryID='A0BD2295-E955-488E-AE6B-974918722F77'/*一对一员工信息表*/
                        AND ht.ID <> '573E2872-9FE7-44D8-BFCA-394332BE3976' /*员工职称表*/";
                }
                // Appended to either branch; filters out tables flagged IsView.
                sql += "WHERE ht.IsView=0 ";
                return sql;
            }
        }

        /// <summary>
        /// 获取多行表所有的表获取数据
        /// </summary>
        private string GetMultiTableSql(Guid typeID)
        {
            StringBuilder sb = new StringBuilder();

            // Same two-branch pattern as SingleTableSql, but for the one-to-many category
            // 3D8926E5.
            if (this.IsEnableDataRight())
            {
                sb.AppendFormat(@"--多行表信息获取
                         SELECT ht.ID AS [TableID],ht.Name AS [TableName],ht.Name_CHT AS [TableName_CHT],
                            ht.Name_EN AS [TableName_EN],ht.sys_table_name,ht.FSequence  
                            FROM HRMS_TABLES ht
                            INNER JOIN
                            (             
                                 {0}
                            )hrt ON hrt.tableid = ht.id 
                                JOIN HRMS_TableCategoryMembers htcmA ON htcmA.tableid = ht.id 
                                AND htcmA.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'--人事信息表
                                JOIN HRMS_TableCategoryMembers htcmB ON htcmB.tableid = hrt.tableid 
                                AND  htcmB.CategoryID='3D8926E5-AF3E-4F51-82F8-8665FAA2488D'/*一对多员工信息表*/ ", TableRightSql);
            }
            else
            {
                sb.Append(@"--多行表信息获取
                        SELECT ht.ID AS [TableID],ht.Name AS [TableName],ht.Name_CHT AS [TableName_CHT],
                        ht.Name_EN AS [TableName_EN],ht.sys_table_name,ht.FSequence  
                        FROM HRMS_TABLES ht
                        JOIN HRMS_TableCategoryMembers htcmB ON htcmB.tableid = ht.ID 
                        AND  htcmB.CategoryID='3D8926E5-AF3E-4F51-82F8-8665FAA2488D'/*一对多员工信息表*/ ");
            }
            // AppendLine ends each piece with a newline. That matters because the SQL "--"
            // comments would otherwise comment out the next appended text, including the closing
            // parenthesis.
            sb.AppendLine(@"WHERE ht.IsView=0 AND ht.ID NOT IN (
                    '0597D86F-4EBF-475D-9E99-B210BBADF0D2', --兼职信息表
                    'ABDBF650-145C-40E6-A683-E62359185E0A',         --员工合同表
                    '95526CA7-4FDB-4584-9138-BC7715938274',         --职员附件表
                    '9362F665-2E14-4904-8665-6DDA7528B898'        --员工能力素质表 ");
            if (typeID.ToString().ToUpper()== BATCH_EDIT_EMPLOYEE_TYPE)
            {
                // Begins with a comma so it continues the NOT IN list opened above; only batch
                // edit excludes these two tables.
                sb.AppendLine(@", 'E013AE15-5ED6-404E-A862-FF1E9230434F', --离职员工面谈记录卡 
                                  '141409EB-92D7-43ED-A2B7-60DE79DAFE10' --员工任职历史 ");
            }
            // Closes the NOT IN list for both cases and orders tables by FSequence, then name.
            sb.AppendLine(@" ) ORDER BY ht.FSequence,ht.Name ");
            return sb.ToString();
        }

        /// <summary>
        /// 获取指定员工的指定表相关属性
        /// </summary>
        private string TableRightSql
        {
            get
            {
                // Same owner resolution as FieldRightSql, but for tables. Both parts keep only
                // rights above 0, and the highest right per table wins.
                return @"SELECT rt.tableid,max(rt.rightType) AS RightType 
                            FROM (SELECT tableid,rightType from HRMS_EmployeeRight_Table 
	                                 WHERE rightType > 0 AND EM_ID = @empID
	                             UNION
	                                 SELECT DISTINCT hdt.FTableID as tableid,hdt.FRightType as rightType 
	                                 FROM HRMS_DataRightScheme_Table hdt 
	                                    JOIN (SELECT hdo.schemaid as SchemaId
					                               FROM hm_employees hm
					                               JOIN org_position_employee ope ON ope.emid=hm.EM_ID and hm.status=1
					                               JOIN org_position op ON op.id = ope.positionid and op.isdelete=0
					                               JOIN org_unit ou ON ou.id = op.unitid and ou.statusid=1 
					                               JOIN HRMS_DataRightSchema_Owner hdo ON ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') 
					                               OR (hdo.ownerid =op.id and hdo.ownertype='position'))
					                               WHERE hdo.schemaid is not null and hm.EM_ID = @empID
					                             UNION
						                               SELECT hou.schemaid as SchemaId
						                               FROM hm_employees hm
						                               JOIN org_position_employee ope ON ope.emid=hm.EM_ID and hm.status=1
						                               JOIN org_position op ON op.id = ope.positionid and op.isdelete=0
						                               JOIN org_unit ou ON ou.id = op.unitid and ou.statusid=1 
						                               JOIN (select a.*,b.code from HRMS_DataRightSchema_Owner a JOIN org_unit b 
						                               ON a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou ON ou.code like hou.code+'%'
						                               where hou.schemaid is not null and hm.EM_ID = @empID
						                             ) hs ON hs.SchemaID = hdt.FSchemeID
	                                    INNER JOIN HRMS_DataRightScheme hd ON hdt.FSchemeID = hd.FID And hd.FIsDeleted = 0
                                      WHERE hdt.FRightType > 0) AS rt Group by rt.tableid";
            }
        }

        /// <summary>
        /// 新增员工不进行处理的固定字段
        /// </summary>
        private string NewEmpFixedFieldSubSql
        {
            get
            {
                // Starts with " And" so it can follow FieldSql's WHERE clause. In
                // AndNoNullFieldsForNewEmp it follows the HRMS_NewEmpSetting join instead,
                // becoming part of that join condition.
                return @"
 And HRMS_Fields.ID Not In( 
'B6A68988-EC02-4397-A650-1FA54F4DBEB4',--身份证号码
'8BB8F360-7599-4768-B678-EDD447FA4B28',	--出生日期
'CB25FACB-5849-47AB-8142-CDD91F1FA3A3',	--姓名
'9AF80184-3E19-4A05-AF69-37802AA6ADF0',	--性别
'DA7DC23B-441F-493E-AA4D-B51BAD2E784D',--护照号码
'B6A68988-EC02-4397-A650-1FA54F4DBEB4',--身份证号码IDCardID
'A4AE6646-46FD-4501-89AB-450DAFE150F3',	--账号
'42B004ED-E015-4B48-8B5D-26C7A598225C',	--所属面试ID
'46AADBBE-A802-481F-8CBA-9230D4C64F16',	--员工类别
'8762B980-A695-4C87-8BF3-B21060D8C920',	--入司日期
'44879B49-3073-4331-B6AD-02777D27C211',	--加入本集团日期
'C1647046-78CA-48D8-9DFA-08C88776E1B1',	--加入本部门日期
'63405BD7-BC77-4496-B27F-D1D7AC5E2799',	--再次入集团日期
'0314703F-843C-46F1-8887-DF363372523A',	--担任本职位日期
'21A912B3-0BE1-4771-A1A8-0A497101D05F', --照片内容
'CA0EBD54-318F-4F71-BC4E-E3A726BD2A1D', --Email地址
'AC875681-330F-4C8F-95F4-DAE175884A1E', --职位名称
'6FB934F9-7260-4DB6-AB3E-EF79EA3E25B3', --组织单元名称
'17228F52-5217-4A39-92FD-9B5456760758', -- 组织单元全称
'BA67FADA-E67A-46AF-9E02-CB5D0CD13281',	--职级
'9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4', --FReviewStartDate,试用考察期开始日期
'D7B78689-E622-4D1D-A2D9-37858DD3E35F', --FReviewEndDate,试用考察期转正日期
'EC78C84E-006E-4B90-9D03-7B59F89340D9', --同步工资生效日期
'C5D5AEE2-56A5-4607-901D-33A1383E64B9', --是否为后备人才
'BAB07409-E2C1-441B-A187-4A501C20E9D6'  --薪酬标准分类
)
";
            }
        }
        #endregion

        /// <summary>
        /// 获取员工对指定字段的权限
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="fieldID">字段标识ID</param>
        /// <returns></returns>
        public FieldRihtType GetFieldRightForEmp(Guid empID, Guid fieldID)
        {
            // Builds the same field list as GetDefaultScheme, including the forced special rights,
            // but without the new-employee merge.
            string sql = this.FieldSql;
            DataTable fieldRightInfo = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                sql,
                DbUtils.MakeGuidInParam("@empID", empID));
            this. HandleSpecalMultiTable(fieldRightInfo);//对于特殊需求的多行表进行处理
            // Only the first row is read when several match; a field the employee cannot see
            // returns FieldRihtType.None.
            DataRow[] rows = fieldRightInfo.Select(string.Format("ID = '{0}'", fieldID.ToString()));
            if (rows.Length>0)
            {
                // Convert.ToInt32 accepts any numeric column type for RightType.
                return (FieldRihtType)Convert.ToInt32(rows[0]["RightType"]);
            }
            return FieldRihtType.None;
        }

        #endregion

        #region 合并员工信息数据行

        #region 获取员工的多行表结构

        /// <summary>
        /// 合并方案信息到多行表
        /// </summary>
        /// <param name="schemeMultiGroupList"></param>
        /// <returns></returns>
        public DataSet GetMergeMultiGroup(Guid empID,Guid typeID,
            List<Kingdee.K3.HR.Common.Model.DynamicMaintainScheme.SchemeMultiGroup> schemeMultiGroupList)
        {
            DataSet ds = new DataSet();
            //获取方案信息内容
            DataTable origin = this.GetOriginMultiGroup(empID,typeID);
            // Renamed, then detached from its loading DataSet so that ds.Tables.Add(origin) below
            // can succeed.
            origin.TableName = "MultiGroupTable";
            //原始表设置
            origin.DataSet.Tables.Remove(origin);
            StringBuilder sb = new StringBuilder();
            // Builds an IN list from every visible table. For two tables this gives " AND B.ID IN
            // ( 'a','b',", and the Replace turns the last comma into ")".
            sb.Append(" AND B.ID IN ( ");
            foreach (DataRow item in origin.Rows)
            {
                sb.AppendFormat("'{0}',", item["TableID"]);
            }
            // When origin is empty, the trailing space of " AND B.ID IN ( " is replaced instead;
            // that string is then never used, because of the row-count check below.
            sb.Replace(",", ")", sb.Length - 1, 1);

            //原始字段的sql语句
            string sql;
            //先获取原始所有表字段
            StringBuilder fieldSb = new StringBuilder();
            fieldSb.Append(this.FieldSql);
            // With no visible one-to-many tables, no table filter is applied and every field
            // FieldSql returns is loaded.
            if (origin.Rows.Count > 0)
            {
                fieldSb.AppendFormat(" {0} ORDER BY HRMS_Fields.Sequence_", sb.ToString());
            }
            else
            {
                fieldSb.Append(" ORDER BY HRMS_Fields.Sequence_");
            }
            sql = fieldSb.ToString();
            DataTable detailSource = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataTable(
                                    sql,
                                    new IDbDataParameter[] { DbUtils.MakeGuidInParam("@empID", empID) });
            // Forces the fixed rights before rows are checked and sorted.
            this.HandleSpecalMultiTable(detailSource);//处理特殊多行表
            detailSource.TableName = "MultiDetailTable";
            //原始表设置
            detailSource.DataSet.Tables.Remove(detailSource);

            // Added after loading so that every field starts unchecked.
            DataColumn checkColumn = new DataColumn("FChecked");
            checkColumn.DataType = Type.GetType("System.Boolean");
            checkColumn.DefaultValue = false;
            detailSource.Columns.Add(checkColumn);
            //选中初始所有条目
            DataRow[] groupRows = null;
            DataRow[] findRows = null;//查找行
            foreach (SchemeMultiGroup group in schemeMultiGroupList)
            {
                // A scheme group is applied only if exactly one visible table matches. Groups for
                // tables without rights are skipped along with all their details.
                if ((groupRows = origin.Select(string.Format("TableID = '{0}'", group.TableID))).Length==1)
                {
                    groupRows[0]["FChecked"] = true;
                    //设置顺序
                    groupRows[0]["FSequence"]=group.Sequence;

                    //将字段都选中
                    foreach (SchemeMultiDetail detail in group.SchemeMultiDetailList)
                    {
                        // Fields must match exactly one row; the scheme's sequence then replaces
                        // the field's own Sequence_.
                        if ((findRows = detailSource.Select(string.Format("ID = '{0}'", detail.FieldID))).Length == 1)
                        {
                            findRows[0]["FChecked"] = true;
                            //设置font顺序
                            findRows[0]["Sequence_"]=detail.Sequence;
                        }
                    }
                }
            }
            //保证默认选中必选项，方便对新增员工进行处理
            foreach (DataRow item in detailSource.Rows)
            {
                // Required fields are checked even when the scheme omits them, so new-employee
                // forms always include them.
                if(item["FAllowNull"].ToString().ToLower() == "false"){
                    item["FChecked"] = true;
                }
            }
            //排序处理
            DataView dv = detailSource.DefaultView;
            // Checked fields come first, then scheme or field sequence, then name. ToTable creates
            // a new detached table under the same name.
            dv.Sort = "FChecked DESC,Sequence_,FieldName";
            detailSource = dv.ToTable("MultiDetailTable");

            // Applied after the sort and before both tables are added; the Locale affects later
            // string comparison in them.
            CultureInfo ci = ClientGroup.GetCurrent().Session.CultureInfo;
            origin.Locale = ci;
            detailSource.Locale = ci;
            //添加数据表
            ds.Tables.Add(detailSource);
            //组排序
            DataView dv2 = origin.DefaultView;
            // Tables chosen in the scheme sort first, in scheme sequence; the rest follow by their
            // own FSequence and name.
            dv2.Sort = "FChecked DESC,FSequence,TableName";
            origin = dv2.ToTable("MultiGroupTable");

            ds.Tables.Add(origin);
            //添加关系
            DataRelation relation = new DataRelation("MuiltGroup", origin.Columns["TableID"], detailSource.Columns["TableID"], false);//msdn文档中有说明，重复键关系
            ds.Relations.Add(relation);
            return ds;
        }
        #endregion
        #endregion
    }
}
