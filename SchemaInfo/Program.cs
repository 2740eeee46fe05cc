/*
 * Opens a PostgreSQL connection from the first argument, loads the schema using the optional
 * catalogue and schema arguments, and prints a text block for each loaded table.
 */
namespace SchemaInfo
{
    using System;
    using Npgsql;

    /// <summary>
    /// Prints a PostgreSQL schema; arguments: connection string, [catalogue], [schema].
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            NpgsqlConnection connection = new NpgsqlConnection(args[0]);
            connection.Open();
            // A missing catalogue or schema argument is passed as null.
            foreach (TableInfo table in new SchemaInfoLoaderPostgreSql(connection, args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null).LoadSchemaInfo().Tables)
            {
                Console.Write(Describe(table));
            }
        }

        /// <summary>
        /// A line for the table, then one for each column and relationship.
        /// </summary>
        internal static string Describe(TableInfo table)
        {
            string text = table.Schema + "." + table.TableName + "\n";
            foreach (ColumnInfo column in table.Columns)
            {
                // A column is marked " (PK)" when it is in the table's PrimaryKey list.
                text += "  " + column.ColumnName + (table.PrimaryKey.Contains(column) ? " (PK)" : "") + "\n";
            }
            foreach (RelationshipInfo relationship in table.Relationships)
            {
                // The related column pairs are joined with commas, followed by " (many)" or "
                // (one)" according to ManyRelatedObjects.
                text += "  " + relationship.Id + ": " + string.Join(", ", relationship.RelatedColumns) + " of "
                    + relationship.ReferencedTable.TableName + (relationship.ManyRelatedObjects ? " (many)" : " (one)") + "\n";
            }
            return text;
        }
    }
}
