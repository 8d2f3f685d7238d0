/*
 * WPF user control that forwards a dictionary of SQL information to a hosted ucFindSQLHtmlSQLInfo
 * editor. The constructor stores the named child siHtmlSQLInfo in a private dependency property.
 * The static change callback reads the editor back from that property, because a static method can
 * only reach instance state through the DependencyObject it is given. A non-null dictionary
 * becomes one THtmlPage per key, while null sends TSQL.BlankSQLInformation instead.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Torritix.Tuning.Common;
using Torritix.Tuning.SQLSvr.Common;
using Torritix.Tuning.SQLSvr.Domain.Common;

namespace Torritix.Tuning.SQLSvr.Presentation.ControlIntegration.WPF

	/// <summary>
	/// Interaction logic for HtmlSqlInfoView.xaml
	/// </summary>
{
	public partial class HtmlSqlInfoView : UserControl
	{
		/// <summary>
		/// Registered privately so it acts only as a per-instance slot for the hosted editor.
		/// </summary>
		private static readonly DependencyProperty HtmlSQLInfoEditorProperty = DependencyProperty.Register("HtmlSQLInfoEditor",
			typeof(ucFindSQLHtmlSQLInfo), typeof(HtmlSqlInfoView), new FrameworkPropertyMetadata(null));

		#region Dependancy Properties

		#region SQLInformation

		public static readonly DependencyProperty SQLInformationProperty = DependencyProperty.Register("SQLInformation",
					typeof(Dictionary<HtmlPageID, string>), typeof(HtmlSqlInfoView), new UIPropertyMetadata(null, OnSQLInformationPropertyChanged));

		public Dictionary<HtmlPageID, string> SQLInformation
		{
			get { return (Dictionary<HtmlPageID, string>)GetValue(SQLInformationProperty); }
			set { SetValue(SQLInformationProperty, value); }
		}

		private static void OnSQLInformationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The same localized prefix names each page and is passed to the editor.
			string pageFilenamePrefix = HTMLFilePrefix.LangTran("HTMLFilenamePrefix_FindSQL");

			if (e.NewValue != null)
			{
				Dictionary<HtmlPageID, string> newSQLInformation = (Dictionary<HtmlPageID, string>)e.NewValue;
				List<THtmlPage> pageList = new List<THtmlPage>();
				THtmlPage page;

				// iterate through all the keys in the dictionary
				foreach (HtmlPageID pageID in newSQLInformation.Keys)
				{
					// create a new page
					page = null;
					// The page name is the prefix followed by the key's enum name.
					page = new THtmlPage(pageFilenamePrefix + pageID.ToString());
					page.XmlDoc = newSQLInformation[pageID];

					pageList.Add(page);
				}

				ucFindSQLHtmlSQLInfo uc = (ucFindSQLHtmlSQLInfo)d.GetValue(HtmlSQLInfoEditorProperty);
				uc.UpdateSQLInformation(pageFilenamePrefix, pageList);
			}
			else
			{
				ucFindSQLHtmlSQLInfo uc = (ucFindSQLHtmlSQLInfo)d.GetValue(HtmlSQLInfoEditorProperty);
				uc.UpdateSQLInformation(pageFilenamePrefix, TSQL.BlankSQLInformation);
			}
		}
		#endregion SQLInformation

		#endregion Dependancy Properties

		public HtmlSqlInfoView()
		{
			InitializeComponent();
			// This must follow InitializeComponent, which creates siHtmlSQLInfo.
			this.SetValue(HtmlSQLInfoEditorProperty, siHtmlSQLInfo);
		}
	}
}
