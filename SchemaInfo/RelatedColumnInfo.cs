/*
 * Pairs a column with the name of the column it relates to, and ToString renders the pair as "name
 * -> related".
 */
namespace SchemaInfo
{
    public class RelatedColumnInfo
    {
        private ColumnInfo _column;
        private string _relatedColumn;

        public RelatedColumnInfo(ColumnInfo column, string relatedColumn)
        {
            _column = column;
            _relatedColumn = relatedColumn;
        }

        public ColumnInfo Column { get { return _column; } }
        public string RelatedColumn { get { return _relatedColumn; } }
        public override string ToString()
        {
            return _column.ColumnName + " -> " + _relatedColumn;
        }
    }
}
