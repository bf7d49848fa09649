/*
 * Manages data-right schemes and their child rows. It creates, copies, renames, soft-deletes and
 * lists scheme rows in HRMS_DataRightScheme, and keeps membership rows (employee, position or org
 * unit) in HRMS_DataRightSchema_Owner. It also keeps per-table and per-field right types (0, 1 or
 * 2) in HRMS_DataRightScheme_Table and HRMS_DataRightScheme_Field, and answers what an employee
 * linked through HRMS_DataRightScheme_Employee may view or edit. Each method runs its own
 * statements through DbUtils with positional '?' placeholders, so parameters must be added in
 * exactly the order the placeholders appear. Most write methods report their outcome as a string:
 * a ResultEnum name, sometimes prefixed by an id and '|', or an exception message. Most queries
 * return a DataTable, or null on failure.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Kingdee.K3.HR.Common.Log;
using Kingdee.ERP.HRMS.Data;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    /// <summary>
    /// Stateless apart from the Result status; none of the methods below read or write it, so
    /// callers set and read Result themselves.
    /// </summary>
    public class DataRightScheme
    {
        //方案的操作状态
        private ResultEnum result;
             
        public DataRightScheme()
        {
            // A new instance reports Success until a caller assigns another value.
            result = ResultEnum.Success;
        }

        #region 返回值
        //方案的操作状态
        public ResultEnum Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }
        #endregion

        //字符串参数
        private static IDbDataParameter MakeStringParam(string value)
        {
            // Null becomes an empty string, and Math.Max keeps the declared size at 1 or more: ""
            // gets size 1, "A01" gets size 3.
            string text = value ?? string.Empty;
            return DbUtils.MakeNVarCharInParam("", text, Math.Max(text.Length, 1));
        }

        //字符串参数列表
        private static IDbDataParameter[] MakeStringParams(string[] values)
        {
            // One parameter per element, in array order, so the result lines up with
            // MakePlaceholders(values.Length) in an IN list.
            IDbDataParameter[] parameters = new IDbDataParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                parameters[i] = MakeStringParam(values[i]);
            }
            return parameters;
        }

        //参数占位符列表
        private static string MakePlaceholders(int count)
        {
            // Builds a comma-separated list of '?' marks, e.g. count 3 gives "?,?,?" and count 0
            // gives an empty string; the callers pass lengths of String.Split results, which are
            // at least 1.
            StringBuilder placeholders = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                {
                    placeholders.Append(",");
                }
                placeholders.Append("?");
            }
            return placeholders.ToString();
        }

        //新增方案
        public string AddScheme(string number, string name, string note)
        {
            // Returns "FID|Success" on success, or "|NumberExist", "|NameExist" or
            // "|SQLExecuteFailed" with an empty id part. The two duplicate checks sit outside the
            // try, so a database error there reaches the caller as an exception.
            DataTable dt = new DataTable();
            string sqlText = "select * from HRMS_DataRightScheme where FNumber = ? and FIsDeleted=0 ";
            // Only non-deleted schemes count, so a soft-deleted scheme's number can be reused.
            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(number));

            if(dt.Rows.Count>0)
            {
                return "|" + ResultEnum.NumberExist.ToString();
            }

            sqlText = "select * from HRMS_DataRightScheme where FName = ? AND FIsDeleted=0 " ;
            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(name));

            if (dt.Rows.Count > 0)
            {
                return "|" + ResultEnum.NameExist.ToString();
            }
   
            try
            {
                sqlText = @"insert HRMS_DataRightScheme ([FID],[FNumber],[FName],[FNote]) 
				 values(newid(),?,?,?)
				";
                // These parameters read number.Length and name.Length directly, so a null number
                // or name throws here and is reported by the catch as SQLExecuteFailed.
                DbUtils.RunCommand(sqlText, DbUtils.MakeNVarCharInParam("", number, number.Length), DbUtils.MakeNVarCharInParam("", name, name.Length), DbUtils.MakeTextInParam("", note));

                //查询出刚添加的方案的id
                sqlText = "select * from HRMS_DataRightScheme where FNumber = ? AND FIsDeleted=0 ";
                // The FID comes from newid() inside the database, so it is read back by number;
                // this finds the new row because the check above rejected a number already used by
                // a non-deleted scheme.
                DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(number));
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0]["FID"].ToString() + "|" + ResultEnum.Success.ToString();
                }
                else
                {
                    return "|" + ResultEnum.SQLExecuteFailed.ToString();
                }

            }
            catch
            {
                return "|" + ResultEnum.SQLExecuteFailed.ToString();
            }

        }

        //另存方案
        public string SchemeSaveAs(string schemeid, string number, string name, string note)
        {
            // Creates a new scheme and copies the source scheme's table and field rights into it.
            // Returns plain "Success" with no id, a "|NumberExist" or "|NameExist" string, or the
            // exception message on failure.
            DataTable dt = new DataTable();
            string sqlText = "select * from HRMS_DataRightScheme where FNumber = ?  AND FIsDeleted=0 ";
            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(number));

            if (dt.Rows.Count > 0)
            {
                return "|" + ResultEnum.NumberExist.ToString();
            }

            sqlText = "select * from HRMS_DataRightScheme where FName = ?";
            // Unlike the number check above, this name check has no FIsDeleted filter, so a name
            // held by a soft-deleted scheme still returns NameExist.
            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(name));

            if (dt.Rows.Count > 0)
            {
                return "|" + ResultEnum.NameExist.ToString();
            }



            //复制方案
            try
            {
                // The id is generated here rather than by newid() so it can be written into the
                // copy statements below without reading the row back.
                Guid newschemeid = Guid.NewGuid();
                sqlText = @"insert HRMS_DataRightScheme ([FID],[FNumber],[FName],[FNote]) 
                                    values(?,?,?,?)";
                DbUtils.RunCommand(sqlText, DbUtils.MakeGuidInParam("FID",newschemeid), DbUtils.MakeNVarCharInParam("", number, number.Length), DbUtils.MakeNVarCharInParam("", name, name.Length), DbUtils.MakeTextInParam("", note));

                //复制表权限
                sqlText = @"insert into HRMS_DataRightScheme_Table(FID,FSchemeID,FTableID,FRightType) 
                                select newid(), '" + newschemeid + @"',FTableID,FRightType
                                        from HRMS_DataRightScheme_Table
										INNER JOIN HRMS_DataRightScheme ON HRMS_DataRightScheme.FID = HRMS_DataRightScheme_Table.FSchemeID And HRMS_DataRightScheme.FIsDeleted = 0
                                        where FSchemeID = ?";
                // The join to HRMS_DataRightScheme copies rows only when the source scheme exists
                // and is not deleted. Otherwise nothing is copied, but the new scheme row stays
                // and the method still reports Success.
                DbUtils.RunCommand(sqlText, MakeStringParam(schemeid));

                //复制字段权限
                sqlText = @"insert into HRMS_DataRightScheme_Field(FID,FSchemeID,FFieldID,FRightType)
                                select newid(), '" + newschemeid + @"',FFieldID,FRightType
                                        from HRMS_DataRightScheme_Field
										INNER JOIN HRMS_DataRightScheme ON HRMS_DataRightScheme.FID = HRMS_DataRightScheme_Field.FSchemeID And HRMS_DataRightScheme.FIsDeleted = 0
                                        where FSchemeID = ?";
                // Same pattern as the table copy: each source field-right row gets a new FID and
                // the new scheme id while keeping FFieldID and FRightType.
                DbUtils.RunCommand(sqlText, MakeStringParam(schemeid));

                LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("新增方案：{0}", "009019054789"), name));

                return ResultEnum.Success.ToString();
            }
            catch(Exception e)
            {
                // Any failure after the scheme insert returns the message, while rows already
                // written by earlier commands remain.
                return e.Message.ToString();
            }
        }       

        //修改方案
        public string ModifyScheme(Guid id, string number, string name, string note)
        {
            // Renames or renumbers scheme id. The result is always prefixed with the id, e.g.
            // "<id>|Success" or "<id>|NameExist".
            DataTable dt = new DataTable();
            // FID <> id excludes the scheme itself, so saving it with its own unchanged number
            // does not count as a clash.
            string sqlText = "select * from HRMS_DataRightScheme where FNumber = ? and FID <> '" + id.ToString() + "' And FIsDeleted = 0 ";
            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(number));

            if (dt.Rows.Count > 0)
            {
                return id.ToString() + "|" + ResultEnum.NumberExist.ToString();
            }

            sqlText = "select * from HRMS_DataRightScheme where FName = ? and FID <> '" + id.ToString() + "' And FIsDeleted = 0 ";
            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(name));

            if (dt.Rows.Count > 0)
            {
                return id.ToString() + "|" + ResultEnum.NameExist.ToString();
            }

            

            try
            {
                // The logging step has its own try so that a missing scheme only produces a
                // warning. A missing scheme leaves GetScheme empty and Rows[0] throws, and the
                // update still runs.
                try
                {
                    //添加日志
                    dt = GetScheme(id);
                    string schemeName = dt.Rows[0]["FName"].ToString();
                    LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("修改方案：{0}", "009019054790"), schemeName));
                }
                catch(Exception err)
                {
                    LogProxy.Warn(err.Message, err);
                }
                // Only non-deleted rows are updated; for a deleted or unknown id no row changes,
                // yet the method still returns "<id>|Success".
                sqlText = "update HRMS_DataRightScheme set FNumber = ?,FName = ?,FNote = ? where FID = '" + id.ToString() + "' And FIsDeleted = 0 ";
                // A null note is sent as an empty text value.
                DbUtils.RunCommand(sqlText, MakeStringParam(number), MakeStringParam(name), DbUtils.MakeTextInParam("", note ?? string.Empty));


                return id.ToString() + "|" + ResultEnum.Success.ToString();
            }
            catch
            {
                return id.ToString() + "|" + ResultEnum.SQLExecuteFailed.ToString();
            }
        }

 

        //删除方案
        public string DeleteScheme(Guid id)
        {
            // Soft delete: the row is flagged FIsDeleted = 1 and its table, field and owner rows
            // are left in place. Queries that join on FIsDeleted = 0 then ignore those rows.
            // Deleting an already-deleted or unknown id also returns Success.
            try
            {
                string sqlText = "update HRMS_DataRightScheme set FIsDeleted = 1 where FID = '" + id.ToString() + "' And FIsDeleted = 0 ";
                DbUtils.RunCommand(sqlText);

                return ResultEnum.Success.ToString();
            }
            catch
            {
                return ResultEnum.SQLExecuteFailed.ToString();
            }
        }

        //获得方案列表
        public DataTable GetSchemeList()
        {
            DataTable dt = new DataTable();
            // Non-deleted schemes only, sorted by FNumber.
            string sqlText = "Select * from HRMS_DataRightScheme where FIsDeleted = 0 order by FNumber";

            DbUtils.RunSelectCommand(sqlText, out dt);

            return dt;
        }

        //按照方案的id查询
        public DataTable GetScheme(Guid id)
        {
            DataTable dt = new DataTable();
            // Returns an empty table when the id is unknown or soft-deleted; ModifyScheme relies
            // on that only for its log line.
            string sqlText = "Select * from HRMS_DataRightScheme where FID = '" + id.ToString() + "' and FIsDeleted = 0 ";

            DbUtils.RunSelectCommand(sqlText, out dt);

            return dt;
        }

        //新增方案成员
        public string AddSchemaUser(string schemaID, string OwnerIDs, string OwnerType)
        {
            // OwnerIDs is a comma-separated id list and OwnerType one of "employee", "position" or
            // "orgunit". Matching rows are deleted first and then re-inserted, so adding an
            // existing member does not create a second row. Split does not trim, so "a, b" keeps
            // the leading space on " b", and a repeated id such as "a,a" inserts two rows.
            try
            {
                StringBuilder sql=new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                string[] OwnerIDList = OwnerIDs.Split(',');

                string placeholders = MakePlaceholders(OwnerIDList.Length);

                // The delete and all inserts are sent as one newline-separated batch in a single
                // RunCommand call.
                sql.Append("Delete from HRMS_DataRightSchema_Owner where schemaID = ? and OwnerType = ? and OwnerID in (" + placeholders + ")");
                parameters.Add(MakeStringParam(schemaID));
                parameters.Add(MakeStringParam(OwnerType));
                // Parameter order must follow the batch text: schemaID, OwnerType, then every id
                // for the IN list, then three per insert. For "a,b" that is 2 + 2 + 6 = 10
                // parameters.
                parameters.AddRange(MakeStringParams(OwnerIDList));
                sql.Append("\n");
                for(int i=0;i<OwnerIDList.Length;i++)
                {
                    sql.Append("Insert into HRMS_DataRightSchema_Owner(ID,SchemaID,OwnerID,OwnerType) values(newid(),?,?,?)");
                    parameters.Add(MakeStringParam(schemaID));
                    parameters.Add(MakeStringParam(OwnerIDList[i]));
                    parameters.Add(MakeStringParam(OwnerType));
                    sql.Append("\n");
                }
                DbUtils.RunCommand(sql.ToString(), parameters.ToArray());

                string strSql = "";

                // The type is matched case-insensitively only for this name lookup; the stored
                // OwnerType is the string exactly as passed. Any other type leaves strSql empty.
                switch (OwnerType.ToLower())
                {
                    case "employee":
                        strSql = @"SELECT Name FROM HM_EMPLOYEES 
                                      WHERE EM_ID in (" + placeholders + ")";
                        break;
                    case "position":
                        strSql = @"SELECT U.fullname + '/' + p.name AS Name from Org_Position p
                                      INNER JOIN org_unit u on p.unitid = u.id
                                      WHERE p.ID in (" + placeholders + ")";
                        break;
                    case "orgunit":
                        strSql = @"SELECT FullName AS Name FROM org_unit 
                                      WHERE ID in (" + placeholders + ")";
                        break;
                }
                DataTable dt;
                // The membership rows are already written at this point, so a failure in this
                // lookup returns the exception message even though the members were saved.
                DbUtils.RunSelectCommand(strSql, out dt, MakeStringParams(OwnerIDList));

                // One log entry per resolved name; ids that match no employee, position or unit
                // are saved but not logged.
                foreach (DataRow row in dt.Rows)
                {
                    string name = row["Name"].ToString();

                    LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("增加方案成员：{0}", "009004054792"), name));  
                }
                return ResultEnum.Success.ToString();
            }
            catch(Exception e)
            {
                return e.Message.ToString();
            }
        }

        //删除方案成员
        public string DeleteSchemaUser(string IDs)
        {
            // IDs are HRMS_DataRightSchema_Owner row ids (O.ID), not owner ids. Names are read
            // before the delete because the joins would find nothing afterwards.
            try
            {
                string[] IDList = IDs.Split(',');
                string placeholders = MakePlaceholders(IDList.Length);
                string strSql = "";
                // Each of the three UNION branches has its own IN list, and UNION drops repeated
                // names, so two members with the same display name are logged once.
                strSql = @"SELECT Name FROM HM_EMPLOYEES E
                                      INNER JOIN HRMS_DataRightSchema_Owner O ON E.EM_ID = O.OwnerID
                                      WHERE O.ID in (" + placeholders + @") AND O.OwnerType = 'employee' UNION ";
                strSql += @"SELECT U.fullname + '/' + p.name AS Name from Org_Position p
                                      INNER JOIN org_unit u on p.unitid = u.id 
                                      INNER JOIN HRMS_DataRightSchema_Owner O ON p.ID = O.OwnerID
                                      WHERE O.ID in (" + placeholders + @") AND O.OwnerType = 'position' UNION ";
                strSql+= @"SELECT FullName AS Name FROM org_unit  E
                                      INNER JOIN HRMS_DataRightSchema_Owner O ON E.ID = O.OwnerID
                                      WHERE O.ID in (" + placeholders + @") AND O.OwnerType = 'orgunit'";
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                // The id list is added three times, once per branch, in branch order; two ids give
                // six parameters.
                parameters.AddRange(MakeStringParams(IDList));
                parameters.AddRange(MakeStringParams(IDList));
                parameters.AddRange(MakeStringParams(IDList));
                DataTable dt;
                DbUtils.RunSelectCommand(strSql, out dt, parameters.ToArray());

                foreach (DataRow row in dt.Rows)
                {
                    string name = row["Name"].ToString();

                    LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("删除方案成员：{0}", "009004054794"), name));   
                }

                // The same placeholder string is reused for the single IN list of the delete, with
                // one copy of the ids.
                string sqlText = "Delete from HRMS_DataRightSchema_Owner where id in( " + placeholders + ")";
                DbUtils.RunCommand(sqlText, MakeStringParams(IDList));


                return ResultEnum.Success.ToString();
            }
            catch(Exception e)
            {
                return e.Message.ToString();
            }
        }

        //查询方案成员
        public DataTable GetSchemaUserList(string schemaID)
        {
            // Lists the members of a scheme with a localized type label and a display path:
            // unit/position/name for employees, unit/position for positions, the unit full name
            // for units.
            DataTable dt;
            string sqlText;

            // The employee branch needs an active employee (status = 1) with a primary position
            // that is not deleted, in a unit with StatusID = 1. Members failing any join are left
            // out of the list while their rows remain.
            sqlText = @"SELECT hdo.ID,hdo.OwnerID,'" + HRResource.GetResource("职员", "009004026724") + @"' as OwnerType,ou.FullName+'/'+op.Name+'/'+hm.Name as Owner
                            FROM HRMS_DataRightSchema_Owner hdo
							INNER JOIN hm_employees hm on hdo.OwnerID = hm.EM_ID and hm.status=1
							INNER JOIN  ORG_Position_Employee ope ON ope.EmID = hm.EM_ID AND ope.IsPrimary = '1'
							INNER JOIN  ORG_Position op ON op.ID = ope.PositionID and isdelete = 0
							INNER JOIN  ORG_Unit ou ON op.UnitID = ou.ID AND ou.StatusID = 1
							WHERE hdo.SchemaID = ? and OwnerType = 'employee'
                        Union
                        SELECT hdo.ID,hdo.OwnerID,'" + HRResource.GetResource("职位", "009004025544") + @"' as OwnerType,ou.FullName+'/'+op.Name as Owner
                            FROM HRMS_DataRightSchema_Owner hdo
							INNER JOIN  ORG_Position op ON op.ID = hdo.OwnerID and isdelete = 0
							INNER JOIN  ORG_Unit ou ON op.UnitID = ou.ID AND ou.StatusID = 1
							WHERE hdo.SchemaID = ? and OwnerType = 'position'
                        Union
                        SELECT hdo.ID,hdo.OwnerID,'" + HRResource.GetResource("组织单元", "009004026725") + @"' as OwnerType,ou.FullName as Owner
                            FROM HRMS_DataRightSchema_Owner hdo
							INNER JOIN  ORG_Unit ou ON hdo.OwnerID = ou.ID AND ou.StatusID = 1
							WHERE hdo.SchemaID = ? and OwnerType = 'orgunit'";
            // Appended after the last branch, this ORDER BY sorts the whole union, first by the
            // localized label and then by Owner.
            sqlText += @"ORDER BY OwnerType, Owner";

            // One schemaID parameter for each of the three branches, in branch order.
            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemaID), MakeStringParam(schemaID), MakeStringParam(schemaID));

            return dt;
        }

        //查询方案所要分配的表
        public DataTable GetSchemeTableList(string schemeID)
        {
            try
            {
                DataTable dt;

                // Every eligible table is listed through the left join, with a null ID and
                // FRightType when the scheme has no row for it. ViewRight is the "yes" resource
                // for the four listed table ids whatever their right; otherwise it follows
                // FRightType. For example null or 0 gives No/No, 1 gives Yes/No and 2 gives
                // Yes/Yes for ViewRight/EditRight. Eligible tables belong to the listed category
                // and are neither views nor locked, plus the one listed table in that category.
                string sqlText = @"Select b.FID as ID, d.Name as CategoryName, a.ID as TableID, a.name, sys_table_name, 
								case  when a.ID = 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F' or a.ID = '261D3997-F993-4AA8-A349-6D79A5F8B0FD' or a.ID = '66BB2DD9-05EA-4E0D-9592-11FC78D99F77' or a.ID = '88D5C1CD-43AE-430E-B3A8-720F97D559E4' then '" + HRResource.GetResource("是", "009004026723") + @"'
									 when FRightType = 1 or FRightType = 2 then '" + HRResource.GetResource("是", "009004026723") + @"' 
									 when FRightType = 0 or FRightType Is Null then '" + HRResource.GetResource("否", "009004025588") + @"' end as ViewRight,  
								case  when FRightType = 2  then '" + HRResource.GetResource("是", "009004026723") + @"' 
									 when FRightType = 0 or FRightType = 1 or FRightType Is Null then '" + HRResource.GetResource("否", "009004025588") + @"' end as EditRight,a.name_CHT,a.name_EN 
								From HRMS_Tables a 
								left join HRMS_DataRightScheme_Table b on a.id = b.FTableID and b.FSchemeID=?                      
								inner join HRMS_TableCategoryMembers c on  a.id = c.tableid 
								inner join HRMS_TableCategories d on d.id = c.categoryid 
								where (d.id='6E1D1B8A-127D-4F92-AD56-3646A8CF0215' and isview<>1 and islocked<>1)
								or (a.id='95526CA7-4FDB-4584-9138-BC7715938274' and d.id='6E1D1B8A-127D-4F92-AD56-3646A8CF0215')  
								order by a.FSequence
								";

                DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID));

                return dt;
            }
            catch
            {
                // Any failure returns null rather than throwing, so callers must check for null.
                return null;
            }
        }

        //查询方案所要分配的表
        public DataTable GetSchemeTables(string schemeID)
        {
            try
            {
                DataTable dt;

                // Raw rights rows for the scheme with no deleted-scheme filter; null on failure.
                string sqlText = "Select * from HRMS_DataRightScheme_Table where FSchemeID=?";

                DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID));

                return dt;
            }
            catch
            {
                return null;
            }
        }

        //查询方案所要分配的字段
        public DataTable GetSchemeFields(string schemeID)
        {
            try
            {
                DataTable dt;

                // Raw field-right rows for the scheme with no deleted-scheme filter; null on
                // failure.
                string sqlText = "Select * from HRMS_DataRightScheme_Field where FSchemeID=?";

                DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID));

                return dt;
            }
            catch
            {
                return null;
            }
        }

        //查询表所在方案的字段list
        public DataTable GetSchemeFieldList(string schemeID, string tableID)
        {
            try
            {
                DataTable dt;
                string sqlText;
                // The scheme condition sits in the ON clause of the left join, so every field of
                // the table is returned in Sequence_ order. Fields without a row for this scheme
                // have null FID and RightType.
                sqlText = @"select b.FID,a.id as FieldID,a.name,a.sys_field_name_,b.FRightType as RightType,b.FSchemeID,a.islocked,a.name_cht,a.name_en from HRMS_Fields a
							left  join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ?";
                sqlText += " order by a.Sequence_";

                DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID), MakeStringParam(tableID));
                return dt;
            }
            catch
            {
                return null;
            }
        }

        //按照id更新方案的表权限
        public string UpdateSchemeRightForTable(string id, int rightType)
        {
            try
            {
                // The right is embedded as a quoted literal, e.g. 2 becomes '2', and the row is
                // found by its own FID rather than by scheme and table.
                string sqlText = "update HRMS_DataRightScheme_Table set FRightType = '" + rightType + "' where FID = ?";
                DbUtils.RunCommand(sqlText, MakeStringParam(id));

                return ResultEnum.Success.ToString();
            }
            catch
            {
                return ResultEnum.SQLExecuteFailed.ToString();
            }
        }

        //更新表权限
        public string UpdateSchemeRightForTable(string schemeID, string tableID, int rightType)
        {
            try
            {
                // Upsert by scheme and table: inserts a row when none exists and otherwise updates
                // every row for that pair.
                DataTable dt = new DataTable();
                string sqlText = "SELECT FID FROM HRMS_DataRightScheme_Table WHERE FSchemeID = ? AND FTableID = ?";
                DbUtils.RunSelectCommand(sqlText,out dt, MakeStringParam(schemeID), MakeStringParam(tableID));
                if(dt.Rows.Count==0)
                {
                    // InsertSchemeRightForTable catches its own errors and its returned string is
                    // ignored, so a failed insert still ends in Success here.
                    InsertSchemeRightForTable(schemeID, tableID, rightType);
                }
                else
                {
                       sqlText = "update HRMS_DataRightScheme_Table set FRightType = '" + rightType + "' where FSchemeID = ? and FTableID = ?";
                       DbUtils.RunCommand(sqlText, MakeStringParam(schemeID), MakeStringParam(tableID));
                }
                   
                return ResultEnum.Success.ToString();
            }
            catch
            {
                return ResultEnum.SQLExecuteFailed.ToString();
            }
        }



        //增加方案的表权限
        public string InsertSchemeRightForTable(string schemeid, string tableid, int rightType)
        {
            try
            {
                // Each call adds a new row with its own FID; it does not check for an existing
                // scheme/table row, which is why the upsert above checks first.
                string sqlText = "insert into HRMS_DataRightScheme_Table(FID,FSchemeID,FTableID,FRightType) values(newid(),?,?,'" + rightType + "')";
                DbUtils.RunCommand(sqlText, MakeStringParam(schemeid), MakeStringParam(tableid));
                return ResultEnum.Success.ToString();
            }
            catch
            {
                return ResultEnum.SQLExecuteFailed.ToString();
            }
        }

        //按照id更新方案的字段权限
        public string UpdateSchemeRightForField(string id, int rightType)
        {
            try
            {
                // Updates one field-right row found by its FID.
                string sqlText = "update HRMS_DataRightScheme_Field set FRightType = '" + rightType + "' where FID = ?";
                DbUtils.RunCommand(sqlText, MakeStringParam(id));
                return ResultEnum.Success.ToString();
            }
            catch
            {
                return ResultEnum.SQLExecuteFailed.ToString();
            }
        }

        //更新字段权限
        public string UpdateSchemeRightForField(string schemeID, string tableID, int rightType)
        {
            // Applies a table-level right to the fields of one table in a scheme. When the scheme
            // has no field rows for the table, one row per field is inserted with the given right.
            // Otherwise existing rows change as follows: 0 sets them all to 0, 2 sets them all to
            // 2, and 1 has the rules below. Values other than 0, 1 and 2 change nothing and still
            // return Success.
            DataTable dt;
            string sqlText;
            try
            {
                if (rightType == 0)
                {
                    sqlText = @"select b.FID,a.id as FieldID,a.name,a.sys_field_name_,b.FRightType as RightType,b.FSchemeID,a.islocked,a.name_cht,a.name_en from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ?";

                    DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID), MakeStringParam(tableID));

                    // Rows are inserted only when the scheme has none for this table; if some
                    // exist, fields still lacking a row are not added.
                    if (dt.Rows.Count == 0)
                    {
                        sqlText = "select * from HRMS_Fields where TableID = ?";
                        DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(tableID));
                        if (dt.Rows.Count > 0)
                        {
                            //给该表中的所有字段插入无权限
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                // The field id is embedded as a literal and the right as '0'; only
                                // the scheme id is a parameter.
                                sqlText = "insert into HRMS_DataRightScheme_Field(FID,FSchemeID,FFieldID,FRightType) values(newID(),?,'" + dt.Rows[i]["ID"].ToString() + "','" + 0 + "')";
                                DbUtils.RunCommand(sqlText, MakeStringParam(schemeID));
                            }
                        }
                    }
                    else
                    {
                        //更新方案中的表中的字段为无权限
                        sqlText = @"update HRMS_DataRightScheme_Field set FRightType = 0 where FID IN(select b.FID from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ?)";

                        DbUtils.RunCommand(sqlText, MakeStringParam(schemeID), MakeStringParam(tableID));
                    }
                }
                else if (rightType == 1)
                {

                    sqlText = @"select b.FID,a.id as FieldID,a.name,a.sys_field_name_,b.FRightType as RightType,b.FSchemeID,a.islocked,a.name_cht,a.name_en from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ?";
                    DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID), MakeStringParam(tableID));
                    if (dt.Rows.Count == 0)
                    {
                        sqlText = "select * from HRMS_Fields where TableID = ?";
                        DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(tableID));
                        if (dt.Rows.Count > 0)
                            //给该表中的所有字段插入只读权限
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                sqlText = "insert into HRMS_DataRightScheme_Field(FID,FSchemeID,FFieldID,FRightType) values(newID(),?,'" + dt.Rows[i]["ID"].ToString() + "','" + 1 + "')";
                                DbUtils.RunCommand(sqlText, MakeStringParam(schemeID));
                            }
                    }
                    else
                    {
                        sqlText = @"select b.FID,a.id as FieldID,a.name,a.sys_field_name_,b.FRightType as RightType,b.FSchemeID,a.islocked,a.name_cht,a.name_en from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ? and b.FRightType = 2";
                        DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID), MakeStringParam(tableID));

                        if (dt.Rows.Count > 0)
                        {
                            //更新改表中原来有编辑权限的字段为只读权限
                            sqlText = @"update HRMS_DataRightScheme_Field set FRightType = 1 where FID IN(select b.FID from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ? and b.FRightType = 2)";

                            DbUtils.RunCommand(sqlText, MakeStringParam(schemeID), MakeStringParam(tableID));
                        }
                        else
                        {
                            sqlText = @"select b.FID,a.id as FieldID,a.name,a.sys_field_name_,b.FRightType as RightType,b.FSchemeID,a.islocked,a.name_cht,a.name_en from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ? and b.FRightType = 1";
                            DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID), MakeStringParam(tableID));

                            if (dt.Rows.Count == 0)
                            {

                                // Although the subquery uses a left join, fields without a rights
                                // row give a null FID, so only existing rows are updated.
                                sqlText = @"update HRMS_DataRightScheme_Field set FRightType = 1 where FID IN(select b.FID from HRMS_Fields a
								left  join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
								inner join HRMS_Tables c on a.Tableid = c.id
								where c.id = ?)";

                                DbUtils.RunCommand(sqlText, MakeStringParam(schemeID), MakeStringParam(tableID));
                            }
                        }

                    }
                }
                else if (rightType == 2)
                {
                    sqlText = @"select b.FID,a.id as FieldID,a.name,a.sys_field_name_,b.FRightType as RightType,b.FSchemeID,a.islocked,a.name_cht,a.name_en from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ?";
                    DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID), MakeStringParam(tableID));
                    if (dt.Rows.Count == 0)
                    {
                        sqlText = "select * from HRMS_Fields where TableID = ?";
                        DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(tableID));
                        if (dt.Rows.Count > 0)
                            //给该表中的所有字段插入编辑权限
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                sqlText = "insert into HRMS_DataRightScheme_Field(FID,FSchemeID,FFieldID,FRightType) values(newID(),?,'" + dt.Rows[i]["ID"].ToString() + "','" + 2 + "')";
                                DbUtils.RunCommand(sqlText, MakeStringParam(schemeID));
                            }
                    }
                    else
                    {
                        // Looks for rows that are not already 2, including null rights; if all are
                        // 2, the update is skipped.
                        sqlText = @"select b.FID,a.id as FieldID,a.name,a.sys_field_name_,b.FRightType as RightType,b.FSchemeID,a.islocked,a.name_cht,a.name_en from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ? and (b.FRightType <> 2 or b.FRightType is null)";
                        DbUtils.RunSelectCommand(sqlText, out dt, MakeStringParam(schemeID), MakeStringParam(tableID));

                        if (dt.Rows.Count > 0)
                        {
                            //更新该表中的字段为编辑权限
                            sqlText = @"update HRMS_DataRightScheme_Field set FRightType = 2 where FID IN(select b.FID from HRMS_Fields a
							inner join HRMS_DataRightScheme_Field b on a.id = b.FFieldID And b.FSchemeID = ?
							inner join HRMS_Tables c on a.Tableid = c.id
							where c.id = ?)";

                            // Sets every existing row for this scheme and table to 2, not just the
                            // rows found above.
                            DbUtils.RunCommand(sqlText, MakeStringParam(schemeID), MakeStringParam(tableID));
                        }
                    }
                }
                return ResultEnum.Success.ToString();
            }
            catch
            {
                return ResultEnum.SQLExecuteFailed.ToString();
            }
        }



        //增加方案的字段权限
        public string InsertSchemeeRightForField(string schemeid, string fieldid, int rightType)
        {
            try
            {
                // Adds one field-right row with a new FID, without checking for an existing row
                // for the same scheme and field.
                string sqlText = "insert into HRMS_DataRightScheme_Field(FID,FSchemeID,FFieldID,FRightType) values(newID(),?,?,'" + rightType + "')";
                DbUtils.RunCommand(sqlText, MakeStringParam(schemeid), MakeStringParam(fieldid));
                return ResultEnum.Success.ToString();
            }
            catch
            {
                return ResultEnum.SQLExecuteFailed.ToString();
            }
        }

        //查询员工所属的方案
        public DataTable GetEmployeeScheme(Guid Em_ID)
        {
            // Returns the employee's scheme links, ignoring links to soft-deleted schemes; null on
            // failure.
            try
            {
                DataTable dt;
                string sqlText = @"select hde.* from HRMS_DataRightScheme_Employee hde
									 inner join HRMS_DataRightScheme hd on hd.FID = hde.FDataRightSchemeID And hd.FIsDeleted = 0
								 where hde.FEmployeeID = '" + Em_ID.ToString() + "'";

                DbUtils.RunSelectCommand(sqlText, out dt);

                return dt;
            }
            catch
            {
                return null;
            }
        }

        //查询员工表列表
        public DataTable GetEmployeeFieldList(Guid tableID, Guid Em_ID)
        {
            string sqlText;
            DataTable dt;
            DataTable returnDT;
            try
            {
                // Returns the fields of one table for which the employee has right 1 or 2 through
                // any non-deleted scheme he is linked to; rows with right 0 or null are excluded.
                // A field appears once per matching scheme and once per input-option row.
                // InputOptionID is 'true' when an input option exists and NULL otherwise.
                sqlText = @"select HRMS_Fields.ID, HRMS_Fields.Name, sys_field_name_ AS SysName, DataType, DataLength, HRMS_Fields.TableID, RefFieldID, 
							RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, HRMS_Fields.Built_in, 
							HRMS_Fields.Category, Alias, Sequence_ ,HRMS_Fields.IsLocked,
							'InputOptionID' = CASE  when HRMS_Fields_InputOptions.ID is not null   THEN 'true'								
							WHEN HRMS_Fields_InputOptions.ID is not null THEN 'false'  ELSE NULL END,FRightType as RightType
							from HRMS_DataRightScheme_Employee 
							inner join HRMS_DataRightScheme hd on hd.FID = HRMS_DataRightScheme_Employee.FDataRightSchemeID And hd.FIsDeleted = 0
							inner join HRMS_DataRightScheme_Field on HRMS_DataRightScheme_Employee.FDataRightSchemeID = HRMS_DataRightScheme_Field.FSchemeID
							inner join HRMS_Fields on HRMS_DataRightScheme_Field.FFieldID = HRMS_Fields.ID
							inner join HRMS_Tables on HRMS_Fields.TableID = HRMS_Tables.ID
							left join HRMS_Fields_InputOptions ON HRMS_Fields.ID = HRMS_Fields_InputOptions.FieldID AND HRMS_Fields_InputOptions.ID IS NOT NULL
							where HRMS_DataRightScheme_Employee.FEmployeeID = '" + Em_ID.ToString() + @"' and HRMS_Tables.ID = '" + tableID.ToString() + @"' and HRMS_DataRightScheme_Field.FRightType <> 0 and HRMS_DataRightScheme_Field.FRightType is not null
							ORDER BY HRMS_Fields.Sequence_";

                DbUtils.RunSelectCommand(sqlText, out dt);

                returnDT = dt;
            }
            catch
            {
                returnDT = null;
            }

            // Null signals a query failure, while an empty table means the employee has no visible
            // fields in that table.
            return returnDT;
        }

       

 

        /// <summary>
        /// True when at least one non-deleted scheme linked to the employee gives the table right
        /// 2. There is no try here, so database errors propagate to the caller.
        /// </summary>
        public bool HasUpdateRightForTable(Guid tableid, Guid employeeID)
        {
            string sqlText = @"
            select Count(*) from HRMS_DataRightScheme_Employee
					inner join HRMS_DataRightScheme_Table on HRMS_DataRightScheme_Table.FSchemeID = HRMS_DataRightScheme_Employee.FDataRightSchemeID
					inner join HRMS_DataRightScheme hd on hd.fid = HRMS_DataRightScheme_Employee.FDataRightSchemeID And hd.FIsDeleted = 0
					where HRMS_DataRightScheme_Employee.FemployeeID = ? and HRMS_DataRightScheme_Table.FTableID = ? and FRightType = 2
            ";
            int count;
            // Count(*) comes back as an int, which the cast expects. Parameters follow the
            // placeholder order: employee first, then table.
            count = (int)DbUtils.RunScalarCommand(sqlText,
                                            DbUtils.MakeGuidInParam("", employeeID),
                                            DbUtils.MakeGuidInParam("", tableid));
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Field counterpart of HasUpdateRightForTable: true when any non-deleted linked scheme
        /// gives the field right 2. Parameters are again employee first, then field.
        /// </summary>
        public bool HasUpdateRightForField(Guid fieldid, Guid employeeID)
        {
            string sqlText = @"
            select Count(*) from HRMS_DataRightScheme_Employee
					inner join HRMS_DataRightScheme_Field on HRMS_DataRightScheme_Field.FSchemeID = HRMS_DataRightScheme_Employee.FDataRightSchemeID
					inner join HRMS_DataRightScheme hd on hd.fid = HRMS_DataRightScheme_Employee.FDataRightSchemeID And hd.FIsDeleted = 0
					where HRMS_DataRightScheme_Employee.FemployeeID = ? and HRMS_DataRightScheme_Field.FFieldID = ? and FRightType = 2
            ";
            int count;
            count = (int)DbUtils.RunScalarCommand(sqlText,
                                            DbUtils.MakeGuidInParam("", employeeID),
                                            DbUtils.MakeGuidInParam("", fieldid));
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        //根据方案id获取人事异动所有可以查看的表
        public DataTable GetAlterateRightTables(Guid schemaId)
        {
            // Returns the scheme's rights for a fixed list of eight tables in the listed ORDERNUM
            // order. Tables with no row for the scheme come back with a null FID and FRightType 0
            // via ISNULL.
            string sqlText;
            DataTable dt = new DataTable();

            // The INNER JOIN nested inside the LEFT JOIN means a deleted or unknown scheme still
            // yields one row per listed table with null FID and right 0, instead of dropping rows.
            sqlText = @"
					select hdt.FID,A.TableID AS FTableID,? AS FSchemeID,ISNULL(hdt.FRightType,0) AS FRightType
								from( 
									SELECT '693130A7-1605-4AB0-A564-235A5DA75223' AS TableID,0  AS ORDERNUM
									UNION ALL
									SELECT 'DE2090CE-1024-4876-A70E-5E78B79B882F' AS TableID,1 AS ORDERNUM
									UNION ALL
									SELECT 'DD3538C6-2895-4589-BD80-004000E1AB6D' AS TableID,2 AS ORDERNUM
									UNION ALL
									SELECT '53FF67B3-8749-48B4-8828-11D2357E078A' AS TableID,3 AS ORDERNUM
									UNION ALL
									SELECT '94FFD886-0349-464A-A06E-88C09FDF8671'AS TableID,4 AS ORDERNUM
									UNION ALL
									SELECT 'C295298B-B877-4946-9FBE-D1DB3DD24EF6'AS TableID,5 AS ORDERNUM
									UNION ALL
									SELECT 'CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98'AS TableID,6 AS ORDERNUM
									UNION ALL
									SELECT 'AF693B3D-6967-40F1-99D0-3EB6F6D4B604' AS TableID,7 AS ORDERNUM
									) A
								LEFT JOIN HRMS_DataRightScheme_Table hdt
                                INNER JOIN HRMS_DataRightScheme hd on hd.fid = hdt.FSchemeID And hd.FIsDeleted = 0
								ON hdt.FTableID = A.TableID AND hdt.FSchemeID = ?
						ORDER BY A.ORDERNUM
					";
                    

            // The same id is passed twice: the first '?' fills the FSchemeID output column and the
            // second filters the left join.
            DbUtils.RunSelectCommand(sqlText, out dt, DbUtils.MakeGuidInParam("", schemaId), DbUtils.MakeGuidInParam("", schemaId));

            return dt;
        }
        

 
 
    }


}
