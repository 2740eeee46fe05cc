/*
 * Reads tables, columns, primary keys and foreign keys from the INFORMATION_SCHEMA views into a
 * DatabaseInfo, through one shared command. The constructor builds the four SQL texts once and
 * adds the catalog and schema filters as named parameters. LoadSchemaInfo runs the queries in a
 * fixed order, tables first, because every later row looks up its table by catalog, schema and
 * name and is dropped if no such table was loaded. Foreign-key rows are grouped into one
 * relationship per constraint name.
 */
namespace SchemaInfo
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Loads tables, columns, primary keys and foreign keys from INFORMATION_SCHEMA.
    /// </summary>
    class InformationSchemaLoader2
    {
        /// <summary>
        /// Every query uses this command: Read replaces its CommandText, but the parameters added
        /// in the constructor build up on it and are sent with each query.
        /// </summary>
        private IDbCommand _command;
        private string _catalog;
        private string _schema;
        protected SchemaQueries _schemaQueries = new SchemaQueries();

        public InformationSchemaLoader2(IDbConnection connection, string catalog, string schema, bool restrictToCatalog)
        {
            _command = connection.CreateCommand();
            _catalog = catalog;
            _schema = schema;
            // With restrictToCatalog true and schema "t", the parameters are numbered in build
            // order: tables p0 and p1, columns p2 and p3, primary keys p4 for the constraint type
            // then p5 and p6, relationships p7 and p8.
            _schemaQueries.Tables.Sql = Filter("SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.TABLES", "", restrictToCatalog);
            // ORDER BY is appended after Filter so that the WHERE clause comes before it;
            // ORDINAL_POSITION keeps the columns in table order.
            _schemaQueries.Columns.Sql = Filter("SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS", "", restrictToCatalog)
                + " ORDER BY ORDINAL_POSITION";
            string primaryKeys = "SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS NATURAL JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE";
            AddSqlWhereParameter(ref primaryKeys, "CONSTRAINT_TYPE", "PRIMARY KEY");
            _schemaQueries.PrimaryKeys.Sql = Filter(primaryKeys, "", restrictToCatalog) + " ORDER BY ORDINAL_POSITION";
            // The second join pairs each foreign-key column with the referenced key column at the
            // same position. The k. prefix is needed because both copies of KEY_COLUMN_USAGE have
            // TABLE_CATALOG and TABLE_SCHEMA.
            _schemaQueries.Relationships.Sql = Filter("SELECT k.TABLE_CATALOG, k.TABLE_SCHEMA, k.TABLE_NAME, k.COLUMN_NAME, k.CONSTRAINT_NAME, r.TABLE_CATALOG, r.TABLE_SCHEMA, r.TABLE_NAME, r.COLUMN_NAME"
                + " FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS NATURAL JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE r"
                + " ON r.CONSTRAINT_SCHEMA = UNIQUE_CONSTRAINT_SCHEMA AND r.CONSTRAINT_NAME = UNIQUE_CONSTRAINT_NAME AND r.ORDINAL_POSITION = k.POSITION_IN_UNIQUE_CONSTRAINT",
                "k.", restrictToCatalog) + " ORDER BY k.CONSTRAINT_NAME, k.ORDINAL_POSITION";
        }

        /// <summary>
        /// Runs the four queries, skipping rows of tables not loaded.
        /// </summary>
        public DatabaseInfo LoadSchemaInfo()
        {
            DatabaseInfo databaseInfo = new DatabaseInfo(_command.Connection.Database, _catalog, _schema);
            foreach (string[] row in Read(_schemaQueries.Tables))
            {
                databaseInfo.Tables.Add(new TableInfo(row[0], row[1], row[2]));
            }
            foreach (string[] row in Read(_schemaQueries.Columns))
            {
                TableInfo table = databaseInfo.GetTable(row[0], row[1], row[2]);
                if (table != null)
                {
                    table.Columns.Add(new ColumnInfo(row[3]));
                }
            }
            foreach (string[] row in Read(_schemaQueries.PrimaryKeys))
            {
                TableInfo table = databaseInfo.GetTable(row[0], row[1], row[2]);
                if (table != null)
                {
                    table.PrimaryKey.Add(table.GetColumn(row[3]));
                }
            }
            // Row layout: 0 to 3 give the referencing table and column, 4 the constraint name, 5
            // to 7 the referenced table and 8 the referenced column name. Sorting by constraint
            // name keeps the rows of a multi-column key together, in position order.
            foreach (string[] row in Read(_schemaQueries.Relationships))
            {
                TableInfo table = databaseInfo.GetTable(row[0], row[1], row[2]);
                TableInfo referencedTable = databaseInfo.GetTable(row[5], row[6], row[7]);
                if (table != null && referencedTable != null)
                {
                    // Find returns null for the first row of a constraint, and that row creates
                    // the relationship; later rows add their column pair to it.
                    RelationshipInfo relationship = table.Relationships.Find(delegate(RelationshipInfo obj) { return obj.Id == row[4]; });
                    if (relationship == null)
                    {
                        relationship = new RelationshipInfo(row[4], referencedTable);
                        table.Relationships.Add(relationship);
                    }
                    relationship.AddRelatedColumn(table.GetColumn(row[3]), row[8]);
                }
            }
            return databaseInfo;
        }

        /// <summary>
        /// Appends "column = value" to the WHERE clause, the value sent as a parameter.
        /// </summary>
        protected void AddSqlWhereParameter(ref string sql, string column, string value)
        {
            IDbDataParameter parameter = _command.CreateParameter();
            // Naming by the current parameter count gives p0, p1 and so on, so each name is unique
            // on the shared command.
            parameter.ParameterName = "p" + _command.Parameters.Count;
            parameter.Value = value;
            _command.Parameters.Add(parameter);
            AddSqlWhereParameter(ref sql, column + " = @" + parameter.ParameterName);
        }

        /// <summary>
        /// Appends the condition as written, starting WHERE if needed.
        /// </summary>
        protected void AddSqlWhereParameter(ref string sql, string condition)
        {
            // For example, "SELECT ... FROM X" becomes "... WHERE TABLE_CATALOG = @p0", and a
            // second call appends " AND TABLE_SCHEMA = @p1".
            sql += (sql.Contains(" WHERE ") ? " AND " : " WHERE ") + condition;
        }

        private string Filter(string sql, string prefix, bool restrictToCatalog)
        {
            if (restrictToCatalog)
            {
                AddSqlWhereParameter(ref sql, prefix + "TABLE_CATALOG", _catalog);
            }
            if (!string.IsNullOrEmpty(_schema))
            {
                AddSqlWhereParameter(ref sql, prefix + "TABLE_SCHEMA", _schema);
            }
            return sql;
        }

        private IEnumerable<string[]> Read(Query query)
        {
            // Because this method is an iterator, CommandText is set only when enumeration starts.
            // The reader is disposed when the loop ends, before the next query uses the command.
            _command.CommandText = query.Sql;
            using (IDataReader reader = _command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    // Each value is converted to a string, and database nulls become empty
                    // strings.
                    yield return Array.ConvertAll<object, string>(row, Convert.ToString);
                }
            }
        }
    }
}
