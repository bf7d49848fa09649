/*
 * Reads and writes Excel workbooks through the Jet 4.0 OLE DB provider with "Excel 8.0" extended
 * properties. Each method builds its connection string from the given path and opens its own
 * connection. RunCommand, RunDDLCommand, getTableData and getDBSchema close theirs in finally.
 * getActiveConnection hands an open connection to its caller instead. RunCommand fills a table
 * from any query, RunDDLCommand returns the affected row count, getTableData reads a whole sheet,
 * and getDBSchema lists sheet and range names.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;

namespace Kingdee.ERP.HRMS.Data
{
	/// <summary>
	/// 过程：目前EXCEL的连接只支持OLEDB的连接方式
	/// </summary>
	public class ExcelDB:IFileDB
	{
		public ExcelDB()
		{}


		/// <summary>
		/// 执行查询语句，并返回一个记录集
		/// </summary>
		public DataTable RunCommand(string xPath, string command)
		{
			OleDbConnection xConn = null;
			DataTable dt=new DataTable("ExcelData");
			// HDR is not set, so Jet uses its default and treats the first sheet row as column
			// headers.
			string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + xPath +";Extended Properties=Excel 8.0;";
			OleDbCommand cmd;
			OleDbDataAdapter da = new OleDbDataAdapter();
			try
			{
				xConn = new OleDbConnection(connString);
				xConn.Open();
				cmd = xConn.CreateCommand();
				cmd.CommandText = command;
				da.SelectCommand = cmd;
				da.Fill(dt);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(xConn != null)
				{
					xConn.Close();
				}
			}
			
			// A query that matches nothing still returns the "ExcelData" table with its columns
			// but no rows.
			return dt;
		}
	 
		 
		/// <summary>
		/// 执行命令，并返回记录数
		/// </summary>
		/// <returns>数据影响的行数</returns>
		public int RunDDLCommand(string xPath, string command)
		{
			OleDbConnection xConn = null;
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataTable dt=new DataTable("ExcelData");
			string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + xPath +";Extended Properties=Excel 8.0;";
			OleDbCommand cmd;
			try
			{
				xConn = new OleDbConnection(connString);
				xConn.Open();
				cmd = xConn.CreateCommand();	
				cmd.CommandText = command;
				// The count is returned from inside try; finally still closes the connection
				// afterwards.
				return cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(xConn != null)
				{
					xConn.Close();
				}
			}
		}

		/// <summary>
		/// 获取活动连接
		/// </summary>
		/// <param name="xPath">Excel数据库文件的路径</param>
		public OleDbConnection getActiveConnection(string xPath)
		{
			// The open connection belongs to the caller, who must close it. Any failure to open
			// returns null instead of throwing, so the result must be checked.
			OleDbConnection xConn = null;
			string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + xPath +";Extended Properties=Excel 8.0;";

			try
			{
				xConn = new OleDbConnection(connString);
				xConn.Open();
				return xConn;
			}
			catch
			{
				return null;
			}
		}
		public DataTable getTableData(string fileName,string rangeName)
		{
			OleDbConnection	xConn = null;
			DataTable dt=new DataTable("ExcelData");
			OleDbCommand cmd;
			OleDbDataAdapter da = new OleDbDataAdapter();
			//提供数据库，数据库位置的连接字符串拼凑
			string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName +";Extended Properties=Excel 8.0;";	 
			try
			{
				xConn = new OleDbConnection(connString);
				xConn.Open();
				//打开连接，并返回DataTable对象
				string safeRangeName = rangeName == null ? "" : rangeName.Replace("]", "");
				// The appended "$" addresses a worksheet's used range: "Sheet1" becomes [Sheet1$].
				cmd = new OleDbCommand("select * from [" + safeRangeName + "$]", xConn);
				da.SelectCommand = cmd;
				da.Fill(dt);
				return dt;
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(xConn != null)
				{
					xConn.Close();
				}
			} 
		}

		public DataTable getDBSchema(string xlsPath)
		{
			DataTable dt=new DataTable();
			OleDbDataAdapter da=new OleDbDataAdapter();
			DataSet ds=new DataSet();
			OleDbConnection conn = new OleDbConnection();
			string strConn = "Data Source=" + xlsPath + ";Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Excel 8.0";
			try
			{
				conn.ConnectionString = strConn;
				conn.Open();
				// The restriction array keeps only schema rows whose TABLE_TYPE is "TABLE"; both
				// worksheets ("Name$") and named ranges appear.
				dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[] { null, null, null, "TABLE"});
				Hashtable hs=new Hashtable();
				//移除不需要的列
				//查找需要移除的列
				int index=0;
				// Names are collected first and removed in a second loop, because removing while
				// indexing Columns would shift positions and skip columns. With TABLE_CATALOG,
				// TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE, hs gets 0→TABLE_CATALOG, 1→TABLE_SCHEMA,
				// 2→TABLE_TYPE, and only TABLE_NAME is left.
				for(int i=0;i<dt.Columns.Count;i++)
				{
					// ToUpper makes the match on TABLE_NAME case-insensitive.
					if(dt.Columns[i].ColumnName.ToUpper()!="TABLE_NAME")
					{
						hs.Add(index, dt.Columns[i].ColumnName);
						index++;
					}
				}
				string colName = "";
				//开始移除
				for(int j=0;j<hs.Count;j++)
				{
					colName=(string)hs[j];
					dt.Columns.Remove(colName);
				}
				return dt;
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(conn != null)
				{
					conn.Close();
				}
			}
		}
	}
}
