using Torritix.Tuning.Common;
using Torritix.Tuning.SQLSvr.Common;
using Torritix.Tuning.SQLSvr.Domain.Common;

namespace Torritix.Tuning.SQLSvr.Presentation.ControlIntegration.WPF
{
    class ucFindSQLHtmlSQLInfo : ucHtmlSQLInfo
    {
        protected override void SetHtmlSQLInfo(string pageFilenamePrefix)
        {
            // Builds and loads the classification page only once; later calls keep the loaded
            // pages.
            if (!IsLoadedSQLInfo)
            {
                // create a new page
                THtmlPage page = null;
                // Named with the same prefix plus page id scheme as the pages built by the WPF
                // view.
                page = new THtmlPage(pageFilenamePrefix + HtmlPageID.Classification.ToString());
                page.PageTile = "Classification";
                FHtmlPageList.Add(page);

                // Call function to transform the XML and load it into the web browser with the correct template.
                LoadHtmlSQLInfo(rcResource.TransformTemplate, "", FHtmlPageList, 0);
                // Read only after the pages are loaded into the browser.
                SourceLocation = GetSourceLocation();
            }
        }
    }
}
