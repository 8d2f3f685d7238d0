using System;
using System.Linq;
using System.Windows.Forms;

using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.Domain.Common;


namespace Quest.Tuning.SQLSvr.Presentation.ControlIntegration.WPF
{
	// Used by wpfHtmlSQLInfo.  Because XAML is used instead of Forms, there's no designer support for
	// inheriting from a Forms control like this.
	internal class ucFindSQLHtmlSQLInfo : ucHtmlSQLInfo
	{
        /// <summary>
        /// This runs only while the SQL information is not yet loaded. It adds the classification
        /// page itself, on top of the pages already in the list, and renders that page as the
        /// starting page.
        /// </summary>
        protected override void SetHtmlSQLInfo(string pageFilenamePrefix)
        {
            if (!IsLoadedSQLInfo)
            {
                //Set the page zero, classification information.  This is a little more complex so we just go ahead and 
                //do it ourselves
                THtmlPage FHtmlPage = new THtmlPage(pageFilenamePrefix + HtmlPageID.PAGE_ZERO.ToString());
                FHtmlPage.PageTile = "Classification";
                FHtmlPageList.Add(FHtmlPage);
                // The page-zero index is passed as the page to load. The empty string stands in
                // for the XML of this call.
                LoadHtmlSQLInfo(rcResource.TransformTemplate, "", FHtmlPageList, (UInt32)HtmlPageID.PAGE_ZERO);
                SourceLocation = GetSourceLocation();
            }
        }
	}
}
