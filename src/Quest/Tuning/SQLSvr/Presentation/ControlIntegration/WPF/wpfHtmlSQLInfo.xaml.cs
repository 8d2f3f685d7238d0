/*
 * Hosts a ucFindSQLHtmlSQLInfo (siHtmlSQLInfo) and exposes SQLInformation, a dependency property
 * that maps page IDs to XML text. When the property changes, the callback builds one THtmlPage for
 * each key and passes the list to the hosted control. Setting the property to null clears the
 * control instead. The constructor stores the hosted control in a private dependency property so
 * the static callback can find it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Collections.Generic;
using Quest.Tuning.SQLSvr.Domain.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;


namespace Quest.Tuning.SQLSvr.Presentation.ControlIntegration.WPF
{
    /// <summary>
    /// Interaction logic for wpfHtmlSQLInfo.xaml
    /// </summary>
    public partial class wpfHtmlSQLInfo : UserControl
    {
        private static readonly DependencyProperty HtmlSQLInfoEditorProperty =
            DependencyProperty.Register("HtmlSQLInfoEditor", typeof(ucFindSQLHtmlSQLInfo), typeof(wpfHtmlSQLInfo), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SQLInformationProperty =
            DependencyProperty.Register("SQLInformation", typeof(Dictionary<HtmlPageID, string>), typeof(wpfHtmlSQLInfo), new UIPropertyMetadata(null, new PropertyChangedCallback(OnSQLInformationPropertyChanged)));

        public Dictionary<HtmlPageID, string> SQLInformation
        {
            get
            {
                return (Dictionary<HtmlPageID, string>)GetValue(SQLInformationProperty);
            }
            set
            {
                SetValue(SQLInformationProperty, value);
            }
        }

        private static void OnSQLInformationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The translated prefix is computed before the null check because both updating and
            // clearing need it.
            string pageFilenamePrefix = HTMLFilePrefix.LangTran("HTMLFilenamePrefix_FindSQL");
            if (e.NewValue != null)
            {
                Dictionary<HtmlPageID, string> SQLInfo = (Dictionary<HtmlPageID, string>)e.NewValue;
                List<THtmlPage> FHtmlPageList = new List<THtmlPage>();     // Places to save everything we learn

                THtmlPage FHtmlPage;
                // Pages follow the dictionary's enumeration order, and an empty dictionary still
                // passes an empty list on. For example, with prefix "P" the key PAGE_ZERO gives
                // the filename "PPAGE_ZERO".
                foreach (HtmlPageID pageID in SQLInfo.Keys)
                {
                    FHtmlPage = new THtmlPage(pageFilenamePrefix + pageID.ToString());
                    FHtmlPage.XmlDoc = SQLInfo[pageID];
                    FHtmlPageList.Add(FHtmlPage);
                }
                ucFindSQLHtmlSQLInfo uc = (ucFindSQLHtmlSQLInfo)d.GetValue(HtmlSQLInfoEditorProperty);
                // The prefix is passed along separately so the control can name any pages it adds
                // itself.
                uc.UpdateSQLInformation(pageFilenamePrefix, FHtmlPageList);
            }
            else
            {
                ucFindSQLHtmlSQLInfo uc = (ucFindSQLHtmlSQLInfo)d.GetValue(HtmlSQLInfoEditorProperty);
                uc.Clear(pageFilenamePrefix);
            }
        }

		public wpfHtmlSQLInfo()
		{
			this.InitializeComponent();
			// Must run after InitializeComponent so that siHtmlSQLInfo exists before it is stored.
			SetValue(HtmlSQLInfoEditorProperty, siHtmlSQLInfo);
		}
    }
}
