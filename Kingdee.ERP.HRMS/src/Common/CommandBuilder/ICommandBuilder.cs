/*
 * Declares a disposable builder that holds a data adapter and identifier quote prefix and suffix,
 * derives parameters for a given command, hands out insert, update and delete commands, and
 * refreshes its schema.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Kingdee.ERP.HRMS.Common.CommandBuilder
{
    public interface ICommandBuilder : IDisposable
    {
        DbDataAdapter DataAdapter { get; set; }

        string QuotePrefix { get; set; }

        string QuoteSuffix { get; set; }

        void DeriveParameters(IDbCommand command);

        IDbCommand GetInsertCommand();

        IDbCommand GetUpdateCommand();

        IDbCommand GetDeleteCommand();

        void RefreshSchema();
    }
}
