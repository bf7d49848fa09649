/*
 * Wraps one row of the HM_EM_Contracts table as a contract object and offers static queries and a
 * batch renewal over that table. The instance keeps a DataRow, an ID, lazily loaded ContractInfo
 * and Employee objects, and an optional attachment. The typed properties read that row and map
 * DBNull or null to a default. Create, ContinueOrChangeContract and Update add or save the row
 * through ContractDB or the generic Table layer, passing the attachment on when one is set.
 * SubmitContractRenewalBatchData parses an XML request and validates it with
 * HasAAndBEmploymentContractByBatch, IsEndDateNull and IsLessCurrentEndDate. It then builds an
 * INSERT…SELECT plus UPDATE with GetRenewalBatchSQL, runs them in a transaction and logs each
 * renewed contract.
 */
using System.Data;
using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.K3.HR.Common.Log;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// Summary description for Contract.
	/// </summary>
	public class Contract
	{
        /// <summary>
        /// GUID of the generic table definition for contracts, shared by Update, GetRenewalBatchSQL
        /// and the sequence-field lookups in the ListFromEmployee overloads.
        /// </summary>
        private const string TABLEID = "95526CA7-4FDB-4584-9138-BC7715938274";

		/// <summary>
		/// Backing row read by every property through a column name; a property whose column is
		/// absent makes the DataRow indexer throw. With the parameterless constructor the row comes
		/// from GetEmptyData and is only added to its table by Create or ContinueOrChangeContract.
		/// </summary>
		private DataRow atrributes;
		/// <summary>
		/// Set only by the Guid constructors or the ID setter; the DataRow constructor and
		/// GetInstance leave it Guid.Empty, and Drop(), Update, ContinueOrChangeContract and
		/// GetSubscriblePerson all read this field.
		/// </summary>
		private Guid id;
		/// <summary>
		/// Lazy caches filled on first access by the ContractInfo and Employee properties and never
		/// refreshed afterwards.
		/// </summary>
		private ContractInfo contractInfo;
		private Employee employee;
        
        /// <summary>
        /// When non-null, Create and ContinueOrChangeContract pass its content, type, date and file
        /// name to ContractDB, and Update stores it as a new row in hm_em_contractaccessory.
        /// </summary>
        private ContractAccessory ca = null;	//合同附件
		
		/// <summary>
		/// Starts a new, unsaved contract from an empty row; ID stays Guid.Empty until set.
		/// </summary>
		public Contract()
		{
			atrributes = ContractDB.GetEmptyData();
		}
		/// <summary>
		/// Loads the row by ID and keeps the ID so Drop() and Update address the same record.
		/// </summary>
		public Contract(Guid id)
		{
			atrributes = ContractDB.GetData(id);
			this.id = id;
		}

        /// <summary>
        /// Same as the Guid constructor but reads through the given connection string.
        /// </summary>
        public Contract(Guid id, string connectString)
        {
            this.atrributes = ContractDB.GetData(id, connectString);
            this.id = id;
        }
		/// <summary>
		/// Wraps the given row as it is, without reloading it, and leaves ID as Guid.Empty.
		/// </summary>
		public Contract(DataRow atrributes)
		{
			this.atrributes = atrributes;
		}

		public Guid ID
		{
			get
			{
			return id;
			}
			set
			{
			id = value;
			}
		}

        /// <summary>
        /// 合同附件
        /// </summary>
        public ContractAccessory ContractAccess
        {
            get { return ca; }
            set { ca = value; }
        }


		public DateTime SignatureDate
		{
			get
			{
				// DBNull and null both yield DateTime.MinValue, which callers such as
				// ContinueOrChangeContract treat as "no date".
				if ( atrributes["SignatureDate"]!=DBNull.Value && atrributes["SignatureDate"]!=null )
				{
					return Convert.ToDateTime(atrributes["SignatureDate"]);
				}
				else
				{
					return DateTime.MinValue;
				}
			}
		}

		public DateTime BeginDate
		{
			get
			{
				// Same DBNull/null to DateTime.MinValue mapping as SignatureDate.
				if ( atrributes["BeginDate"]!=DBNull.Value && atrributes["BeginDate"]!=null )
				{
					return Convert.ToDateTime(atrributes["BeginDate"]);
				}
				else
				{
					return DateTime.MinValue;
				}
			}
		}

		public DateTime EndDate
		{
			get
			{
				// A missing end date comes back as DateTime.MinValue; ContinueOrChangeContract
				// tests for exactly that value.
				if ( atrributes["EndDate"]!=DBNull.Value && atrributes["EndDate"]!=null )
				{
					return Convert.ToDateTime(atrributes["EndDate"]);
				}
				else
				{
					return DateTime.MinValue;
				}
			}
		}

		public DateTime TerminateDate
		{
			get
			{
				// Missing values map to DateTime.MinValue, like the other date getters.
				if ( atrributes["TerminateDate"]!=DBNull.Value && atrributes["TerminateDate"]!=null )
				{
					return Convert.ToDateTime(atrributes["TerminateDate"]);
				}
				else
				{
					return DateTime.MinValue;
				}
			}
		}

		public int Expiration
		{
			get
			{
				// A missing value maps to 0.
				if ( atrributes["Expiration"]!=DBNull.Value && atrributes["Expiration"]!=null )
				{
					return Convert.ToInt32(atrributes["Expiration"]);
				}
				else
				{
					return 0;
				}
			}
		}


		public string SerialNo
		{
			get
			{
				// A missing value maps to string.Empty, and that empty string is what Create and
				// the Exists checks then look up.
				if ( atrributes["SerialNo"]!=DBNull.Value && atrributes["SerialNo"]!=null )
				{
					return Convert.ToString(atrributes["SerialNo"]);
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public string Remark
		{
			get
			{
				// A missing value maps to string.Empty.
				if ( atrributes["Remark"]!=DBNull.Value && atrributes["Remark"]!=null )
				{
					return Convert.ToString(atrributes["Remark"]);
				}
				else
				{
					return string.Empty;
				}
			}
		}

        /// <summary>
        /// 当前状态
        /// </summary>
        public int IsCurrentStatus
        {
            get
            {
                // Unlike the getters above there is no DBNull check: Convert.ToInt32 on DBNull
                // throws InvalidCastException, so the column must hold a value.
                return Convert.ToInt32(atrributes["iscurrentstatus"]);
            }
        }

        public Guid ContractStatus
        {
            get
            {
                // The column must hold GUID text; DBNull gives an empty string and the Guid
                // constructor then throws FormatException.
                return new Guid(atrributes["contractstatus"].ToString());
            }
        }

        #region 合同变更添加字段
        public string B_Address
        {
            get
            {
                // This and the following address, card, delegate and reason getters all map DBNull
                // or null to string.Empty.
                if (atrributes["b_address"] != DBNull.Value && atrributes["b_address"] != null)
                {
                    return Convert.ToString(atrributes["b_address"]);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string A_Address
        {
            get
            {
                if (atrributes["a_address"] != DBNull.Value && atrributes["a_address"] != null)
                {
                    return Convert.ToString(atrributes["a_address"]);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string B_CardID
        {
            get
            {
                if (atrributes["B_CardID"] != DBNull.Value && atrributes["B_CardID"] != null)
                {
                    return Convert.ToString(atrributes["B_CardID"]);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string A_DelegatePerson
        {
            get
            {
                if (atrributes["A_DelegatePerson"] != DBNull.Value && atrributes["A_DelegatePerson"] != null)
                {
                    return Convert.ToString(atrributes["A_DelegatePerson"]);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string ContinueReason
        {
            get
            {
                if (atrributes["ContinueReason"] != DBNull.Value && atrributes["ContinueReason"] != null)
                {
                    return Convert.ToString(atrributes["ContinueReason"]);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string ChangeReason
        {
            get
            {
                if (atrributes["ChangeReason"] != DBNull.Value && atrributes["ChangeReason"] != null)
                {
                    return Convert.ToString(atrributes["ChangeReason"]);
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        public string EndReason
        {
            get
            {
                // Reads column "endReason"; DataRow column lookup ignores case when no exact match
                // exists, so it finds EndReason as well.
                if (atrributes["endReason"] != DBNull.Value && atrributes["endReason"] != null)
                {
                    return Convert.ToString(atrributes["endReason"]);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 部门ID 用于部门劳动合同与实际关系的数据显示
        /// </summary>
        public string A_UnitID
        {
            get
            {
                // Returns the GUID as text, or string.Empty when the unit is not set.
                if (atrributes["a_unitid"] != DBNull.Value && atrributes["a_unitid"] != null)
                {
                    return atrributes["a_unitid"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 合同附件
        /// </summary>
        public string ContractFile
        {
            get
            {
                // Holds the attachment ID that Update writes after SaveContractAccessory; empty
                // when no attachment is linked.
                if (atrributes["ContractFile"] != DBNull.Value && atrributes["ContractFile"] != null)
                {
                    return atrributes["ContractFile"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

       



		public ContractInfo ContractInfo
		{
			get
			{
				// Loaded once from the ContractID column, which must hold a Guid for the unboxing
				// cast to succeed.
				if ( contractInfo==null )
				{
					contractInfo = ContractInfo.GetInstance((Guid)atrributes["ContractID"]);
				}

				return contractInfo;
			}            
		}

		public Employee Employee
		{
			get
			{
				// Rows from some queries carry EmployeeID and others only EM_ID, so the column
				// present decides which one supplies the employee key.
				if ( employee==null )
				{
                    if (atrributes.Table.Columns.Contains("EmployeeID"))
                        employee = new Employee((Guid)atrributes["EmployeeID"]);
                    else employee = new Employee((Guid)atrributes["EM_ID"]);
				}

				return employee;
			}
		}

		public void SetAttribute(TableField field, object value)
		{
			// Writes straight into the backing row by the field's SysName; nothing is saved until
			// Create, Update or ContinueOrChangeContract runs.
			atrributes[field.SysName] = value;
		}

		public object GetAttribute(TableField field)
		{
			// Returns the raw column value, which may be DBNull.
			return atrributes[field.SysName];
		}

		public static Contract GetInstance(Guid id)
		{
			// Returns null when no row is found; the returned object has ID Guid.Empty because it
			// is built through the DataRow constructor.
			DataRow row = ContractDB.GetData(id);
			if ( row!=null )
				return new Contract(row);
			else
				return null;
		}

		public static bool Exists(string serialNo)
		{
			// Lookup by serial number alone, as Create and ContinueOrChangeContract use it.
			return ContractDB.Exists(serialNo);
		}

        public static bool Exists(Guid id)
        {
            // Lookup by contract ID.
            return ContractDB.Exists(id);
        }

		public static bool Exists(Guid id, string serialNo)
		{
            // Used by Update with the contract's own ID together with its serial number.
            return ContractDB.Exists(id, serialNo);
		}

		public static void Drop(Guid id)
		{
			// Deletes by the given ID, independent of any instance.
			ContractDB.Drop(id);
		}

		public void Drop()
		{
			// Deletes by this instance's ID, which is Guid.Empty for objects built from a DataRow
			// unless ID was set.
			ContractDB.Drop(id);
		}

        /// <summary>
        /// 保存合同附件
        /// 2006-07-28【HRQ1151】 增加了合同附件文件名
        /// </summary>
        private Guid SaveContractAccessory(Guid contractid)
        {
            // Inserts the attachment under a new GUID and returns that GUID; returns Guid.Empty
            // without touching the database when no attachment is set.
            if (ca != null)
            {
                Guid attachmentid = Guid.NewGuid();
                string sql = @"insert into hm_em_contractaccessory(id,contractid,content,contenttype,createdate,filename)
                                 values(?,?,?,?,?,?)";
                // The parameter names are empty, so values bind by position to the six ? markers
                // in the column order of the INSERT.
                DbUtils.RunCommand(sql,
                    DbUtils.MakeGuidInParam("", attachmentid),
                    DbUtils.MakeGuidInParam("", contractid),
                    DbUtils.MakeLongVarBinaryInParam("", ca.Content),
                    DbUtils.MakeNVarCharInParam("", ca.ContentType, 100),
                    DbUtils.MakeDateTimeInParam("", ca.CreateDate),
                    DbUtils.MakeNVarCharInParam("", ca.FileName, 100)
                    );

                return attachmentid;
            }
            else return Guid.Empty;
        }

		/// <summary>
		/// Saves the row as a renewal or change of an existing contract, optionally rejecting a
		/// serial number that already exists.
		/// </summary>
		public void ContinueOrChangeContract(bool isCheckSerialNo)
		{
			if ( isCheckSerialNo && ContractDB.Exists(this.SerialNo) )
				throw new ArgumentException(HRResource.GetResource("合同编号已经存在!","009004049728"));
            
			// Puts the row into its DataTable before ContractDB sees it; DataRowCollection.Add
			// throws if the row already belongs to the table, so this method and Create can run
			// only once per row.
			atrributes.Table.Rows.Add(atrributes);
            
            DateTime terminateDate;

            //如果是续签合同，根据正在执行的合同的日期，取得续签合同的改变状态日
            if (ContractStatus == new Guid("6AFAD56D-1A85-4656-913B-A6FFE352870F"))
            {
                // Reloads the stored record for this.id, so id must be the running contract's ID,
                // not the new one.
                Contract contract = new Contract(this.id);
                if (contract.EndDate == DateTime.MinValue)
                {
                    // With no end date on the old contract, it closes the day before the new one
                    // begins.
                    terminateDate = this.BeginDate.AddDays(-1);
                }
                else if ((this.BeginDate.Subtract(contract.EndDate)).Days < 1)
                {
                    terminateDate = this.BeginDate.AddDays(-1);
                }
                else
                {
                    terminateDate = contract.EndDate;
                }
            }
            else
            {
                // Any other status, for example a change, closes the current contract at the
                // current time.
                terminateDate = DateTime.Now;
            }

            // Selects the ContractDB overload that also stores the attachment.
            if (ca!=null)
            {
                ContractDB.CreateContinueOrChange(atrributes, terminateDate, ca.Content, ca.ContentType, ca.CreateDate, ca.FileName);
            }
            else
            {
                ContractDB.CreateContinueOrChange(atrributes, terminateDate);
            }
                       
		}


		public Guid Create()
		{
            // Rejects a duplicate serial number; an unset serial is checked as string.Empty.
            if (ContractDB.Exists(this.SerialNo))
				throw new ArgumentException(HRResource.GetResource("合同编号已经存在!","009004049728"));
            
			// The row must be in its table before ContractDB.Create receives it; the returned Guid
			// comes from ContractDB.
			atrributes.Table.Rows.Add(atrributes);

            if (ca != null)
            {
                return ContractDB.Create(atrributes, ca.Content, ca.ContentType, ca.CreateDate,ca.FileName);
            }
            else
            {
                return ContractDB.Create(atrributes);
            }
		}

		public void Update(bool isCheckSerialNo)
		{

			// Checks the serial number against the other contracts, passing this contract's own
			// ID.
			if ( isCheckSerialNo && ContractDB.Exists(this.ID,this.SerialNo) )
				throw new ArgumentException(HRResource.GetResource("合同编号已经存在!","009004049728"));

            /*2006-07-28【HRQ1151】 合同附件的修改*/
            if (ca != null)
            {
                // Saving the attachment first matters: its new ID goes into ContractFile, and the
                // loop below then copies that column into the saved fields.
                Guid attachmentid = SaveContractAccessory(this.id);
                this.atrributes["ContractFile"] = attachmentid;
            }

			//通用档案：基本属性保存
			Guid tableId = new Guid(TABLEID);
			// Saves through the generic table layer instead of ContractDB, addressing the row by
			// this.id.
			Table table = new Table(tableId); 
			TableRow row = new TableRow(this.id, table);

			FieldValueCollection fvc = new FieldValueCollection();			

			// Every column of the backing DataTable is saved, so each column name must resolve to
			// a field of the generic table definition.
			foreach (DataColumn col in this.atrributes.Table.Columns)
			{
				FieldValue fieldValue = table.GetFieldValue(row, TableField.GetTableField(table.SysName, col.ColumnName));
                fieldValue.Value = this.atrributes[col];

				fvc.Add(fieldValue);
			}

			table.UpdateRow(row, fvc);
		
		}



		public DataTable GetSubscriblePerson()
		{
			DataTable dt;
			// Here the instance ID is matched against A.ContractID. The left joins keep contracts
			// with no employee, position or unit data, and an employee linked to several positions
			// appears once per position.
			string sql = "select B.EM_ID as ID, B.Name As EmployeeName ,D.Name As PositionName ,E.fullname As OrgName,A.SignatureDate,A.TerminateDate from dbo.HM_EM_Contracts A left join HM_Employees B ON A.EM_ID=B.EM_ID \r\n\t\t\t\t\t\t\tleft join org_position_employee C on A.EM_ID = C.EMID \r\n\t\t\t\t\t\t\tleft join org_position D on C.PositionID = D.ID left join org_unit E on D.UnitID = E.ID where A.ContractID ='"+ this.id.ToString()+"'";
			DbUtils.RunSelectCommand(sql, out dt);
			return dt;
		}


		public static DataTable ListFromEmployee(Guid employeeID)
		{
			DataTable dt;
			//对不同语言：选取对应名称字段
			string contractCategoryName;
			// The culture name is lower-cased and only exact "zh-cht" and "en" pick translated
			// columns; any other culture, such as "zh-cn", falls to FName.
			switch(HRResource.GetCultureInfo().Name.ToLower())
			{
				case "zh-cht":
					contractCategoryName = " HR_Base_Item.FName_Cht AS ContractCategoryName,hbp.FName_cht AS ContractStatusName ";
					break;
				case "en":
					contractCategoryName = " HR_Base_Item.FName_EN AS ContractCategoryName,hbp.FName_en AS ContractStatusName ";
					break;
				default:
					contractCategoryName = " HR_Base_Item.FName AS ContractCategoryName,hbp.FName AS ContractStatusName ";
					break;
			}
			
			// The inner join to HR_BASE_PublicCode keeps only contracts whose ContractStatus has a
			// code row in that category type, so such rows drop out of the list.
			string sql = @"
					SELECT HM_EM_Contracts.*, 
						HM_EM_ContractInfo.Name AS ContractName, " + contractCategoryName + @"

					FROM HM_EM_Contracts 
						INNER JOIN	HM_EM_ContractInfo ON HM_EM_Contracts.ContractID = HM_EM_ContractInfo.ContractID 
						INNER JOIN	HR_Base_Item ON HM_EM_ContractInfo.CategoryID = HR_Base_Item.FItemID
                        INNER JOIN  HR_BASE_PublicCode hbp ON hbp.FID = HM_EM_Contracts.ContractStatus AND hbp.FCategoryTypeID='1888163F-3B70-4DFE-A1C4-E0545E5991FC'
					where HM_EM_Contracts.EM_ID = ? ";
			TableFactory tblFactory = new TableFactory();
			//获取序列化字段
			string sequenceField = tblFactory.GetSequenceField(new Guid(TABLEID), "HM_EM_Contracts");
			// Whatever text GetSequenceField returns is appended as it is after the WHERE clause;
			// null or empty adds nothing.
			if(sequenceField!= null && sequenceField != string.Empty)
			{
                sql += sequenceField;
			}
			// The ? markers bind by position, so the parameter order must follow the SQL.
			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("EM_ID", employeeID));
			return dt;
		}
		/// <summary>
		/// Same as the single-argument overload, narrowed to one contract category by its exact
		/// item ID.
		/// </summary>
		public static DataTable ListFromEmployee(Guid employeeID, Guid ContractCategoryID)
		{
			DataTable dt;
			//对不同语言：选取对应名称字段
			string contractCategoryName;
			switch(HRResource.GetCultureInfo().Name.ToLower())
			{
				case "zh-cht":
					contractCategoryName = " HR_Base_Item.FName_Cht AS ContractCategoryName,hbp.FName_cht AS ContractStatusName ";
					break;
				case "en":
					contractCategoryName = " HR_Base_Item.FName_EN AS ContractCategoryName,hbp.FName_en AS ContractStatusName ";
					break;
				default:
					contractCategoryName = " HR_Base_Item.FName AS ContractCategoryName,hbp.FName AS ContractStatusName ";
					break;
			}

            string sql = @"
                SELECT HM_EM_Contracts.*,  
                       HM_EM_ContractInfo.Name AS ContractName, " + contractCategoryName + @"

                    FROM HM_EM_Contracts 
                        INNER JOIN HM_EM_ContractInfo ON HM_EM_Contracts.ContractID = HM_EM_ContractInfo.ContractID 
                        INNER JOIN HR_Base_Item ON HM_EM_ContractInfo.CategoryID = HR_Base_Item.FItemID
                        INNER JOIN  HR_BASE_PublicCode hbp ON hbp.FID = HM_EM_Contracts.ContractStatus AND hbp.FCategoryTypeID='1888163F-3B70-4DFE-A1C4-E0545E5991FC'
                    where HM_EM_Contracts.EM_ID = ? AND HR_Base_Item.FItemID = ? ";
			TableFactory tblFactory = new TableFactory();
			//获取序列化字段
			string sequenceField = tblFactory.GetSequenceField(new Guid(TABLEID), "HM_EM_Contracts");
			if(sequenceField!= null && sequenceField != string.Empty)
			{
				sql += sequenceField;
			}

            // Parameters follow the order of the two ? markers: employee first, then category.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("EM_ID", employeeID), DbUtils.MakeGuidInParam("CategoryID", ContractCategoryID));
			return dt;
		}
		/// <summary>
		/// 通过员工ID,合同类别,合同来源获取员工的合同列表
		/// </summary>
		/// <param name="employeeID">员工ID</param>
		/// <param name="ContractCategoryID">合同类别</param>
		/// <param name="sourceID">合同来源</param>
		public static DataTable ListFromEmployee(Guid employeeID, Guid ContractCategoryID, Guid sourceID)
		{
			DataTable dt;
			//对不同语言：选取对应名称字段
			string contractCategoryName;
			switch(HRResource.GetCultureInfo().Name.ToLower())
			{
				case "zh-cht":
					contractCategoryName = " HR_Base_Item.FName_Cht AS ContractCategoryName,hbp.FName_cht AS ContractStatusName ";
					break;
				case "en":
					contractCategoryName = " HR_Base_Item.FName_EN AS ContractCategoryName,hbp.FName_en AS ContractStatusName ";
					break;
				default:
					contractCategoryName = " HR_Base_Item.FName AS ContractCategoryName,hbp.FName AS ContractStatusName ";
					break;
			}

			// The hbi join matches a category by equal FNumber or by a dotted prefix, so filtering
			// on hbi.FItemID for number "01" matches items "01" and "01.02". SQL AND binds tighter
			// than OR, so the FItemClassid test applies only to the LIKE branch.
			string sql = @"
                SELECT HM_EM_Contracts.*, 
                       HM_EM_ContractInfo.Name AS ContractName, " + contractCategoryName + @"

                    FROM HM_EM_Contracts 
                        INNER JOIN HM_EM_ContractInfo ON HM_EM_Contracts.ContractID = HM_EM_ContractInfo.ContractID 
                        INNER JOIN HR_Base_Item ON HM_EM_ContractInfo.CategoryID = HR_Base_Item.FItemID
						INNER JOIN HR_Base_Item hbi ON HR_Base_Item.FNumber = hbi.FNumber or HR_Base_Item.FNumber like hbi.FNumber +'.%' and HR_Base_Item.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
                        INNER JOIN  HR_BASE_PublicCode hbp ON hbp.FID = HM_EM_Contracts.ContractStatus AND hbp.FCategoryTypeID='1888163F-3B70-4DFE-A1C4-E0545E5991FC'
                    where HM_EM_Contracts.EM_ID = ? AND hbi.FItemID = ? AND HM_EM_Contracts.SourceID = ?";
			TableFactory tblFactory = new TableFactory();
			//获取序列化字段
			string sequenceField = tblFactory.GetSequenceField(new Guid(TABLEID), "HM_EM_Contracts");
			if(sequenceField!= null && sequenceField != string.Empty)
			{
				sql += sequenceField;
			}
			// Positional binding order: employee, category, source.
			DbUtils.RunSelectCommand(sql,out dt, DbUtils.MakeGuidInParam("EM_ID", employeeID), DbUtils.MakeGuidInParam("CategoryID", ContractCategoryID), DbUtils.MakeGuidInParam("SourceID", sourceID));
			return dt;
		}

        /// <summary>
        /// 获取员工使用劳动合同的部门数据
        /// </summary>
        /// <param name="empIDs">员工ID集合</param>
        public static DataTable GetEmployeeEmploymentContracts(string[] empIDs)
        {
            // Null or empty input returns a DataTable with no columns and no rows, without a
            // query.
            if (empIDs == null || empIDs.Length == 0) return new DataTable();

            // Lists each employee's primary position and unit. The left joins keep employees
            // without a current work contract (contract columns null) and repeat an employee once
            // per matching current work contract.
            const string sql = @"SELECT PE.EMID AS FEmpID,Emp.Code AS FEmpCode,Emp.Name AS FEmpName, Pos.Name AS FPositionName, Unit.Name AS FUnitName,
								Con.SerialNo AS FSerialNo,ConInfo.Name AS FContractName,Con.EndDate AS FEndDate    
								FROM  ORG_Unit Unit
									INNER JOIN ORG_Position Pos ON Pos.UnitID = Unit.ID    
									INNER JOIN ORG_Position_Employee PE ON PE.PositionID = Pos.ID 
									INNER JOIN hm_employees Emp ON Emp.EM_ID = PE.EMID
									LEFT JOIN hm_em_contracts Con ON Con.EM_ID = Emp.EM_ID AND Con.FIsWorkContract = 1 AND Con.IsCurrentStatus = 1
									LEFT JOIN hm_em_contractinfo ConInfo ON ConInfo.ContractID = Con.ContractID
								WHERE PE.isprimary=1 ";

            System.Text.StringBuilder strBulid = new System.Text.StringBuilder(sql);
            // Builds the IN list from the IDs as quoted text, doubling any single quote; a null
            // entry becomes an empty string.
            strBulid.AppendFormat(" AND Emp.EM_ID IN ('{0}'", (empIDs[0] ?? string.Empty).Replace("'", "''"));
            for (int i = 1; i < empIDs.Length; i++)
            {
                strBulid.AppendFormat(",'{0}'", (empIDs[i] ?? string.Empty).Replace("'", "''"));
            }
            strBulid.Append(") ");

            DataTable dtResult;
            DbUtils.RunSelectCommand(strBulid.ToString(), out dtResult);
            return dtResult;
        }

        /// <summary>
        /// 检测该员工下的该机构是否已存在A、B关系数据
        /// </summary>
        /// <param name="a_unitID">机构ID</param>
        /// <param name="b_empID">员工ID</param>
        /// <param name="newContractID">新合同ID 此合同ID及类型 请不要参与验证</param>
        /// <returns>已存在返回true；否则返回false</returns>
        public static bool HasAAndBEmploymentContract(Guid a_unitID, Guid b_empID, Guid newContractID)
        {
            // The excluded ID is a formatted Guid, so only hex digits and hyphens enter the SQL
            // text.
            string sql = string.Format(@"SELECT 1 FROM HM_EM_Contracts 
								WHERE FIsWorkContract = 1
									AND IsCurrentStatus = 1 
									AND EM_ID = ? 
									AND A_UnitID = ?
                                    AND ID <> '{0}'", newContractID.ToString());

            object result = DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("EM_ID", b_empID),
                DbUtils.MakeGuidInParam("A_UnitID", a_unitID));

            // True when any other current work contract of the employee is bound to the same unit.
            if (result != null && result.ToString() == "1")
                return true;
            return false;
        }
        /// <summary>
        /// 验证批量续签
        /// </summary>
        public static bool HasAAndBEmploymentContractByBatch(string contractIds)
        {
            // Joins each contract in the batch to other work contracts outside the batch that
            // share its employee, unit and IsCurrentStatus value. Any match counts as a conflict.
            string sql = string.Format(@"SELECT 1 FROM HM_EM_Contracts A
                        INNER JOIN 
                        (SELECT IsCurrentStatus,EM_ID,A_UnitID FROM HM_EM_Contracts WHERE ID IN({0})) B
                        ON A.IsCurrentStatus= B.IsCurrentStatus
                        AND A.EM_ID= B.EM_ID
                        AND A.A_UnitID= B.A_UnitID
                        WHERE A.FIsWorkContract=1 AND A.ID NOT IN({0})", FormatContractIdList(contractIds));
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            if (dataTable.Rows.Count > 0)
                return true;
            return false;
        }
		/// <summary>
		/// 获取符合搜索条件的合同列表
		/// </summary>
		/// <param name="SearchCondition">搜索条件</param>
		public static DataTable ListFromSearch(string SearchCondition)
		{
			// Matches the contract name anywhere (LIKE %text%), with quotes doubled; a null
			// condition matches every name.
			string sql = @"
                SELECT HM_EM_Contracts.*, 
                    HR_Base_Item.FName AS ContractCategoryName, 
                    HM_EM_ContractInfo.Name AS ContractName
                FROM HM_EM_Contracts 
                INNER JOIN HM_EM_ContractInfo ON HM_EM_Contracts.ContractID = HM_EM_ContractInfo.ContractID 
                INNER JOIN HR_Base_Item ON HM_EM_ContractInfo.CategoryID = HR_Base_Item.FItemID
                where HM_EM_ContractInfo.Name like'%" + (SearchCondition ?? string.Empty).Replace("'", "''") + @"%' ";
			//对不同语言：选取对应名称字段
			if( HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
			{
				// Swaps the category column by text replacement, so the replaced substring must
				// stay exactly as written in the query above.
				sql = sql.Replace("FName AS ContractCategoryName", "FName_Cht as ContractCategoryName");
			}
			else if(HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
			{
				sql = sql.Replace("FName AS ContractCategoryName", "FName_EN as ContractCategoryName");
			}
			DataTable dtResult;
			DbUtils.RunSelectCommand(sql, out dtResult);
			return dtResult;
		}

        /// <summary>
        /// 批量续签
        /// </summary>
        /// <returns>
        /// 1 续签成功
        /// 2 员工当前状态存在重复
        /// 3 存在无限续期时间的合同，不能续签
        /// 4 续签截止于某月的续签日期比当前续签合同的截止日期小
        /// </returns>
        public static int SubmitContractRenewalBatchData(XmlDocument xmlDoc,ref DataTable dtTips)
        {
            // Result codes follow the summary. Code 2 returns at once. Code 3 is recorded and
            // checked again before any SQL runs, so a date-limit check that returns code 4 takes
            // precedence over it.
            int retValue = 1;
            string path = "/Root/ContractIds";
            XmlNode node = xmlDoc.SelectSingleNode(path);
            StringBuilder sbIds = new StringBuilder();
            int k = 0;
            // /Root/ContractIds must exist and each child needs an Id attribute; together they
            // produce a list like 'a','b'. With no children the list is empty, and
            // FormatContractIdList then throws FormatException on the empty item.
            foreach (XmlNode nodeId in node.ChildNodes)
            {
                if (k == 0)
                    sbIds.Append("'");
                else sbIds.Append(",'");
                sbIds.Append(nodeId.Attributes["Id"].Value.Replace("'", "''"));
                sbIds.Append("'");
                k++;
            }
            string ids = sbIds.ToString();

            if (HasAAndBEmploymentContractByBatch(ids))
                return retValue = 2;
            // IsEndDateNull replaces dtTips with its own result table, even when it finds no rows.
            if (IsEndDateNull(ids, ref dtTips))//无限续签
                retValue = 3;
            
            //续签原因
            path = "/Root/RenewalReason";
            node = xmlDoc.SelectSingleNode(path);
            string reason = node.InnerText;
            //续签模式
            path = "/Root/RenewalMode";
            node = xmlDoc.SelectSingleNode(path);
            string sql = "";
            // Only "TimeLength" and "DateLimit" build SQL; any other Type leaves sql as an empty
            // string.
            if (node.Attributes["Type"].Value == "TimeLength")
            {
                sql = GetRenewalBatchSQL(ids, reason, node, 0);
            }
            else if (node.Attributes["Type"].Value == "DateLimit")
            {
                path = "DateLimitMode";
                XmlNode nodeDate = node.SelectSingleNode(path);
                // DateTime.Parse reads the date text with the current culture.
                DateTime date = DateTime.Parse(nodeDate.Attributes["Date"].Value);
                //续签日期比当前合同日期小
                DataTable dt = new DataTable();
                if (IsLessCurrentEndDate(ids, date, ref dt))
                {
                    // The contracts that end on or after the chosen date are merged into the tips
                    // table for the caller.
                    dtTips.Merge(dt);
                    return retValue = 4;
                }
                sql = GetRenewalBatchSQL(ids, reason, node, 1);
            }
            if (retValue != 1)
            {
                return retValue;
            }
            // The insert and update statements run together through the transaction helper, which
            // passes sql to ExecuteContractRenewalBatchData as its first parameter.
            RunInTransaction run = new RunInTransaction();
            RunInTransactionWithParamsDelegate runContractRenewalBatchData = ExecuteContractRenewalBatchData;
            run.Run(runContractRenewalBatchData, sql);
            run.Dispose();
            // Logging runs after the transaction; any exception here is only logged as a warning
            // and leaves the return value 1.
            try
            {
                if (!string.IsNullOrEmpty(ids))
                {
                    string sqlEmp = @"SELECT A.ID,B.Name,B.Code,A.SerialNo
                                        FROM hm_em_contracts A
                                        INNER JOIN HM_Employees B on A.EM_ID = B.EM_ID 
                                        WHERE A.ID IN ({0})
                                    ";
                    sqlEmp = String.Format(sqlEmp, ids);
                    DataTable dtEmpInfo;
                    DbUtils.RunSelectCommand(sqlEmp, out dtEmpInfo);
                    // Writes one info entry per renewed contract with the employee name, code and
                    // serial number.
                    foreach (DataRow dr in dtEmpInfo.Rows)
                    {
                        LogProxy.Info("HRC00035",String.Format(
                            HRResource.GetResource("续签合同：{0}({1})，合同编号：{2}", "009019054778")
                            , dr["Name"].ToString(), dr["Code"].ToString(), dr["SerialNo"].ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                LogProxy.Warn(ex.Message,ex);               
            }
            return retValue;
        }
       
        private static void ExecuteContractRenewalBatchData(params object[] paramsList)
        {
            // paramsList[0] must be the SQL built by GetRenewalBatchSQL.
            string sqlHisRecord = (string)paramsList[0];
            //插入新续签记录并更新原记录
            DbUtils.RunCommand(sqlHisRecord,DbUtils.MakeDateTimeInParam("terminatedate", DateTime.Now));
        }

		/// <summary>
		/// 结束日期是否为空
		/// </summary>
		public static bool IsEndDateNull(string contractIds,ref DataTable dtInfo)
		{
			// Fills dtInfo with every listed contract whose end date is null and returns true when
			// there is at least one; such contracts cannot be renewed by adding to their end date.
			string sql = String.Format(@"SELECT A.ID,B.name,B.Code,D.{0} as CategoryName,A.SerialNo,A.ENDDATE FROM hm_em_contracts A
                                INNER JOIN HM_Employees B on A.EM_ID = B.EM_ID 
                                INNER JOIN HM_EM_ContractInfo C on A.contractid=C.contractid
                                INNER JOIN HR_Base_Item D ON D.FItemID=C.CategoryID
                                WHERE A.ID IN({1}) AND ENDDATE IS NULL", GetCategoryColumnName(), FormatContractIdList(contractIds));
			DbUtils.RunSelectCommand(sql, out dtInfo);
			return dtInfo.Rows.Count > 0;
		}
		/// <summary>
		/// 续签日期比当前合同日期小
		/// </summary>
		public static bool IsLessCurrentEndDate(string contractIds, DateTime renewalEndDate, ref DataTable dtInfo)
		{
			// Returns true when any listed contract already ends on or after the requested date.
			// Example: a contract ending on day D with a requested date of D is included, because
			// the comparison is >=.
			string sql = String.Format(@"SELECT A.ID,B.name,B.Code,D.{0} as CategoryName,A.SerialNo,A.ENDDATE FROM hm_em_contracts A
                                INNER JOIN HM_Employees B on A.EM_ID = B.EM_ID 
                                INNER JOIN HM_EM_ContractInfo C on A.contractid=C.contractid
                                INNER JOIN HR_Base_Item D ON D.FItemID=C.CategoryID
                                WHERE A.ID IN({1}) AND A.ENDDATE >= ?", GetCategoryColumnName(), FormatContractIdList(contractIds));
			DbUtils.RunSelectCommand(sql,out dtInfo , DbUtils.MakeDateTimeInParam("ENDDATE", renewalEndDate));
			return dtInfo.Rows.Count > 0;
		}

		/// <summary>
		/// 将合同ID列表整理为 'id','id' 形式
		/// </summary>
		private static string FormatContractIdList(string contractIds)
		{
			// Accepts IDs with or without quotes and spaces. Example: "'a', b" becomes 'a','b',
			// with each GUID re-emitted in lower-case hyphenated form. Non-GUID text throws
			// FormatException. Formatting an already formatted list gives the same string.
			string[] items = (contractIds ?? string.Empty).Split(',');
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < items.Length; i++)
			{
				Guid contractId = new Guid(items[i].Trim().Trim('\''));
				if (i > 0)
					sb.Append(",");
				sb.Append("'").Append(contractId.ToString()).Append("'");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Builds an INSERT…SELECT that copies each selected contract as a renewal row, with the
		/// column overrides below, followed by an UPDATE that closes the original rows.
		/// </summary>
		private static string GetRenewalBatchSQL(string contractIds, string reason, XmlNode node, int renewalMode)
		{
			contractIds = FormatContractIdList(contractIds);
			Table table = new Table(new Guid(TABLEID));
			// The column list comes from the generic table definition, so every field there must
			// be a real column of hm_em_contracts.
			TableFieldCollection fields = table.Fields;
			string sqlHisRecord = @"INSERT INTO hm_em_contracts({0}) {1} ";
			string sqlSelect = @"SELECT {0} FROM hm_em_contracts WHERE ID IN({1})";

			System.Text.StringBuilder columns = new System.Text.StringBuilder();
			System.Text.StringBuilder insertValues = new System.Text.StringBuilder();
			// i only decides whether a comma goes before the next column and value, keeping both
			// lists aligned one-to-one.
			int i = 0;
			foreach (TableField field in fields)
			{
				string fieldName = field.SysName;
				if (i != 0)
					columns.Append(",");

				columns.Append(fieldName);

                if (i != 0)
                    insertValues.Append(",");
                // The field name is compared in upper case, so the overrides match whatever casing
                // the table definition uses.
                switch (fieldName.ToUpper())
                {
                    case "ID":
                        insertValues.Append("newid()");
                        break;
                    case "CONTINUEREASON":
                        insertValues.Append("'");
                        insertValues.Append(reason.Replace("'", "''"));
                        insertValues.Append("'");
                        break;
                    case "SIGNATUREDATE":
                        insertValues.Append("'");
                        // The current time is written as culture-independent ISO 8601 text, which
                        // the database parses the same way under any language setting.
                        insertValues.Append(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                        insertValues.Append("'");
                        break;
                    case "BEGINDATE":
                        // The renewal begins the day after the old end. Example: the old contract
                        // ends on day D and the new one begins on D+1.
                        insertValues.Append("DATEADD(day,1,enddate)");
                        break;
                    case "ENDDATE":
                        string nodeName;
                        if (renewalMode == 0)
                        {
                            nodeName = "TimeLengthMode";
                            XmlNode timeNode = node.SelectSingleNode(nodeName);
                            int lengthValue;
                            // A Length that fails to parse becomes 0, so DATEADD leaves the end
                            // date equal to the old one. Example: Length "2" with Unit "1" yields
                            // DATEADD(year,2,enddate).
                            int.TryParse(timeNode.Attributes["Length"].Value, out lengthValue);
                            string length = lengthValue.ToString();
                            string unit = timeNode.Attributes["Unit"].Value;
                            string endDateValue;
                            switch (unit)
                            {
                                case "1":
                                    endDateValue = String.Format("DATEADD(year,{0},enddate)", length);
                                    break;
                                case "2":
                                    endDateValue = String.Format("DATEADD(month,{0},enddate)", length);
                                    break;
                                case "3":
                                    endDateValue = String.Format("DATEADD(day,{0},enddate)", length);
                                    break;
                                // Any unit other than 1, 2 or 3 gives the new row a null end date.
                                default:
                                    endDateValue = "null";
                                    break;
                            }
                            insertValues.Append(endDateValue);
                        }
                        else//截止于某月
                        {
                            nodeName = "DateLimitMode";
                            XmlNode nodeDate = node.SelectSingleNode(nodeName);
                            string strDate = nodeDate.Attributes["Date"].Value;
                            // The date text goes into the SQL as a quoted literal with quotes
                            // doubled, and the database parses it.
                            String endDateValue = String.Format("'{0}'", strDate.Replace("'", "''"));
                            insertValues.Append(endDateValue);
                        }
                        break;
                    case "TERMINATEDATE":
                        // The new row starts with no termination date.
                        insertValues.Append("null");
                        break;
                    case "CONTRACTSTATUS":
                        // Written as a literal so the new rows carry the same status that
                        // ContinueOrChangeContract checks for renewals.
                        insertValues.Append("'6AFAD56D-1A85-4656-913B-A6FFE352870F'");//续签状态
                        break;
                    case "ISDEFAULTSINGLETONVALUE":
                        // The new row takes the flag that the UPDATE below clears on the original
                        // row.
                        insertValues.Append("1");
                        break;
                    default:
						// All other columns are copied unchanged from the source row by naming the
						// column in the SELECT.
						insertValues.Append(fieldName);
						break;
				}
				i++;
			}
			
			// The value expressions become the SELECT list, so each expression lines up with the
			// column at the same position.
			sqlSelect = String.Format(sqlSelect,insertValues,contractIds);
			sqlHisRecord = String.Format(sqlHisRecord, columns, sqlSelect);
			
			// Runs after the INSERT, so the copies read the old rows' end dates and flags before
			// the originals are closed, with their terminatedate set to their own enddate.
			string sql = String.Format(@"UPDATE hm_em_contracts SET IsDefaultSingletonValue=0, terminatedate=enddate,iscurrentstatus=0 
                            WHERE id IN ({0})", contractIds);

			// Both statements are returned as one batch, separated by a newline.
			return  sqlHisRecord + Environment.NewLine + sql;
		}
		/// <summary>
		/// 获取合同类别名称字段
		/// </summary>
		private static string GetCategoryColumnName()
		{
			// Upper-case comparison with the same outcome as the lower-case culture switches in
			// the list methods.
			switch(HRResource.GetCultureInfo().Name.ToUpper())
			{
				case "ZH-CHT":
					return "FName_CHT";
				case "EN":
					return "FName_EN";
				default:
					return "FName";
			}
		}

		public void EndContract(Guid contractid,Hashtable endInfo)
		{
			// Works on the contractid argument, not on this instance's ID.
			Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.ContractDB.EndContract(contractid,endInfo);
		}
		
		public void BreakContract(Guid contractid,Hashtable breakInfo)
		{
			// Also uses the contractid argument rather than this.id.
			Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.ContractDB.BreakContract(contractid,breakInfo);
		}

		public string GetMaxContractNo(string contractType)
		{
			DataTable contractNoTable;
			int typeLenth;
			string lstrMaxSQNo;

			try
			{
				// A null contractType throws here, and the catch below turns that into "-1".
				typeLenth = contractType.Length;			//得到合同类型的长度
				
				//查看当前的所有的此类型的合同编号
				lstrMaxSQNo = @" select  Right( SerialNo,len(SerialNo)-1-" + typeLenth.ToString() + ") ";
				lstrMaxSQNo += " from HM_EM_Contracts ";
				lstrMaxSQNo += " where len (SerialNo ) > "  + typeLenth.ToString()
								+ " and " 
                               + " left (SerialNo,"
							   + typeLenth.ToString() 
							   + ") = '" 
							   + contractType.Replace("'", "''") + "' ";

                DbUtils.RunSelectCommand(lstrMaxSQNo, out contractNoTable);
			
				if (contractNoTable == null || contractNoTable.Rows.Count == 0)
				{
					// Null means no serial with this prefix exists.
					return null;
				}
				else
				{
					long llngMaxSQNo;
					long llngComparerNumber;
					string lstrComparerString;

					llngMaxSQNo = 0;

					//遍历所有的此类型的合同编号
					for (int i = 0; i < contractNoTable.Rows.Count; i++)
					{
						//检查合同编号字符串是否为数字
						lstrComparerString = Convert.ToString(contractNoTable.Rows[i][0]);
						// Non-numeric suffixes are skipped; if none is numeric the result is "0".
						if (isNumberR(lstrComparerString))
						{
							llngComparerNumber = Convert.ToInt64(lstrComparerString);
							llngMaxSQNo = compareDigital(llngMaxSQNo, llngComparerNumber);
						}
					}

					return llngMaxSQNo.ToString();
				}
			}
			catch
			{
				// Any failure, including SQL errors, is reported as "-1".
				return "-1";
			}
		}

		private bool isNumberR(string lstr)
		{
			//对于非数字串，为不必浪费时业，在此进行判定
            if (lstr.TrimStart(new char[] { '0' }).Length > 18)
                return false;
			//判断String中所有是否都为数字
			return System.Text.RegularExpressions.Regex.IsMatch(lstr, @"^\d+$");
		
		}

		private long compareDigital(long a, long b)
		{
			// Returns the larger value; equal values return b, which is the same number.
			if ( a > b )
			{
				return a;
			}
			else
			{
				return b;
			}
		}
	}
}
