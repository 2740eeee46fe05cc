namespace SchemaInfo
{
    /// <summary>
    /// One SQL statement that a loader runs.
    /// </summary>
    class Query
    {
        private string _sql;

        public string Sql { get { return _sql; } set { _sql = value; } }
    }
}
