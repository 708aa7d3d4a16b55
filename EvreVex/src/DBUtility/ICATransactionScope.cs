/*
 * Contract for a disposable scope that callers mark finished by calling Complete.
 */
using System;

namespace EvreVex.DBUtility
{
    public interface ICATransactionScope:IDisposable
    {
        void Complete();
    }
}
