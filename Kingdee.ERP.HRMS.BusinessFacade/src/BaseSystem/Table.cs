/*
 * Wraps one registered table, identified by a Guid, and exposes its localized metadata, its
 * registered fields, its rows and data queries, and operations to create, update and drop it. The
 * constructor reads the table's metadata row once into m_dataRow. The simple properties read that
 * cached row when it is present and otherwise make a separate DataAccess lookup on every call, and
 * setters write both the cached row and the database. Field lists are fetched fresh with inline
 * SQL against HRMS_Fields, picking the name column by the current culture, while row and data work
 * goes through DataAccess.BaseSystemDB.TableDB, SqlBuilder and Data.DbInfo. Static members create,
 * register, find and list tables, and equality, hashing, == and != depend only on the table id.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Common ;
	/// <summary>
	/// An instance holds only the id and the metadata row read at construction. Fields, Rows,
	/// Categories and PrimaryKey run a new query on every access, so keep the result in a local
	/// when reading it more than once.
	/// </summary>
	public class Table
	{
		/// <summary>
		/// Identifies the table in every query this class runs and is the only value used for
		/// equality and hashing. Setting ID does not reload m_dataRow, so the cached properties
		/// keep describing the table that was loaded in the constructor.
		/// </summary>
		private System.Guid m_id;
		/// <summary>
		/// The cached metadata row, which may be null. Each getter checks it and falls back to a
		/// direct database lookup when it is null.
		/// </summary>
		private DataRow m_dataRow;

		public Table(System.Guid id)
		{
			m_id = id;
			// Read once here and never refreshed by this class, so changes made elsewhere to the
			// same table are not seen through the cached properties.
			m_dataRow = DataAccess.BaseSystemDB.TableDB.GetTable(id);
		}

		public System.Guid ID
		{
			get{ return m_id; }
			set{ m_id = value; }
		}

		/// <summary>
		/// Each access runs a new query and builds a new collection.
		/// </summary>
		public TableCategoryCollection Categories
		{
			get
			{
				System.Data.DataTable table = DataAccess.BaseSystemDB.TableCategoryDB.GetTableCategoryList(m_id);
				return new TableCategoryCollection(table);
			}
		}

		public bool Builtin
		{
			get
			{
				if(m_dataRow != null)
				{
					// Only the text "1" counts as built in. Any other value, including DBNull,
					// which gives an empty string, returns false.
					if( m_dataRow["Built_in"].ToString() == "1" )
						return true;
					else
						return false;
				}

				// Reached only when no metadata row was cached.
				return DataAccess.BaseSystemDB.TableDB.IsBuiltInTable(m_id);
			}
		}

		public string Name
		{
            get
            {
                if (m_dataRow != null)
                {                    
                    // The culture name is lower-cased, so "zh-CHS" and "zh-chs" both select the
                    // Name column. Any culture other than the three listed also reads Name.
                    switch (HRResource.GetCultureInfo().Name.ToLower())
                    {
                        case "zh-chs":
                            return m_dataRow["Name"].ToString();
                        case "zh-cht":
                            return m_dataRow["Name_CHT"].ToString();
                        case "en":
                            return m_dataRow["Name_En"].ToString();
                        default:
                            return m_dataRow["Name"].ToString();
                    }
                }
                return DataAccess.BaseSystemDB.TableDB.GetTableName(m_id);
            }
		}

		/// <summary>
		/// Builds an empty DataTable named after SysName, with one typed column per registered
		/// field, in the order Fields returns them. For example, fields EM_ID (UniqueIdentifier)
		/// and Salary (Money) give columns EM_ID of type Guid and Salary of type decimal.
		/// </summary>
		public DataTable SchemaData
		{
			get
			{
				// Read once into a local, because each read of Fields runs a new query.
				TableFieldCollection fields = this.Fields;
				DataTable table = new DataTable(SysName);
				foreach(TableField field in fields)
				{
					if( field.DataType == SqlDbType.DateTime )
					{
						table.Columns.Add( field.SysName , typeof(System.DateTime) ) ;
					}
					else if(field.DataType == SqlDbType.UniqueIdentifier)
					{
						table.Columns.Add( field.SysName , typeof(System.Guid) ) ;
					}
					else if( field.DataType == SqlDbType.NVarChar || field.DataType == SqlDbType.NChar )
					{
						// NVarChar and NChar both map to string.
						table.Columns.Add( field.SysName , typeof(string) ) ;
					}
					else if( field.DataType == SqlDbType.Bit )
					{
						table.Columns.Add( field.SysName , typeof(bool) ) ;
					}
					else if( field.DataType == SqlDbType.Decimal )
					{
						table.Columns.Add( field.SysName , typeof(decimal) ) ;
					}
					else if( field.DataType == SqlDbType.Int)
					{
						table.Columns.Add( field.SysName , typeof(int) ) ;
					}
					else if( field.DataType == SqlDbType.Money )
					{
						// Money shares decimal with Decimal, so the two cannot be told apart from
						// the schema alone.
						table.Columns.Add( field.SysName , typeof(decimal) ) ;
					}
					else
					{
						// Any type not listed, such as VarChar or Float, aborts the whole schema
						// build instead of skipping that column.
						throw new NotImplementedException(HRResource.GetResource("数据类型不支持","009004025500"));
					}
				}
				return table;
			}
		}

		public string Category
		{
			get
			{
				// Returns the cached value when the row is present; otherwise it asks the database
				// on each call.
				if(m_dataRow != null)
					return m_dataRow["Category"].ToString();
				return DataAccess.BaseSystemDB.TableDB.GetTableCategory(m_id);
			}
			set
			{
				// The cached row is updated as well, so a later get returns the new value without
				// a reload. The database write runs whether or not a row is cached.
				if(m_dataRow!=null)
					m_dataRow["Category"] = value;
				DataAccess.BaseSystemDB.TableDB.SetTableCategory( m_id , value );
			}
		}

		/// <summary>
		/// Queried fresh on each access.
		/// </summary>
		public DataTable AllCategories
		{
			get
			{	return DataAccess.BaseSystemDB.TableCategoryDB.GetAllTableCategoryList(m_id); }
		}

		public void AddToCategory( Guid categoryId)
		{
			DataAccess.BaseSystemDB.TableCategoryDB.AddMemberTable(categoryId,m_id);
		}

		/// <summary>
		/// Runs a COUNT query against the membership table, so the result reflects the database at
		/// the time of the call and not the cached row.
		/// </summary>
		public bool InCategory( TableCategory tablecategory )
		{
			Data.DbInfo dbinfo;
				string commandText=@"SELECT COUNT(*) FROM HRMS_TableCategoryMembers
											WHERE TableID = ?
												AND CategoryID = ?
				" ;
				
				dbinfo=new Data.DbInfo();
			
				// The parameters are passed in the same order as the ? placeholders, TableID first
				// and then CategoryID. Reordering either side would swap the two values.
				int countv = (int)dbinfo.RunScalarCommand( commandText, 
					Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam( "@TableID",  m_id ) , 
					Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam( "@CategoryID",  tablecategory.ID ) 
					) ;
				// Any count above zero means membership, so duplicate membership rows still give
				// true.
				return countv > 0;
		}


		/// <summary>
		/// This is the physical table name that is placed in the SQL built by this class, for
		/// example in BuildDeleteRowSql, GetData and SchemaData.
		/// </summary>
		public string SysName
		{
			get
			{
				if(m_dataRow != null)
					return m_dataRow["sys_table_name"].ToString();
				return DataAccess.BaseSystemDB.TableDB.GetTableSysName(m_id);
			}
		}

		public string Description
		{
			get
			{
				if(m_dataRow != null)
					return m_dataRow["Description"].ToString();
				return DataAccess.BaseSystemDB.TableDB.GetTableDescription(m_id);
			}
			set
			{
				// The cached row is updated first, so the getter returns the new text right away.
				if(m_dataRow!=null)
					m_dataRow["Description"] = value;

				DataAccess.BaseSystemDB.TableDB.SetFieldDescription( m_id , value );
			}
		}

		public DataTable RowsBaseInfo()
		{
			return DataAccess.BaseSystemDB.TableDB.GetTableRowsBaseInfo(m_id);
		}

		/// <summary>
		/// Re-queries the row ids on each access and passes this table into the collection.
		/// </summary>
		public TableRowCollection Rows
		{
			get
			{
				System.Data.DataTable table = DataAccess.BaseSystemDB.TableDB.GetTableRowIDs(m_id);
				return new TableRowCollection(table,this);
			}
		}

		/// <summary>
		/// Fetches the registered fields of this table ordered by Sequence_ and then by system
		/// name. Only the column that is aliased as Name changes with the culture.
		/// </summary>
		public TableFieldCollection Fields
		{
			get
			{
				DataTable table;


				Data.DbInfo dbinfo;

				string commandtext="";

                // Unlike the other members here, this switch matches the culture name exactly as
                // returned, without lower-casing it.
                switch (HRResource.GetCultureInfo().Name)
                {
                    case "zh-CHS":
                        commandtext = @"
										SELECT ID, Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
											Category, Alias, Sequence_,FWeisu
										FROM HRMS_Fields
											WHERE (TableID = ?)
												ORDER BY Sequence_,sys_field_name_
						";
                        break;

                    case "zh-CHT":
                        commandtext = @"
										SELECT ID, Name_CHT as Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
											Category, Alias, Sequence_,FWeisu
										FROM HRMS_Fields
											WHERE (TableID = ?)
												ORDER BY Sequence_,sys_field_name_
						";
                        break;

                    case "en":
                        commandtext = @"
										SELECT ID, Name_En as Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
											Category, Alias, Sequence_,FWeisu
										FROM HRMS_Fields
											WHERE (TableID = ?)
												ORDER BY Sequence_,sys_field_name_
						";
                        break;

                }

		
				dbinfo=new Data.DbInfo();

				// The single parameter fills the one ? in the WHERE clause.
				dbinfo.RunSelectCommand( commandtext, out table,
					Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam( "TableID", m_id )
					);

				return new TableFieldCollection(table,true);				


			}
		}

		/// <summary>
		/// Like Fields, but it leaves out fields that have a row in HM_EM_Attendance_ItemNotDisplay
		/// with NotDisplay other than 0, and it also leaves out the two field ids listed in the
		/// query. Fields that have no row in that table are kept through the LEFT JOIN null test.
		/// Ordering is by Sequence_ only.
		/// </summary>
		public TableFieldCollection AttendanceFields
		{
			get
			{
				DataTable table;


				string commandtext;

				switch (HRResource.GetCultureInfo().Name.ToLower())
                {
                    case "zh-chs":
                        commandtext = @"
										SELECT ID, Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
											Category, Alias, Sequence_,FWeisu                    
										FROM HRMS_Fields
                                        LEFT JOIN HM_EM_Attendance_ItemNotDisplay B ON B.fieldID = HRMS_Fields.ID
											WHERE (TableID = ?) AND (B.fieldID is NULL or B.NotDisplay = 0) AND ID not IN ('E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9','484EB1B6-F686-4D66-91D1-A07A99038836')
												ORDER BY Sequence_
						";
                        break;

                    case "zh-cht":
                        commandtext = @"
										SELECT ID, Name_CHT as Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
											Category, Alias, Sequence_,FWeisu                    
										FROM HRMS_Fields
                                        LEFT JOIN HM_EM_Attendance_ItemNotDisplay B ON B.fieldID = HRMS_Fields.ID
											WHERE (TableID = ?) AND (B.fieldID is NULL or B.NotDisplay = 0) AND ID not IN ('E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9','484EB1B6-F686-4D66-91D1-A07A99038836')
												ORDER BY Sequence_
						";
                        break;

                    case "en":
                        commandtext = @"
										SELECT ID, Name_En as Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
											Category, Alias, Sequence_,FWeisu                    
										FROM HRMS_Fields
                                        LEFT JOIN HM_EM_Attendance_ItemNotDisplay B ON B.fieldID = HRMS_Fields.ID
											WHERE (TableID = ?) AND (B.fieldID is NULL or B.NotDisplay = 0) AND ID not IN ('E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9','484EB1B6-F686-4D66-91D1-A07A99038836')
												ORDER BY Sequence_
						";
                        break;

                    default:
                        commandtext = @"
										SELECT ID,  Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
											Category, Alias, Sequence_,FWeisu                    
										FROM HRMS_Fields
                                        LEFT JOIN HM_EM_Attendance_ItemNotDisplay B ON B.fieldID = HRMS_Fields.ID
											WHERE (TableID = ?) AND (B.fieldID is NULL or B.NotDisplay = 0) AND ID not IN ('E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9','484EB1B6-F686-4D66-91D1-A07A99038836')
												ORDER BY Sequence_
						";
                        break;

                }

		
				Data.DbInfo dbinfo;

				dbinfo=new Data.DbInfo();

				dbinfo.RunSelectCommand( commandtext, out table,
					Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam( "TableID", m_id )
					);

				return new TableFieldCollection(table,true);				


			}
		}

		/// <summary>
		/// Lets the category object decide how to select the fields, passing this table in.
		/// </summary>
		public TableFieldCollection GetFields(TableFieldCategory category)
		{
			return category.GetFields(this);
		}

		/// <summary>
		/// Filters the fields by their Category text. Ordering is by Sequence_ and then by name,
		/// and for unknown cultures the query reads the Name column.
		/// </summary>
		public TableFieldCollection GetFields(string category)
		{
			DataTable table;


			Data.DbInfo dbinfo;

			string commandtext;
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-chs":
                    commandtext = @"
										SELECT ID, Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
										RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
										Category, Alias, Sequence_,FWeisu
									FROM HRMS_Fields
										WHERE  (TableID = ?) AND (Category = ?)
											ORDER BY Sequence_,Name
										";
                    break;

                case "zh-cht":
                    commandtext = @"
										SELECT ID, Name_CHT as Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
										RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
										Category, Alias, Sequence_,FWeisu
									FROM HRMS_Fields
										WHERE  (TableID = ?) AND (Category = ?)
											ORDER BY Sequence_,Name
										";
                    break;

                case "en":
                    commandtext = @"
										SELECT ID, Name_En as Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
										RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
										Category, Alias, Sequence_,FWeisu
									FROM HRMS_Fields
										WHERE  (TableID = ?) AND (Category = ?)
											ORDER BY Sequence_,Name
										";
                    break;

                default:
                    commandtext = @"
										SELECT ID, Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
										RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, Built_in, 
										Category, Alias, Sequence_,FWeisu
									FROM HRMS_Fields
										WHERE  (TableID = ?) AND (Category = ?)
											ORDER BY Sequence_,Name
										";
                    break;
            }

		
			dbinfo=new Data.DbInfo();

			// The Guid fills the first ? and the category, sent as NVarChar(50), fills the second,
			// which matches the order of the WHERE clause.
			dbinfo.RunSelectCommand( commandtext, out table,
					Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("TableID",m_id),
					Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("Category", category, 50)
					);

			return new TableFieldCollection(table,true);				


		}

		/// <summary>
		/// Returns only the fields that have at least one row in HRMS_Fields_InputOptions. DISTINCT
		/// folds a field with several options into one row, so a field with three options appears
		/// once.
		/// </summary>
		public TableFieldCollection GetFieldsUsedInputOption()
		{
			DataTable table;


			Data.DbInfo dbinfo;

			string commandtext;

			switch (HRResource.GetCultureInfo().Name.ToLower())
                {
                    case "zh-chs":
                        commandtext = @"
										SELECT DISTINCT A.ID, A.Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, A.Built_in, 
											Category, Alias, Sequence_,FWeisu
										FROM HRMS_Fields A 
										INNER JOIN HRMS_Fields_InputOptions B ON A.ID = B.FieldID
										WHERE (A.TableID = ?) 
										AND B.ID IS NOT NULL
										ORDER BY A.Sequence_,A.Name
										";
                        break;

                    case "zh-cht":
                        commandtext = @"
										SELECT DISTINCT A.ID, A.Name_CHT as Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, A.Built_in, 
											Category, Alias, Sequence_,FWeisu
										FROM HRMS_Fields A 
										INNER JOIN HRMS_Fields_InputOptions B ON A.ID = B.FieldID
										WHERE (A.TableID = ?) 
										AND B.ID IS NOT NULL
										ORDER BY A.Sequence_,A.Name
										";
                        break;

                    case "en":
                        commandtext = @"
										SELECT DISTINCT A.ID, A.Name_En as Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, A.Built_in, 
											Category, Alias, Sequence_,FWeisu
										FROM HRMS_Fields A 
										INNER JOIN HRMS_Fields_InputOptions B ON A.ID = B.FieldID
										WHERE (A.TableID = ?) 
										AND B.ID IS NOT NULL
										ORDER BY A.Sequence_,A.Name
										";
                        break;

                    default:
                        commandtext = @"
										SELECT DISTINCT A.ID, A.Name,  sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, 
											RefShowFieldID, AllowNull, DefaultExpress, InputType, Remark, Status, A.Built_in, 
											Category, Alias, Sequence_,FWeisu
										FROM HRMS_Fields A 
										INNER JOIN HRMS_Fields_InputOptions B ON A.ID = B.FieldID
										WHERE (A.TableID = ?) 
										AND B.ID IS NOT NULL
										ORDER BY A.Sequence_,A.Name
										";
                        break;

                }
		
			dbinfo=new Data.DbInfo();

			dbinfo.RunSelectCommand( commandtext, out table,
					Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("TableID",m_id)
					);

			return new TableFieldCollection(table,true);				


		}

		/// <summary>
		/// The data layer returns Guid.Empty when no field has this name, and that is turned into
		/// null here, so callers must check the result for null.
		/// </summary>
		public TableField GetField( string fieldname )
		{
			System.Guid fieldid = DataAccess.BaseSystemDB.TableDB.GetTableFieldByName(m_id,fieldname);
			if( fieldid != System.Guid.Empty )
				return TableField.GetTableField(fieldid);
			return null;
		}

		public TableField GetFieldBySysName( string fieldsysname )
		{
			System.Guid fieldid = DataAccess.BaseSystemDB.TableDB.GetTableFieldBySysName(m_id,fieldsysname);
			if( fieldid != System.Guid.Empty )
				return TableField.GetTableField(fieldid);
			return null;
		}

		/// <summary>
		/// Builds the row object directly from the id without checking that the row exists.
		/// </summary>
		public TableRow GetRow( System.Guid rowid )
		{
			return new TableRow(rowid,this.m_id);
		}


		public TableField CreateField( string fieldname , SqlDbType datatype , int length)
		{
			return TableField.CreateField(this,fieldname,datatype,length);
		}

		public TableField CreateField(string fieldname, string fieldsysname, SqlDbType datatype, int length)
		{
			return TableField.CreateField(this,fieldname,fieldsysname,datatype,length);
		}

		public TableField CreateField( System.Guid fieldid , string fieldname , string sysfieldname,string fielddatatype,int fieldlength,string defaultexpress,
			bool allownull,int fWeiSu,int sequence,string remark)
		{
			return TableField.CreateField( fieldid , this.ID,fieldname,sysfieldname,fielddatatype,fieldlength,defaultexpress,allownull,fWeiSu,sequence,remark);
		}

		/// <summary>
		/// Reads the name, type, size and nullability of the physical column from the live schema
		/// through SqlTable, then registers it with an empty default expression. The column name
		/// must exist in that table.
		/// </summary>
		public TableField RegisteField(string sqlcolumnname,string fieldname,string description)
		{
			System.Guid fieldid;
			
			SqlColumnInformation colinfo = this.SqlTable.Columns[sqlcolumnname].ColumnInformation;
			fieldid = DataAccess.BaseSystemDB.TableDB.RegisteField( this.m_id,fieldname,colinfo.Name,colinfo.DataType,colinfo.Size,"",colinfo.Nulls );
			return TableField.GetTableField(fieldid);
		}

		/// <summary>
		/// Inserts through the data layer and then wraps the returned row id.
		/// </summary>
		public TableRow CreateRow(FieldValueCollection fieldvalues)
		{
			System.Guid rowid = DataAccess.BaseSystemDB.TableDB.NewTableRow(this.ID,fieldvalues.FieldValueInfoCollection);
			return this.GetRow(rowid);
		}

		public void UpdateRow(TableRow row,FieldValueCollection fieldvalues)
		{
			DataAccess.BaseSystemDB.TableDB.UpdateRow(m_id,row.ID,fieldvalues.FieldValueInfoCollection);
		}

		/// <summary>
		/// Before saving, it gives every row whose Guid primary-key cell is null or DBNull a new
		/// Guid, so inserted rows arrive with a key. Rows that already have a key keep it.
		/// </summary>
		public void Update(System.Data.DataTable table)
		{
			// PrimaryKey runs a lookup on each access, and the loop below reads it again for each
			// row.
			if( this.PrimaryKey.DataType == SqlDbType.UniqueIdentifier)
			{
				foreach( System.Data.DataRow datarow in table.Rows )
				{
					if( datarow[this.PrimaryKey.SysName] == null || System.Convert.IsDBNull(datarow[this.PrimaryKey.SysName]) )
						datarow[this.PrimaryKey.SysName] = System.Guid.NewGuid();
				}
			}

			DataAccess.BaseSystemDB.TableDBUpdate tableupdate = new DataAccess.BaseSystemDB.TableDBUpdate();
			tableupdate.Update( table );
		}

		/// <summary>
		/// Same key filling as the overload above, but the target table name is passed to the
		/// update helper, so it can differ from this table's SysName.
		/// </summary>
		public void Update(System.Data.DataTable table,string tableName)
		{
			if( this.PrimaryKey.DataType == SqlDbType.UniqueIdentifier)
			{
				foreach( System.Data.DataRow datarow in table.Rows )
				{
					if( datarow[this.PrimaryKey.SysName] == null || System.Convert.IsDBNull(datarow[this.PrimaryKey.SysName]) )
						datarow[this.PrimaryKey.SysName] = System.Guid.NewGuid();
				}
			}

			DataAccess.BaseSystemDB.TableDBUpdate tableupdate = new DataAccess.BaseSystemDB.TableDBUpdate();
			tableupdate.Update( table , tableName );
		}

		public void Update(FieldValueCollection values , FieldValueCollection conditions)
		{
			DataAccess.BaseSystemDB.TableDB.Update(m_id,values.FieldValueInfoCollection,conditions.FieldValueInfoCollection);
		}

		/// <summary>
		/// Wraps the single condition in a collection and uses the same data-layer call as the
		/// overload with several conditions.
		/// </summary>
		public void Update(FieldValueCollection values , FieldValue conditionvalue)
		{
			FieldValueCollection conditions = new FieldValueCollection();
			conditions.Add(conditionvalue);
			DataAccess.BaseSystemDB.TableDB.Update(
				m_id,
				values.FieldValueInfoCollection,
				conditions.FieldValueInfoCollection);
		}

		/// <summary>
		/// SqlBuilder turns the commands into one SQL text for this table, and that text is run as
		/// a single command.
		/// </summary>
		public void Update(UpdateCommandCollection updatecmds)
		{
			string sql = SqlBuilder.BuidUpdateCommandSql(this,updatecmds);
			DataAccess.DatabaseUpdate updates = new DataAccess.DatabaseUpdate();
			updates.RunCommand(sql);
		}

		public void DeleteRow(System.Guid rowid)
		{
			DataAccess.BaseSystemDB.TableDB.DropTableRow(m_id,rowid);
		}

		/// <summary>
		/// Builds but does not run a delete for the column named ID. The trailing newline lets
		/// several results be joined into one batch, for example "DELETE FROM [T] WHERE ID =
		/// '&lt;guid&gt;' \n".
		/// </summary>
		public string BuildDeleteRowSql( System.Guid rowid)
		{
			return @"DELETE FROM [" + this.SysName + @"] WHERE ID = '" + rowid.ToString() + @"' " +
				"\n";
		}

		public void DeleteRow(TableRow row)
		{
			DataAccess.BaseSystemDB.TableDB.DropTableRow(m_id,row.ID);
		}

		public void DeleteRow(FieldValueCollection fieldvalues)
		{
			DataAccess.BaseSystemDB.TableDB.DropTableRow( m_id , fieldvalues.FieldValueInfoCollection);
		}

		/// <summary>
		/// Tests whether any row matches the single field value.
		/// </summary>
		public bool HasRow(FieldValue fieldvalue)
		{
			return DataAccess.BaseSystemDB.TableDB.HasRow(m_id , fieldvalue.FieldValueInfo);
		}

		public TableRow GetRow( FieldValue fieldvalue)
		{
			// Guid.Empty from the data layer means no match, so this returns null.
			System.Guid rowid = DataAccess.BaseSystemDB.TableDB.GetTableRow(m_id , fieldvalue.FieldValueInfo);
			if( rowid != System.Guid.Empty )
				return this.GetRow(rowid);
			return null;
		}

		/// <summary>
		/// 从指定的表返回指定字段的全部数据
		/// </summary>
		/// <param name="fields">字段组成的数组</param>
		/// <returns></returns>
		public DataTable GetDataWithoutFilter(TableField[] fields)
		{
			// An empty array returns null and not an empty table, so callers must handle null.
			if(fields.Length == 0 )
				return null;
			System.Guid[] fieldids = new System.Guid[fields.Length];
			for(int i=0;i<fields.Length;i++)
				fieldids[i] = fields[i].ID;
			return DataAccess.BaseSystemDB.TableDB.GetDataWithoutFilter(m_id, fieldids);
		}

		/// <summary>
		/// 从指定的表返回指定字段的全部数据
		/// </summary>
		/// <param name="fields">字段组成的数组</param>
		/// <returns></returns>
		public DataTable GetDataWithoutFilterByDataTable(TableField[] fields)
		{
			if(fields.Length == 0 )
				return null;
			System.Guid[] fieldids = new System.Guid[fields.Length];
			for(int i=0;i<fields.Length;i++)
				fieldids[i] = fields[i].ID;
			return DataAccess.BaseSystemDB.TableDB.GetDataWithoutFilterByDataTable(m_id, fieldids);
		}

		/// <summary>
		/// 从指定的表返回指定字段的全部数据
		/// </summary>
		/// <param name="fields">字段组成的数组</param>
		/// <returns></returns>
		public DataTable GetDataWithoutFilter(TableFieldCollection fields)
		{
			if( fields.Count == 0 )
				return null;
			System.Guid[] fieldids = new System.Guid[fields.Count];
			for(int i=0;i<fields.Count;i++)
				fieldids[i] = fields[i].ID;
			return DataAccess.BaseSystemDB.TableDB.GetDataWithoutFilter(m_id, fieldids);
		}

		/// <summary>
		/// These two-field overloads do no empty check and always request exactly two columns.
		/// </summary>
		public DataTable GetDataWithoutFilter(TableField field1,TableField field2)
		{
			System.Guid[] fields = new System.Guid[2];
			fields[0]=field1.ID;
			fields[1]=field2.ID;
			return DataAccess.BaseSystemDB.TableDB.GetDataWithoutFilter(this.m_id, fields);
		}

		public DataTable GetDataWithoutFilter(System.Guid field1id,System.Guid field2id)
		{
			System.Guid[] fields = new System.Guid[2];
			fields[0]=field1id;
			fields[1]=field2id;
			return DataAccess.BaseSystemDB.TableDB.GetDataWithoutFilter(this.m_id, fields);
		}



		/// <summary>
		/// Copies the field ids in array order and filters by one field value through the data
		/// layer.
		/// </summary>
		public DataTable GetData(TableField[] fields,FieldValue conditionfieldvalue)
		{
			System.Guid[] ids = new System.Guid[fields.Length];
			for(int i=0;i<ids.Length;i++)
			{
				ids[i] = fields[i].ID;
			}
			
			return DataAccess.BaseSystemDB.TableDB.GetTableData(m_id , ids , conditionfieldvalue.FieldValueInfo );
		}

		/// <summary>
		/// Unlike the other overloads, this one builds its SQL here. The selected columns and both
		/// conditions are written into the text, and the two conditions are joined with AND.
		/// </summary>
		public DataTable GetData(TableField[] fields,FieldValue confieldvalue1, FieldValue confieldvalue2)
		{
			if(confieldvalue1 == null)
				throw new ArgumentException("confieldvalue1");
			if(confieldvalue2 == null)
				throw new ArgumentException("confieldvalue2");


			string sqlstr;
			DataTable table;
			Data.DbInfo dbinfo;

			string fieldstr="";
			// Joins the bracketed system names with commas, so fields A and B give "[A],[B]".
			for(int i=0;i<fields.Length;i++)
			{
				if(i>0)
				{
					fieldstr += ",";
				}
				fieldstr += "["+fields[i].SysName+"]";
			}

			string condition;
			// A null Value becomes IS NULL, because a comparison with = against NULL never matches
			// in SQL. Other values are formatted by GetValueSql according to the field's data
			// type.
			if( confieldvalue1.Value != null)
				condition = "["+confieldvalue1.Field.SysName+"] = " + DataAccess.Utils.GetValueSql(confieldvalue1.Field.DataType, confieldvalue1.Value);
			else
				condition = "["+confieldvalue1.Field.SysName+"] IS NULL ";

			string condition2;
			if( confieldvalue2.Value != null)
				condition2 = "["+confieldvalue2.Field.SysName+"] = " + DataAccess.Utils.GetValueSql(confieldvalue2.Field.DataType, confieldvalue2.Value);
			else
				condition2 = "["+confieldvalue2.Field.SysName+"] IS NULL ";

			// For example: SELECT [A],[B] FROM [T]  WHERE ([X] = <value>) AND ([Y] IS NULL ).
			sqlstr = "SELECT " +fieldstr+
				" FROM ["+this.SysName+"] "
				+" WHERE ("+condition+") AND (" +condition2+")"
				;

			dbinfo=new Data.DbInfo();

			dbinfo.RunSelectCommand( sqlstr, out table);
			return table;
		}

		/// <summary>
		/// The same as the array overload, taking the ids in collection order.
		/// </summary>
		public DataTable GetData(TableFieldCollection fields,FieldValue conditionfieldvalue)
		{
			System.Guid[] ids = new System.Guid[fields.Count];
			for(int i=0;i<ids.Length;i++)
			{
				ids[i] = fields[i].ID;
			}
			
			return DataAccess.BaseSystemDB.TableDB.GetTableData(m_id , ids , conditionfieldvalue.FieldValueInfo );
		}

		public DataTable GetData(FieldValue fieldvalue)
		{
			return DataAccess.BaseSystemDB.TableDB.GetTableData(this.m_id,fieldvalue.FieldValueInfo);
		}


		/// <summary>
		/// Wraps the matching rows in a collection that keeps this table as its owner.
		/// </summary>
		public TableRowCollection GetRows(FieldValue fieldvalue)
		{
			DataTable table;
			table = DataAccess.BaseSystemDB.TableDB.GetTableRows(this.m_id,fieldvalue.FieldValueInfo);
			return new TableRowCollection(table,this);
		}

		public FieldValue GetFieldValue(TableRow row , TableField field)
		{
			// A null row throws before any query runs. The returned FieldValue is keyed by the
			// field id.
			if( row == null )
				throw new System.Exception("Row's Value is null");
			object value = DataAccess.BaseSystemDB.TableDB.GetFieldValueInfo(m_id , row.ID , field.ID);
			return new FieldValue(field.ID,value);
		}

		public TableField PrimaryKey
		{
			get
			{
				// Queried on every access, and Guid.Empty from the lookup becomes null.
				System.Guid fieldid = DataAccess.BaseSystemDB.TableDB.GetTablePrimaryKeyID(this.m_id);
				if( fieldid != System.Guid.Empty )
					return TableField.GetTableField(fieldid);
				return null;
			}
		}

		/// <summary>
		/// Picks the first free system name in the sequence basesystem_table_0, then _1, _2 and
		/// onward. For example, if _0 and _1 already exist but _2 does not, the table is created as
		/// basesystem_table_2.
		/// </summary>
		public static Table CreateTable(string tablename)
		{
			System.Guid tableid;

			string sysbasename = "basesystem_table_";
			string syssuffix = "0";
			string sysname = sysbasename + syssuffix;
			if( DataAccess.BaseSystemDB.TableDB.ExistTable(sysname) )
			{
				for(int i=1;i<10000;i++)
				{
					sysname = sysbasename + i.ToString();
					if( !DataAccess.BaseSystemDB.TableDB.ExistTable(sysname) )
						break;					
				}
			}

			tableid = DataAccess.BaseSystemDB.TableDB.CreateTable(tablename,sysname);
			return new Table(tableid);
		}

		/// <summary>
		/// Same probing with a base name from the caller. The suffix is always added, so a base of
		/// "Foo" is first tried as "Foo0", then "Foo1" and so on.
		/// </summary>
		public static Table CreateTable(string tablename,string tablesysname)
		{
			System.Guid tableid;

			string sysbasename = tablesysname;
			string syssuffix = "0";
			string sysname = sysbasename + syssuffix;
			if( DataAccess.BaseSystemDB.TableDB.ExistTable(sysname) )
			{
				for(int i=1;i<10000;i++)
				{
					sysname = sysbasename + i.ToString();
					if( !DataAccess.BaseSystemDB.TableDB.ExistTable(sysname) )
						break;					
				}
			}

			tableid = DataAccess.BaseSystemDB.TableDB.CreateTable(tablename,sysname);
			return new Table(tableid);
		}

		/// <summary>
		/// Unlike CreateTable, this uses the system name exactly as given, with no suffix probing.
		/// </summary>
		public static Table RegisteTable( string tablename , string tablesysname)
		{
			System.Guid tableid = DataAccess.BaseSystemDB.TableDB.RegisteTable(tablename,tablesysname) ;
			return new Table(tableid);
		}


		public static Table RegisteTable( string tablename , string tablesysname , string category)
		{
			System.Guid tableid = DataAccess.BaseSystemDB.TableDB.RegisteTable(tablename,tablesysname, category) ;
			return new Table(tableid);
		}

		public static TableCollection GetTableList()
		{
			System.Data.DataTable table = DataAccess.BaseSystemDB.TableDB.GetTableList();
			return new TableCollection(table);
		}

		/// <summary>
		/// The condition text is passed unchanged to the data layer.
		/// </summary>
		public static TableCollection GetTableListWithCondition(string codition)
		{
			System.Data.DataTable table = DataAccess.BaseSystemDB.TableDB.GetTableListWithCondition(codition);
			return new TableCollection(table);
		}

		/// <summary>
		/// Delegates to the category's own table list.
		/// </summary>
		public static TableCollection GetTableList(TableCategory category)
		{
			return category.Tables;
		}

		/// <summary>
		/// The data layer gets both category ids and returns one list of member tables.
		/// </summary>
		public static TableCollection GetTableList(TableCategory category1,TableCategory category2)
		{
			System.Data.DataTable table = DataAccess.BaseSystemDB.TableCategoryDB.GetMemberTableList(category1.ID,category2.ID);
			return new TableCollection(table);
		}

		public static TableCollection GetTableList(string category)
		{
			System.Data.DataTable table = DataAccess.BaseSystemDB.TableDB.GetTableList(category);
			return new TableCollection(table);
		}

		public static TableCollection GetTableList(string category,bool conditionvalue)
		{
			System.Data.DataTable table = DataAccess.BaseSystemDB.TableDB.GetTableList(category,conditionvalue);
			return new TableCollection(table);
		}

		/// <summary>
		/// Guid.Empty from the lookup becomes null, and a Table is built only for an id that was
		/// found.
		/// </summary>
		public static Table GetTableByName(string tablename)
		{
			System.Guid tableid = DataAccess.BaseSystemDB.TableDB.GetTableIDByName(tablename);
			if( tableid != System.Guid.Empty )
				return new Table(tableid);
			return null;
		}

		public static Table GetTableBySysName(string tablesysname)
		{
			System.Guid tableid = DataAccess.BaseSystemDB.TableDB.GetTableIDBySysName(tablesysname);
			if( tableid != System.Guid.Empty )
				return new Table(tableid);
			return null;
		}

		public DataTable Data
		{
			get
			{ return DataAccess.BaseSystemDB.TableDB.GetData(m_id); }
		}

		public DataView DataView
		{
			get
			{ return DataAccess.BaseSystemDB.TableDB.GetDataView(m_id); }
		}

		/// <summary>
		/// Looks up the physical table in the default database by SysName, and is used by
		/// RegisteField and UnManagedColumns.
		/// </summary>
		public SqlTable SqlTable
		{
			get
			{
				return SqlDatabase.Default.Tables[this.SysName];
			}
		}

		/// <summary>
		/// Returns the drop SQL without running it.
		/// </summary>
		public string BuildDropSql()
		{
			return SqlBuilder.BuildDropTableSql(this);
		}

		public void Drop()
		{
			// Built-in tables are left alone without any error. The check asks the database, not
			// the cached Builtin row.
			if(DataAccess.BaseSystemDB.TableDB.IsBuiltInTable(this.m_id))
				return;
			string sql = SqlBuilder.BuildDropTableSql(this);
			DataAccess.DatabaseUpdate updates = new DataAccess.DatabaseUpdate();
			try
			{
				updates.RunCommand(sql);
			}
			catch
			{
				// Any failure is replaced by an exception whose message is the SQL that was run.
				throw new System.Exception(sql);
			}
		}

		/// <summary>
		/// Walks the fields in Sequence_ order and returns the first field that passes any of the
		/// four tests. Because every test is applied to each field in turn, the earliest field
		/// wins, not the earliest test. For example, if field 1 matches by localized name and field
		/// 2 has SysName EM_ID, field 1 is returned.
		/// </summary>
		public TableField EmployeeField
		{
			get
			{
				foreach(TableField field in this.Fields )
				{
					if( field.SysName == "EM_ID" )
						return field;
					if( field.SysName == "EMID" )
						return field;
					if( field.SysName == HRResource.GetResource("员工ID","009004027506") )
						return field;
					if( field.Name == HRResource.GetResource("员工唯一标识","009004027507") )
						return field;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the physical columns whose names match no registered field's system name. For
		/// example, physical columns ID, A and B against registered fields ID and A give just B.
		/// </summary>
		public SqlColumn[] UnManagedColumns
		{
			get
			{
				System.Collections.ArrayList columns = new System.Collections.ArrayList();

				int m;
				// The names are copied into an array first, so the inner loop below compares plain
				// strings instead of querying again.
				string[] fieldnames = new string[this.Fields.Count];
				m=0;
				foreach(TableField field in this.Fields )
				{			
					fieldnames[m] = field.SysName;
					m ++;
				}
				foreach( SqlColumn column in this.SqlTable.Columns )
				{
					m = 0;
					foreach(string name in fieldnames)
					{
						// The comparison is an exact, case-sensitive string match, so "em_id" and
						// "EM_ID" count as different names.
						if(column.ColumnInformation.Name == name)
							m ++;
					}
					if( m == 0 )
						columns.Add(column);
				}

				SqlColumn[] result = new SqlColumn[columns.Count];
				for(m=0;m<columns.Count;m++)
				{
					result[m] = (SqlColumn)columns[m];
				}
				return result;
			}
		}

		/// <summary>
		/// Each access creates a new Table, which runs the constructor's lookup again.
		/// </summary>
		public static Table EmployeeBaseInfoTable
		{
			get
			{ return new Table( new Guid("{F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F}") ); }
		}

		/// <summary>
		/// Starts from every physical table in the default database and removes those whose Name
		/// equals the SysName of a registered table. What remains is returned as an array.
		/// </summary>
		public static SqlTable[] UnManagedTables
		{
			get
			{
				TableCollection tablecollection = GetTableList();
				System.Collections.ArrayList tables = new System.Collections.ArrayList( SqlDatabase.Default.Tables );

				int i;
				int j;
				foreach( Table table in tablecollection)
				{
					for(j=0;j<tables.Count;j++)
					{
						if( table.SysName == ((SqlTable)tables[j]).Name )
						{
							tables.RemoveAt(j);
						}
					}
				}

				SqlTable[] result = new SqlTable[tables.Count];
				for(i=0;i<tables.Count;i++)
				{
					result[i] = (SqlTable)tables[i];					
				}
				return result;
			}
		}

        public static SqlTable[] UnManagedViews
        {
            get
            {
                throw new System.Exception("To be supplied");	
            }
        }	

		/// <summary>
		/// Hashing uses only the id, which matches Equals, so two instances for the same table hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return m_id.GetHashCode();
		}
		/// <summary>
		/// Any object that is not a Table, including null, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			Table item = obj as Table;
			if(item != null && item.m_id == this.m_id)
				return true;
			return false;
		}
		public static bool operator==(Table item1,Table item2)
		{
			// Casting to object makes the null tests use reference comparison instead of calling
			// this operator again. Two nulls are equal, one null is unequal, and otherwise the ids
			// decide.
			object itemobj1 = item1;
			object itemobj2 = item2;
			if(itemobj1 == null && itemobj2==null)
				return true;
			if(itemobj1 == null)
				return false;
			if(itemobj2==null)
				return false;
			if(item1.m_id==item2.m_id)
				return true;
			return false;
		}

		public static bool operator!=(Table item1,Table item2)
		{
			// The exact inverse of ==, with the same object casts to avoid calling itself.
			object itemobj1 = item1;
			object itemobj2 = item2;
			if(itemobj1 == null && itemobj2==null)
				return false;
			if(itemobj1 == null)
				return true;
			if(itemobj2==null)
				return true;
			if(item1.m_id==item2.m_id)
				return false;
			return true;
		}

	}
}
