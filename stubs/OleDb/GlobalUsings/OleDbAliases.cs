// Off Windows the OLE DB classes come from the stand-in in stubs/OleDb (it replaces the Jet/ACE
// OLE DB provider, which Mono does not implement). An alias is resolved before the files' own
// "using System.Data.OleDb;" lines, so those lines stay as they are.
global using OleDbConnection = Stubs.OleDb.OleDbConnection;
global using OleDbCommand = Stubs.OleDb.OleDbCommand;
global using OleDbParameter = Stubs.OleDb.OleDbParameter;
global using OleDbDataAdapter = Stubs.OleDb.OleDbDataAdapter;
global using OleDbDataReader = Stubs.OleDb.OleDbDataReader;
global using OleDbTransaction = Stubs.OleDb.OleDbTransaction;
global using OleDbCommandBuilder = Stubs.OleDb.OleDbCommandBuilder;
global using OleDbType = Stubs.OleDb.OleDbType;
global using OleDbException = Stubs.OleDb.OleDbException;
