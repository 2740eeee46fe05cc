/*
 * Holds a database's name, catalog and schema together with a table list that starts empty and is
 * filled by callers, and finds tables in it by catalog, schema and table name.
 */
namespace SchemaInfo
{
    using System.Collections.Generic;

    public class DatabaseInfo
    {
        private string _name;
        private string _catalog;
        private string _schema;        
        private List<TableInfo> _tables;

        public DatabaseInfo(string name, string catalog, string schema)
        {
            _name = name;
            _catalog = catalog;
            _schema = schema;        
            _tables = new List<TableInfo>();
        }

        public string Name { get { return _name; } set { _name = value; } }
        public string Catalog { get { return _catalog; } }
        public string Schema { get { return _schema; } }
        public List<TableInfo> Tables { get { return _tables; } }

        public TableInfo GetTable(string catalog, string schema, string tableName)
        {
            // All three parts must be equal; the first match in list order is returned, so any
            // later duplicate is never found.
            return _tables.Find(delegate(TableInfo obj) { return (obj.Catalog == catalog && obj.Schema == schema && obj.TableName == tableName); });
        }              
    }
}
