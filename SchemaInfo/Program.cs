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
            foreach (TableInfo table in new SchemaInfoLoaderPostgreSql(connection, args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null).LoadSchemaInfo().Tables)
            {
                Console.WriteLine(table.Schema + "." + table.TableName);
                foreach (ColumnInfo column in table.Columns)
                {
                    Console.WriteLine("  " + column.ColumnName + (table.PrimaryKey.Contains(column) ? " (PK)" : ""));
                }
                foreach (RelationshipInfo relationship in table.Relationships)
                {
                    Console.WriteLine("  " + relationship.Id + ": " + string.Join(", ", relationship.RelatedColumns) + " of "
                        + relationship.ReferencedTable.TableName + (relationship.ManyRelatedObjects ? " (many)" : " (one)"));
                }
            }
        }
    }
}
