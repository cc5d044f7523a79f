/*
 * Runs a PostgreSQL stored procedure by name, adding each Hashtable entry as a named parameter.
 * Each call opens its own connection from the ServiceLog connection string and disposes it
 * afterwards. Both public methods go through run, and one of them converts the scalar result to an
 * int.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using Npgsql;

namespace DorriRix
{
    public class DAL
    {
        public int execute_sprc_with_return(string procedure, Hashtable parameters)
        {
            // A null scalar converts to 0, and a result that is not numeric throws.
            return Convert.ToInt32(run(procedure, parameters));
        }

        public void execute_sprc(string procedure, Hashtable parameters)
        {
            run(procedure, parameters);
        }

        /// <summary>
        /// ExecuteScalar gives the first column of the first row, or null when the procedure
        /// returns no rows.
        /// </summary>
        private object run(string procedure, Hashtable parameters)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ServiceLog"].ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(procedure, con))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                foreach (DictionaryEntry p in parameters)
                {
                    cmd.Parameters.AddWithValue((string)p.Key, p.Value);
                }
                con.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
