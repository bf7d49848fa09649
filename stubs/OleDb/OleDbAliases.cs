// Points the System.Data.OleDb names that the program's files use at the replacement in
// stubs/OleDb (PostgreSQL through Npgsql); aliases win over the imported System.Data.OleDb
// namespace. OleDbType and OleDbSchemaGuid stay the framework's own (plain values).
global using OleDbConnection = Stubs.OleDb.OleDbConnection;
global using OleDbCommand = Stubs.OleDb.OleDbCommand;
global using OleDbDataAdapter = Stubs.OleDb.OleDbDataAdapter;
global using OleDbDataReader = Stubs.OleDb.OleDbDataReader;
global using OleDbParameter = Stubs.OleDb.OleDbParameter;
global using OleDbParameterCollection = Stubs.OleDb.OleDbParameterCollection;
global using OleDbTransaction = Stubs.OleDb.OleDbTransaction;
global using OleDbCommandBuilder = Stubs.OleDb.OleDbCommandBuilder;
global using OleDbException = Stubs.OleDb.OleDbException;
