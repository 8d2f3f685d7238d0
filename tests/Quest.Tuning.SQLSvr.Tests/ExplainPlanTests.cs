/*
 * xUnit tests of ucExplainPlanSS. Each test builds a fresh control through Plan and then checks
 * one thing: the tree built from nested RelOps, the XML Plan tab being shown and hidden, or the
 * help button raising its event.
 */
using System.Linq;
using System.Windows.Forms;
using Quest.Tuning.Common.Business;
using Quest.Tuning.SQLSvr.Common.CommonCtrls;
using Xunit;

namespace Quest.Tuning.SQLSvr.Tests
{
    public class ExplainPlanTests
    {
        /// <summary>
        /// Each RelOp sits inside a child element of the one before it, so the expected tree is a
        /// chain three deep.
        /// </summary>
        private const string ShowPlan =
            "<ShowPlanXML xmlns=\"http://schemas.microsoft.com/sqlserver/2004/07/showplan\"><BatchSequence><Batch><Statements><StmtSimple><QueryPlan>" +
            "<RelOp PhysicalOp=\"Nested Loops\" EstimateRows=\"10\" EstimatedTotalSubtreeCost=\"0.05\"><NestedLoops>" +
            "<RelOp PhysicalOp=\"Index Seek\" EstimateRows=\"1\" EstimatedTotalSubtreeCost=\"0.003\"><IndexScan>" +
            "<RelOp PhysicalOp=\"Key Lookup\" EstimateRows=\"1\" EstimatedTotalSubtreeCost=\"0.001\" />" +
            "</IndexScan></RelOp></NestedLoops></RelOp>" +
            "</QueryPlan></StmtSimple></Statements></Batch></BatchSequence></ShowPlanXML>";

        /// <summary>
        /// The control as wpfExplainPlan's constructor sets it up.
        /// </summary>
        private static ucExplainPlanSS Plan()
        {
            ucExplainPlanSS plan = new ucExplainPlanSS();
            // Only Init makes tsbPlanHelp available, because InitializeComponent leaves it hidden.
            plan.Init(TDatabaseType.SQLSERVER);
            return plan;
        }

        [Fact]
        public void XmlFillsTheTreeAsTheRelOpsNestAndEmptyEmptiesIt()
        {
            ucExplainPlanSS plan = Plan();
            plan.Xml = ShowPlan;

            // The wrapper elements from ShowPlanXML down to QueryPlan add no nodes, so the outer
            // RelOp is the single root.
            TreeNode root = Assert.Single(plan.tvPlan.Nodes.Cast<TreeNode>());
            // The attribute strings go into the text as they stand, so "0.05" is not reformatted
            // as a number.
            Assert.Equal("Nested Loops (Rows: 10, Cost: 0.05)", root.Text);
            TreeNode seek = Assert.Single(root.Nodes.Cast<TreeNode>());
            Assert.Equal("Index Seek (Rows: 1, Cost: 0.003)", seek.Text);
            TreeNode lookup = Assert.Single(seek.Nodes.Cast<TreeNode>());
            Assert.Equal("Key Lookup (Rows: 1, Cost: 0.001)", lookup.Text);
            Assert.Empty(lookup.Nodes);

            // The setter skips parsing on an empty string and only clears the tree.
            plan.Xml = "";
            Assert.Empty(plan.tvPlan.Nodes);
        }

        [Fact]
        public void AllowXMLPlanShowsAndHidesTheXmlTab()
        {
            ucExplainPlanSS plan = Plan();
            // InitializeComponent adds only the Plan tab, so the XML tab starts absent.
            Assert.DoesNotContain(plan.tpXmlPlan, plan.tcPlan.TabPages.Cast<TabPage>());

            // The text box takes the XML whether or not its tab is shown.
            plan.ExecutionPlanXML = ShowPlan;
            plan.AllowXMLPlan = true;
            Assert.Contains(plan.tpXmlPlan, plan.tcPlan.TabPages.Cast<TabPage>());
            Assert.Equal("XML Plan", plan.tpXmlPlan.Text);
            Assert.Equal(ShowPlan, plan.txtXmlPlan.Text);
            Assert.True(plan.txtXmlPlan.ReadOnly);

            // The setter always removes the tab first, so only the true case puts it back.
            plan.AllowXMLPlan = false;
            Assert.DoesNotContain(plan.tpXmlPlan, plan.tcPlan.TabPages.Cast<TabPage>());
        }

        [Fact]
        public void PlanHelpButtonRaisesShowSSPlanHelp()
        {
            ucExplainPlanSS plan = Plan();
            int raised = 0;
            plan.ShowSSPlanHelp += () => raised++;

            Assert.True(plan.tsbPlanHelp.Available);
            plan.tsbPlanHelp.PerformClick();
            Assert.Equal(1, raised);
        }
    }
}
