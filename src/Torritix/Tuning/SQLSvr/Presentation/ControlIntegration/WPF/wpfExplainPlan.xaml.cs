using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Torritix.Tuning.Common.Business;
using Torritix.Tuning.SQLSvr.Common.CommonCtrls;
using Torritix.Tuning.SQLSvr.Common;

namespace Torritix.Tuning.SQLSvr.Presentation.ControlIntegration.WPF
{
	/// <summary>
	/// Interaction logic for wpfExplainPlan.xaml
	/// </summary>
	public partial class wpfExplainPlan : UserControl
	{
		/// <summary>
		/// Holds the hosted Windows Forms plan control so the static change callbacks can reach it
		/// through the owning instance. It stays null in design mode, so the callbacks must not
		/// fire there.
		/// </summary>
		private static readonly DependencyProperty ExplainPlanProperty = DependencyProperty.Register("ExplainPlan",
			typeof(ucExplainPlanSS), typeof(wpfExplainPlan), new FrameworkPropertyMetadata(null));


		#region Xml

		/// <summary>
		/// Defaults to an empty string, so the callback runs only once a different value is set; an
		/// initial empty value is never pushed to the hosted control.
		/// </summary>
		public static readonly DependencyProperty XmlProperty =
			DependencyProperty.Register("Xml", typeof(string), typeof(wpfExplainPlan),
										new UIPropertyMetadata(string.Empty, OnXmlPropertyChanged));

		public string Xml
		{
			get { return (string)GetValue(XmlProperty); }
			set { SetValue(XmlProperty, value); }
		}

		private static void OnXmlPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Reads the hosted control from the instance that changed. This throws if the value is
			// set before the constructor stored the control, or in design mode.
			ucExplainPlanSS epExplainPlan = (ucExplainPlanSS)d.GetValue(ExplainPlanProperty);
			// The control that is being displayed is a view/sql server explain plan which dervives from the
			// repository explain plan object.  This explain plan has its own Xml property
			((Tuning.Common.ucExplainPlan)epExplainPlan).Xml = (string)e.NewValue;
		}
		#endregion Xml

		#region AllowXMLPlan

		/// <summary>
		/// The default of false is never pushed to the hosted control; it keeps its own default
		/// until true is set.
		/// </summary>
		public static readonly DependencyProperty AllowXMLPlanProperty =
			DependencyProperty.Register("AllowXMLPlan", typeof(bool), typeof(wpfExplainPlan),
										new UIPropertyMetadata(false,
																				   AllowXMLPlanPropertyChanged));

		public bool AllowXMLPlan
		{
			get { return (bool)GetValue(AllowXMLPlanProperty); }
			set { SetValue(AllowXMLPlanProperty, value); }
		}

		private static void AllowXMLPlanPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ucExplainPlanSS epExplainPlan = (ucExplainPlanSS)d.GetValue(ExplainPlanProperty);
			// the variable epExplainPlan has run time type of ucExplainPlanSS.  Since the class
			// ucExplainPlanSS inherits from ucExplainPlan (in Tuning.Common), and since
			// the class ucExplainPlan has the AllowXMLPlan property therefore the
			// following is allowed.
			((Tuning.Common.ucExplainPlan)epExplainPlan).AllowXMLPlan = (bool)e.NewValue;
		}
		#endregion AllowXMLPlan

		#region ExecutionPlanXML

		/// <summary>
		/// Like Xml, only real changes from the empty default are passed on to the hosted control.
		/// </summary>
		public static readonly DependencyProperty ExecutionPlanXMLProperty =
			DependencyProperty.Register("ExecutionPlanXML", typeof(string), typeof(wpfExplainPlan),
										new UIPropertyMetadata(string.Empty, ExecutionPlanXMLPropertyChanged));

		public string ExecutionPlanXML
		{
			get { return (string)GetValue(ExecutionPlanXMLProperty); }
			set { SetValue(ExecutionPlanXMLProperty, value); }
		}

		private static void ExecutionPlanXMLPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ucExplainPlanSS epExplainPlan = (ucExplainPlanSS)d.GetValue(ExplainPlanProperty);
			// the variable epExplainPlan has run time type of ucExplainPlanSS.  Since the class
			// ucExplainPlanSS inherits from ucExplainPlan (in Tuning.Common), and since
			// the class ucExplainPlan has the ExecutionPlanXML property therefore the
			// following is allowed.
			((Tuning.Common.ucExplainPlan)epExplainPlan).ExecutionPlanXML = (string)e.NewValue;
		}
		#endregion ExecutionPlanXML

		/// <summary>
		/// This is the General Control (WPF user control) aka WPF wrapper
		/// </summary>
		public wpfExplainPlan()
		{
			InitializeComponent();
			// In the designer the hosted control is never stored or initialised, so the property
			// callbacks have no control to pass values on to.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{

				// The following stores the hosted epExplainPlan control in the
				// ExplainPlan Dependancy Property of this class.
				// ExplainPlan is a dependency property of the class that we are writing in
				// (Genereal Control (WPF user control)
				// Parameters for SetValue:
				// 1st parameter = the dependency property to set
				// 2nd paramter = the value to store in it
				SetValue(ExplainPlanProperty, epExplainPlan);
				// Init runs after the control is stored but before any handler is attached, so
				// plan values set from bindings later reach a control already set up for SQL
				// Server.
				epExplainPlan.Init(TDatabaseType.SQLServer);
				// Help requests from the hosted control open a fixed help topic; the subscription
				// lives as long as this wrapper.
				epExplainPlan.ShowSSPlanHelp += epExplainPlan_ShowPlanHelp;
			}
		}

		void epExplainPlan_ShowPlanHelp()
		{
			TSqlsvrCommon.ShowSqlHelpTopic(null, 1149);
		}
	}
}
