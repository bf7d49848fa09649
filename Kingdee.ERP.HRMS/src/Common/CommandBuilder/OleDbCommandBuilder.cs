/*
 * Adapts an OLE DB command builder from the Stubs.OleDb namespace to ICommandBuilder. Every
 * property and method forwards to the one wrapped instance held in m_commandBuilder. Adapter and
 * command arguments must be OleDb types; anything else, null included, is rejected with an
 * ArgumentException that carries no message.
 */
using System;
using System.Data ;
using System.Data.Common ;
using System.Data.OleDb ;
namespace Kingdee.ERP.HRMS.Common.CommandBuilder
{
	/// <summary>
	/// OleDbCommandBuilder 的实现
	/// </summary>
	public class OleDbCommandBuilder : ICommandBuilder ,IDisposable
	{
		private Stubs.OleDb.OleDbCommandBuilder  m_commandBuilder ;
		/// <summary>
		/// Rejects both null and non-OleDb adapters, because the as cast yields null for either.
		/// </summary>
		public OleDbCommandBuilder(DbDataAdapter adapter)
		{
			OleDbDataAdapter sqlAdapter = adapter as OleDbDataAdapter ;
			if(sqlAdapter == null)
			{
				throw new ArgumentException();
			}
			m_commandBuilder = new Stubs.OleDb.OleDbCommandBuilder(sqlAdapter);
		}

		public OleDbCommandBuilder()
		{
			m_commandBuilder = new Stubs.OleDb.OleDbCommandBuilder();
		}

		#region ICommandBuilder 成员

		public DbDataAdapter DataAdapter
		{
			get
			{
				return m_commandBuilder.DataAdapter;
			}
			// Each assignment goes through the same OleDbDataAdapter check as the constructor.
			set
			{
				OleDbDataAdapter sqlAdapter = value as OleDbDataAdapter ;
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
			OleDbCommand comm = this.CheckType(command);
			// Called on the type rather than the instance, so only the given command matters here,
			// not the adapter this builder holds.
			Stubs.OleDb.OleDbCommandBuilder.DeriveParameters(comm);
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

		/// <summary>
		/// Shared argument check for DeriveParameters, which returns the command already cast so
		/// the caller need not cast again.
		/// </summary>
		private OleDbCommand CheckType(IDbCommand command)
		{
			OleDbCommand sqlCommand = command as OleDbCommand ;
			if(sqlCommand == null)
			{
				throw new ArgumentException();
			}
			
			return sqlCommand ;
		}
	}
}
