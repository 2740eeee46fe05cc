namespace SchemaInfo
{
    /// <summary>
    /// A column of a loaded table.
    /// </summary>
    public class ColumnInfo
    {
        private string _columnName;

        public ColumnInfo(string columnName)
        {
            _columnName = columnName;
        }

        public string ColumnName { get { return _columnName; } }
    }
}
