namespace SchemaInfo
{
    using Npgsql;
    using Xunit;

    public class SchemaInfoLoaderTests
    {
        private static DatabaseInfo Load(string catalogue, string schema)
        {
            NpgsqlConnection connection = new NpgsqlConnection("Host=localhost;Username=postgres;Password=postgres");
            connection.Open();
            new NpgsqlCommand("DROP SCHEMA IF EXISTS t CASCADE; CREATE SCHEMA t; SET search_path TO t; CREATE TABLE c (id int PRIMARY KEY, code text UNIQUE);"
                + " CREATE TABLE o (c_id int REFERENCES c, no int, c_code text REFERENCES c (code), PRIMARY KEY (c_id, no));"
                + " CREATE TABLE l (no int, c_id int, FOREIGN KEY (c_id, no) REFERENCES o); CREATE VIEW v AS SELECT id FROM c", connection).ExecuteNonQuery();
            return new SchemaInfoLoaderPostgreSql(connection, catalogue, schema).LoadSchemaInfo();
        }

        private static string Describe(TableInfo table)
        {
            string text = "";
            foreach (ColumnInfo column in table.Columns)
            {
                text += column.ColumnName + (table.PrimaryKey.Contains(column) ? "* " : " ");
            }
            foreach (RelationshipInfo relationship in table.Relationships)
            {
                text += relationship.ReferencedTable.TableName + "(" + string.Join(", ", relationship.RelatedColumns) + ")" + relationship.ManyRelatedObjects + " ";
            }
            return text;
        }

        [Fact]
        public void LoadsTablesColumnsKeysAndRelationships()
        {
            DatabaseInfo database = Load("postgres", "t");
            Assert.Equal(3, database.Tables.Count);
            Assert.Null(database.GetTable("postgres", "t", "v"));
            Assert.Equal("c_id* no* c_code c(c_code -> code)True c(c_id -> id)False ", Describe(database.GetTable("postgres", "t", "o")));
            Assert.Equal("no c_id o(c_id -> c_id, no -> no)False ", Describe(database.GetTable("postgres", "t", "l")));
        }

        [Fact]
        public void EmptyCatalogueAndNoSchemaLoadTheConnectionsDatabaseWithoutSystemTables()
        {
            DatabaseInfo database = Load("", null);
            Assert.Equal("postgres", database.Catalog);
            Assert.NotNull(database.GetTable("postgres", "t", "c"));
            Assert.DoesNotContain(database.Tables, delegate(TableInfo table) { return table.Schema == "pg_catalog" || table.Schema == "information_schema"; });
        }
    }
}
