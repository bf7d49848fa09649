/*
 * Logs each request it handles as a row in a Requests table over OLE DB, with public fields as
 * shared state. App_OnBeginRequest measures the time since its previous call through _beginTime,
 * then builds and runs a command on _connection. The connection must be assigned and opened first;
 * Dispose releases the last command and the connection.
 */
using System;
using System.Web;
using System.Data.OleDb;
using System.Configuration;
using Kingdee.ERP.HRMS.Data;
namespace Kingdee.ERP.HRMS.Web.Utils
{
	public class CountingModule:IHttpModule
	{
		public void Dispose()
		{
			// Null checks let Dispose run when no command was ever built or no connection
			// assigned.
			if (_command != null)
				_command.Dispose();
			if (_connection != null)
				_connection.Dispose();
		}

		public void Init(HttpApplication app)
		{
		}

		public OleDbConnection _connection;
		public OleDbCommand _command;
		public DateTime _beginTime;
		public CountingModule()
		{
		}
		public void App_OnBeginRequest(Object sender, EventArgs e)
		{
			DateTime endTime=DateTime.Now;
			// On the first call _beginTime still holds DateTime.MinValue.
			TimeSpan span=endTime.Subtract(_beginTime);

			HttpRequest request=HttpContext.Current.Request;
			String strSQL="\r\nINSERT INTO Requests\r\n"+
				"      (Url, InBytes, OutBytes, BeginTime, EndTime, LastTime, dsn, server, REMOTE_ADDR, QUERY_STRING)\r\n"+
				"\t\tVALUES (?, ? , ?, ?, ?, ?, ?, ?, ?, ?)\r\n";

			HttpContext context=HttpContext.Current;

			_beginTime=DateTime.Now;
			_command=new OleDbCommand(strSQL,_connection);
			// OLE DB binds "?" by position, so these unnamed parameters must follow the column
			// list's order.
			_command.Parameters.Add(DbUtils.MakeNVarCharInParam("",context.Request.Path,500));
			_command.Parameters.Add(DbUtils.MakeInt32InParam("",context.Request.ContentLength));
			_command.Parameters.Add(DbUtils.MakeInt32InParam("",0));
			_command.Parameters.Add(DbUtils.MakeDateTimeInParam("",_beginTime));
			_command.Parameters.Add(DbUtils.MakeDateTimeInParam("",endTime));
			// Milliseconds is only the millisecond component: a 2.5-second span stores 500.
			_command.Parameters.Add(DbUtils.MakeInt32InParam("",span.Milliseconds));
			_command.Parameters.Add(DbUtils.MakeNVarCharInParam("",ConfigurationSettings.AppSettings["dsn"],500));
			_command.Parameters.Add(DbUtils.MakeNVarCharInParam("",request.ServerVariables["SERVER_NAME"],50));
			_command.Parameters.Add(DbUtils.MakeNVarCharInParam("",request.ServerVariables["REMOTE_ADDR"],50));
			_command.Parameters.Add(DbUtils.MakeNVarCharInParam("",request.ServerVariables["QUERY_STRING"],50));

			_command.ExecuteNonQuery();
		}

		public void App_OnEndRequest(Object sender, EventArgs e)
		{

		}
	}
}
