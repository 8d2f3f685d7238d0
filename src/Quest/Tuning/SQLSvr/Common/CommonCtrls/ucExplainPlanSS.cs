using System;
using System.Windows.Forms;
using System.Xml.Linq;

using Quest.Tuning.Common.Business;

namespace Quest.Tuning.SQLSvr.Common.CommonCtrls
{
    /// <summary>
    /// Shows a SQL Server showplan as a tree of its operators, with the plan's XML on a second
    /// tab while that tab is allowed.
    /// </summary>
    public class ucExplainPlanSS : UserControl
    {
        internal ToolStrip tsPlan;
        internal ToolStripButton tsbPlanHelp;
        internal TabControl tcPlan;
        internal TabPage tpPlanTree;
        internal TreeView tvPlan;
        internal TabPage tpXmlPlan;
        internal TextBox txtXmlPlan;

        /// <summary>
        /// The showplan that the tree shows.
        /// </summary>
        private string FXml = "";

        /// <summary>
        /// Raised when the plan-help button is clicked.
        /// </summary>
        public event Action ShowSSPlanHelp;

        public ucExplainPlanSS()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.tsPlan = new ToolStrip();
            this.tsbPlanHelp = new ToolStripButton();
            this.tcPlan = new TabControl();
            this.tpPlanTree = new TabPage();
            this.tvPlan = new TreeView();
            this.tpXmlPlan = new TabPage();
            this.txtXmlPlan = new TextBox();
            this.SuspendLayout();
            this.tsbPlanHelp.Text = "Plan Help";
            this.tsbPlanHelp.Available = false;
            this.tsbPlanHelp.Click += new EventHandler(tsbPlanHelp_Click);
            this.tsPlan.Dock = DockStyle.Top;
            this.tsPlan.Items.Add(this.tsbPlanHelp);
            this.tvPlan.Dock = DockStyle.Fill;
            this.tpPlanTree.Text = "Plan";
            this.tpPlanTree.Controls.Add(this.tvPlan);
            this.txtXmlPlan.Dock = DockStyle.Fill;
            this.txtXmlPlan.Multiline = true;
            this.txtXmlPlan.ReadOnly = true;
            this.txtXmlPlan.ScrollBars = ScrollBars.Both;
            this.tpXmlPlan.Text = "XML Plan";
            this.tpXmlPlan.Controls.Add(this.txtXmlPlan);
            this.tcPlan.Dock = DockStyle.Fill;
            this.tcPlan.TabPages.Add(this.tpPlanTree);
            this.Controls.Add(this.tcPlan);
            this.Controls.Add(this.tsPlan);
            this.Name = "ucExplainPlanSS";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Sets the control up for the database: the plan-help button shows for SQL Server.
        /// </summary>
        public void Init(TDatabaseType databaseType)
        {
            tsbPlanHelp.Available = databaseType == TDatabaseType.SQLSERVER;
        }

        /// <summary>
        /// The XML showplan. Setting it fills the tree with a node for each RelOp, nested as the
        /// RelOps nest; an empty string empties it.
        /// </summary>
        public string Xml
        {
            get
            {
                return FXml;
            }
            set
            {
                FXml = value;
                tvPlan.Nodes.Clear();
                if (!string.IsNullOrEmpty(value))
                {
                    AddRelOps(XDocument.Parse(value).Root, tvPlan.Nodes);
                    tvPlan.ExpandAll();
                }
            }
        }

        /// <summary>
        /// The plan's XML text, shown read-only on the XML Plan tab.
        /// </summary>
        public string ExecutionPlanXML
        {
            get
            {
                return txtXmlPlan.Text;
            }
            set
            {
                txtXmlPlan.Text = value;
            }
        }

        /// <summary>
        /// Whether the XML Plan tab is shown; it is hidden until this is set true.
        /// </summary>
        public bool AllowXMLPlan
        {
            get
            {
                return tcPlan.TabPages.Contains(tpXmlPlan);
            }
            set
            {
                tcPlan.TabPages.Remove(tpXmlPlan);
                if (value)
                {
                    tcPlan.TabPages.Add(tpXmlPlan);
                }
            }
        }

        /// <summary>
        /// Adds a node for each RelOp below the element whose nearest RelOp ancestor is the
        /// element, and the RelOps below each of those under its node. Elements are matched by
        /// local name, since showplans carry a namespace.
        /// </summary>
        private static void AddRelOps(XElement parent, TreeNodeCollection nodes)
        {
            foreach (XElement child in parent.Elements())
            {
                if (child.Name.LocalName == "RelOp")
                {
                    TreeNode node = nodes.Add(string.Format("{0} (Rows: {1}, Cost: {2})",
                        (string)child.Attribute("PhysicalOp"),
                        (string)child.Attribute("EstimateRows"),
                        (string)child.Attribute("EstimatedTotalSubtreeCost")));
                    AddRelOps(child, node.Nodes);
                }
                else
                {
                    AddRelOps(child, nodes);
                }
            }
        }

        private void tsbPlanHelp_Click(object sender, EventArgs e)
        {
            if (ShowSSPlanHelp != null) ShowSSPlanHelp();
        }
    }
}
