using System;
using System.Data.SQLite;

namespace DataAccess
{
    /// <summary>
    /// Sqlite数据库操作类
    /// </summary>
    class SqliteHelper
    {
        /// <summary>
        /// One connection, command and reader are shared by every call; each RunQuery replaces the
        /// stored command and reader, so only the latest reader is closed by Close.
        /// </summary>
        private SQLiteConnection sqlite_connect;//sqlite数据库
        private SQLiteCommand sqlite_command;//sqlite命令公共
        private SQLiteDataReader sqlite_reader;//sqlite Reader公共

        /// <summary>
        /// 建立数据连接，根据具体路径访问数据库
        /// </summary>
        /// <param name="SQLiteConnStr">访问路径</param>
        public SqliteHelper(string SQLiteConnStr)
        {
            try
            {
                // Opening here means a bad path or locked file fails in the constructor, not at
                // the first query.
                sqlite_connect = new SQLiteConnection(SQLiteConnStr);
                sqlite_connect.Close();
                sqlite_connect.Open();
            }
            catch (Exception EE)
            {
                throw EE;
            }
        }

        /// <summary>
        /// 根据SQL语句执行数据库查询
        /// </summary>
        /// <param name="queryStr">SQL语句</param>
        /// <returns>结果数据集的Reader</returns>
        public SQLiteDataReader RunQuery(string queryStr)
        {
            try
            {
                sqlite_command = sqlite_connect.CreateCommand();
                sqlite_command.CommandText = queryStr;
                // The returned reader stays bound to the open connection; the caller must finish
                // reading before Close.
                sqlite_reader = sqlite_command.ExecuteReader();
            }
            catch (Exception EE)
            {
                throw EE;
            }
            return sqlite_reader;
        }

        /// <summary>
        /// 关闭访问连接，置sqlite对象为空，省略可能导致内存泄漏
        /// </summary>
        public void Close()
        {
            // The reader is closed before the connection, and each field is nulled so a second
            // Close does nothing.
            if (sqlite_command != null)
            {
                sqlite_command.Cancel();
            }
            sqlite_command = null;

            if (sqlite_reader != null)
            {
                sqlite_reader.Close();
            }
            sqlite_reader = null;

            if (sqlite_connect != null)
            {
                sqlite_connect.Close();
            }
            sqlite_connect = null;
        }

        /// <summary>
        /// 调用RunQuery返回SQLiteDataReader
        /// </summary>
        /// <param name="key">SQL语句中Select字段</param>
        /// <returns></returns>
        public SQLiteDataReader RunPrefixedQuery(string key)
        {
            string sql = "SELECT " + key;
            return RunQuery(sql);
        }

        /// <summary>
        /// 调用RunQuery返回第一列结果集int值
        /// </summary>
        /// <param name="key">SQL语句FROM后的字符</param>
        /// <returns></returns>
        public int QueryInt(string key)
        {
            // The key is pasted in unescaped after FROM, e.g. "Beams WHERE Id>3" gives "SELECT
            // Count(*) FROM Beams WHERE Id>3".
            string sql = "SELECT Count(*) FROM \r\n " + key;
            SQLiteDataReader scalar = RunQuery(sql);
            // If the query yields no row, 0 is returned.
            int value = 0;
            if (scalar.Read())
            {
                value = Convert.ToInt32(scalar[0].ToString());
            }
            scalar.Close();
            return value;
        }
    }
}
