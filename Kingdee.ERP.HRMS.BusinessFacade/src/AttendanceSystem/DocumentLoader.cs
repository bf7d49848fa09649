/*
 * Turns an uploaded spreadsheet stream into a DataTable and stages that table as XML in
 * HM_EM_Attendance_TempInfo under a Guid. ExcelLoader.DoLoad copies the stream to a temporary .xls
 * file under the web folder, reads one sheet through the Jet OLE DB provider, then deletes the
 * file. Load caches that table. Save serializes it and inserts a staging row, LoadFromID reads it
 * back, and Drop removes it along with stale rows. The static helpers GetExcelSchema and
 * GetDataFromExcel read a workbook already on disk by path.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Web;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{

	public abstract class DocumentLoader
	{

		#region 构造函数

		/// <summary>
		/// The stream is only read when DoLoad runs, and then read through to its end.
		/// </summary>
		public DocumentLoader(Stream inputStream)
		{
			m_inputStream = inputStream;
		}

		#endregion

		#region 属性

		public Stream InputStream
		{
			get { return m_inputStream; }
		}

		#endregion

		#region 静态方法

         public static DataTable LoadFromID(Guid id)
		 {
			 const string sql = @"
Select  XmlData from  HM_EM_Attendance_TempInfo
where ID = ? 
 ";
		
			 DataSet ds = new DataSet(); 
			 // The XML text is whatever Save wrote for this ID.
			 var xml = (string)DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("",id));
			 System.IO.StringReader stringReader =new System.IO.StringReader(xml);
			 // ReadXml infers the schema from the XML because Save writes no schema, so reloaded
			 // columns come back as strings. A table saved with no rows writes no table element,
			 // and this method then returns null.
			 ds.ReadXml(stringReader);
             if (ds.Tables.Count > 0)
             {
                 return ds.Tables[0];
             }
             return null;
		 }		
         public static void Drop(Guid id)
		 {
             // DATEDIFF(hh, ...) counts hour boundaries crossed. For example, a row entered at
             // 09:10 is purged by any Drop made at 10:00 or later the next day (25 boundaries),
             // whichever ID is passed. Every Drop therefore also clears stale staging rows.
             const string sql = @" Delete from  HM_EM_Attendance_TempInfo where ID = ? or DATEDIFF(hh, InputDate, ? ) > 24  ";
		 
			 // Uses the application server's clock, the same one Save stamps into InputDate, so
			 // the age check compares like with like.
			 DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("",id),DbUtils.MakeDateTimeInParam("",DateTime.Now));
		 }		
		#endregion
	 
		#region 父类实现

		protected abstract DataTable DoLoad();

		/// <summary>
		/// The first call consumes the input stream, so later calls must return this cached
		/// instance rather than reading again.
		/// </summary>
		public DataTable Load()
		{
			if( m_loadedTable==null )
				m_loadedTable = DoLoad();
			return m_loadedTable;
		}


        public static void Save(Guid id, DataTable table)
        {

            const string sql = @"
INSERT INTO HM_EM_Attendance_TempInfo
      (ID, XmlData, InputDate)
VALUES (?,?,?)
 ";
            DataSet ds =new DataSet();
            // Tables.Add throws ArgumentException if the table already belongs to another DataSet.
            // After this call the table stays attached to this local DataSet.
            ds.Tables.Add(table);
            var stringWriter = new System.IO.StringWriter();
            ds.WriteXml(stringWriter);
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("",id),
                   DbUtils.MakeLongVarWCharInParam("",stringWriter.GetStringBuilder().ToString()), DbUtils.MakeDateTimeInParam("", DateTime.Now)); 
        }
        /// <summary>
        /// Call at most once per loader. The cached table stays attached to the DataSet created by
        /// the first save, so a second call fails in Tables.Add. Each successful call inserts a row
        /// under a new Guid, which it returns for LoadFromID and Drop.
        /// </summary>
        public Guid Save()
        {
			DataTable table = Load();
            Guid id = Guid.NewGuid();
            Save(id, table);
            return id;
        }
		#endregion

		#region 成员变量

		Stream m_inputStream;
		protected DataTable m_loadedTable;

		#endregion
	}

	public class ExcelLoader : DocumentLoader
	{

		#region 构造函数

		/// <summary>
		/// The sheet name is tried first; if reading it fails, DoLoad retries using the generated
		/// file name as the sheet name.
		/// </summary>
		public ExcelLoader(Stream inputStream, string sheetName):base(inputStream)
		{
			m_sheetName = sheetName;
		}

		/// <summary>
		/// Leaves m_sheetName null, so the first read queries "[$]" and fails, and the load depends
		/// on the file-name fallback.
		/// </summary>
		public ExcelLoader(Stream inputStream):base(inputStream)
		{
		}
		#endregion

		#region 方法
		protected long GetOIDAsLong()
		{
			// The counter is added so that two names generated within the same tick differ.
			return (DateTime.Now.Ticks << 16) + GetCount();
		}

		/// <summary>
		/// Static and shared by every ExcelLoader. Increments are serialized by the lock on the
		/// type.
		/// </summary>
		protected static short m_counter = 0;
		protected short GetCount()
		{
			lock(typeof(ExcelLoader))
			{
				// Post-increment past 32767 wraps the short to -32768. The next call sees a
				// negative value, resets to 0 and returns 0.
				if( m_counter < 0 ) m_counter = 0;
				return m_counter++;
			}
		}

		protected string GetPath()
		{
			// Requires HttpContext.Current, so this works only during a web request. The path
			// resolves relative to the current request's folder.
			return HttpContext.Current.Server.MapPath("../CydaLix");
		}

		protected string SaveAsFile()
		{
			// Also sets m_fileName, which DoLoad reuses as the fallback sheet name.
			m_fileName = GetOIDAsLong().ToString();
			string filePath = GetPath()+Path.DirectorySeparatorChar + m_fileName+".xls";
			try
			{
				// OpenOrCreate does not truncate an existing file. The generated name keeps each
				// call on a new file.
				FileStream fileStream = new FileStream( filePath,FileMode.OpenOrCreate,FileAccess.ReadWrite ); 
				BinaryWriter writer   = new BinaryWriter(fileStream);
				const int bufferSize = 1024;
				var buffer = new byte[bufferSize];
				int readSize = 0;
				// Copies from the stream's current position to its end in 1 KB chunks. The stream
				// is not rewound first.
				while( (readSize=InputStream.Read(buffer, 0, bufferSize))>0 )
				{
					writer.Write(buffer, 0, readSize);
				}
				writer.Flush();
				writer.Close();
			}
			catch
			{
				// Any failure while writing, whatever its cause, is reported as this
				// folder-permission message.
				throw new Exception( HRResource.GetResource("请先设置路径WEB服务器[SiteFile\\WebUI\\CydaLix]的目录安全性，给予[Users]用户组[写入]权限！",
					"009004027532"));
			}
            return filePath;
		}

		protected override DataTable DoLoad()
		{
			// The temporary file exists only for this method. The finally block deletes it after
			// either attempt, and if the fallback also fails, its ApplicationException propagates
			// after the delete.
			string filePath = SaveAsFile();
			try
			{
				return DoLoadFromFile(filePath, m_sheetName);
			}
			catch
			{
				return DoLoadFromFile(filePath, m_fileName);
			}
			finally
			{
				File.Delete(filePath);
			}
		}

		protected DataTable DoLoadFromFile(string fileName, string sheetName)
		{
			// HDR=Yes makes the first row the column names. IMEX=1 reads mixed-type columns as
			// text. Jet 4.0 reads Excel 97-2003 .xls workbooks.
			string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1;\";Data Source=" + fileName;
			// Removing ']' keeps the name from closing the bracket early, and '$' addresses the
			// whole worksheet. For example, "Sheet1" becomes SELECT * FROM [Sheet1$], and null
			// becomes [$].
			string selectCommand = "SELECT * FROM [" + (sheetName ?? "").Replace("]", "") + "$]";
			var result = new DataTable();
            var oleDbConnection = new OleDbConnection(connectionString);
            var oleDbCommand = new OleDbCommand(selectCommand, oleDbConnection);
            var dataAdapter = new OleDbDataAdapter(oleDbCommand);
			try
			{
                oleDbConnection.Open();
				dataAdapter.Fill(result);
				return result;
			}
			catch
			{
				// Any open or fill failure is replaced by this single message, which lets DoLoad
				// fall back to its second attempt.
				throw new ApplicationException( HRResource.GetResource("输入的Excel文件格式或者工作表名称有错误！",
					"009004027531"));
			}
			finally
			{
                oleDbConnection.Close();
			}
		}

		/// <summary>
		/// 上传Excel到服务器
		/// </summary>
		/// <returns>返回保存后在服务器上的文件名</returns>
		public string UpLoadFileToServer()
		{
			// Returns the full server path, not just the file name. GetDataFromExcel can read that
			// path and then deletes the file.
			return SaveAsFile();
		}

		#region 获取Excel文件中的工作表名称
		/// <summary>
		/// 获取Excel文件的列表名称，
		/// 每一行对应"sheet名$"
		/// </summary>
		/// <param name="xlsPath"></param>
		/// <returns>指定Excel工作簿的列表名称</returns>		
		public static DataTable GetExcelSchema(string xlsPath)
		{
			//得到Excel的列表名称
			DataTable originalDataTable= new DataTable();
			// Returns a single TABLE_NAME column holding a blank first row followed by the
			// worksheet names ending in '$'. Named ranges, which lack the '$', are dropped. Errors
			// are swallowed: a failure before the clone returns a table with no columns.
			DataTable resultDataTable = new DataTable();

            var oleDbConnection = new OleDbConnection();
            string connectionString = "Data Source=" + xlsPath + "" + ";" + "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1;\";";
			try
			{                
                oleDbConnection.ConnectionString = connectionString;
                oleDbConnection.Open();
                // The restriction array keeps only schema rows whose TABLE_TYPE is "TABLE".
                originalDataTable = oleDbConnection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,
					new object[]{null,null,null,"TABLE"});

				//去除无用的字段
				Hashtable htUserCols = new Hashtable();
				// Column names are collected first and removed in a second loop. Removing inside
				// the first loop would shift the indexes it walks.
				int indexCount = 0;
				for( int i=0;i<originalDataTable.Columns.Count; i++ )
				{
					if(originalDataTable.Columns[i].ColumnName.ToUpper() != "TABLE_NAME")
					{
						htUserCols.Add(indexCount,originalDataTable.Columns[i].ColumnName);
						indexCount += 1;
					}
				}
                string columnsName = "";
				for( int i=0;i<htUserCols.Count;i++ )
				{
					columnsName = (string)htUserCols[i];
					originalDataTable.Columns.Remove(columnsName);
				}

				//去除列表名称中的'
				for( int i=0;i<originalDataTable.Rows.Count;i++ )
				{
                    // Jet quotes names containing spaces; for example, 'My Data$' becomes My Data$
                    // so the '$' check below can see it.
                    string tableName = originalDataTable.Rows[i][0].ToString();
                    if(tableName.StartsWith("'"))
                        tableName = tableName.Substring(1, tableName.Length - 1);
                    if (tableName.EndsWith("'"))
                        tableName = tableName.Substring(0, tableName.Length - 1);

					originalDataTable.Rows[i][0]= tableName;
				}

				//转换为Excel列表中原有的名称，表格后面为$
				resultDataTable = originalDataTable.Clone();
                // With no schema rows, the result has the column but no rows at all, not even the
                // blank entry.
                if (originalDataTable != null && originalDataTable.Rows.Count > 0)
                {
                    // The blank entry always sits at index 0. For example, sheets Sheet1$ and 'My
                    // Data$' plus a range Totals give "", "Sheet1$", "My Data$".
                    DataRow newRow = resultDataTable.NewRow();
                    newRow["TABLE_NAME"] = "";
                    resultDataTable.Rows.InsertAt(newRow, 0);
                    for (int i = 0; i < originalDataTable.Rows.Count; i++)
                    {
                        string orininalName = originalDataTable.Rows[i][0].ToString();
                        if (orininalName.EndsWith("$"))
                        {
                            DataRow row = resultDataTable.NewRow();
                            row["TABLE_NAME"] = orininalName;
                            resultDataTable.Rows.Add(row);
                        }
                    }
                } 
			}
			catch
			{
			}
			finally
			{
				if( oleDbConnection!=null)
					oleDbConnection.Close();
			}
			// After a swallowed error, this may be empty or partly filled.
			return resultDataTable;
		}
		#endregion

		#region 获取Excel数据
		/// <summary>
		/// 在指定Excel工作簿里获取数据，
		/// 并转换成数据表
		/// </summary>
		/// <param name="fileName">Excel的完全路径名</param>
		/// <param name="rangeName">列表名称</param>
		/// <returns>返回Excel的数据表</returns>
		public static DataTable GetDataFromExcel(string fileName,string rangeName)
		{
			// The connection string has no HDR or IMEX settings, so the provider defaults apply.
			// Errors are swallowed, and the "ExcelData" table comes back empty or partly filled.
			OleDbConnection objconn = null;
            OleDbCommand objcmd;
            var objad = new OleDbDataAdapter();
            var dt = new DataTable("ExcelData");
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties=Excel 8.0;";
			try
			{
				objconn = new OleDbConnection(connectionString);
				objconn.Open();
                // Builds the sheet name the same way as DoLoadFromFile: ']' is removed and '$'
                // appended.
                objcmd = new OleDbCommand("select * from [" + (rangeName ?? "").Replace("]", "") + "$]", objconn);
				objad.SelectCommand = objcmd;
				objad.Fill(dt);
			}
			catch
			{
			}
			finally
			{
                if (objconn != null)
                    objconn.Close();
				// The workbook is deleted on every path, so each file can be read only once.
				// File.Delete does not throw when the file is already gone.
				File.Delete(fileName);
			}

			return dt;
		}
		#endregion
		
		#endregion

		#region 成员变量

		/// <summary>
		/// m_sheetName stays null when the stream-only constructor is used. m_fileName is set by
		/// SaveAsFile.
		/// </summary>
		string m_sheetName = null;
		string m_fileName = null;

		#endregion
	}
}
