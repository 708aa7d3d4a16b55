/*
 * Returns a stream for a resource embedded in this library's assembly, looked up by its manifest
 * resource name.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Security.Cryptography;
using System.Reflection;

namespace EvreVex.BaseLib
{
    public class RdlcReader
    {
        static Assembly _assembly;
        public static Stream GetRptStream(string fileName)
        {
            // The assembly is looked up once and then cached for later calls.
            if (null == _assembly) _assembly = Assembly.GetExecutingAssembly();
            return _assembly.GetManifestResourceStream(fileName);
        }
    }
}
