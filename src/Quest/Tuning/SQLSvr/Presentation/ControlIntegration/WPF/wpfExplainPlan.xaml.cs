/*
 * Wraps the hosted plan control epExplainPlan in a WPF UserControl and exposes Xml, AllowXMLPlan
 * and ExecutionPlanXML as dependency properties that can be bound from XAML. The constructor
 * stores the hosted control in a private dependency property. Each static change callback reads
 * the control back from that property and copies the new value onto the matching member of the
 * control. Outside design mode, the constructor also sets the control up for SQL Server and routes
 * its plan-help request to a help topic.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
using Quest.Tuning.SQLSvr.Common.CommonCtrls;
using Quest.Tuning.SQLSvr.Common;

namespace Quest.Tuning.SQLSvr.Presentation.ControlIntegration.WPF
{
    /// <summary>
    /// Interaction logic for wpfExplainPlan.xaml
    /// </summary>
    public partial class wpfExplainPlan : UserControl
    {
        /// <summary>
        /// Holds the hosted control so the static callbacks can reach it through the
        /// DependencyObject they receive.
        /// </summary>
        private static readonly DependencyProperty ExplainPlanProperty =
            DependencyProperty.Register("ExplainPlan", typeof(ucExplainPlanSS), typeof(wpfExplainPlan), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The default is an empty string, and the callback runs only when the value changes, so
        /// the default itself is never pushed to the hosted control.
        /// </summary>
        public static readonly DependencyProperty XmlProperty =
            DependencyProperty.Register("Xml", typeof(string), typeof(wpfExplainPlan), new UIPropertyMetadata("", new PropertyChangedCallback(OnXmlPropertyChanged)));

        public string Xml
        {
            get
            {
                return (string)GetValue(XmlProperty);
            }
            set
            {
                SetValue(XmlProperty, value);
            }
        }

        /// <summary>
        /// d is the wpfExplainPlan whose value changed, and the new text is copied straight onto
        /// its hosted control.
        /// </summary>
        private static void OnXmlPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ucExplainPlanSS uc = (ucExplainPlanSS)d.GetValue(ExplainPlanProperty);
            uc.Xml = (string)e.NewValue;
        }

        /// <summary>
        /// The default is false, which the hosted control does not receive until the property is
        /// set to true.
        /// </summary>
        public static readonly DependencyProperty AllowXMLPlanProperty =
       DependencyProperty.Register("AllowXMLPlan", typeof(bool), typeof(wpfExplainPlan), new UIPropertyMetadata(false, new PropertyChangedCallback(AllowXMLPlanPropertyChanged)));

        public bool AllowXMLPlan
        {
            get
            {
                return (bool)GetValue(AllowXMLPlanProperty);
            }
            set
            {
                SetValue(AllowXMLPlanProperty, value);
            }
        }

        private static void AllowXMLPlanPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ucExplainPlanSS uc = (ucExplainPlanSS)d.GetValue(ExplainPlanProperty);
            uc.AllowXMLPlan = (bool)e.NewValue;
        }

        public static readonly DependencyProperty ExecutionPlanXMLProperty =
          DependencyProperty.Register("ExecutionPlanXML", typeof(string), typeof(wpfExplainPlan), new UIPropertyMetadata("", new PropertyChangedCallback(ExecutionPlanXMLPropertyChanged)));

        public string ExecutionPlanXML
        {
            get
            {
                return (string)GetValue(ExecutionPlanXMLProperty);
            }
            set
            {
                SetValue(ExecutionPlanXMLProperty, value);
            }
        }

        /// <summary>
        /// The callback forwards the plan XML unchanged and does no parsing at this level.
        /// </summary>
        private static void ExecutionPlanXMLPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ucExplainPlanSS uc = (ucExplainPlanSS)d.GetValue(ExplainPlanProperty);
            uc.ExecutionPlanXML = (string)e.NewValue;
        }

        public wpfExplainPlan()
		{
			this.InitializeComponent();
            // In the designer this block is skipped, so the control is neither stored nor
            // initialised during design-time previews.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                SetValue(ExplainPlanProperty, epExplainPlan);
                epExplainPlan.Init(Quest.Tuning.Common.Business.TDatabaseType.SQLSERVER);
                // Help requests raised by the hosted control are handled here instead of inside
                // that control.
                epExplainPlan.ShowSSPlanHelp += new Action(epExplainPlan_ShowPlanHelp);
            }
		}

        private void epExplainPlan_ShowPlanHelp()
        {
            // Passes null as the first argument together with the fixed topic number.
            TSqlsvrCommon.ShowSqlHelpTopic(null, 1149);
        }
	}
}
