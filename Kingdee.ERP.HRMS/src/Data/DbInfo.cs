/*
 * A COM+ serviced component that runs OLE DB queries on one connection per activation. Activate
 * opens a connection from DbUtils.ConnectionString, runs DbUtils.SET_ISOLATION_SQL on it and
 * stores it in m_connection; Deactivate disposes it. Every public method carries AutoComplete, so
 * a normal return votes to commit and an exception votes to abort. The object is also deactivated
 * after each call, so each call starts from a newly activated connection. Transaction(Supported)
 * joins a transaction only when the caller already has one. Every command sets CommandTimeout to
 * 0, meaning no time limit.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.EnterpriseServices;

namespace Kingdee.ERP.HRMS.Data
{
	/// <summary>
	/// Summary description for DBInfo.
	/// </summary>

	[Transaction(TransactionOption.Supported)]
	public sealed class DbInfo : ServicedComponent
	{
		private OleDbConnection m_connection;

		protected override void Activate() 
		{
			OleDbConnection connection =  new OleDbConnection(DbUtils.ConnectionString);			
			// The isolation statement runs before the connection is stored, so every method uses a
			// connection already set up by it. If opening the connection or running the statement
			// throws, m_connection stays unset.
			IDbCommand command = new OleDbCommand(DbUtils.SET_ISOLATION_SQL,connection);
			command.Connection.Open();
			command.ExecuteNonQuery(); 
			m_connection = connection;
		}


		protected override void Deactivate() 
		{
			if (m_connection != null) 
			{
				m_connection.Dispose();
				m_connection = null;
			}
		}



		[AutoComplete]
		public object RunScalarCommand(string commandString)
		{
			OleDbCommand command = new OleDbCommand(commandString, m_connection);
			command.CommandTimeout = 0;
			// Reopens the connection if an earlier call closed it; after this call the connection
			// is closed again.
			if(command.Connection.State != ConnectionState.Open)
			{
				command.Connection.Open();
			}

			object scalar = command.ExecuteScalar();
			command.Connection.Close();
			command.Dispose();
			return scalar;
		}

		[AutoComplete]
		public object RunScalarCommand(string commandString, params IDbDataParameter[] prams)
		{		
			OleDbConnection conn = m_connection;
			IDbCommand command = new OleDbCommand(commandString, conn);
			command.CommandTimeout = 0;
			if(prams!=null)
			{
				// Each parameter is cast to OleDbParameter, so any other IDbDataParameter type
				// throws InvalidCastException; a null array adds none.
				foreach (OleDbParameter parameter in prams)
				{
					command.Parameters.Add(parameter);
				}				
			}		
			if(command.Connection.State != ConnectionState.Open)
			{
				command.Connection.Open();
			}        
			object scalar=command.ExecuteScalar();
			command.Connection.Close();
			command.Dispose();
			return scalar;
		}
		
		[AutoComplete]
		public void RunSelectCommand(string commandString, out DataTable datatable)
		{	
			//创建Adapter
			OleDbDataAdapter adapter = new OleDbDataAdapter(commandString, m_connection);	
			// Fill leaves the connection in the state it found it, so the connection opened by
			// Activate stays open after this call.
			adapter.SelectCommand.CommandTimeout = 0;
			//创建一个数据表
			DataTable dataTable = new DataTable();		
			//填充数据表
			adapter.Fill(dataTable);
			datatable = dataTable;

			adapter.SelectCommand.Dispose();
		}

		[AutoComplete]
		public void RunSelectCommand(string commandString, out DataSet dataSet)
		{	
			//创建Adapter
			OleDbDataAdapter adapter = new OleDbDataAdapter(commandString, m_connection);	
			adapter.SelectCommand.CommandTimeout = 0;
			//创建一个DataSet.
			DataSet tmpDataSet = new DataSet();	
	
			//填充DataSet
			adapter.Fill(tmpDataSet);

			dataSet = tmpDataSet;
			adapter.SelectCommand.Dispose();
		}

		[AutoComplete]
		public void RunSelectCommand(string commandString, out DataTable dataTable, params IDbDataParameter[] prams)
		{	
			//创建Adapter
			IDbDataAdapter adapter = new OleDbDataAdapter(commandString, m_connection);
			adapter.SelectCommand.CommandTimeout = 0;
			
			if(prams!=null)
			{
				foreach (IDbDataParameter parameter in prams)
				{
					adapter.SelectCommand.Parameters.Add(parameter);
				}				
			}			
			//创建一个新集合
			DataSet tmpDataSet = new DataSet();	
			//填充新集合
			try
			{
				adapter.Fill(tmpDataSet);
			
				// Only the first result table is returned. A statement with no result set makes
				// Tables[0] throw, and that error is wrapped below too.
				dataTable = tmpDataSet.Tables[0];		
				adapter.SelectCommand.Dispose();
				
			}
			catch(Exception err) 
			{
				// Rethrows with the SQL text as the message and the original error as
				// InnerException; dataTable is left unassigned, which the throw allows.
				throw new Exception(commandString,err);

			}
		
		}


		[AutoComplete]
		public void RunSelectCommand(string commandString, out DataSet dataSet, params IDbDataParameter[] prams)
		{	
			//创建Adapter
			OleDbDataAdapter adapter = new OleDbDataAdapter(commandString, m_connection);		
			adapter.SelectCommand.CommandTimeout = 0;

			if(prams!=null)
			{
				foreach (IDbDataParameter parameter in prams)
				{
					adapter.SelectCommand.Parameters.Add(parameter);
				}				
			}
			//创建一个新集合
			DataSet tmpDataSet = new DataSet();
			//填充新集合
			adapter.Fill(tmpDataSet);
			adapter.SelectCommand.Dispose();			
			dataSet = tmpDataSet;			
		}


	}
}
