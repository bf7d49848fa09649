/*
 * Acts as the business layer for employee records: it reads them, checks them, and writes inserts,
 * updates, deletions and photos through EmployeeDB and several Maintain helpers. The main write
 * path is SaveEmployeeInfo, which walks a DataTable by row state. Added rows become a new
 * Employee, then go through ValidateInsert, Insert, CreateEmployee and finally SendPwdMail.
 * Modified rows reload the stored Employee, overlay the row's columns, then go through
 * ValidateUpdate and Update. Deleted rows go through ValidateEmployeeDelete and then Delete.
 * Validation methods return an empty string on success or a localized message, and callers stop at
 * the first non-empty one. Query overloads add a permission SQL fragment built by GetUnitCodeSQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.DataAccess;
using System.Data;
using Kingdee.K3.HR.Common;
using System.Runtime.InteropServices;
using Kingdee.K3.HR.ServerCommon;
using System.Web.Services;
using System.Text.RegularExpressions;
using RS = Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.BusinessFacade.Public;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets callers in another application domain use an instance
    /// by reference. The class has no fields, so every call builds its own data-access helpers and
    /// no state carries from one call to the next.
    /// </summary>
    public class EmployeeProvider : MarshalByRefObject, IEmployeeProvider
    {
        /// <summary>
        /// Like most readers here, this creates a fresh EmployeeDB for the call and returns its
        /// result unchanged.
        /// </summary>
        public string GetEmpName(Guid empID)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEmpName(empID);
        }

        /// <summary>
        /// 获得操作人名称
        /// </summary>
        /// <param name="operateID"></param>
        /// <returns></returns>
        public string GetOperatorName(Guid operateID)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetOperatorName(operateID);
        }

        /// <summary>
        /// Runs only after a successful insert or update. All three columns EM_ID, Content and
        /// FileName must exist in the row's table, or nothing is written.
        /// </summary>
        private void SavePhoto(DataRow empRowData)
        {
            if ((empRowData.Table.Columns.Contains("EM_ID"))
                && (empRowData.Table.Columns.Contains("Content"))
                && (empRowData.Table.Columns.Contains("FileName")))
            {
                // A null EM_ID becomes Guid.Empty, and the check below then skips the write
                // entirely.
                Guid empID = empRowData["EM_ID"] == DBNull.Value ? Guid.Empty : new Guid(empRowData["EM_ID"].ToString());
                byte[] photoContent;
                // A null Content is passed on as a null array rather than an empty one, and
                // FileName is treated the same way below.
                if (empRowData["Content"] != DBNull.Value)
                {
                    photoContent = (byte[])empRowData["Content"];
                }
                else
                {
                    photoContent = null;
                }
                string fileName = string.Empty;
                if (empRowData["FileName"] == DBNull.Value)
                {
                    fileName = null;
                }
                else
                {
                    fileName = empRowData["FileName"].ToString();
                }
                if (empID != Guid.Empty)
                {
                    EmployeeDB employeeDB = new EmployeeDB();
                    employeeDB.SavePhoto(empID, photoContent, fileName);
                }
            }
        }

        /// <summary>
        /// Returns one entry per input id, in the same order, so callers can pair results by index.
        /// A duplicate id is looked up again and yields a second entry.
        /// </summary>
        public List<byte[]> GetEmpPhotos(List<Guid> empIdList)
        {
            List<byte[]> empPhotoContents = new List<byte[]>();
            foreach (Guid empId in empIdList)
            {
                byte[] empPhoto = GetEmpPhoto(empId);
                empPhotoContents.Add(empPhoto);
            }
            return empPhotoContents;
        }

        /// <summary>
        /// Never returns null when the default image file can be read, because a missing stored
        /// photo falls back to that file.
        /// </summary>
        public byte[] GetEmpPhoto(Guid empId)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            byte[] photoContent = employeeDB.GetEmpPhotoContent(empId);
            if (photoContent == null)
            {
                // The path is relative, so it resolves against the process's current directory.
                photoContent = FileUtils.ReadFile(GetDefaultPhotoName());
            }
            return photoContent;
        }

        /// <summary>
        /// Unlike GetEmpPhoto, this returns whatever is stored, including null, with no default
        /// image.
        /// </summary>
        public byte[] GetEmpPhotoContent(Guid empId)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEmpPhotoContent(empId);
        }

        public string GetEmpPhotoFileName(Guid empID)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEmpPhotoFileName(empID);
        }

        /// <summary>
        /// Copies a structure's unmanaged layout into a byte array. The size comes from
        /// Marshal.SizeOf, so the object must have a marshalable layout, or that call throws
        /// ArgumentException.
        /// </summary>
        public byte[] RawSerialize(Object anything)
        {

            int rawsize = Marshal.SizeOf(anything);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            // false tells the marshaller not to free old contents, because the buffer was just
            // allocated and holds nothing yet.
            Marshal.StructureToPtr(anything, buffer, false);
            byte[] rawdatas = new byte[rawsize];
            Marshal.Copy(buffer, rawdatas, 0, rawsize);
            Marshal.FreeHGlobal(buffer);
            return rawdatas;
        }

        /// <summary>
        /// Reverses RawSerialize by copying the first SizeOf(anytype) bytes into unmanaged memory
        /// and marshalling them back into a new object.
        /// </summary>
        public object RawDeserialize(byte[] rawDatas, Type anytype)
        {

            int rawSize = Marshal.SizeOf(anytype);
            // A short array returns null instead of throwing. Extra bytes are ignored: for an
            // 8-byte struct, a 10-byte array uses bytes 0 to 7, while a 6-byte array gives null.
            if (rawSize > rawDatas.Length)
            {
                return null;
            }
            IntPtr buffer = Marshal.AllocHGlobal(rawSize);
            Marshal.Copy(rawDatas, 0, buffer, rawSize);
            object retobj = Marshal.PtrToStructure(buffer, anytype);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }

        private string GetDefaultPhotoName()
        {
            return @"images\none.gif";
        }

        /// <summary>
        /// Each GetEmployeeData overload adds the permission fragment from GetUnitCodeSQL, so
        /// results are always limited to the caller's units, or to the caller alone.
        /// </summary>
        public DataTable GetEmployeeData(List<F7FieldCondition> conditionList, params Object[] menuIDs)
        {
            F7EmployeeDB employeeDB = new F7EmployeeDB();
            string unitSQL = GetUnitCodeSQL(menuIDs);
            return employeeDB.GetDetailData(conditionList, unitSQL);
        }

        public DataTable GetEmployeeData(string whereString, string sortString, params Object[] menuIDs)
        {
            F7EmployeeDB employeeDB = new F7EmployeeDB();
            string unitSQL = GetUnitCodeSQL(menuIDs);
            return employeeDB.GetDetailData(whereString, sortString, unitSQL);
        }

        public DataTable GetEmployeeData(string whereString, string sortString, List<F7FieldCondition> conditionList, params Object[] menuIDs)
        {
            F7EmployeeDB employeeDB = new F7EmployeeDB();
            string unitSQL = GetUnitCodeSQL(menuIDs);
            return employeeDB.GetDetailData(whereString, sortString, unitSQL, conditionList);
        }

        public DataRow GetUniqueInfo(Guid employeeId)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetUniqueInfo(employeeId);
        }

        public DataRow GetPositionPlan(Guid empID)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetPositionPlan(empID);
        }

        /// <summary>
        /// True only when the query returns a table with zero rows. A null table yields false.
        /// </summary>
        public bool IsNewEmp(Guid empID)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            DataTable empTable = employeeDB.GetEmpInPositionInfo(empID);
            if (empTable != null && empTable.Rows.Count == 0)
            {
                return true;
            }
            return false;
        }

        public DataTable GetSex()
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetSex();
        }

        public DataTable GetInPositionType()
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetInPositionType();
        }

        public string GetEmployeeUnitCode(Guid empID)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEmployeeUnitCode(empID);
        }

        public DataTable GetEmployeeUnitCode(List<Guid> empIDList)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEmployeeUnitCode(empIDList);
        }

        public bool IsAutoSyncSalary(EmployeeOperationType employeeOperationType)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.IsAutoSyncSalary(employeeOperationType);
        }

        /// <summary>
        /// The first element of menuIDs must be a boxed Guid, or the cast throws
        /// InvalidCastException. An empty array, or Guid.Empty as the first element, selects the
        /// current user's permission units. The returned text is appended after an existing WHERE
        /// clause, which is why every branch starts with AND or a sub-SQL.
        /// </summary>
        public string GetUnitCodeSQL(Object[] menuIDs)
        {
            string unitSQL = string.Empty;

            //如果菜单ID为空，取第一个负责单位(相当于原来负责公司)
            if (menuIDs.Length == 0 || ((Guid)menuIDs[0]) == Guid.Empty)
            {
                // The argument is the column the generated condition compares against, so the
                // query that receives this fragment must join ORG_Unit.
                unitSQL = ClientGroup.GetCurrentPermissionUnitCode("ORG_Unit.Code");
            }
            else
            {
                // A menu whose permission ranges are empty leaves unitSQL empty, and that falls
                // into the self-only filter below.
                if (HrmsPermissionDB.GetUserPermissionRanges((Guid)menuIDs[0]).Length > 0)
                {
                    unitSQL = HrmsPermissionDB.GetUserPermissionRangesAsSubSql((Guid)menuIDs[0]);
                }
            }
            // Never returns an empty string. With no unit scope, the caller sees only their own
            // employee row, matched by the current EM_ID.
            if (unitSQL.Length == 0)
            {		//如果没有管理数据范围，则只能看到自己
                Guid empID = ClientGroup.GetCurrentEmpID();
                unitSQL = string.Format(" AND HM_Employees.EM_ID = '{0}' ", empID.ToString());
            }

            return unitSQL;
        }

        #region 获得实体模型

        /// <summary>
        /// 根据职员ID获得职员实体模型
        /// </summary>
        /// <param name="empID">职员ID</param>
        /// <returns>职员实体模型</returns>
        public Employee GetEmployee(Guid empID)
        {
            // May return null when no employee matches. SaveEmployeeInfo and DeleteEmployee(List)
            // check for that.
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEmployee(empID);
        }

        /// <summary>
        /// 职员信息实体模型转换
        /// </summary>
        /// <param name="empInfo"></param>
        /// <param name="empRowData"></param>
        /// <returns></returns>
        private Employee GetEmployee(Employee empInfo, DataRow empRowData)
        {
            // Overlays one DataRow onto an Employee already loaded from the database, for Modified
            // rows. A column absent from the table leaves most fields as loaded, but Code and Name
            // are reset whenever their column is missing. The IsEdit flags follow column presence,
            // so identity checks run only for columns the caller supplied.
            DataColumnCollection empDataTableColumns = empRowData.Table.Columns;

            if ((empDataTableColumns != null) && (empDataTableColumns.Count > 0))
            {
                #region 性别
                if (empDataTableColumns.Contains("Sex"))
                {
                    // The stored text must parse as an integer, because it is cast straight to
                    // SexCode. A non-numeric value throws FormatException, which stops
                    // SaveEmployeeInfo.
                    empInfo.Gender = empRowData["Sex"] == DBNull.Value ? SexCode.Unknow : (SexCode)int.Parse(empRowData["Sex"].ToString());
                }
                #endregion
                #region IDCardID
                if (empDataTableColumns.Contains("IDCardID"))
                {
                    empInfo.IDCardID = empRowData["IDCardID"] == DBNull.Value ?
                        null : empRowData["IDCardID"].ToString().Trim();
                    // The flag is set whenever the column exists, even if its value is null. That
                    // makes ValidateEmployeeIDCardAndPassport re-check any non-empty stored
                    // number.
                    empInfo.IsEditIDCard = true;
                }
                else
                {
                    empInfo.IsEditIDCard = false;
                }
                #endregion
                #region PastportNum
                if (empDataTableColumns.Contains("PastportNum"))
                {
                    empInfo.PassportNum = empRowData["PastportNum"] == DBNull.Value ?
                        null : empRowData["PastportNum"].ToString().Trim();
                    empInfo.IsEditPassportNum = true;
                }
                else
                {
                    empInfo.IsEditPassportNum = false;
                }
                #endregion
                #region Code
                // A blank or whitespace-only Code becomes null, so CheckEmployeeCode is skipped
                // for it. A table without a Code column also clears the loaded code.
                if (empRowData.Table.Columns.Contains("Code") && empRowData["Code"] != DBNull.Value)
                {
                    empInfo.Code = empRowData["Code"].ToString().Trim().Length == 0 ? null : empRowData["Code"].ToString().Trim();
                }
                else
                {
                    empInfo.Code = null;
                }
                #endregion
                #region K3Number
                if (empDataTableColumns.Contains("FNumber"))
                {
                    empInfo.K3Number = empRowData["FNumber"] == DBNull.Value ?
                        null : empRowData["FNumber"].ToString();
                }
                #endregion
                #region Name
                if (empDataTableColumns.Contains("Name"))
                {
                    // A missing column or a null value gives an empty name, which
                    // ValidateEmployeeUpdate then rejects as a missing name.
                    empInfo.Name = empRowData["Name"] == DBNull.Value
                        ? "" : empRowData["Name"].ToString();
                }
                else
                {
                    empInfo.Name = "";
                }
                #endregion
                #region UniqueCertificateClass
                if (empDataTableColumns.Contains("UniqueCertificateClass"))
                {
                    // A null certificate class defaults to 1, which
                    // ValidateEmployeeIDCardAndPassport treats as the class that requires the
                    // ID-card number.
                    empInfo.UniqueCertificateClass = empRowData["UniqueCertificateClass"] == DBNull.Value
                        ? 1 : int.Parse(empRowData["UniqueCertificateClass"].ToString());
                }
                #endregion
                #region Birthday
                if (empDataTableColumns.Contains("Birthday"))
                {
                    // A null birthday becomes DateTime.MinValue but still counts as edited.
                    // ValidateUpdate then passes that MinValue on to the work-info check.
                    empInfo.Birthday = empRowData["Birthday"] == DBNull.Value ?
                        DateTime.MinValue : DateTime.Parse(empRowData["Birthday"].ToString());
                    empInfo.IsEditBirthday = true;
                }
                else
                {
                    empInfo.IsEditBirthday = false;
                }
                #endregion
                #region Email
                if (empDataTableColumns.Contains("EMail"))
                {
                    // The presence check uses "EMail" while the null check reads "Email". Both
                    // names must resolve to the same column.
                    empInfo.Email = empRowData["Email"] == DBNull.Value ?
                        null : empRowData["EMail"].ToString();
                }
                #endregion
            }
            return empInfo;
        }

        /// <summary>
        /// 职员信息实体模型转换
        /// </summary>
        /// <param name="empRowData"></param>
        /// <returns></returns>
        private Employee GetEmployee(DataRow empRowData)
        {
            // Builds a brand-new Employee from an Added row. Every field gets an explicit default
            // when its column is missing or null: Guid.Empty, an empty string, false, 1 or
            // DateTime.MinValue.
            Employee empInfo = new Employee();

            if (empRowData.Table.Columns.Contains("EM_ID") && empRowData["EM_ID"] != DBNull.Value)
            {
                empInfo.EM_ID = new Guid(empRowData["EM_ID"].ToString());
            }
            else
            {
                empInfo.EM_ID = Guid.Empty;
            }

            if (empRowData.Table.Columns.Contains("UniqueCertificateClass") && empRowData["UniqueCertificateClass"] != DBNull.Value)
            {
                empInfo.UniqueCertificateClass = int.Parse(empRowData["UniqueCertificateClass"].ToString());
            }
            else
            {
                empInfo.UniqueCertificateClass = 1;
            }

            if (empRowData.Table.Columns.Contains("IDCardID") && empRowData["IDCardID"] != DBNull.Value)
            {
                empInfo.IDCardID = empRowData["IDCardID"].ToString();
                // IsEditIDCard is set only when a number is present, so an empty ID card skips the
                // format and uniqueness checks.
                empInfo.IsEditIDCard = true;
            }
            else
            {
                empInfo.IDCardID = "";
            }

            if (empRowData.Table.Columns.Contains("Code") && empRowData["Code"] != DBNull.Value)
            {
                empInfo.Code = empRowData["Code"].ToString().Trim().Length == 0 ? null : empRowData["Code"].ToString().Trim();
            }
            else
            {
                empInfo.Code = null;
            }

            // Here, unlike the overlay method, a null birthday does not set IsEditBirthday.
            // ValidateInsert then passes MinValue to the work-info check.
            if (empRowData.Table.Columns.Contains("Birthday") && empRowData["Birthday"] != DBNull.Value)
            {
                empInfo.Birthday = DateTime.Parse(empRowData["Birthday"].ToString());
                empInfo.IsEditBirthday = true;
            }
            else
            {
                empInfo.Birthday = DateTime.MinValue;
            }

            if (empRowData.Table.Columns.Contains("EnterType") && empRowData["EnterType"] != DBNull.Value)
            {
                empInfo.EnterType = new Guid(empRowData["EnterType"].ToString());
            }
            else
            {
                // With no EnterType in the row, a fixed Guid is used as the default.
                empInfo.EnterType = new Guid("395E1FD0-86EB-4405-957A-B773E1DCFB0A");
            }
            if (empRowData.Table.Columns.Contains("Name") && empRowData["Name"] != DBNull.Value)
            {
                empInfo.Name = empRowData["Name"].ToString();
            }
            else
            {
                empInfo.Name = "";
            }

            if (empRowData.Table.Columns.Contains("PastportNum") && empRowData["PastportNum"] != DBNull.Value)
            {
                empInfo.PassportNum = empRowData["PastportNum"].ToString();
                empInfo.IsEditPassportNum = true;
            }
            else
            {
                empInfo.PassportNum = "";
            }

            // The password is trimmed before it is stored on the entity, and SendPwdMail later
            // mails and encodes that trimmed value.
            if (empRowData.Table.Columns.Contains("Password") && empRowData["Password"] != DBNull.Value)
            {
                empInfo.PassWord = empRowData["Password"].ToString().Trim();
            }
            else
            {
                empInfo.PassWord = "";
            }

            if (empRowData.Table.Columns.Contains("UnitID") && empRowData["UnitID"] != DBNull.Value)
            {
                empInfo.UnitID = new Guid(empRowData["UnitID"].ToString());
            }
            else
            {
                empInfo.UnitID = Guid.Empty;
            }

            if (empRowData.Table.Columns.Contains("PositionID") && empRowData["PositionID"] != DBNull.Value)
            {
                empInfo.PositionID = new Guid(empRowData["PositionID"].ToString());
                // When a position is given, its own UnitID replaces the row's UnitID. Only a null
                // lookup result leaves the row value in place.
                PositionMaintain pm = new PositionMaintain();
                Position position = pm.GetPositionInfo(empInfo.PositionID);
                if (position != null)
                {
                    empInfo.PositionName = position.PositionName;
                    empInfo.UnitID = position.UnitID;
                    empInfo.UnitName = position.UnitName;
                }
            }
            else
            {
                empInfo.PositionID = Guid.Empty;
            }

            if (empRowData.Table.Columns.Contains("Account") && empRowData["Account"] != DBNull.Value)
            {
                empInfo.UserAccount = empRowData["Account"].ToString();
            }
            else
            {
                empInfo.UserAccount = "";
            }

            if (empRowData.Table.Columns.Contains("IsFromK3") && empRowData["IsFromK3"] != DBNull.Value)
            {
                // Only the exact text "1" counts as true. A boolean column whose text is "True"
                // gives false.
                empInfo.IsFromK3 = empRowData["IsFromK3"].ToString() == "1";
            }
            else
            {
                empInfo.IsFromK3 = false;
            }


            if (empRowData.Table.Columns.Contains("InterViewID") && empRowData["InterViewID"] != DBNull.Value)
            {
                empInfo.InterViewID = new Guid(empRowData["InterViewID"].ToString());
            }
            else
            {
                empInfo.InterViewID = Guid.Empty;
            }

            if (empRowData.Table.Columns.Contains("FNumber") && empRowData["FNumber"] != DBNull.Value)
            {
                empInfo.K3Number = empRowData["FNumber"].ToString();
            }
            else
            {
                empInfo.K3Number = "";
            }

            if (empRowData.Table.Columns.Contains("IsKingdeeVersion") && empRowData["IsKingdeeVersion"] != DBNull.Value)
            {
                empInfo.IsKingdeeVersion = empRowData["IsKingdeeVersion"].ToString() == "1";
            }
            else
            {
                empInfo.IsKingdeeVersion = false; ;
            }

            if (empRowData.Table.Columns.Contains("EMail"))
            {
                empInfo.Email = empRowData["Email"] == DBNull.Value ?
                    null : empRowData["EMail"].ToString();
            }

            // Only the texts "1" and "2" map to Male and Female. Anything else, such as "0" or
            // "M", becomes Unknow.
            if (empRowData.Table.Columns.Contains("Sex") && empRowData["Sex"] != DBNull.Value)
            {
                if (empRowData["Sex"].ToString() == "1")
                {
                    empInfo.Gender = SexCode.Male;
                }
                else if (empRowData["Sex"].ToString() == "2")
                {
                    empInfo.Gender = SexCode.Female;
                }
                else
                {
                    empInfo.Gender = SexCode.Unknow;
                }
            }
            else
            {
                empInfo.Gender = SexCode.Unknow;
            }
            return empInfo;
        }
        #endregion 获得实体模型

        #region 保存事件
        public string SaveEmployeeInfo(ref DataTable empList)
        {
            StringBuilder sb = new StringBuilder();
            // Returns one message line per processed row and also writes errors into RowError. The
            // table is passed by reference and not accepted, so the caller can still see row
            // states and errors. An EM_ID that does not parse as a Guid throws out of the loop,
            // and later rows are not processed.
            foreach (DataRow empRow in empList.Rows)
            {
                Employee empInfo = new Employee();
                EmployeeWorkInfoMaintain workInfoMaintain = new EmployeeWorkInfoMaintain();
                Guid empID = Guid.Empty;
                string result = "";
                // Unchanged and Detached rows match no case and add nothing to the result.
                switch (empRow.RowState)
                {
                    case DataRowState.Added:
                        // The Added row must already carry its new EM_ID. The Guid is parsed
                        // before the entity is built, so a missing id stops here.
                        empID = new Guid(empRow["EM_ID"].ToString());
                        empInfo = GetEmployee(empRow);
                        empInfo.EmpWorkInfo = workInfoMaintain.GetEmployeeWorkInfo(empRow);
                        result = Insert(empInfo);
                        // Insert returns an empty string, or a status code from the mail step even
                        // after the data is written. Any non-empty text, including those codes,
                        // skips the photo save and is stored as RowError.
                        if (result.Length == 0)
                        {
                            SavePhoto(empRow);
                        }
                        sb.Append(result);
                        empRow.RowError = result;
                        sb.Append("\n");
                        break;

                    case DataRowState.Modified:
                        empID = new Guid(empRow["EM_ID"].ToString());
                        if (empID != Guid.Empty)
                        {
                            empInfo = GetEmployee(empID);
                            // A row whose employee no longer exists gets an error, and continue
                            // skips the update and the photo save.
                            if (empInfo == null)
                            {
                                empRow.RowError = string.Format(ResManager.LoadKDString("Guid为[{0}]的职员不存在，可能已被删除！", "005036053984", SubSystemType.BaseHR), empID.ToString());
                                sb.Append(empRow.RowError);
                                sb.Append("\n");
                                continue;
                            }
                            // The entity is first reloaded from the database and only then
                            // overlaid with the row. Columns the row lacks keep their stored
                            // values, except Code and Name.
                            empInfo = GetEmployee(empInfo, empRow);
                            // Work info is reloaded by id and overlaid only when it exists. A null
                            // work info goes on to Update as it is.
                            empInfo.EmpWorkInfo = workInfoMaintain.GetEmployeeWorkInfo(empID);
                            if (empInfo.EmpWorkInfo != null)
                            {
                                empInfo.EmpWorkInfo = workInfoMaintain.GetEmployeeWorkInfo(empInfo.EmpWorkInfo, empRow);
                            }
                            result = Update(empInfo);
                            if (result.Length > 0)
                            {
                                empRow.RowError = result;
                            }
                            else
                            {
                                SavePhoto(empRow);
                            }
                            sb.Append(result);
                            sb.Append("\n");
                        }
                        break;

                    case DataRowState.Deleted:
                        // A deleted row throws on its current values, so the id has to be read
                        // from the Original version.
                        empID = new Guid(empRow["EM_ID", DataRowVersion.Original].ToString());
                        if (empID != Guid.Empty)
                        {
                            // The loaded entity is not null-checked here. Any failure inside
                            // validation comes back as a message string.
                            empInfo = GetEmployee(empID);
                            result = DeleteEmployee(empInfo);
                            if (result.Length > 0)
                            {
                                empRow.RowError = result;
                                sb.Append(result);
                            }
                            else
                            {
                                sb.Append(ResManager.LoadKDString("删除成功!", "005036010853", RS.ResourceProxy.Language, SubSystemType.BaseHR));
                            }
                            sb.Append("\n");
                        }
                        break;
                }
            }
            // Rows that produce an empty result still add a blank line, so the line count follows
            // the rows handled, not the errors.
            return sb.ToString();
        }
        #endregion

        #region 新增职员

        /// <summary>
        /// 新增职员
        /// </summary>
        /// <param name="empInfo"></param>
        /// <returns></returns>
        private string Insert(Employee empInfo)
        {
            try
            {
                // Validation runs before the transaction opens, so a rejected row writes nothing.
                // Validation can also change empInfo, setting its birthday, gender and
                // IsUserRelatedEmpIsNull, and CreateEmployee relies on those values.
                string validateResult = ValidateInsert(empInfo);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }

                // The base record, its history, the password mail step and the work info all run
                // inside this scope. An exception before Complete disposes the scope without
                // committing, so enlisted database work rolls back.
                using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope())
                {
                    //创建职员基本信息
                    validateResult = CreateEmployee(empInfo);

                    //创建职员工作信息
					EmployeeWorkInfoMaintain workInfoMaintain = new EmployeeWorkInfoMaintain();
                    // Employees flagged IsFromK3 may already have work info, so it is updated in
                    // place rather than created twice.
                    if (empInfo.IsFromK3)
                    {
                        if (workInfoMaintain.IsExistWorkInfo(empInfo.EM_ID))
                        {
                            workInfoMaintain.Update(empInfo);
                        }
                        else
                        {
                            workInfoMaintain.Create(empInfo, empInfo.PositionID);
                        }
                    }
                    else
                    {
                        workInfoMaintain.Create(empInfo, empInfo.PositionID);
                    }

                    ts.Complete();
                }

                // The unique number written to the log depends on the certificate class: 1 uses
                // the ID card, and any other class uses the passport.
                string uniqueCertificateCodeValue = empInfo.UniqueCertificateClass == 1 ? empInfo.IDCardID : empInfo.PassportNum;
                //记录日志
                Kingdee.K3.HR.Common.Log.LogProxy.Write(
                    string.Format(ResManager.LoadKDString("唯一标识号码为[{0}]的职员[{1}]新增成功！", "005036010855", RS.ResourceProxy.Language, SubSystemType.BaseHR)
                    , uniqueCertificateCodeValue, empInfo.Name));

                return validateResult;
            }
            catch (Exception ex)
            {
                // Any exception, from validation or the transaction, comes back to
                // SaveEmployeeInfo as its message, and SaveEmployeeInfo treats it as a row error.
                return ex.Message;
            }
        }

        private string CreateEmployee(Employee empInfo)
        {
            string result = "";

            EmployeeDB employeeDB = new EmployeeDB();

            // A new employee gets a database row and an entry in the join history. An IsFromK3
            // employee already has a row, so SetK3EmployeeHR only updates it and no join record is
            // written.
            if (!empInfo.IsFromK3)
            {
                #region 保存至数据库
                employeeDB.CreateEmployee(empInfo);

                //记录加入公司
                HistoryControlMaintain hcm = new HistoryControlMaintain();
                hcm.RecordEmp(empInfo.EM_ID, empInfo.IDCardID, HistoryControl.NewEmployeeType, ClientGroup.GetCurrent().HRUser.HRUserID);
                #endregion
            }
            else
            {
                employeeDB.SetK3EmployeeHR(empInfo);
            }

            //生成职员Code
            string empCode = GenerateEmpCode(empInfo.EM_ID, empInfo.Birthday, empInfo.Gender, empInfo.EmpWorkInfo.EnterDate);

            #region 记录日志
            // IsUserRelatedEmpIsNull was set by ValidateEmployeeInsert when the account already
            // exists, which picks between the linked-user and new-user log texts.
            if (empInfo.IsUserRelatedEmpIsNull)
            {
                Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00076", string.Format(ResManager.LoadKDString("关联用户职员：{0}({1}，{2})", "005036056209"), empInfo.UserAccount, empInfo.Name, empCode));
            }
            else
            {
                Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00076", string.Format(ResManager.LoadKDString("新增用户：{0}({1}，{2})", "005036054876"), empInfo.UserAccount, empInfo.Name, empCode));
            }
            #endregion

            #region 记录历史记录
            // Record history after the code is generated and the log entry is written, and before
            // any account linking below.
            RecordHistory(empInfo);
            #endregion

            #region 用于建立ERP联系时关联用户与职员
            // The setting is compared case-insensitively against "true". A missing setting would
            // make ToLower throw, unless the accessor returns a non-null default.
            string kingdeeVersion = Kingdee.K3.HR.Common.Configuration.AppConfiguration.GetAppSettingValue("kingdeeVersion");
            if (kingdeeVersion.ToLower() == "true")
            {
                // This replaces the password on the entity, so SendPwdMail then mails and stores
                // the fixed value instead of the row's password.
                empInfo.PassWord = "<linked-user-password>";
                UserMaintain um = new UserMaintain();
                um.LinkUserAndEmp(empInfo.EM_ID);
            }
            #endregion

            #region 发送密码Email给职员
            //新增用户或关联新增用户，发送用户密码邮件通知
            if (!empInfo.IsUserRelatedEmpIsNull)
            {
                // The mail result is the value returned for a new account: an empty string, or a
                // code "1", "2" or "4" from SendPwdMail.
                result += SendPwdMail(empInfo.PassWord, empInfo.Email, empInfo.UserAccount, empInfo.Name);
            }
            else
            {
                // For an existing linked account no mail is sent and the code "5" is returned.
                // Insert passes it back as a non-empty result.
                result = "5";
            }
            #endregion

            return result;
        }

        /// <summary>
        /// 发送用户密码邮件通知
        /// </summary>
        /// <param name="password"></param>
        /// <param name="email"></param>
        /// <param name="userName"></param>
        /// <param name="empName"></param>
        /// <returns></returns>
        private string SendPwdMail(string password, string email, string userName, string empName)
        {
            // The must-change-password flag is set for the account before anything else, even when
            // no mail goes out.
            UserMaintain um = new UserMaintain();
            um.SetLoginMustEditPWD(userName, um.IsLoginMustEditPWD());

            string result = "";
            // When sending is disabled, the method skips straight to storing the encoded password
            // and returns an empty string.
            if (um.IsSendPasswordMail())
            {
                NoticeSettingMaintain nsm = new NoticeSettingMaintain();
                Kingdee.K3.HR.Common.Model.NoticeSetting noticeSetting = nsm.GetAdminEmail();
                // The early returns "1" (no admin address), "2" (no employee address) and "4"
                // (send failure) also skip the password update at the end. The account password is
                // stored only when mail is disabled or the send succeeded.
                if (noticeSetting == null || noticeSetting.AdminEmail == null || noticeSetting.AdminEmail.Length == 0)
                {
                    result = "1";
                    return result;
                }
                if (email == null || email.Length == 0)
                {
                    result = "2";
                    return result;
                }
                try
                {
                    //邮件主题
                    string subject = ResManager.LoadKDString("您的K/3人力资源系统登录用户已开通", "005036010859", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    //从系统数据ID为"082D5460-3373-42BE-9CFF-893C4D13EC7E"中取得的记录为邮件主题的模板
                    string getSubject = GetMailTemplate(new Guid("082D5460-3373-42BE-9CFF-893C4D13EC7E"));
                    //只有在取得数据库里的邮件主题模板不为空的情况下才进行替代
                    if (getSubject.Length != 0)
                    {
                        // The stored template replaces the built-in subject only when it is
                        // non-empty, so a blank template keeps the localized default.
                        subject = getSubject;
                    }

                    //邮件内容
                    System.Text.StringBuilder content = new System.Text.StringBuilder();
                    // The body is the greeting and subject, then the account line and the
                    // plain-text password line, then the template text, each ending in CRLF.
                    content.AppendFormat("{0}，{1}\r\n", empName, subject);
                    content.AppendFormat("{0}：{1}\r\n", ResManager.LoadKDString("用户账号", "005036010860", RS.ResourceProxy.Language, SubSystemType.BaseHR), userName);
                    content.AppendFormat("{0}：{1}\r\n", ResManager.LoadKDString("登录密码", "005036010861", RS.ResourceProxy.Language, SubSystemType.BaseHR), password);
                    //从系统数据ID为"FCBE47E8-DCAE-44FA-AD75-FA3189EC7C0C"中取得的记录为邮件内容的模板
                    content.AppendFormat("{0}\r\n", GetMailTemplate(new Guid("FCBE47E8-DCAE-44FA-AD75-FA3189EC7C0C")));

                    MailManager.SendEMail(noticeSetting.SMTPAddress, noticeSetting.AuthenAccount,
                        noticeSetting.AuthenPassword, noticeSetting.AdminEmail,
                        email, subject, content.ToString());
                }
                catch
                {
                    // Any exception from template lookup or sending is turned into code "4",
                    // without the exception's details.
                    result = "4";
                    return result;
                }
            }

            //修改用户密码(不需要明文)
            string newPwd = Kingdee.K3.HR.Common.Security.Cryptography.Encode(password);
            // Only the output of Cryptography.Encode reaches the account store, not the plain
            // text.
            um.SetK3Password(userName, newPwd);

            return result;
        }

        /// <summary>
        /// 获取邮件的模板内容
        /// </summary>
        /// <param name="id">系统数据ID</param>
        /// <returns>邮件的模板内容</returns>
        private string GetMailTemplate(System.Guid id)
        {
            // Always reads the first row, so a template id with no rows throws
            // IndexOutOfRangeException. Inside SendPwdMail that becomes code "4".
            DataTable dtMailTemplate = SystemSettingDB.GetMailTemplate(id);
            string mailTemplateContent = "";

            // The language is compared in lower case: "cht" and "en" pick their own columns, and
            // every other language falls back to FValue.
            switch (Kingdee.K3.HR.Common.Resource.ResourceProxy.Language.ToLower())
            {
                case "cht"://台湾正体
                    mailTemplateContent = ServerCommon.Data.DbUtils.GetStringValue(dtMailTemplate.Rows[0]["FValue_CHT"]);
                    break;
                case "en"://英文
                    mailTemplateContent = ServerCommon.Data.DbUtils.GetStringValue(dtMailTemplate.Rows[0]["FValue_EN"]);
                    break;
                default://中文
                    mailTemplateContent = ServerCommon.Data.DbUtils.GetStringValue(dtMailTemplate.Rows[0]["FValue"]);
                    break;
            }

            return mailTemplateContent;
        }

        /// <summary>
        /// 生成职员Code
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="birthday"></param>
        /// <param name="gender"></param>
        /// <param name="enterDate"></param>
        /// <returns></returns>
        private string GenerateEmpCode(Guid empID, DateTime birthday, SexCode gender, DateTime enterDate)
        {
            // The generated code is used only in CreateEmployee's log text. It is not written back
            // to empInfo.Code.
            EmployeeCodingMaintain empCodingMaintain = new EmployeeCodingMaintain();
            return empCodingMaintain.GenerateEmpCode(empID, birthday, gender, enterDate);
        }

        private void RecordHistory(Employee empInfo)
        {
            EmployeeRecorderMaintain recorderMaintain = new EmployeeRecorderMaintain();
            // OperatorID has to be set before EnterCompany and Record, so the history entry
            // carries the current HR user.
            recorderMaintain.OperatorID = ClientGroup.GetCurrent().HRUser.HRUserID;
            recorderMaintain.EnterCompany(empInfo, ResManager.LoadKDString("新建", "005036014800", RS.ResourceProxy.Language, SubSystemType.BaseHR));
            recorderMaintain.Record();
        }

        #endregion

        #region 更新职员

        /// <summary>
        /// 更新职员信息
        /// </summary>
        /// <param name="empInfo"></param>
        /// <returns></returns>
        private string Update(Employee empInfo)
        {
            try
            {
                // The position is passed as its own argument, but callers here always take it from
                // empInfo.PositionID.
                string validateResult = ValidateUpdate(empInfo, empInfo.PositionID);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }

                // Unlike Insert, the base-info update and the work-info update here are not inside
                // a TransactionScope.
                UpdateEmployee(empInfo);

                EmployeeWorkInfoMaintain workInfoMaintain = new EmployeeWorkInfoMaintain();
                workInfoMaintain.Update(empInfo);

                // The log chooses the ID card or the passport the same way Insert does, by
                // UniqueCertificateClass.
                string uniqueCertificateCodeValue = empInfo.UniqueCertificateClass == 1 ? empInfo.IDCardID : empInfo.PassportNum;
                //记录日志
                Kingdee.K3.HR.Common.Log.LogProxy.Write(
                    string.Format(ResManager.LoadKDString("唯一标识号码为[{0}]的职员[{1}]更新成功！", "005036010863", RS.ResourceProxy.Language, SubSystemType.BaseHR)
                    , uniqueCertificateCodeValue, empInfo.Name));

                return validateResult;
            }
            catch (Exception ex)
            {
                // As in Insert, any exception is returned as its message and becomes the row's
                // error text.
                return ex.Message;
            }
        }

        /// <summary>
        /// 更新职员基本信息
        /// </summary>
        /// <param name="empInfo"></param>
        private void UpdateEmployee(Employee empInfo)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            employeeDB.UpdateEmployeeBaseInfo(empInfo);
        }

        #endregion

        #region 删除职员

        #region 删除职员Web服务

        public string DeleteEmployee(List<Guid> empIDs)
        {
            // Deletes a batch, collecting refusal messages only. A successful deletion adds no
            // text, so an empty result means every found employee was deleted. Ids with no
            // employee are skipped without a message.
            StringBuilder result = new StringBuilder();
            string validateResult = "";

            Employee empInfo = new Employee();

            StringBuilder sqlstr = new StringBuilder();

            // Salary-sync jobs are collected per employee id and queued together by Submit after
            // the loop.
            ScheduledJobHelper<Guid> job = new ScheduledJobHelper<Guid>();
            foreach (Guid empID in empIDs)
            {
                empInfo = GetEmployee(empID);
                if (empInfo != null)
                {
                    string uniqueCertificateCodeValue = empInfo.UniqueCertificateClass == 1 ? empInfo.IDCardID : empInfo.PassportNum;
                    // Validation happens here, before Delete. That is why this path calls Delete
                    // directly and not DeleteEmployee(Employee), which would validate a second
                    // time.
                    validateResult = ValidateEmployeeDelete(empInfo);
                    if (validateResult.Length > 0)
                    {
                        result.AppendFormat(ResManager.LoadKDString("唯一标识为[{0}]的职员[{1}]已发生业务数据不允许删除！原因：{2}", "005036010864", RS.ResourceProxy.Language, SubSystemType.BaseHR), uniqueCertificateCodeValue, empInfo.Name, validateResult);
                        result.Append("\n");
                    }
                    else
                    {
                        //记录日志
                        Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00007", 
                            string.Format(ResManager.LoadKDString("删除职员：{0}({1})", "009004054869"),empInfo.Name,empInfo.Code));
                        Delete(empInfo);
                        // The position-history statements are batched into one StringBuilder and
                        // run once after the loop. The 3 matches the delete operation code used in
                        // UpdateSalaryAndPositionHistory.
                        sqlstr.AppendLine(DataTableSqlAccess.MakeHrjobSql(empID, 3, Guid.Empty, DateTime.Now));

                        // Contrains guards against queuing two jobs when the same id appears twice
                        // in the input list.
                        if (!job.Contrains(empID))
                        {
                            Kingdee.K3.HR.Common.Model.SalarySyncJob salaryJob = new Common.Model.SalarySyncJob();
                            salaryJob.AffairID = empID;
                            salaryJob.SynObjID = empID;
                            salaryJob.Language = RS.ResourceProxy.Language;
                            salaryJob.OpType = AffairOperationType.Delete;
                            // The job is scheduled for midnight today, since DateTime.Now.Date
                            // drops the time of day.
                            salaryJob.StartTime = DateTime.Now.Date;
                            salaryJob.SyncType = SalarySyncType.Affair;
                            ScheduledJobEntry entry = new ScheduledJobEntry(salaryJob.StartTime,
                                "Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SynchronizeSalaryAffair,Kingdee.ERP.HRMS.BusinessFacade",
                                salaryJob.ToString());

                            job.Add(empID, entry);
                        }
                    }
                }
            }
            // The batch runs only when at least one employee was deleted, and it runs after the
            // transactions of all the individual Delete calls.
            if (sqlstr.Length > 0)
            {
                DataTableSqlAccess.RunUpdatePositionHistory(sqlstr);
            }

            // Submit is called even when no job was added.
            job.Submit();

            return result.ToString();
        }
        #endregion

        /// <summary>
        /// 验证通过后删除职员
        /// </summary>
        /// <param name="empInfo"></param>
        /// <returns></returns>
        private string DeleteEmployee(Employee empInfo)
        {
            // Returns the validation message and deletes only when that message is empty. An empty
            // return therefore means the employee was deleted.
            string validateResult = ValidateEmployeeDelete(empInfo);
            if (validateResult.Length == 0)
            {
                Delete(empInfo);
            }
            return validateResult;
        }

        /// <summary>
        /// 删除职员
        /// </summary>
        /// <param name="empInfo"></param>
        private void Delete(Employee empInfo)
        {
            // The employee row and its position-history entry are removed in one transaction, so a
            // failure in either rolls back both.
            using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope())
            {
                #region 修改数据库
                DropEmployee(empInfo.EM_ID);

                //删除岗位历史
                PositionRecorderMaintain recorderMaintain = new PositionRecorderMaintain();
                // The operator has to be set before DeleteEmployee and Record, so the history
                // entry names the current HR user.
                recorderMaintain.OperatorID = ClientGroup.GetCurrent().HRUser.HRUserID;
                recorderMaintain.DeleteEmployee(empInfo, DateTime.Now, ResManager.LoadKDString("删除职员", "005036014801", RS.ResourceProxy.Language, SubSystemType.BaseHR));
                recorderMaintain.Record();
                #endregion

                ts.Complete();
            }
            {
                // The log is written only after Complete. The extra braces just limit the
                // variable's scope, and an exception in the scope skips the log.
                string uniqueCertificateCodeValue = empInfo.UniqueCertificateClass == 1 ? empInfo.IDCardID : empInfo.PassportNum;
                //记录日志
                Kingdee.K3.HR.Common.Log.LogProxy.Write(
                    string.Format(ResManager.LoadKDString("唯一标识号码为[{0}]的职员[{1}]删除成功！", "005036010865", RS.ResourceProxy.Language, SubSystemType.BaseHR)
                    , uniqueCertificateCodeValue, empInfo.Name));
            }
        }

        private void DropEmployee(Guid empID)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            employeeDB.DropEmployee(empID);
        }

        #endregion

        #region 与工资系统相关的操作

        /// <summary>
        /// 新增、异动、删除时更新工资项目的内容
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="operateType"></param>
        /// <param name="enterType"></param>
        public string UpdateSalaryAndPositionHistory(Guid empID, int operateType, Guid enterType)
        {
            // Maps operateType to a position-history status and a salary update reason. 1 gives
            // status 11 and AddNew, 2 gives status 12 and CommonInfoModify, and 3 gives Delete.
            // Any other value keeps status 0 and AddNew.
            int posStatus = 0;
            SyncLibWebService.UpdatePAEmpInfoReason reason = SyncLibWebService.UpdatePAEmpInfoReason.AddNew;

            switch (operateType)
            {
                case 1:
                    posStatus = 11;
                    reason = SyncLibWebService.UpdatePAEmpInfoReason.AddNew;
                    break;

                case 2:
                    posStatus = 12;
                    reason = SyncLibWebService.UpdatePAEmpInfoReason.CommonInfoModify;
                    break;

                case 3:
                    reason = SyncLibWebService.UpdatePAEmpInfoReason.Delete;
                    break;

                default:
                    break;
            }

            // A delete (3) writes no position history and goes straight to the salary update.
            // Every other value, including unknown ones, records history with status 0, 11 or 12.
            if (operateType != 3)
            {
                EmployeeWorkInfoDB empWorkInfoDB = new EmployeeWorkInfoDB();
                empWorkInfoDB.RecordInpositionHistory(posStatus, empID, DateTime.MinValue, enterType);
            }
            //基础设置工资接口
            string result = "";
            BaseSetting baseSetting = new BaseSetting();

            // The out result carries any message from the salary side. On success it is returned
            // unchanged, and it may be empty or hold text.
            if (!baseSetting.UpdatePAEmpInfo(ClientGroup.GetCurrent().Session.Conn, ClientGroup.GetCurrent().Session.Language,
                reason, empID, out result))
            {
                // On failure the localized prefix is put in front of the service's message, so
                // callers get a single combined string.
                result = ResManager.LoadKDString("该职员同步工资失败：", "005036010866", RS.ResourceProxy.Language, SubSystemType.BaseHR) + result;
            }
            return result;
        }

        #endregion 与工资系统相关的操作

        #region 验证事件

        #region 验证新增时的工号是否可用

        /// <summary>
        /// 验证新增时的工号是否可用
        /// </summary>
        /// <param name="empInfo"></param>
        /// <returns></returns>
        private string ValidateInsert(Employee empInfo)
        {
            // Basic checks run first. The work-info check runs only if they pass, and it uses the
            // birthday only when IsEditBirthday is set.
            string validateResult = "";
            // 验证员工基本信息
            validateResult = ValidateEmployeeInsert(empInfo);
            if (validateResult.Length > 0)
            {
                return validateResult;
            }
            // The ID-card check has already run by this point and may have replaced
            // empInfo.Birthday with the date read from the card number.
            DateTime bday = empInfo.IsEditBirthday ? empInfo.Birthday : DateTime.MinValue;
            // 验证员工的工作信息
            validateResult = ValidateEmployeeWorkInfoInsert(empInfo.EmpWorkInfo, empInfo.PositionID, bday);

            return validateResult;
        }

        /// <summary>
        /// 验证新增的职员是否可用
        /// </summary>
        /// <param name="empInfo"></param>
        /// <returns></returns>
        private string ValidateEmployeeInsert(Employee empInfo)
        {
            // Checks run in a fixed order and stop at the first failure: name, licensed head
            // count, certificate numbers, the code of the IsFromK3 system, reserved user name,
            // user name in use, then employee code. Head count is checked only when the name is
            // present.
            string validateResult = "";
            if (empInfo.Name == null || empInfo.Name.Trim().Length == 0)
            {
                validateResult = ResManager.LoadKDString("职员姓名不能为空！", "005036011103", RS.ResourceProxy.Language, SubSystemType.BaseHR);
            }
            else
            {
                // The session's login version decides the older 50-person limit in
                // CheckGrantEmployeeSum.
                validateResult = CheckGrantEmployeeSum(ClientGroup.GetCurrent().Session.LoginVersion);
            }
            if (validateResult.Length > 0)
            {
                return validateResult;
            }

            validateResult = ValidateEmployeeIDCardAndPassport(empInfo);
            if (validateResult.Length > 0)
            {
                return validateResult;
            }

            // The K3Number is checked only for employees not flagged IsFromK3, because those
            // already carry a number from that system.
            if (!empInfo.IsFromK3)
            {
                //检验K3ERP统一代码是否存在，是否可对应某记录
                validateResult = CheckK3code(empInfo.K3Number);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }
            }

            UserMaintain um = new UserMaintain();
            if (!um.CheckUserNameValid(empInfo.UserAccount))
            {
                validateResult = ResManager.LoadKDString("用户名为系统内置用户，请重新输入用户名！", "005036010867", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                return validateResult;
            }

            #region 验证用户名是否有效
            string userAccount;
            // An IsFromK3 employee may keep the account already linked to its own EM_ID. A
            // different account is rejected if another employee already uses it.
            if (empInfo.IsFromK3)
            {
                userAccount = um.GetUserAccount(empInfo.EM_ID);
                if (userAccount != empInfo.UserAccount && um.CheckUserUsed(empInfo.UserAccount))
                {
                    validateResult = ResManager.LoadKDString("用户名已经存在并已经被其他职员使用了，请重新输入用户名！", "005036010868", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    return validateResult;
                }
            }
            else
            {
                if (um.CheckUserUsed(empInfo.UserAccount))
                {
                    validateResult = ResManager.LoadKDString("用户名已经存在并已经被其他职员使用了，请重新输入用户名！", "005036010868", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    return validateResult;
                }

            }

            // This only sets the flag and never rejects the row. CreateEmployee reads the flag
            // later to skip the password mail and return "5".
            bool isExist = um.CheckUserRelateEmp(empInfo.UserAccount);
            if (isExist)
            {
                empInfo.IsUserRelatedEmpIsNull = true;
            }
            #endregion

            // A null or empty code is not checked. GetEmployee(DataRow) already turns a blank code
            // into null.
            if (empInfo.Code != null && empInfo.Code.Length != 0)
            {
                validateResult = CheckEmployeeCode(empInfo.Code, empInfo.EM_ID);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }
            }

            return validateResult;
        }

        private string ValidateEmployeeWorkInfoInsert(EmployeeWorkInfo empWorkInfo, Guid positionID, DateTime birthday)
        {
            EmployeeWorkInfoMaintain employeeWorkInfoMaintain = new EmployeeWorkInfoMaintain();
            // The birthday argument may be DateTime.MinValue when no birthday was supplied.
            string validateResult = employeeWorkInfoMaintain.ValidateInsert(empWorkInfo, positionID, birthday);
            return validateResult;
        }
        #endregion

        private string ValidateUpdate(Employee empInfo, Guid positionID)
        {
            string validateResult = "";
            // Updates skip the head-count, account and K3Number checks that inserts run. Only the
            // name, the certificate numbers and the employee code are checked.
            validateResult = ValidateEmployeeUpdate(empInfo);
            if (validateResult.Length > 0)
            {
                return validateResult;
            }

            // As in ValidateInsert, a birthday is passed on only when the row supplied one, and
            // MinValue otherwise.
            DateTime birthday = empInfo.IsEditBirthday ? empInfo.Birthday : DateTime.MinValue;
            validateResult = ValidateEmployeeWorkInfoUpdate(empInfo.EmpWorkInfo, positionID, birthday);

            return validateResult;
        }

        private string ValidateEmployeeUpdate(Employee empInfo)
        {
            string validateResult = "";
            // A name that is only whitespace counts as empty.
            if (empInfo.Name == null || empInfo.Name.Trim().Length == 0)
            {
                validateResult = ResManager.LoadKDString("职员姓名不能为空！", "005036011103", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                return validateResult;
            }
            validateResult = ValidateEmployeeIDCardAndPassport(empInfo);
            if (validateResult.Length > 0)
            {
                return validateResult;
            }
            if (empInfo.Code != null && empInfo.Code.Length != 0)
            {
                validateResult = CheckEmployeeCode(empInfo.Code, empInfo.EM_ID);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }
            }
            return validateResult;
        }
        private string ValidateEmployeeWorkInfoUpdate(EmployeeWorkInfo empWorkInfo, Guid positionID, DateTime birthDay)
        {
            EmployeeWorkInfoMaintain employeeWorkInfoMaintain = new EmployeeWorkInfoMaintain();
            string validateResult = employeeWorkInfoMaintain.ValidateUpdate(empWorkInfo, positionID, birthDay);
            return validateResult;
        }

        /// <summary>
        /// 验证职员的身份证号码和护照号码
        /// </summary>
        /// <param name="empInfo"></param>
        /// <returns></returns>
        private string ValidateEmployeeIDCardAndPassport(Employee empInfo)
        {
            string validateResult = "";
            // Class 1 requires an ID-card number and class 2 requires a passport number. Any other
            // class value requires neither.
            if (empInfo.UniqueCertificateClass == 1)
            {
                if (empInfo.IDCardID == null || empInfo.IDCardID.Length == 0)
                {
                    validateResult = ResManager.LoadKDString("身份证号码为职员唯一标识，不能为空！", "005036010869", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    return validateResult;
                }
            }
            if (empInfo.UniqueCertificateClass == 2)
            {
                if (empInfo.PassportNum == null || empInfo.PassportNum.Length == 0)
                {
                    validateResult = ResManager.LoadKDString("护照号码为职员唯一标识，不能为空！", "005036010870", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    return validateResult;
                }
            }
            // Format and uniqueness checks run only when the number is present and its column was
            // supplied. The format check runs first, because it also overwrites empInfo.Birthday
            // and empInfo.Gender from the number.
            if (empInfo.IDCardID != null && empInfo.IDCardID.Length != 0 && empInfo.IsEditIDCard)
            {
                validateResult = CheckIDCard(empInfo);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }
                // The database check gets the certificate class and the name, so the result can
                // depend on whether the ID card is the unique identifier.
                validateResult = CheckIDCard(empInfo.IDCardID, empInfo.EM_ID, empInfo.UniqueCertificateClass, empInfo.Name);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }
            }
            // There is no format check for passports, only the database uniqueness check.
            if (empInfo.PassportNum != null && empInfo.PassportNum.Length != 0 && empInfo.IsEditPassportNum)
            {
                validateResult = CheckPassportNum(empInfo.PassportNum, empInfo.EM_ID, empInfo.UniqueCertificateClass, empInfo.Name);
                if (validateResult.Length > 0)
                {
                    return validateResult;
                }
            }
            return validateResult;
        }

        /// <summary>
        /// 验证是否允许删除
        /// </summary>
        /// <param name="empInfo"></param>
        /// <returns></returns>
        private string ValidateEmployeeDelete(Employee empInfo)
        {
            try
            {
                // The checks stop at the first reason found: entry still under approval, then
                // deleting one's own account, then open business records.
                if (empInfo.ProcessStatus == (int)EmpProcessStatus.InEntryApproving)
                {
                    return ResManager.LoadKDString("职员正处于入职手续审批中，不能删除", "005036010871", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                }
                // Compares against the logged-in user's name, so an employee cannot delete the
                // record linked to their own login.
                if (empInfo.UserAccount == ClientGroup.GetCurrent().User.UserName)
                {
                    return ResManager.LoadKDString("职员为当前操作职员，不能删除", "005036010872", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                }
                string status = HasBusinessData(empInfo.EM_ID, empInfo.Name);
                if (status.Length > 0)
                {
                    return status;
                }
                return "";
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null empInfo, is returned as text. The
                // caller then treats the employee as not deletable.
                return ex.Message;
            }
        }

        /// <summary>
        /// 获取职员的业务使用状态
        /// </summary>
        /// <param name="empid"></param>
        /// <param name="onlyHR"></param>
        /// <returns></returns>
        public string GetEmployeeUsedStatus(Guid empid, bool onlyHR)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEmployeeUsedStatus(empid, onlyHR);
        }

        public string HasBusinessData(Guid empID, string empName)
        {
            // Passing false asks for the usage status across all business areas, not only HR. The
            // result is a single code, and the switch turns it into one message.
            string getStatus = GetEmployeeUsedStatus(empID, false);
            string status = "";
            switch (getStatus)
            {
                case "1":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员正处在辞职业务中", "005036010873", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员正处在辞职业务中", "005036010873", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "2":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员正处在辞退业务中", "005036010875", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员正处在辞退业务中", "005036010875", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "3":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员正处在不职转在职业务中", "005036010876", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员正处在不职转在职业务中", "005036010876", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "4":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员正处在异动业务中", "005036010877", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员正处在异动业务中", "005036010877", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "5":
                    if (status == string.Empty)
                    {
                        status += ResManager.LoadKDString("职员正处在离退休业务中", "005036010878", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = "\r\n" + ResManager.LoadKDString("职员正处在离退休业务中", "005036010878", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "6":
                    if (status == string.Empty)
                    {
                        status += ResManager.LoadKDString("职员正处在借调调回业务中", "005036010879", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = "\r\n" + ResManager.LoadKDString("职员正处在借调调回业务中", "005036010879", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "7":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员正处在借调调出业务中", "005036010880", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员正处在借调调出业务中", "005036010880", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "8":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员正处在职级变动业务中", "005036010881", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员正处在职级变动业务中", "005036010881", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "9":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员正处在在职转不在职业务中", "005036010882", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员正处在在职转不在职业务中", "005036010882", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                case "-1":
                    if (status == string.Empty)
                    {
                        status = ResManager.LoadKDString("职员在系统中已经有业务运行记录了，不能删除！", "005036010883", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    else
                    {
                        status = status + "\r\n" + ResManager.LoadKDString("职员在系统中已经有业务运行记录了，不能删除！", "005036010883", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                    break;
                // Any code not listed, such as "0" or an empty string, leaves status empty, which
                // the callers read as having no business records.
                default:
                    break;
            }
            return status;
        }

        public bool CanAdjustPosition(Guid empID, string empName)
        {
            // Both history tables are assumed non-null. Adjusting is allowed only with at most one
            // position-history row and at most one job-level row.
            DataTable positionHistroy = new EmployeeDB().GetEmpInPositionInfo(empID);
            DataTable jobLevelHistory = JobLevelRecorderMaintain.GetJobLevelHistory(empID);
            // For example, two position-history rows already mean the employee has moved once, so
            // this returns false before the business-data check runs.
            if (positionHistroy.Rows.Count > 1 || jobLevelHistory.Rows.Count > 1)
            {
                return false;
            }
            string isBusiness = HasBusinessData(empID, empName);
            if (isBusiness.Length > 0)
            {
                return false;
            }
            return true;
        }

        private string CheckIDCard(string idCard, Guid empID, int uniqueCertificateClass, string name)
        {
            string result = "";
            EmployeeDB employeeDB = new EmployeeDB();
            // Only the Active, IdentityActive and InActive results block the number. Every other
            // result passes with an empty string.
            EmployeeDB.CheckUnique checkResult = employeeDB.CheckIDCardExist(idCard, empID, uniqueCertificateClass, name);
            switch (checkResult)
            {
                case EmployeeDB.CheckUnique.Active:
                    result = ResManager.LoadKDString("填写的身份证号码已经在系统中存在,不允许重复！", "005036010884", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    break;

                case EmployeeDB.CheckUnique.IdentityActive:
                    result = ResManager.LoadKDString("填写的身份证号码是唯一标识且已经在系统中存在,不允许重复！", "005036010885", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    break;

                case EmployeeDB.CheckUnique.InActive:
                    // The same name fills both placeholders, so the message shows the new
                    // employee's name twice.
                    result = string.Format(ResManager.LoadKDString("新增的[{0}]职员与系统中离职的[{1}]职员身份证号码相同，若是重新入职，请在HR web 平台的离职管理菜单中进行处理。", "005036010886", RS.ResourceProxy.Language, SubSystemType.BaseHR), name, name);
                    break;

                case EmployeeDB.CheckUnique.IdentityInActive:
                case EmployeeDB.CheckUnique.IdentityAndNameInActiveDimission:
                    break;

                case EmployeeDB.CheckUnique.OtherIdCardIdentityInActiveDimission:
                    break;

                case EmployeeDB.CheckUnique.DimissionToAdmission:
                    break;

                case EmployeeDB.CheckUnique.Non:
                    break;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Checks the format of a 15- or 18-digit number, then its region, birthday, gender digit
        /// and, for 18 digits, the check character. As a side effect it writes emp.Birthday and
        /// emp.Gender, and that can happen even when a later step rejects the number.
        /// </summary>
        public string CheckIDCard(Employee emp)
        {
            string idCard = emp.IDCardID;
            string result = "";
            //验证包括：地区代码，全球表示方法，闰年月日，|z-1|数学法则，首位性别
            string area = ResManager.LoadKDString("11:北京,12:天津,13:河北,14:山西,15:内蒙古,21:辽宁,22:吉林,23:黑龙江,31:上海,32:江苏,33:浙江,34:安徽,35:福建,36:江西,37:山东,41:河南,42:湖北,43:湖南,44:广东,45:广西,46:海南,50:重庆,51:四川,52:贵州,53:云南,54:西藏,61:陕西,62:甘肃,63:青海,64:宁夏,65:新疆,71:台湾,81:香港,82:澳门,91:国外", "005036014802", RS.ResourceProxy.Language, SubSystemType.BaseHR);
            // Fifteen digits, optionally followed by two digits and a final digit or X, so the
            // total length is 15 or 18. IgnoreCase lets a lowercase x through, and that is handled
            // below.
            string getResult = "^\\d{15}(\\d{2}[\\d|X])?$";

            Regex regex = new Regex(getResult, RegexOptions.IgnoreCase);

            Match match = regex.Match(idCard);
            if (!match.Success)
            {
                result = ResManager.LoadKDString("身份证号码必须是15位或者18位，且格式必须正确！", "005036010887", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                return result;
            }
            // The first two digits must appear as a "code:" key in the localized region list. Both
            // failures return the same format message.
            string getArea = idCard.Substring(0, 2);
            if (area.IndexOf(getArea + ":") == -1)
            {
                result = ResManager.LoadKDString("身份证号码必须是15位或者18位，且格式必须正确！", "005036010887", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                return result;
            }

            string birthdayText;
            if (idCard.Length == 18)
            {
                // For 18 digits, positions 6 to 13 give YYYYMMDD, so "19850230" becomes
                // "1985-02-30". DateTime.Parse then rejects that date and the number is reported
                // as illegal.
                birthdayText = idCard.Substring(6, 4) + "-" + idCard.Substring(10, 2) + "-" + idCard.Substring(12, 2);
            }
            else
            {
                // Fifteen-digit numbers store only YYMMDD at positions 6 to 11, and "19" is always
                // put in front of the year.
                birthdayText = "19" + idCard.Substring(6, 2) + "-" + idCard.Substring(8, 2) + "-" + idCard.Substring(10, 2);
            }
            try
            {
                DateTime date = DateTime.Parse(birthdayText);
                emp.Birthday = date;
            }
            catch
            {
                result = ResManager.LoadKDString("职员的身份证号为非法证号", "005036010889", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                return result;
            }
            string getGender;
            if (idCard.Length == 18)
            {
                // The gender digit is the second-to-last character for 18 digits and the last for
                // 15. Odd gives Male and even gives Female, so a number ending "3X" is male.
                getGender = idCard.Substring((idCard.Length - 2), 1);
            }
            else
            {
                getGender = idCard.Substring((idCard.Length - 1), 1);
            }
            SexCode sex = SexCode.Unknow;
            if ((int.Parse(getGender) % 2) == 0)
            {
                sex = SexCode.Female;
            }
            else
            {
                sex = SexCode.Male;
            }

            emp.Gender = sex;

            if (idCard.Length == 18)
            {
                // X is replaced by "a" so that hex parsing reads it as 10, while the digits 0 to 9
                // parse as themselves.
                string getLast = idCard.ToLower().Replace("x", "a");
                double lastResult = 0;
                for (int i = 17; i >= 0; i--)
                {
                    // The weight for character k is 2^(17-k) mod 11, which gives 7, 9, 10, 5, 8,
                    // 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2, 1. The last character has weight 1.
                    lastResult += (Math.Pow(2, i) % 11) * int.Parse(getLast[17 - i].ToString(), System.Globalization.NumberStyles.HexNumber);
                }

                // The weighted sum must leave remainder 1 when divided by 11. If the first 17
                // characters give 105 (remainder 6), the last must be 6, because 111 % 11 is 1. A
                // remainder of 2 needs X, worth 10.
                if ((lastResult % 11) != 1)
                {
                    result = ResManager.LoadKDString("职员的身份证号为非法证号", "005036010889", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    return result;
                }
            }
            return result;
        }

        private string CheckPassportNum(string passportNum, Guid empID, int uniqueCertificateClass, string name)
        {
            string result = "";
            EmployeeDB employeeDB = new EmployeeDB();
            // Different enum members from the ID-card check decide refusal here, and only these
            // three produce a message.
            EmployeeDB.CheckUnique checkResult = employeeDB.CheckPassportNumExist(passportNum, empID, uniqueCertificateClass, name);
            switch (checkResult)
            {
                case EmployeeDB.CheckUnique.IdentityInActive:
                    result = ResManager.LoadKDString("填写的护照号码已经在系统中存在,不允许重复！", "005036010891", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    break;

                case EmployeeDB.CheckUnique.IdentityAndNameInActiveDimission:
                    result = ResManager.LoadKDString("填写的护照号码是唯一标识且已经在系统中存在,不允许重复！", "005036010892", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    break;

                case EmployeeDB.CheckUnique.OtherIdCardIdentityInActiveDimission:
                    result = string.Format(ResManager.LoadKDString("新增的[{0}]职员与系统中离职的[{1}]职员护照号码相同，若是重新入职，请在HR web 平台的离职管理菜单中进行处理。", "005036010894", RS.ResourceProxy.Language, SubSystemType.BaseHR), name, name);
                    break;

                case EmployeeDB.CheckUnique.DimissionToAdmission:
                    break;

                default:
                    break;
            }
            return result;
        }

        private string CheckK3code(string code)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            // Exist and ParentNotExist give messages, Null passes, and any other status also
            // returns an empty string.
            K3CodeStatus k3CodeStatus = employeeDB.GetK3CodeStatus(code);
            string result = "";
            switch (k3CodeStatus)
            {
                case K3CodeStatus.Exist:
                    result = ResManager.LoadKDString("K/3ERP统一代码在系统中已经存在，请重新输入！", "005036010896", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    break;

                case K3CodeStatus.ParentNotExist:
                    // The parent is the text before the last dot, so "01.02.003" reports "01.02"
                    // as missing.
                    int position = code.LastIndexOf(".");
                    string parentCode = code.Substring(0, position);
                    result = string.Format(ResManager.LoadKDString("K/3ERP统一代码的上级代码:[{0}]不存在，请重新输入！", "005036011101", RS.ResourceProxy.Language, SubSystemType.BaseHR), parentCode);
                    break;

                case K3CodeStatus.Null:
                    break;
            }

            return result;
        }

        private string CheckEmployeeCode(string empCode, Guid empID)
        {
            string result = "";
            EmployeeDB employeeDB = new EmployeeDB();
            // The employee's own EM_ID is passed so that an update can keep its current code
            // without matching itself.
            if (employeeDB.IsEmployeeCodeExist(empCode, empID))
            {
                result = ResManager.LoadKDString("职员代码已经被使用,请输入唯一的代码！", "005036010898", RS.ResourceProxy.Language, SubSystemType.BaseHR);
            }
            return result;
        }

        private string CheckGrantEmployeeSum(LoginVersion loginVersion)
        {
            BaseSetting baseSetting = new BaseSetting();
            // A readable licence count is enforced directly: with a grant of 200, the 200th
            // existing record blocks any new one, because the check is count >= grant. A value of
            // -1000 applies no limit here.
            int grantEmployeeSum = baseSetting.GetGrantEmployeeSum(Common.Resource.ResourceProxy.Language.ToUpper());
            EmployeeDB employ = new EmployeeDB();
            int employeeCount = employ.GetEmployeeCount();
            //新方式能读取加密狗的授权用户数的情况
            if (grantEmployeeSum != -1000 && grantEmployeeSum != 0)
            {
                if (employeeCount >= grantEmployeeSum)
                {
                    return string.Format(ResManager.LoadKDString("员工档案数已经达到加密狗授权的{0}人,不能继续新建员工。请和系统管理员联系。", "005036010899", RS.ResourceProxy.Language, SubSystemType.BaseHR), grantEmployeeSum.ToString());
                }
            }
            //老方式
            else if (grantEmployeeSum == 0)
            {
                // When the grant reads 0, only the Bookkeeper and Personnel login versions are
                // capped, at a fixed 50 records. Other versions have no limit.
                if (loginVersion == LoginVersion.Bookkeeper || loginVersion == LoginVersion.Personnel)
                {
                    if (employeeCount >= 50)
                    {
                        return ResManager.LoadKDString("员工档案数已经达到加密狗授权的50人,不能继续新建员工。请和系统管理员联系。", "005036010900", RS.ResourceProxy.Language, SubSystemType.BaseHR);
                    }
                }
            }
            return "";
        }
        #endregion

        /// <summary>
        /// 获取K/3后台的职员数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetK3EmployeeList()
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetK3EmployeeList();
        }

        public DataTable GetEntryingEmployeeList(string unitCodeSql)
        {
            EmployeeDB employeeDB = new EmployeeDB();
            return employeeDB.GetEntryingEmployeeList(unitCodeSql);
        }

        #region 通用F7

        public DataTable GetEmployeeData(string selectedFields, string joinString, string whereCondition, string sortString, params Object[] menuIDs)
        {
            // Selected fields, join and sort text are passed to F7EmployeeDB as they are. Only the
            // unit permission fragment is added here.
            F7EmployeeDB employeeDB = new F7EmployeeDB();

            //获得权限SQL
            string unitSQL = string.Empty;
            unitSQL = GetUnitCodeSQL(menuIDs);

            if (unitSQL.Length == 0)
            {		//如果没有管理数据范围，则只能看到自己
                Guid empID = ClientGroup.GetCurrentEmpID();
                unitSQL = string.Format(" AND HM_Employees.EM_ID = '{0}' ", empID.ToString());
            }

            return employeeDB.GetDetailData(selectedFields, joinString, whereCondition, sortString, unitSQL);
        }

        public DataTable GetEmployeeData(string selectedFields, string joinString, string whereCondition, string sortString,List<F7FieldCondition> extendedConditionList, params Object[] menuIDs)
        {
            // The extended conditions are turned into SQL and appended to the caller's where text,
            // then the simpler overload adds the permission fragment.
            whereCondition += F7EmployeeDB.MakeConditionSql(extendedConditionList);
            return GetEmployeeData(selectedFields, joinString, whereCondition, sortString, menuIDs);
        }

        #endregion 通用F7
    }

}
