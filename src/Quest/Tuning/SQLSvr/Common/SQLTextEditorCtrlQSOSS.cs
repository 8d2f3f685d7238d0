using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Tuning.Common;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>
    /// An editor for SQL text, with a tool bar of optimize buttons on top and a context menu on
    /// the text.
    /// </summary>
    public class SQLTextEditorCtrlQSOSS : UserControl
    {
        /// <summary>
        /// Holds the SQL text.
        /// </summary>
        public RichTextBox syeSQLText;

        internal ToolStrip tsToolBar;
        internal ToolStripButton tsbSavetoRepository;
        internal ToolStripButton tsbOptimizeInQueue;
        internal ToolStripButton tsbOptimizeInSQLab;
        internal ToolStripButton tsbOptimizeInSQLabBaseline;
        internal ContextMenuStrip cmsSQLText;
        internal ToolStripMenuItem tsmiOpenInSQLInspector;
        internal ToolStripMenuItem tsmiOptimizeBatch;
        internal ToolStripMenuItem tsmiOptimizeGroup;

        /// <summary>
        /// Raised when the optimize button is clicked.
        /// </summary>
        public event WizardCommonBtnEventHandler OnClickOptimizeInSQLabBtn;

        /// <summary>
        /// Raised when the optimize baseline button is clicked.
        /// </summary>
        public event WizardCommonBtnEventHandler OnClickOptimizeInSQLabBaselineBtn;

        public SQLTextEditorCtrlQSOSS()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.syeSQLText = new RichTextBox();
            this.tsToolBar = new ToolStrip();
            this.tsbSavetoRepository = new ToolStripButton("Save to Repository");
            this.tsbOptimizeInQueue = new ToolStripButton("Optimize in Queue");
            this.tsbOptimizeInSQLab = new ToolStripButton("Optimize");
            this.tsbOptimizeInSQLabBaseline = new ToolStripButton("Optimize Baseline");
            this.cmsSQLText = new ContextMenuStrip();
            this.tsmiOpenInSQLInspector = new ToolStripMenuItem("Open in Inspector");
            this.tsmiOptimizeBatch = new ToolStripMenuItem("Optimize Batch");
            this.tsmiOptimizeGroup = new ToolStripMenuItem("Optimize Group");
            this.SuspendLayout();
            this.tsbOptimizeInSQLab.Click += new EventHandler(tsbOptimizeInSQLab_Click);
            this.tsbOptimizeInSQLabBaseline.Click += new EventHandler(tsbOptimizeInSQLabBaseline_Click);
            this.tsToolBar.Dock = DockStyle.Top;
            this.tsToolBar.Items.AddRange(new ToolStripItem[] {
                this.tsbSavetoRepository, this.tsbOptimizeInQueue, this.tsbOptimizeInSQLab, this.tsbOptimizeInSQLabBaseline });
            this.cmsSQLText.Items.AddRange(new ToolStripItem[] {
                this.tsmiOpenInSQLInspector, this.tsmiOptimizeBatch, this.tsmiOptimizeGroup });
            this.syeSQLText.Dock = DockStyle.Fill;
            this.syeSQLText.ContextMenuStrip = this.cmsSQLText;
            this.Controls.Add(this.syeSQLText);
            this.Controls.Add(this.tsToolBar);
            this.Name = "SQLTextEditorCtrlQSOSS";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The SQL text.
        /// </summary>
        public string SQLText
        {
            get { return syeSQLText.Text; }
            set { syeSQLText.Text = value; }
        }

        /// <summary>
        /// Whether the SQL text is read-only.
        /// </summary>
        public bool ReadOnly
        {
            get { return syeSQLText.ReadOnly; }
            set { syeSQLText.ReadOnly = value; }
        }

        /// <summary>
        /// Whether the tool bar is shown.
        /// </summary>
        public bool ShowToolBar
        {
            get { return tsToolBar.Visible; }
            set { tsToolBar.Visible = value; }
        }

        /// <summary>
        /// Whether the save to repository button is shown.
        /// </summary>
        public bool ShowSavetoRepositoryBtn
        {
            get { return tsbSavetoRepository.Available; }
            set { tsbSavetoRepository.Available = value; }
        }

        /// <summary>
        /// Whether the optimize in queue button is shown.
        /// </summary>
        public bool ShowOptimizeInQueueBtn
        {
            get { return tsbOptimizeInQueue.Available; }
            set { tsbOptimizeInQueue.Available = value; }
        }

        /// <summary>
        /// Whether the optimize button is shown.
        /// </summary>
        public bool ShowOptimizeInSQLabBtn
        {
            get { return tsbOptimizeInSQLab.Available; }
            set { tsbOptimizeInSQLab.Available = value; }
        }

        /// <summary>
        /// Whether the open in inspector menu item is shown.
        /// </summary>
        public bool ShowOpenInSQLInspectorMenuItem
        {
            get { return tsmiOpenInSQLInspector.Available; }
            set { tsmiOpenInSQLInspector.Available = value; }
        }

        /// <summary>
        /// Whether the optimize batch menu item is shown.
        /// </summary>
        public bool ShowOptimizeBatchMenuItem
        {
            get { return tsmiOptimizeBatch.Available; }
            set { tsmiOptimizeBatch.Available = value; }
        }

        /// <summary>
        /// Whether the optimize group menu item is shown.
        /// </summary>
        public bool ShowOptimizeGroupMenuItem
        {
            get { return tsmiOptimizeGroup.Available; }
            set { tsmiOptimizeGroup.Available = value; }
        }

        /// <summary>
        /// Takes every highlight off the text.
        /// </summary>
        public void ClearHighlightIndicator()
        {
            ColourRange(0, syeSQLText.TextLength, syeSQLText.BackColor);
        }

        /// <summary>
        /// Gives the range the colour as its background.
        /// </summary>
        public void AddHighlightIndicator(int start, int length, Color color)
        {
            ColourRange(start, length, color);
        }

        /// <summary>
        /// Puts the caret at the offset and scrolls it into view.
        /// </summary>
        public void GotoCaret(int offset)
        {
            syeSQLText.Select(offset, 0);
            syeSQLText.ScrollToCaret();
        }

        /// <summary>
        /// Sets the background of the range and keeps the selection as it was.
        /// </summary>
        private void ColourRange(int start, int length, Color color)
        {
            int selectionStart = syeSQLText.SelectionStart;
            int selectionLength = syeSQLText.SelectionLength;
            syeSQLText.Select(start, length);
            syeSQLText.SelectionBackColor = color;
            syeSQLText.Select(selectionStart, selectionLength);
        }

        private void tsbOptimizeInSQLab_Click(object sender, EventArgs e)
        {
            if (OnClickOptimizeInSQLabBtn != null) OnClickOptimizeInSQLabBtn();
        }

        private void tsbOptimizeInSQLabBaseline_Click(object sender, EventArgs e)
        {
            if (OnClickOptimizeInSQLabBaselineBtn != null) OnClickOptimizeInSQLabBaselineBtn();
        }
    }
}
