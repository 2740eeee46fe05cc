/*
 * Describes a relationship, identified by an id, that points at a referenced table, with column
 * pairs added one at a time through AddRelatedColumn. ManyRelatedObjects checks those pairs'
 * related names against the referenced table's primary key columns to decide whether many
 * referenced objects can match.
 */
namespace SchemaInfo
{
    using System.Collections.Generic;

    public class  RelationshipInfo
    {       
        private string _id;
        private TableInfo _referencedTable;
        private List<RelatedColumnInfo> _relatedColumns;

        public RelationshipInfo(string id, TableInfo referencedTable)
        {
            _id = id;
            _referencedTable = referencedTable;
            _relatedColumns = new List<RelatedColumnInfo>();
        }

        public string Id { get { return _id; } }
        public TableInfo ReferencedTable { get { return _referencedTable; } }
        public List<RelatedColumnInfo> RelatedColumns { get { return _relatedColumns; } }

        public void AddRelatedColumn(ColumnInfo column, string relatedColumn)
        {
            _relatedColumns.Add(new RelatedColumnInfo(column, relatedColumn));
        }

        /// <summary>
        /// True when the referenced table's primary key is not wholly part of the relationship.
        /// </summary>
        public bool ManyRelatedObjects
        {
            get
            {
                bool coversPrimaryKey = true;
                // Example: with primary key (A, B) and only A among the related names, B is not
                // found, so the property returns true; a primary key with no columns leaves the
                // flag set and returns false.
                foreach (ColumnInfo columnInfo in _referencedTable.PrimaryKey)
                {
                    if (_relatedColumns.Find(delegate(RelatedColumnInfo obj) { return (obj.RelatedColumn == columnInfo.ColumnName); }) == null)
                    {
                        coversPrimaryKey = false;
                        break;
                    }
                }
                return !coversPrimaryKey;
            }
       }
    }
}
