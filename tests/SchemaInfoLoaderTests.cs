/*
 * Builds a fixed schema t on a local PostgreSQL server, loads it with SchemaInfoLoaderPostgreSql
 * and checks the result, partly by comparing Program.Describe text.
 */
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
            // Dropping and recreating t gives every load the same fixture. Table o has foreign
            // keys to c's primary key and to c's unique code column, and l has a two-column key to
            // o, declared in a different column order.
            new NpgsqlCommand("DROP SCHEMA IF EXISTS t CASCADE; CREATE SCHEMA t; SET search_path TO t; CREATE TABLE c (id int PRIMARY KEY, code text UNIQUE);"
                + " CREATE TABLE o (c_id int REFERENCES c, no int, c_code text REFERENCES c (code), PRIMARY KEY (c_id, no));"
                + " CREATE TABLE l (no int, c_id int, FOREIGN KEY (c_id, no) REFERENCES o); CREATE VIEW v AS SELECT id FROM c", connection).ExecuteNonQuery();
            return new SchemaInfoLoaderPostgreSql(connection, catalogue, schema).LoadSchemaInfo();
        }

        [Fact]
        public void LoadsTablesColumnsKeysAndRelationships()
        {
            DatabaseInfo database = Load("postgres", "t");
            Assert.Equal(3, database.Tables.Count);
            // The view v must not be loaded as a table, which is why the expected count is 3.
            Assert.Null(database.GetTable("postgres", "t", "v"));
            Assert.Equal("t.o\n  c_id (PK)\n  no (PK)\n  c_code\n  o_c_code_fkey: c_code -> code of c (many)\n  o_c_id_fkey: c_id -> id of c (one)\n", Program.Describe(database.GetTable("postgres", "t", "o")));
            // The key pairs follow the constraint's order, c_id then no, not the column order of
            // l.
            Assert.Equal("t.l\n  no\n  c_id\n  l_c_id_no_fkey: c_id -> c_id, no -> no of o (one)\n", Program.Describe(database.GetTable("postgres", "t", "l")));
        }

        [Fact]
        public void EmptyCatalogueAndNoSchemaLoadTheConnectionsDatabaseWithoutSystemTables()
        {
            // Passes an empty catalogue and no schema; the loaded tables must still leave out the
            // system schemas.
            DatabaseInfo database = Load("", null);
            Assert.Equal("postgres", database.Catalog);
            Assert.NotNull(database.GetTable("postgres", "t", "c"));
            Assert.DoesNotContain(database.Tables, delegate(TableInfo table) { return table.Schema == "pg_catalog" || table.Schema == "information_schema"; });
        }
    }
}
