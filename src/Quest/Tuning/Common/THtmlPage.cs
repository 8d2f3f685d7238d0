namespace Quest.Tuning.Common
{
    /// <summary>
    /// One page of SQL information: its name, the caption of its tile and its XML.
    /// </summary>
    public class THtmlPage
    {
        /// <summary>
        /// The page name is also the name of its HTML file, without extension.
        /// </summary>
        public THtmlPage(string pageName)
        {
            PageName = pageName;
        }

        /// <summary>
        /// The page name, which is also its HTML file's name without extension.
        /// </summary>
        public string PageName { get; private set; }

        /// <summary>
        /// The caption of the page's tile; the page name stands in while it is not set.
        /// </summary>
        public string PageTile { get; set; }

        /// <summary>
        /// The page's XML, transformed into its HTML file.
        /// </summary>
        public string XmlDoc { get; set; }
    }
}
