// Off Windows the OracleClient classes come from the stand-in in stubs/OracleClient (it replaces
// System.Data.OracleClient, which needs Oracle's native client, and the Oracle server). An alias is
// resolved before the files' own "using System.Data.OracleClient;" lines, so those lines stay.
global using OracleConnection = Stubs.OracleClient.OracleConnection;
global using OracleCommand = Stubs.OracleClient.OracleCommand;
global using OracleParameter = Stubs.OracleClient.OracleParameter;
global using OracleDataAdapter = Stubs.OracleClient.OracleDataAdapter;
global using OracleException = Stubs.OracleClient.OracleException;
global using OracleType = Stubs.OracleClient.OracleType;
