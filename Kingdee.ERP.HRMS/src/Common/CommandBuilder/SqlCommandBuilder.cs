/*
 * Adapts the ADO.NET SqlClient command builder to ICommandBuilder, forwarding each member to the
 * wrapped System.Data.SqlClient.SqlCommandBuilder. Arguments must be SqlDataAdapter or SqlCommand
 * instances; other types and null raise an ArgumentException without a message. The Get...Command
 * methods have the library generate INSERT, UPDATE and DELETE statements from the adapter's
 * SelectCommand, so an adapter with a select command must be attached first.
 */
using System;
using System.Data ;
using System.Data.Common ;
using System.Data.SqlClient ;

namespace Kingdee.ERP.HRMS.Common.CommandBuilder
{
	/// <summary>
	/// SqlCommandBuilder 的实现
	/// </summary>
	public class SqlCommandBuilder : ICommandBuilder ,IDisposable
	{
		private System.Data.SqlClient.SqlCommandBuilder  m_commandBuilder ;

		/// <summary>
		/// The as cast turns both null and a non-SqlClient adapter into null, so either one throws
		/// here.
		/// </summary>
		public SqlCommandBuilder(DbDataAdapter adapter)
		{
			SqlDataAdapter sqlAdapter = adapter as SqlDataAdapter ;
			if(sqlAdapter == null)
			{
				throw new ArgumentException();
			}
			m_commandBuilder = new System.Data.SqlClient.SqlCommandBuilder(sqlAdapter);
		}

		public SqlCommandBuilder()
		{
			m_commandBuilder = new System.Data.SqlClient.SqlCommandBuilder();
		}

		#region ICommandBuilder 成员

		public DbDataAdapter DataAdapter
		{
			get
			{
				return m_commandBuilder.DataAdapter;
			}
			set
			{
				SqlDataAdapter sqlAdapter = value as SqlDataAdapter ;
				if(sqlAdapter == null)
				{
					throw new ArgumentException();
				}
				m_commandBuilder.DataAdapter = sqlAdapter;
			}
		}

		public string QuotePrefix
		{
			get
			{
				return m_commandBuilder.QuotePrefix;
			}
			set
			{
				m_commandBuilder.QuotePrefix = value;
			}
		}

		public string QuoteSuffix
		{
			get
			{
				return m_commandBuilder.QuoteSuffix;
			}
			set
			{
				m_commandBuilder.QuoteSuffix = value;
			}
		}

		public void DeriveParameters(IDbCommand command)
		{
			SqlCommand comm = this.CheckType(command);
			// The library call fills the command's Parameters from the server's stored-procedure
			// definition, which is why a SqlCommand is required rather than any IDbCommand.
			System.Data.SqlClient.SqlCommandBuilder.DeriveParameters(comm);
		}

		public IDbCommand GetInsertCommand()
		{
			return m_commandBuilder.GetInsertCommand();
		}

		public IDbCommand GetUpdateCommand()
		{
			return m_commandBuilder.GetUpdateCommand();
		}

		public IDbCommand GetDeleteCommand()
		{
			return m_commandBuilder.GetDeleteCommand();
		}

		public void RefreshSchema()
		{
			m_commandBuilder.RefreshSchema();
		}

		#endregion


		#region IDisposable 成员

		public void Dispose()
		{
			m_commandBuilder.Dispose();
		}

		#endregion

		private SqlCommand CheckType(IDbCommand command)
		{
			SqlCommand sqlCommand = command as SqlCommand ;
			if(sqlCommand == null)
			{
				throw new ArgumentException();
			}
			
			return sqlCommand ;
		}
	}
}
