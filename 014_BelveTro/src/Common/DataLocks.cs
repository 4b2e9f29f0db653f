/*
 * Keeps application-level record locks as rows in dbo.comm_LOCKS, using Context's shared
 * connection. LockItem inserts a row and IsItemLocked tests for one. UnLockItem deletes the
 * current user's row for one object, and UnLockAll deletes every row of this user, application
 * name and server session. Each operation makes at most two attempts and wraps the second failure
 * in a new exception. LockItem itself does not check for an existing row.
 */
using System;
using System.Data.SqlClient;

namespace BelveTro.Common
{
    public static class DataLocks
    {
        public static bool IsItemLocked(string tableName, int objectID)
        {
            object res = null;
            int counter = 0;
            // Two attempts: the first failure only increments counter and loops again, while the
            // second is rethrown with the counter and the original message. A fresh command is
            // built on each pass.
            while (counter < 2)
            {
                SqlCommand comm = Context.Connection.CreateCommand();
                comm.CommandType = System.Data.CommandType.Text;
                comm.CommandText = @"IF EXISTS(SELECT * FROM dbo.comm_LOCKS WHERE ObjectID=" + objectID.ToString() + " AND [TableName]=@TableName ) SELECT 1 ELSE SELECT 0";
                comm.Parameters.AddWithValue("@TableName", tableName ?? string.Empty);
                try
                {
                    res = comm.ExecuteScalar();
                }
                catch (Exception e)
                {
                    if (counter > 0)
                        throw new Exception("Klapa " + counter.ToString() + "\n"+e.Message, e);
                    counter++;
                    continue;
                }
                break;
            }
            // The query returns 1 or 0, which Convert.ToBoolean turns into true or false. A null
            // result gives false.
            return Convert.ToBoolean(res);
        }
        public static void LockItem(string tableName, int objectID)
        {
            using (SqlCommand comm = Context.Connection.CreateCommand())
            {
                // The VALUES list is positional, so it depends on the table's column order: table
                // name, object id, user id, time, application name, session id. @@SPID ties the
                // row to this server session, which UnLockAll matches on.
                comm.CommandText = @"INSERT INTO dbo.comm_LOCKS VALUES(@TableName, " + objectID.ToString() + "," + Context.User.UserID.ToString() + ",GETDATE(),@AppName, @@SPID)";
                comm.Parameters.AddWithValue("@TableName", tableName ?? string.Empty);
                comm.Parameters.AddWithValue("@AppName", Context.ApplicationName ?? string.Empty);
                int counter = 0;
                while (counter < 2)
                {
                    try
                    {
                        comm.ExecuteNonQuery();
                        return;
                    }
                    catch (Exception e)
                    {
                        counter++;
                        if (counter < 2)
                        {
                            // Only deadlock victims and TCP transport errors wait 200 ms before
                            // the second try. Other errors are retried at once.
                            if (e.Message.Contains("was deadlocked on lock resources with another process and has been chosen as the deadlock victim.") ||
                                e.Message.Contains("A transport-level error has occurred when sending the request to the server. (provider: TCP Provider"))
                            {
                                System.Threading.Thread.Sleep(200);
                            }
                        }
                        else
                        {
                            throw new Exception("Puca kod pokušaja zaključavanja (comm_LOCKS).", e);
                        }
                    }
                }
            }
        }
        public static void UnLockItem(string tableName, int objectID)
        {
            using (SqlCommand comm = Context.Connection.CreateCommand())
            {
                // Removes only the current user's lock, whichever application or session created
                // it.
                comm.CommandText = @"DELETE FROM dbo.comm_LOCKS WHERE [TableName]=@TableName AND ObjectID=" + objectID.ToString() + " AND UserID=" + Context.User.UserID.ToString();
                comm.Parameters.AddWithValue("@TableName", tableName ?? string.Empty);
                int counter = 0;
                while (counter < 2)
                {
                    try
                    {
                        // The connection is reopened before each attempt if it is closed, so a
                        // retry after a dropped connection can succeed.
                        if (Context.Connection.State == System.Data.ConnectionState.Closed)
                            Context.Connection.Open();

                        comm.ExecuteNonQuery();
                        return;
                    }
                    catch (Exception e)
                    {
                        counter++;
                        if (counter < 2)
                        {
                            if (e.Message.Contains("was deadlocked on lock resources with another process and has been chosen as the deadlock victim.") ||
                        e.Message.Contains("A transport-level error has occurred when sending the request to the server. (provider: TCP Provider"))
                            {
                                System.Threading.Thread.Sleep(200);
                            }
                        }
                        else
                        {
                            throw new Exception("Puca kod pokušaja otključavanja (comm_LOCKS).", e);
                        }
                    }
                }
            }

        }
        public static void UnLockAll()
        {
            using (SqlCommand comm = Context.Connection.CreateCommand())
            {
                // Matching on @@SPID removes only locks inserted over the same server session, so
                // locks created over an earlier connection stay in place.
                comm.CommandText = @"DELETE FROM dbo.comm_LOCKS WHERE [AppName]=@AppName AND UserID=" + Context.User.UserID.ToString() + " AND SPID=@@SPID";
                comm.Parameters.AddWithValue("@AppName", Context.ApplicationName ?? string.Empty);
                int counter = 0;
                while (counter < 2)
                {
                    try
                    {
                        comm.ExecuteNonQuery();
                        return;
                    }
                    catch (Exception e)
                    {

                        // Retries once at once, without the 200 ms wait used by LockItem and
                        // UnLockItem.
                        if (counter > 0)
                            throw new Exception("Puca kod pokušaja otključavanja (comm_LOCKS).", e);
                        counter++;
                    }
                }
            }
        }
    }
}
