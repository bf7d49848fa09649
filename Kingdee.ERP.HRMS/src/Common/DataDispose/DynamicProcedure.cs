/*
 * Runs a SQL Server stored procedure by name through OLE DB, reading its parameter list from
 * syscolumns and systypes so that callers can pass values by position. Setting StoreProcedureName
 * loads that parameter list and sizes the value array. AddParameter then converts text values
 * according to each parameter's SQL type name. ExecSelfDefFunctionStoreProcedure builds a command
 * with a return-value parameter plus one typed parameter for each parameter row. The result is a
 * Hashtable holding the return code under "Return" and, when rows come back, the first cell under
 * "Result".
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Data;
using System.Data.OleDb;
namespace Kingdee.ERP.HRMS.Common.DataDispose
{
	/// <summary>
	/// DynamicProcedure 的摘要说明。
	/// 与Debug方法关联，提供动态存储过程功能
	/// </summary>
	public class DynamicProcedure
	{
		/// <summary>
		/// One slot for each procedure parameter, filled by AddParameter in colid order; index 0 is
		/// the parameter whose colid is 1.
		/// </summary>
		private object[] _ParameterValues;
		/// <summary>
		/// Parameter rows for the current procedure (ParaName, TypeName, length, xscale, colid),
		/// used to look up each parameter's type name.
		/// </summary>
		private DataTable _paraDT;
		private string _StoreProcedureName="";
		/// <summary>
		/// When this is empty, connections come from DbUtils.GetConnection and are not disposed
		/// here; otherwise each call opens its own connection and disposes of it.
		/// </summary>
		private string _connStr="";
		public DynamicProcedure()
		{
		}
		public string ConnectionString
		{
			get{return _connStr;}
			set{_connStr=value;}
		}
		public string StoreProcedureName
		{
			get{return _StoreProcedureName;}
			set
			{
				_StoreProcedureName=value;
				// Queries the database at once, so ConnectionString must already hold its final
				// value; the array is reallocated, which drops any values set for an earlier name.
				_paraDT=getSPParameters(_StoreProcedureName);
				_ParameterValues=new object[_paraDT.Rows.Count];
			}
		}
		public object[] ParameterValues
		{
			get{return _ParameterValues;}
		}
		/// <summary>
		/// 调试动态存储过程方法
		/// </summary>
		/// <returns>返回存储过程的@return和存储过程的resultset</returns>
		public string Debug()
		{
			DynamicProcedure d=new DynamicProcedure();
			d.StoreProcedureName="GetMyName1";
			Hashtable ht=d.ExecSelfDefFunctionStoreProcedure("\"James\",\"Sam\",\"31.4789456\"");
			return ht["Result"].ToString()+"//"+ht["Return"].ToString();
		}
		public Hashtable ExecSelfDefFunctionStoreProcedure()
		{
			return ExecSelfDefFunctionStoreProcedure(_StoreProcedureName,_ParameterValues);
		}
		public Hashtable ExecSelfDefFunctionStoreProcedure(string Values)
		{
			string strTemp=Values;
			// Strips the outer quotes and splits on "," found between quotes;
			// "James","Sam","31.4789456" yields James, Sam and 31.4789456, which become parameters
			// 0, 1 and 2, each converted by its declared type.
			if(Values.Trim().Length>2)
				strTemp=strTemp.Substring(1,Values.Length-2);
			Regex r=new Regex("\",\"");
			string[] strTempList=r.Split(strTemp);
			for(int i=0;i<strTempList.Length;i++)
			{
				AddParameter(i,strTempList[i]);					
			}
			return ExecSelfDefFunctionStoreProcedure(_StoreProcedureName,_ParameterValues);
		}
		public Hashtable ExecSelfDefFunctionStoreProcedure(string spName,object[] args)
		{
			OleDbCommand ocmd=getConnection(_connStr).CreateCommand();
			ocmd.CommandText=spName;
			ocmd.CommandType=CommandType.StoredProcedure;
			OleDbDataAdapter oda=new OleDbDataAdapter(ocmd);
			// The parameter list is read again here, so names, types and sizes come from spName
			// itself, while args is indexed by row position and needs at least as many entries as
			// the procedure has parameters.
			DataTable dt=getSPParameters(spName);
			// The return-value parameter is added first, so that the procedure's integer return
			// status can be read after the call.
			ocmd.Parameters.Add(new OleDbParameter("@RETURN_VALUE", OleDbType.Integer,4,ParameterDirection.ReturnValue,false,0,0,"",System.Data.DataRowVersion.Current,null));
			for(int i=0;i<dt.Rows.Count;i++)
			{
                AddParameter(ocmd, dt.Rows[i],args[i]);
			}
			DataTable resultTable=new DataTable();
			// Fill executes the procedure; the return value is only set after this, which is why
			// it is read on the following lines.
			oda.Fill(resultTable);
			Hashtable ht=new Hashtable();
            ht.Add("Return", ocmd.Parameters["@RETURN_VALUE"].Value);
			// The connection is disposed of only when this class opened it itself from
			// ConnectionString.
			if(_connStr.Trim().Length!=0)
				ocmd.Connection.Dispose();
			// Only the first column of the first row is kept; when there are no rows, the "Result"
			// key is absent.
			if(resultTable.Rows.Count>0)
				ht.Add("Result",resultTable.Rows[0][0]);
			return ht;
		}
		/// <summary>
		/// 给参数赋值
		/// </summary>
		/// <param name="pos">参数位置第一个参数为0，以此类推</param>
		/// <param name="Value">要赋的值</param>
		public void AddParameter(int pos,string Value)
		{
			string TypeName="";
			int p=pos+1;
			// colid is 1-based, so position 0 maps to colid 1; a position with no matching row
			// throws "Out of index!".
			DataRow[] dr=_paraDT.Select("colid="+p);
			if(dr.Length>0)
			{
				TypeName=dr[0]["TypeName"].ToString();
			}
			else
			{
				throw(new Exception("Out of index!"));
			}
			object oArgs=new object();
			oArgs=getParameterValue(TypeName,Value);
			_ParameterValues[pos]=oArgs;
		}
		private OleDbConnection getConnection(string ConnStr)
		{
			OleDbConnection oConn=null;
			if(_connStr.Trim().Length==0)
			{
				oConn=Kingdee.ERP.HRMS.Data.DbUtils.GetConnection();
			}
			else if((oConn==null || oConn.State!=ConnectionState.Open))
			{
				oConn=new OleDbConnection();
				oConn.ConnectionString=_connStr;
				oConn.Open();
			}
			return oConn;
		}
		private DataTable getSPParameters(string spName)
		{
			string strSql=@"
select ParaName = sc.Name, TypeName = st.name,sc.length,sc.xscale ,sc.colid
from syscolumns sc
inner join systypes st on sc.xtype = st.xtype and st.Name<>'sysname'
where object_name(id)= ?
order by sc.colid
";
			OleDbCommand oComm=getConnection(_connStr).CreateCommand();
			oComm.CommandText=strSql;
			oComm.CommandType=CommandType.Text;
			// OLE DB binds ? placeholders by position, so this name is not matched against the
			// query; a null name is sent as an empty string and finds no rows.
			oComm.Parameters.AddWithValue("@spName",spName ?? "");
			OleDbDataAdapter oda=new OleDbDataAdapter(oComm);
			DataTable dtPara=new DataTable();
			oda.Fill(dtPara);
			oda.Dispose();
			if(_connStr.Trim().Length!=0)
				oComm.Connection.Dispose();
			oComm.Dispose();
			return dtPara;
		}
		private object getParameterValue(string TypeName,string Value)
		{
			// Type names are compared in lower case; any type not listed here, such as varchar or
			// bit, keeps the original string. Parsing uses the current culture, and malformed text
			// throws FormatException.
			TypeName=TypeName.ToLower();
			object oValue=Value;
			switch (TypeName)
			{
				case "int":
					oValue=int.Parse(Value);
					break;
				case "decimal":
					oValue=decimal.Parse(Value);
					break;
				case "money":
					oValue=decimal.Parse(Value);
					break;
				case "float":
					oValue=double.Parse(Value);
					break;
				case "real":
					oValue=(double)double.Parse(Value);
					break;
				case "numeric":
					oValue=(decimal)decimal.Parse(Value);
					break;
				case "datetime":
					oValue=(DateTime)DateTime.Parse(Value);
					break;
			}
			return oValue;
		}
		private void AddParameter(OleDbCommand ocmd,DataRow dr,object arg)
		{
            System.Data.OleDb.OleDbType type = OleDbType.VarWChar;
			// Type names that are not listed fall back to VarWChar.
			type=getParameterType(dr["TypeName"].ToString());
			// A length of -1 means no size is passed; nvarchar lengths are halved because
			// syscolumns stores byte lengths, so nvarchar(50) reports 100 and yields 50.
			int length=getLength(dr["TypeName"].ToString(),int.Parse(dr["length"].ToString()));
			int xscale=getLength(dr["TypeName"].ToString(),int.Parse(dr["xscale"].ToString()));
			if(length==-1 && xscale==-1)
				ocmd.Parameters.Add(dr["ParaName"].ToString(),type);
			if(length!=-1 && xscale==-1)
				ocmd.Parameters.Add(dr["ParaName"].ToString(),type,length);
			if(length!=-1 && xscale!=-1)
				ocmd.Parameters.Add(dr["ParaName"].ToString(),type,length);
			ocmd.Parameters[dr["ParaName"].ToString()].Value=arg;
		}
		private OleDbType getParameterType(string TypeName)
		{
			TypeName=TypeName.ToLower();
            OleDbType type = OleDbType.VarWChar;
			switch (TypeName)
			{
				case "int":
                    type = OleDbType.Integer;
					break;
				case "nvarchar":
					type= OleDbType.VarWChar;
					break;
				case "varchar":
                    type = OleDbType.VarChar;
					break;
				case "ntext":
					type= OleDbType.VarWChar;
					break;
				case "text":
					type= OleDbType.VarChar;
					break;
				case "decimal":
					type= OleDbType.Decimal;
					break;
				case "money":
					type= OleDbType.Decimal;
					break;
				case "float":
					type= OleDbType.Double;
					break;
				case "real":
					type= OleDbType.Double;
					break;
				case "numeric":
					type= OleDbType.Numeric;
					break;
				case "datetime":
					type= OleDbType.DBTimeStamp;
					break;
			}
		return type;
		}
		private int getXScale(string TypeName,int xcale)
		{
			TypeName=TypeName.ToLower();
			int k=xcale;
			switch (TypeName)
			{
				case "int":
					k=-1;
					break;
				case "nvarchar":
					k=-1;
					break;
				case "varchar":
					k=-1;
					break;
				case "nchar":
					k=-1;
					break;
				case "char":
					k=-1;
					break;
				case "ntext":
					k=-1;
					break;
				case "text":
					k=-1;
					break;
				case "decimal":
					k=xcale;
					break;
				case "numeric":
					k=xcale;
					break;
				case "float":
					k=xcale;
					break;
				case "datetime":
					k=-1;
					break;

			}
			return k;

		}
		/// <summary>
		/// Converts the byte length from syscolumns into the size given to the OLE DB parameter,
		/// returning -1 for types that get no explicit size; other types pass through unchanged, so
		/// int with length 4 stays 4.
		/// </summary>
		private int getLength(string TypeName,int length)
		{
			TypeName=TypeName.ToLower();
			int k=length;
			switch (TypeName)
			{
				case "nvarchar":
					k=length/2;
					break;
				case "nchar":
					k=length/2;
					break;
				case "ntext":
					k=-1;
					break;
				case "text":
					k=-1;
					break;
				case "varchar":
					k=-1;
					break;
				case "float":
					k=-1;
					break;
				case "datetime":
					k=-1;
					break;

			}
			return k;
		}
	}
}
