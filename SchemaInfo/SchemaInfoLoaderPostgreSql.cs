/*
 * Loads PostgreSQL schema information through the information-schema loader base class, using the
 * connection's database when no catalogue is given and narrowing the tables query to base tables
 * outside pg_catalog and information_schema.
 */
using System.Data;

namespace SchemaInfo
{
    class SchemaInfoLoaderPostgreSql : InformationSchemaLoader2
    {
        public SchemaInfoLoaderPostgreSql(IDbConnection connection, string catalogue, string schema) :
            base(connection, (string.IsNullOrEmpty(catalogue) ? connection.Database : catalogue), schema, true)
        {
            string whereEnhanced = _schemaQueries.Tables.Sql;
            AddSqlWhereParameter(ref whereEnhanced, "TABLE_TYPE", "BASE TABLE");
            AddSqlWhereParameter(ref whereEnhanced, "TABLE_SCHEMA NOT IN ('pg_catalog', 'information_schema')");
            _schemaQueries.Tables.Sql = whereEnhanced;
        }
    }
}
