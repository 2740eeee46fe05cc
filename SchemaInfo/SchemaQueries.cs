/*
 * Groups the tables, columns, primary keys and relationships queries, each created once per
 * instance and returned by reference, so a loader can change a query's SQL in place.
 */
namespace SchemaInfo
{
    class SchemaQueries
    {
        private Query _tables = new Query();
        private Query _columns = new Query();
        private Query _primaryKeys = new Query();
        private Query _relationships = new Query();

        public Query Tables
        {
            get { return _tables; }
        }

        public Query Columns
        {
            get { return _columns; }
        }

        public Query PrimaryKeys
        {
            get { return _primaryKeys; }
        }

        public Query Relationships
        {
            get { return _relationships; }
        }
    }
}
