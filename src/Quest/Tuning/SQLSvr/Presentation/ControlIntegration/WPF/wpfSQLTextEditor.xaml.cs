/*
 * Wraps an inner SQL editor control (txtSQLTextEditor) in a WPF UserControl so a host can drive it
 * through bindable dependency properties. The constructor stores the inner editor in a private
 * dependency property, and each static change callback reads it back from there to forward the new
 * value. The nullable bool properties forward only non-null values. Changes to SQLText,
 * HighlightBySQLText and HighlightByPoint all lead to one routine that clears and recomputes the
 * green highlight from all three current values. Two button events from the inner editor run
 * host-supplied commands with the current SQLText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.Common;
using System.Drawing;

namespace Quest.Tuning.SQLSvr.Presentation.ControlIntegration.WPF
{
    /// <summary>
    /// Interaction logic for wpfSQLTextEditor.xaml
    /// </summary>
    public partial class wpfSQLTextEditor : UserControl
    {
        // Using a DependencyProperty as the backing store for SQLTextEditor.
        // This allows the contained user control to interact with other WPF values.
        private static readonly DependencyProperty SQLTextEditorProperty =
            DependencyProperty.Register("SQLTextEditor", typeof(SQLTextEditorCtrlQSOSS), typeof(wpfSQLTextEditor),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Null is the default, and no value is pushed to the inner editor until the host assigns
        /// true or false.
        /// </summary>
        public bool? ReadOnly
        {
            get { return (bool?)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        /// <summary>
        /// Registered as bool? with a null default so the inner editor's own setting stays in force
        /// until a host assigns a value.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register("ReadOnly", typeof(bool?), typeof(wpfSQLTextEditor), new UIPropertyMetadata(null, OnReadOnlyPropertyChanged));

        /// <summary>
        /// Static because WPF calls it for any instance; the instance comes in as d, and the inner
        /// editor is found through the private SQLTextEditor property that the constructor set.
        /// </summary>
        private static void OnReadOnlyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the property back to null forwards nothing, so the inner editor keeps the
            // last value it was given.
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ReadOnly = (bool)e.NewValue;
            }
        }

        public string SQLText
        {
            get { return (string)GetValue(SQLTextProperty); }
            set { SetValue(SQLTextProperty, value); }
        }

        /// <summary>
        /// The string.Empty default does not call the change callback, so the inner editor's text
        /// stays untouched until a host assigns a different value.
        /// </summary>
        public static readonly DependencyProperty SQLTextProperty =
            DependencyProperty.Register("SQLText", typeof(string), typeof(wpfSQLTextEditor), new UIPropertyMetadata(string.Empty, OnSQLTextPropertyChanged));

        private static void OnSQLTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
            // The text goes into the inner editor before highlighting, so the highlight pass runs
            // against the updated editor rather than the previous content.
            control.SQLText = (string)e.NewValue;
            DoHighlight(d);
        }

        public string HighlightBySQLText
        {
            get { return (string)GetValue(HighlightBySQLTextProperty); }
            set { SetValue(HighlightBySQLTextProperty, value); }
        }

        public static readonly DependencyProperty HighlightBySQLTextProperty =
            DependencyProperty.Register("HighlightBySQLText", typeof(string), typeof(wpfSQLTextEditor), new UIPropertyMetadata(string.Empty, OnHighlightBySQLTextPropertyChanged));

        /// <summary>
        /// Any change to the highlight text reruns the whole highlight pass, which reads the
        /// current point and SQL text as well.
        /// </summary>
        private static void OnHighlightBySQLTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DoHighlightBySQLText(d);
        }

        public System.Windows.Point HighlightByPoint
        {
            get { return (System.Windows.Point)GetValue(HighlightByPointProperty); }
            set { SetValue(HighlightByPointProperty, value); }
        }

        /// <summary>
        /// Registered as a Point with (-1, -1) meaning no position.
        /// </summary>
        public static readonly DependencyProperty HighlightByPointProperty =
            DependencyProperty.Register("HighlightByPoint", typeof(System.Windows.Point), typeof(wpfSQLTextEditor), new UIPropertyMetadata(new System.Windows.Point(-1, -1), OnHighlightByPointPropertyChanged));

        /// <summary>
        /// A new point reruns the same full highlight pass, so a point set before or after the
        /// highlight text gives the same result.
        /// </summary>
        private static void OnHighlightByPointPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DoHighlightByPoint(d);
        }

        #region ShowOpenInSQLInspectorMenuItem Property
        public bool? ShowOpenInSQLInspectorMenuItem
        {
            get { return (bool?)GetValue(ShowOpenInSQLInspectorMenuItemProperty); }
            set { SetValue(ShowOpenInSQLInspectorMenuItemProperty, value); }
        }

        /// <summary>
        /// Follows the ReadOnly pattern: null by default, and only non-null values reach the inner
        /// editor, where they stay after a reset to null.
        /// </summary>
        public static readonly DependencyProperty ShowOpenInSQLInspectorMenuItemProperty =
            DependencyProperty.Register("ShowOpenInSQLInspectorMenuItem", typeof(bool?), typeof(wpfSQLTextEditor), new UIPropertyMetadata(null, OnShowOpenInSQLInspectorMenuItemPropertyChanged));

        private static void OnShowOpenInSQLInspectorMenuItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ShowOpenInSQLInspectorMenuItem = (bool)e.NewValue;
            }
        }
        #endregion

        #region ShowSavetoRepositoryBtn Property
        public bool? ShowSavetoRepositoryBtn
        {
            get { return (bool?)GetValue(ShowSavetoRepositoryBtnProperty); }
            set { SetValue(ShowSavetoRepositoryBtnProperty, value); }
        }

        /// <summary>
        /// Same null-guarded forwarding as the other Show properties; the inner editor keeps its
        /// own setting until a value is assigned.
        /// </summary>
        public static readonly DependencyProperty ShowSavetoRepositoryBtnProperty =
            DependencyProperty.Register("ShowSavetoRepositoryBtn", typeof(bool?), typeof(wpfSQLTextEditor), new UIPropertyMetadata(null, OnShowSavetoRepositoryBtnPropertyChanged));

        private static void OnShowSavetoRepositoryBtnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ShowSavetoRepositoryBtn = (bool)e.NewValue;
            }
        }
        #endregion

        #region ShowOptimizeBatchMenuItem Property
        //ShowOptimizeBatchMenuItem
        public bool? ShowOptimizeBatchMenuItem
        {
            get { return (bool?)GetValue(ShowOptimizeBatchMenuItemProperty); }
            set { SetValue(ShowOptimizeBatchMenuItemProperty, value); }
        }

        /// <summary>
        /// Forwarded to the inner editor only when the host gives true or false.
        /// </summary>
        public static readonly DependencyProperty ShowOptimizeBatchMenuItemProperty =
            DependencyProperty.Register("ShowOptimizeBatchMenuItem", typeof(bool?), typeof(wpfSQLTextEditor), new UIPropertyMetadata(null, OnShowOptimizeBatchMenuItemPropertyChanged));

        private static void OnShowOptimizeBatchMenuItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ShowOptimizeBatchMenuItem = (bool)e.NewValue;
            }
        }
        #endregion

        #region ShowOptimizeInQueueBtn Property
        //ShowOptimizeInQueueBtn
        public bool? ShowOptimizeInQueueBtn
        {
            get { return (bool?)GetValue(ShowOptimizeInQueueBtnProperty); }
            set { SetValue(ShowOptimizeInQueueBtnProperty, value); }
        }

        /// <summary>
        /// Forwarded to the inner editor only when the host gives true or false.
        /// </summary>
        public static readonly DependencyProperty ShowOptimizeInQueueBtnProperty =
            DependencyProperty.Register("ShowOptimizeInQueueBtn", typeof(bool?), typeof(wpfSQLTextEditor), new UIPropertyMetadata(null, OnShowOptimizeInQueueBtnPropertyChanged));

        private static void OnShowOptimizeInQueueBtnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ShowOptimizeInQueueBtn = (bool)e.NewValue;
            }
        }
        #endregion

        #region ShowOptimizeGroupMenuItem Property
        //ShowOptimizeGroupMenuItem
        public bool? ShowOptimizeGroupMenuItem
        {
            get { return (bool?)GetValue(ShowOptimizeGroupMenuItemProperty); }
            set { SetValue(ShowOptimizeGroupMenuItemProperty, value); }
        }

        /// <summary>
        /// Forwarded to the inner editor only when the host gives true or false.
        /// </summary>
        public static readonly DependencyProperty ShowOptimizeGroupMenuItemProperty =
            DependencyProperty.Register("ShowOptimizeGroupMenuItem", typeof(bool?), typeof(wpfSQLTextEditor), new UIPropertyMetadata(null, OnShowOptimizeGroupMenuItemPropertyChanged));

        private static void OnShowOptimizeGroupMenuItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ShowOptimizeGroupMenuItem = (bool)e.NewValue;
            }
        }
        #endregion

        #region ShowOptimizeInSQLabBtn Property
        public bool? ShowOptimizeInSQLabBtn
        {
            get { return (bool?)GetValue(ShowOptimizeInSQLabBtnProperty); }
            set { SetValue(ShowOptimizeInSQLabBtnProperty, value); }
        }

        /// <summary>
        /// Forwarded to the inner editor only when the host gives true or false; the click of this
        /// button is handled in the constructor's event hookup.
        /// </summary>
        public static readonly DependencyProperty ShowOptimizeInSQLabBtnProperty =
            DependencyProperty.Register("ShowOptimizeInSQLabBtn", typeof(bool?), typeof(wpfSQLTextEditor), new UIPropertyMetadata(null, OnShowOptimizeInSQLabBtnPropertyChanged));

        private static void OnShowOptimizeInSQLabBtnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ShowOptimizeInSQLabBtn = (bool)e.NewValue;
            }
        }
        #endregion

        #region SendSQLToOptimizePlanControlCommand Property
        // When the user clicks OptimizeInSQLabBaseline, this command is executed with the current SQL text
        public System.Windows.Input.ICommand SendSQLToOptimizePlanControlCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(SendSQLToOptimizePlanControlCommandProperty); }
            set { SetValue(SendSQLToOptimizePlanControlCommandProperty, value); }
        }

        /// <summary>
        /// No change callback is registered: the command is read only at click time, so a host can
        /// swap it at any point.
        /// </summary>
        public static readonly DependencyProperty SendSQLToOptimizePlanControlCommandProperty =
            DependencyProperty.Register("SendSQLToOptimizePlanControlCommand", typeof(System.Windows.Input.ICommand), typeof(wpfSQLTextEditor), new PropertyMetadata(null));
        #endregion

        #region SendSQLToOptimizeRewriteCommand Property
        // When the user clicks OptimizeInSQLab, this command is executed with the current SQL text
        public System.Windows.Input.ICommand SendSQLToOptimizeRewriteCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(SendSQLToOptimizeRewriteCommandProperty); }
            set { SetValue(SendSQLToOptimizeRewriteCommandProperty, value); }
        }

        /// <summary>
        /// Read only when the inner editor raises its OptimizeInSQLab click; while it is null, the
        /// click does nothing here.
        /// </summary>
        public static readonly DependencyProperty SendSQLToOptimizeRewriteCommandProperty =
            DependencyProperty.Register("SendSQLToOptimizeRewriteCommand", typeof(System.Windows.Input.ICommand), typeof(wpfSQLTextEditor), new PropertyMetadata(null));
        #endregion

        #region ShowToolBar Property

        public bool ShowToolBar
        {
            get { return (bool)GetValue(ShowToolBarProperty); }
            set { SetValue(ShowToolBarProperty, value); }
        }

        /// <summary>
        /// The default of true does not call the callback, so the inner editor's toolbar keeps its
        /// own state until the value actually changes.
        /// </summary>
        public static readonly DependencyProperty ShowToolBarProperty =
            DependencyProperty.Register("ShowToolBar", typeof(bool), typeof(wpfSQLTextEditor), new UIPropertyMetadata(true, ShowToolBarPropertyChanged));

        private static void ShowToolBarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property is a plain bool, so NewValue is a boxed bool here and every change is
            // forwarded.
            if (e.NewValue != null)
            {
                SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
                control.ShowToolBar = (bool)e.NewValue;
            }
        }
        #endregion

        public wpfSQLTextEditor()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates txtSQLTextEditor; every static
            // callback depends on this value being set.
            this.SetValue(wpfSQLTextEditor.SQLTextEditorProperty, txtSQLTextEditor);
            // The two inner button events are mapped to the two command properties through the
            // handlers at the end of the class.
            txtSQLTextEditor.OnClickOptimizeInSQLabBtn += new WizardCommonBtnEventHandler(txtSQLTextEditor_OnClickOptimizeInSQLabBtn);
            txtSQLTextEditor.OnClickOptimizeInSQLabBaselineBtn += new WizardCommonBtnEventHandler(txtSQLTextEditor_OnClickOptimizeInSQLabBaselineBtn);
        }

        /// <summary>
        /// The three entry points all do the same full recompute, so it does not matter which
        /// property changed.
        /// </summary>
        private static void DoHighlight(DependencyObject d)
        {
            DoHighlightWithSQLTextAndPoint(d);
        }

        private static void DoHighlightBySQLText(DependencyObject d)
        {
            DoHighlightWithSQLTextAndPoint(d);
        }

        private static void DoHighlightByPoint(DependencyObject d)
        {
            DoHighlightWithSQLTextAndPoint(d);
        }

        /// <summary>
        /// Picks one of three cases. If both the point and the highlight text are set, it picks the
        /// text match nearest to the point. If only the point is set, it treats X as the start
        /// offset and Y as the end offset. If only the text is set, it lets SQLHighlightUtils
        /// highlight the text.
        /// </summary>
        private static void DoHighlightWithSQLTextAndPoint(DependencyObject d)
        {
            SQLTextEditorCtrlQSOSS control = (SQLTextEditorCtrlQSOSS)d.GetValue(wpfSQLTextEditor.SQLTextEditorProperty);
            // Clearing first means each pass replaces the previous highlight; when neither the
            // point nor the text is set, the editor is just left cleared.
            control.ClearHighlightIndicator();
            System.Windows.Point hPoint = (System.Windows.Point)d.GetValue(wpfSQLTextEditor.HighlightByPointProperty);
            
            // Appending "" turns a null value into an empty string, so the later
            // IsNullOrWhiteSpace checks work on a string either way.
            string hSQLText = 
                d.GetValue(wpfSQLTextEditor.HighlightBySQLTextProperty) + "";

            // A point counts as set only when neither coordinate is -1, which matches the
            // property's default of (-1, -1).
            if( hPoint.X != -1 && hPoint.Y != -1 
                && !string.IsNullOrWhiteSpace(hSQLText))
            {
                List<string> hSQLTextSplitList =
                    SQLHighlightUtils.SplitStringToList(hSQLText);
                // Each inner list is used as a pair, with [0] as the start offset and [1] as the
                // end offset of a match, as the length computed below shows.
                List<List<int>> hSQLTextSplitOffSet =
                    SQLHighlightUtils.StartOffSet(control.syeSQLText, hSQLTextSplitList);
                if (hSQLTextSplitOffSet.Count > 0)
                {
                    // The point (X, Y) is compared as a (start, end) pair against each match. For
                    // example, the point (10, 20) is about 2.24 from the match (8, 19) and about
                    // 43.9 from (40, 52).
                    Dictionary<int, double> hSQLTextEuclideanDistance = new Dictionary<int, double>();
                    for (int i = 0; i < hSQLTextSplitOffSet.Count; i++)
                    {
                        hSQLTextEuclideanDistance[i] =
                            Math.Sqrt(
                                Math.Pow(hPoint.X - hSQLTextSplitOffSet[i][0], 2)
                                + Math.Pow(hPoint.Y - hSQLTextSplitOffSet[i][1], 2)
                                );
                    }
                    // The search starts from the first entry; because the comparison is strict, an
                    // equal distance does not replace the current pick.
                    KeyValuePair<int, double> hMinKeyValue = hSQLTextEuclideanDistance.First();
                    foreach(KeyValuePair<int, double> item in hSQLTextEuclideanDistance)
                    { // select minimum 
                        if(hMinKeyValue.Value > item.Value)
                        {
                            hMinKeyValue = item;
                        }
                    }
                    // The length is end minus start. With the nearest match (8, 19), the highlight
                    // starts at 8 with length 11, and the caret moves to 8.
                    control.AddHighlightIndicator(hSQLTextSplitOffSet[hMinKeyValue.Key][0],
                                                  hSQLTextSplitOffSet[hMinKeyValue.Key][1] - hSQLTextSplitOffSet[hMinKeyValue.Key][0],
                                                  Color.LightGreen);
                    control.GotoCaret(hSQLTextSplitOffSet[hMinKeyValue.Key][0]);
                }
                else
                {
                    // When no offsets are found, the point is ignored and the helper highlights
                    // the split text by itself.
                    SQLHighlightUtils.HighLightSQLTextInEditorSucess(
                        control, hSQLTextSplitList, Color.LightGreen);
                }
                return;
            }
            else if (hPoint.X != -1 && hPoint.Y != -1)
            {
                // The point is only applied when SQLText is non-empty. For example, the point (5,
                // 12) highlights from 5 with length 7 and puts the caret at 5.
                string hExpectedSQLText = d.GetValue(wpfSQLTextEditor.SQLTextProperty) as string;
                if (!string.IsNullOrEmpty(hExpectedSQLText))
                {
                    control.AddHighlightIndicator(
                        (int)hPoint.X, (int)(hPoint.Y - hPoint.X),
                        Color.LightGreen);
                    control.GotoCaret((int)(hPoint.X));
                }
            }
            else if (!string.IsNullOrWhiteSpace(hSQLText))
            {
                // Text-only case: with no usable point, the helper decides where to highlight the
                // split text.
                List<string> hSQLTextSplitList =
                    SQLHighlightUtils.SplitStringToList(hSQLText);
                SQLHighlightUtils.HighLightSQLTextInEditorSucess(
                    control, hSQLTextSplitList, Color.LightGreen
                    );
            }
        }

        /// <summary>
        /// Sends this wrapper's SQLText property value, not text read back from the inner editor,
        /// to the plan-control command; the click is ignored when no command is bound.
        /// </summary>
        void txtSQLTextEditor_OnClickOptimizeInSQLabBaselineBtn()
        {
            if (SendSQLToOptimizePlanControlCommand != null)
            {
               SendSQLToOptimizePlanControlCommand.Execute(SQLText);
            }   
        }

        /// <summary>
        /// Same as the baseline handler, but for the rewrite command raised by the OptimizeInSQLab
        /// button.
        /// </summary>
        void txtSQLTextEditor_OnClickOptimizeInSQLabBtn()
        {
            if (SendSQLToOptimizeRewriteCommand != null)
            {
                SendSQLToOptimizeRewriteCommand.Execute(SQLText);
            }
        }
    }
}
