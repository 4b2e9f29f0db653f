using System.Data;

namespace PlanBrowser
{
    /// <summary>
    /// Every query takes SQL text plus a params array of values to pass with it.
    /// </summary>
    public interface IDatabaseProxyService
    {
        // Core query methods
        DataTable ExecuteQuery(string sql, params object[] parameters);
        int ExecuteNonQuery(string sql, params object[] parameters);
        /// <summary>
        /// The result is returned untyped, so callers must cast it to the expected type.
        /// </summary>
        object ExecuteScalar(string sql, params object[] parameters);

        // Table download by token, returned as a DataTable
        DataTable GetTableByToken(string token);

        // Connectivity check — returns true if the DB server is reachable
        bool TestConnection();
    }
}
