/*
 * Nests OleDb transactions on the shared AceConn connection. The outermost scope on a thread opens
 * the connection and begins the transaction. Inner scopes only raise two thread-static counters:
 * the nesting depth and the count of scopes not yet completed. Complete lowers the pending count
 * and commits when the depth is 1. Dispose lowers the depth and compares the two counts: a
 * mismatch rolls back and closes at once, a match at depth zero closes, and any other match hands
 * the counts back. Scopes must be disposed in reverse order of creation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Transactions;
using System.Data.OleDb;
namespace EvreVex.DBUtility
{
    /// <summary>
    /// 数据访问层 事务管理
    /// </summary>
    public class AceTransactionScop : ICATransactionScope, IDisposable
    {

        [ThreadStatic]
        static Stack<OleDbTransaction> _trx_stack;

        [ThreadStatic]
        static Stack<OleDbConnection> _connection_stack;

        [ThreadStatic]
        static Stack<int> _tscounter_stack;
        int _tscounter = 0;

        [ThreadStatic]
        static Stack<int> _tscnum_stack;
        int _tscnum = 0;

        OleDbTransaction _mytrx;
        TransactionScopeOption _tsoption;
        OleDbConnection _sconnection;




        /// <summary>
        /// 使用默认Required方式初始化
        /// </summary>
        public AceTransactionScop()
            : this(TransactionScopeOption.Required)
        {
            


        }

        public AceTransactionScop(TransactionScopeOption option)
        {

            // Thread-static fields are null on each new thread, so every stack is created here on
            // the first scope a thread makes.
            if (_connection_stack == null)
            {
                _connection_stack = new Stack<OleDbConnection>();

            }

            if (_trx_stack == null)
            {
                _trx_stack = new Stack<OleDbTransaction>();

            }

            if (_tscounter_stack == null)
            {
                _tscounter_stack = new Stack<int>();

            }

            if (_tscnum_stack == null)
            {
                _tscnum_stack = new Stack<int>();

            }


            try
            {
                // An empty connection stack means no scope is active on this thread, so this
                // instance becomes the outermost one and its own fields hold the connection and
                // transaction.
                if (_connection_stack.Count == 0)
                {
                    _tsoption = option;
                    _sconnection = AceConn.AceConnection;
                    if (_sconnection.State == ConnectionState.Closed)
                        _sconnection.Open();

                    _mytrx = _sconnection.BeginTransaction();
                    AceConn.AceTransaction = _mytrx;


                    //将新开的连接压入栈中
                    _connection_stack.Push(_sconnection);
                    _trx_stack.Push(_mytrx);
                    _tscounter++;
                    _tscounter_stack.Push(_tscounter);
                    _tscnum++;
                    _tscnum_stack.Push(_tscounter);

                }
                else
                {
                    // For an inner scope, depth and pending count both go up by one, e.g. 1/1
                    // becomes 2/2, and no new transaction is started.
                    _tscounter = _tscounter_stack.Pop();
                    _tscounter++;
                    _tscounter_stack.Push(_tscounter);

                    _tscnum = _tscnum_stack.Pop();
                    _tscnum++;
                    _tscnum_stack.Push(_tscnum);


                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void Dispose()
        {

            if (_tscounter_stack.Count > 0)
            {
                _tscounter = _tscounter_stack.Pop();
                _tscounter--;

                _tscnum = _tscnum_stack.Pop();

                // Trace: a lone scope without Complete gives depth 0 against pending 1 and rolls
                // back. The transaction and connection are taken from the shared stacks because
                // only the outermost instance set its own fields. The depth stacks are left empty,
                // so Dispose on enclosing scopes then does nothing.
                if (_tscnum != _tscounter)
                {
                    //小嵌套事物提交或者回滚了,
                    _mytrx = _trx_stack.Pop();

                    //回滚
                    _mytrx.Rollback();
                    _sconnection = _connection_stack.Pop();
                    _sconnection.Close();

                }
                else
                {
                    // Depth 0 with nothing pending means the committed outermost transaction is
                    // dropped and the connection closed. Otherwise, e.g. an inner scope after
                    // Complete leaves 1/1, and the counts are pushed back for the enclosing scope.
                    if (_tscounter == 0)
                    {//最大层释放前出队列

                        _sconnection = _connection_stack.Pop();
                        _sconnection.Close();
                        _trx_stack.Pop();

                    }
                    else
                    {//非最高层事务释放,将数据压回堆栈

                        _tscounter_stack.Push(_tscounter);

                        _tscnum_stack.Push(_tscnum);

                    }

                }





            }


        }

        public void Complete()
        {
            try
            {
                _tscounter = _tscounter_stack.Pop();
                // Only a Complete at depth 1 commits. Inner Completes only lower the pending
                // count, e.g. 2/2 becomes 2/1.
                if (_tscounter == 1)
                {
                    _mytrx = _trx_stack.Pop();
                    _mytrx.Commit();
                    AceConn.AceTransaction = _mytrx;
                    _trx_stack.Push(_mytrx); ;
                }

                _tscounter_stack.Push(_tscounter);

                _tscnum = _tscnum_stack.Pop();
                _tscnum--;
                _tscnum_stack.Push(_tscnum);



            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
