/*
 * Holds one table's catalog, schema and name with three lists, for its columns, its primary-key
 * columns and its relationships, and finds a column by exact name.
 */
namespace SchemaInfo
{
    using System.Collections.Generic;

    /// <summary>
    /// A loaded table with its columns, primary key and the foreign keys it holds.
    /// </summary>
    public class TableInfo
    {
        private string _catalog;
        private string _schema;
        private string _tableName;
        /// <summary>
        /// The lists are created here, so they are never null, even for a table with no columns or
        /// keys.
        /// </summary>
        private List<ColumnInfo> _columns = new List<ColumnInfo>();
        private List<ColumnInfo> _primaryKey = new List<ColumnInfo>();
        private List<RelationshipInfo> _relationships = new List<RelationshipInfo>();

        public TableInfo(string catalog, string schema, string tableName)
        {
            _catalog = catalog;
            _schema = schema;
            _tableName = tableName;
        }

        public string Catalog { get { return _catalog; } }
        public string Schema { get { return _schema; } }
        public string TableName { get { return _tableName; } }
        /// <summary>
        /// Each list property returns the live list rather than a copy, so callers fill the table
        /// by adding to it.
        /// </summary>
        public List<ColumnInfo> Columns { get { return _columns; } }
        public List<ColumnInfo> PrimaryKey { get { return _primaryKey; } }
        public List<RelationshipInfo> Relationships { get { return _relationships; } }

        /// <summary>
        /// The column of that name, or null.
        /// </summary>
        public ColumnInfo GetColumn(string columnName)
        {
            // Linear search using case-sensitive ordinal equality: it returns the first match if
            // names repeat, and null when none match.
            return _columns.Find(delegate(ColumnInfo obj) { return obj.ColumnName == columnName; });
        }
    }
}
