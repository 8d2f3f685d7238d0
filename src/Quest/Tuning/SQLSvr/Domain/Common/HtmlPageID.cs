namespace Quest.Tuning.SQLSvr.Domain.Common
{
    /// <summary>
    /// Identifies the pages of SQL information. Each page's file name is a prefix plus this name.
    /// </summary>
    public enum HtmlPageID
    {
        /// <summary>
        /// The classification page, loaded first.
        /// </summary>
        PAGE_ZERO = 0,
        PAGE_ONE,
        PAGE_TWO
    }
}
