/*
 * Builds a window that puts the three tuning controls side by side and fills each from inline
 * values. The plan control gets one showplan text through both its Xml and ExecutionPlanXML
 * properties, with AllowXMLPlan on. The info control gets two pages keyed by HtmlPageID. The
 * editor gets SQL text, a fragment to highlight and two ShowSQLCommand objects. A three-column
 * UniformGrid holds the controls, and a new WPF Application runs the window until it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Quest.Tuning.SQLSvr.Domain.Common;
using Quest.Tuning.SQLSvr.Presentation.ControlIntegration.WPF;

namespace ControlIntegrationExample
{
    /// <summary>
    /// A window that holds the three controls and sets them from a few inline values, as a host
    /// screen would.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The two inner RelOps sit side by side inside one NestedLoops element, so a tree built
        /// the way ucExplainPlanSS builds it has one Nested Loops root with two children.
        /// </summary>
        private const string ShowPlan =
            "<ShowPlanXML xmlns=\"http://schemas.microsoft.com/sqlserver/2004/07/showplan\"><BatchSequence><Batch><Statements><StmtSimple><QueryPlan>" +
            "<RelOp PhysicalOp=\"Nested Loops\" EstimateRows=\"10\" EstimatedTotalSubtreeCost=\"0.05\"><NestedLoops>" +
            "<RelOp PhysicalOp=\"Index Seek\" EstimateRows=\"10\" EstimatedTotalSubtreeCost=\"0.003\" />" +
            "<RelOp PhysicalOp=\"Key Lookup\" EstimateRows=\"1\" EstimatedTotalSubtreeCost=\"0.04\" />" +
            "</NestedLoops></RelOp></QueryPlan></StmtSimple></Statements></Batch></BatchSequence></ShowPlanXML>";

        /// <summary>
        /// WPF needs its windows and controls to be created on a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            wpfExplainPlan explainPlan = new wpfExplainPlan();
            explainPlan.AllowXMLPlan = true;
            explainPlan.Xml = ShowPlan;
            explainPlan.ExecutionPlanXML = ShowPlan;

            wpfHtmlSQLInfo htmlSQLInfo = new wpfHtmlSQLInfo();
            htmlSQLInfo.SQLInformation = new Dictionary<HtmlPageID, string>
            {
                { HtmlPageID.PAGE_ZERO, "<Classification><Category>Ad hoc</Category><Database>Sales</Database></Classification>" },
                { HtmlPageID.PAGE_ONE, "<Statistics><Executions>42</Executions><LogicalReads>1200</LogicalReads></Statistics>" },
            };

            wpfSQLTextEditor sqlTextEditor = new wpfSQLTextEditor();
            sqlTextEditor.SQLText = "SELECT o.id, c.name\nFROM orders o\nJOIN customers c ON c.id = o.customer_id\nWHERE o.total > 100";
            // Matched the way SQLHighlightUtils.StartOffSet matches, these three words fall once
            // in SQLText, from offset 34 to 50, on the third line.
            sqlTextEditor.HighlightBySQLText = "JOIN customers c";
            // The captions repeat the texts of the editor's two optimize buttons, so each message
            // box is titled after its button.
            sqlTextEditor.SendSQLToOptimizeRewriteCommand = new ShowSQLCommand("Optimize");
            sqlTextEditor.SendSQLToOptimizePlanControlCommand = new ShowSQLCommand("Optimize Baseline");

            // Three children in three columns make one row, so each control gets a third of the
            // 1200-wide window.
            UniformGrid grid = new UniformGrid { Columns = 3 };
            grid.Children.Add(sqlTextEditor);
            grid.Children.Add(explainPlan);
            grid.Children.Add(htmlSQLInfo);
            // Run blocks until the window closes.
            new Application().Run(new Window { Title = "SQL tuning controls", Width = 1200, Height = 500, Content = grid });
        }
    }
}
