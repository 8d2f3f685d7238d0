/*
 * Tests for the SQL text editor control and its highlight helpers. The search tests load a
 * two-statement script, split a fragment into words, look up every place that word sequence
 * occurs, and check that highlighting succeeds and moves the caret. The other tests hide items on
 * a shown form and click toolbar buttons to check the events raised.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quest.Tuning.SQLSvr.Common;
using Xunit;

namespace Quest.Tuning.SQLSvr.Tests
{
    public class SQLTextEditorTests
    {
        /// <summary>
        /// The second statement splits "SELECT name" and "FROM t" across a newline and two spaces,
        /// so a match there must span whitespace unlike the fragment's single spaces.
        /// </summary>
        private const string SQL = "SELECT name FROM t WHERE id = 1;\nSELECT name\n  FROM t;";

        [Fact]
        public void AFragmentIsFoundEachTimeItStandsAndTheCaretGoesToTheFirst()
        {
            SQLTextEditorCtrlQSOSS control = new SQLTextEditorCtrlQSOSS();
            control.SQLText = SQL;
            List<string> words = SQLHighlightUtils.SplitStringToList(" name   FROM t ");

            Assert.Equal(new[] { "name", "FROM", "t" }, words);
            List<List<int>> places = SQLHighlightUtils.StartOffSet(control.syeSQLText, words);
            // Each pair is a start and an end just past the last character: on line one "name"
            // starts at 7 and "t" ends at 18; line two starts at 33, so "name" is at 40 and "t"
            // ends at 53.
            Assert.Equal(new[] { new List<int> { 7, 18 }, new List<int> { 40, 53 } }, places);

            control.ClearHighlightIndicator();
            Assert.True(SQLHighlightUtils.HighLightSQLTextInEditorSucess(control, words, Color.LightGreen));
            Assert.Equal(7, control.syeSQLText.SelectionStart);
        }

        [Fact]
        public void AFragmentThatIsNotThereIsNotFound()
        {
            SQLTextEditorCtrlQSOSS control = new SQLTextEditorCtrlQSOSS();
            control.SQLText = SQL;
            List<string> words = SQLHighlightUtils.SplitStringToList("FROM u");

            // "FROM" occurs, but never followed by "u", so no place is returned.
            Assert.Empty(SQLHighlightUtils.StartOffSet(control.syeSQLText, words));
            Assert.False(SQLHighlightUtils.HighLightSQLTextInEditorSucess(control, words, Color.LightGreen));
        }

        [Fact]
        public void ShowPropertiesHideTheirItemsAndTheToolBar()
        {
            using (Form form = new Form())
            {
                SQLTextEditorCtrlQSOSS control = new SQLTextEditorCtrlQSOSS();
                form.Controls.Add(control);
                // The form is shown because Visible reads false for a control whose parent is not
                // displayed.
                form.Show();
                Assert.True(control.tsToolBar.Visible);

                control.ShowSavetoRepositoryBtn = false;
                control.ShowOptimizeInQueueBtn = false;
                control.ShowOptimizeInSQLabBtn = false;
                control.ShowOpenInSQLInspectorMenuItem = false;
                control.ShowOptimizeBatchMenuItem = false;
                control.ShowOptimizeGroupMenuItem = false;
                control.ShowToolBar = false;

                Assert.False(control.tsbSavetoRepository.Available);
                Assert.False(control.tsbOptimizeInQueue.Available);
                Assert.False(control.tsbOptimizeInSQLab.Available);
                // The baseline button has no property set here and stays available, so each
                // property hides only its own item.
                Assert.True(control.tsbOptimizeInSQLabBaseline.Available);
                Assert.False(control.tsmiOpenInSQLInspector.Available);
                Assert.False(control.tsmiOptimizeBatch.Available);
                Assert.False(control.tsmiOptimizeGroup.Available);
                Assert.False(control.tsToolBar.Visible);
            }
        }

        [Fact]
        public void EachOptimizeButtonRaisesItsEvent()
        {
            SQLTextEditorCtrlQSOSS control = new SQLTextEditorCtrlQSOSS();
            List<string> raised = new List<string>();
            control.OnClickOptimizeInSQLabBtn += () => raised.Add("optimize");
            control.OnClickOptimizeInSQLabBaselineBtn += () => raised.Add("baseline");

            control.tsbOptimizeInSQLab.PerformClick();
            control.tsbOptimizeInSQLabBaseline.PerformClick();
            Assert.Equal(new[] { "optimize", "baseline" }, raised);
        }
    }
}
