namespace Quest.Tuning.Common.Business
{
    /// <summary>
    /// The database a control is set up for.
    /// </summary>
    public enum TDatabaseType
    {
        SQLSERVER
    }
}
