namespace EvreVex.DBUtility
{
    /// <summary>
    /// 查询sql委托
    /// </summary>
    /// <param name="sql">SQL语句</param>
    public delegate void QuerySQL(string sql);
}
