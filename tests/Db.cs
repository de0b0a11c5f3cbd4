/*
 * Runs a query with one parameter against the database named by the Database connection string. It
 * returns the rows as arrays of column values, opening and closing a connection on each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using MySqlConnector;

namespace Tests
{
    /// <summary>
    /// Reads what the service saved; @value stands for the one value a query takes.
    /// </summary>
    internal static class Db
    {
        public static List<object[]> Rows(string sql, string value)
        {
            var rows = new List<object[]>();
            using (var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["Database"].ConnectionString))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@value", value);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        // GetValues fills the array in column order and keeps DBNull for null
                        // columns.
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        public static long Count(string sql, string value)
        {
            // Takes the first column of the first row, so a query with no rows throws from the
            // list's indexer. Convert turns whatever numeric type the driver returns into a long.
            return Convert.ToInt64(Rows(sql, value)[0][0]);
        }
    }
}
