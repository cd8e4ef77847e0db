/*
 * Wraps one SQLite connection per instance. The constructor builds the database file under a
 * static lock, so that instances created at once cannot both run the script, and then opens it.
 * Every query funnels through ExecuteQuery, which records each reader so Dispose closes the
 * readers before the connection. Returned readers are valid only until Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// 本地数据库访问。打开 persistentDataPath 下的 wnl.db；文件不存在时先用 StreamingAssets 里随程序发布的
/// wnl.sql（建表和数据脚本）建库，如同 App 首次启动时把数据库从 StreamingAssets 拷出。
/// 查询得到的 reader 由本对象持有，Dispose 时与连接一并关闭。
/// </summary>
public class SQLiteHelper : IDisposable
{
    public const string DbName = "wnl";
    private static readonly object buildLock = new object();
    private SqliteConnection dbConnection;
    private readonly List<SqliteDataReader> readers = new List<SqliteDataReader>();

    public SQLiteHelper()
    {
        string path = Path.Combine(Application.persistentDataPath, DbName + ".db");
        lock (buildLock)
        {
            if (!File.Exists(path))
                BuildDatabase(path, Path.Combine(Application.streamingAssetsPath, DbName + ".sql"));
        }
        dbConnection = new SqliteConnection("Data Source=" + path);
        dbConnection.Open();
    }

    /// <summary>在临时文件里执行脚本，成功后再改名，半成品不会留下</summary>
    private static void BuildDatabase(string path, string script)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        string tmp = path + ".tmp";
        if (File.Exists(tmp)) File.Delete(tmp);
        // Pooling=False lets the file be released when this connection closes, so File.Move can
        // rename it right after.
        using (var conn = new SqliteConnection("Data Source=" + tmp + ";Pooling=False"))
        {
            conn.Open();
            using (var tran = conn.BeginTransaction())
            using (var cmd = conn.CreateCommand())
            {
                cmd.Transaction = tran;
                // The whole script runs as one command in one transaction. If it throws, the
                // transaction rolls back on dispose and nothing is moved, and the leftover temp
                // file is deleted by the next build.
                cmd.CommandText = File.ReadAllText(script);
                cmd.ExecuteNonQuery();
                tran.Commit();
            }
        }
        File.Move(tmp, path);
    }

    public SqliteDataReader ExecuteQuery(string queryString)
    {
        var cmd = dbConnection.CreateCommand();
        cmd.CommandText = queryString;
        SqliteDataReader reader = cmd.ExecuteReader();
        // Readers stay open and accumulate until Dispose, including those that InsertValues
        // returns.
        readers.Add(reader);
        return reader;
    }

    /// <summary>SELECT * FROM tableName</summary>
    public SqliteDataReader ReadFullTable(string tableName)
    {
        return ExecuteQuery("SELECT * FROM " + tableName);
    }

    /// <summary>SELECT items FROM tableName WHERE colNames[i] operations[i] colValues[i] (AND)；值原样拼入</summary>
    public SqliteDataReader ReadTable(string tableName, string[] items, string[] colNames, string[] operations, string[] colValues)
    {
        string sql = "SELECT " + string.Join(",", items) + " FROM " + tableName;
        for (int i = 0; i < colNames.Length; i++)
            sql += (i == 0 ? " WHERE " : " AND ") + colNames[i] + " " + operations[i] + " " + colValues[i];
        return ExecuteQuery(sql);
    }

    /// <summary>INSERT INTO tableName VALUES (values...)；值已由调用方加好引号</summary>
    public SqliteDataReader InsertValues(string tableName, string[] values)
    {
        return ExecuteQuery("INSERT INTO " + tableName + " VALUES (" + string.Join(",", values) + ")");
    }

    public void Dispose()
    {
        foreach (var reader in readers) reader.Dispose();
        readers.Clear();
        if (dbConnection != null)
        {
            dbConnection.Dispose();
            dbConnection = null;
        }
    }
}
