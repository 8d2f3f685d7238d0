/*
 * Tests of ucFindSQLHtmlSQLInfo that build pages the way wpfHtmlSQLInfo does and pass them to
 * UpdateSQLInformation. They check the HTML files written to the temp folder, the tile texts,
 * which file is shown, what a tile click shows, and what Clear and a second update remove. Both
 * tests write the same temp files under one prefix, which is another reason they must not run in
 * parallel.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.Domain.Common;
using Quest.Tuning.SQLSvr.Presentation.ControlIntegration.WPF;
using Xunit;

// Windows Forms under Mono: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quest.Tuning.SQLSvr.Tests
{
    public class HtmlSQLInfoTests
    {
        /// <summary>
        /// Reads what the browser was last told to show, which the browser itself does not tell
        /// under Mono.
        /// </summary>
        private class ShownHtmlSQLInfo : ucFindSQLHtmlSQLInfo
        {
            public string Shown { get { return GetSourceLocation(); } }
        }

        /// <summary>
        /// Read from the string table; the first test asserts that it is "FindSQL_".
        /// </summary>
        private static readonly string Prefix = HTMLFilePrefix.LangTran("HTMLFilenamePrefix_FindSQL");

        /// <summary>
        /// The pages as wpfHtmlSQLInfo builds them from its SQLInformation dictionary.
        /// </summary>
        private static List<THtmlPage> Pages(Dictionary<HtmlPageID, string> sqlInformation)
        {
            // A page's name is the prefix plus the enum name, for example "FindSQL_PAGE_ZERO".
            // PageTile is left unset, so LoadHtmlSQLInfo gives no new text to that page's tile.
            return sqlInformation.Select(item => new THtmlPage(Prefix + item.Key.ToString()) { XmlDoc = item.Value }).ToList();
        }

        private static string PageFile(HtmlPageID pageID)
        {
            // Mirrors ucHtmlSQLInfo.PageFile: the temp folder plus the page name plus ".html".
            return Path.Combine(Path.GetTempPath(), Prefix + pageID + ".html");
        }

        private static string[] Tiles(ucFindSQLHtmlSQLInfo info)
        {
            // Returns the tile texts in the order the tiles were added.
            return info.tsPageTiles.Items.Cast<ToolStripItem>().Select(tile => tile.Text).ToArray();
        }

        [Fact]
        public void PagesAreWrittenWithTheirTilesAndClearedUnderThePrefix()
        {
            ShownHtmlSQLInfo info = new ShownHtmlSQLInfo();
            info.UpdateSQLInformation(Prefix, Pages(new Dictionary<HtmlPageID, string>
            {
                { HtmlPageID.PAGE_ZERO, "<Classification><Category>Ad hoc</Category><Weight>7</Weight></Classification>" },
                { HtmlPageID.PAGE_ONE, "<Statistics><Executions>42</Executions><Reads>1200</Reads><Writes>3</Writes></Statistics>" },
            }));

            Assert.Equal("FindSQL_", Prefix);
            Assert.True(info.IsLoadedSQLInfo);
            string zero = File.ReadAllText(PageFile(HtmlPageID.PAGE_ZERO));
            Assert.Contains("Classification", zero);
            // The values are looked for as table cells in the transformed HTML.
            Assert.Contains("<td>Ad hoc</td>", zero);
            Assert.Contains("<td>7</td>", zero);
            string one = File.ReadAllText(PageFile(HtmlPageID.PAGE_ONE));
            Assert.Contains("<td>Executions</td>", one);
            Assert.Contains("<td>1200</td>", one);
            Assert.Contains("<td>3</td>", one);
            Assert.Equal(new[] { "Classification", "FindSQL_PAGE_ONE" }, Tiles(info));
            // The first page shown is PAGE_ZERO's file.
            Assert.Equal(PageFile(HtmlPageID.PAGE_ZERO), info.SourceLocation);

            // Items[1] is the PAGE_ONE tile. A click looks up the file by the tile's Name, not its
            // Text, and updates only the last shown location, not SourceLocation, so the test
            // reads Shown.
            info.tsPageTiles.Items[1].PerformClick();
            Assert.Equal(PageFile(HtmlPageID.PAGE_ONE), info.Shown);

            // Removes every page whose name starts with the prefix, along with its tile and its
            // file.
            info.Clear(Prefix);
            Assert.False(File.Exists(PageFile(HtmlPageID.PAGE_ZERO)));
            Assert.False(File.Exists(PageFile(HtmlPageID.PAGE_ONE)));
            Assert.Empty(Tiles(info));
            Assert.False(info.IsLoadedSQLInfo);
        }

        [Fact]
        public void ANewListReplacesThePagesShown()
        {
            // The second update first clears everything under the prefix. So PAGE_ONE loses its
            // tile and file, PAGE_ZERO is rewritten with new content, and PAGE_TWO is added.
            ucFindSQLHtmlSQLInfo info = new ucFindSQLHtmlSQLInfo();
            info.UpdateSQLInformation(Prefix, Pages(new Dictionary<HtmlPageID, string>
            {
                { HtmlPageID.PAGE_ZERO, "<Classification><Category>Ad hoc</Category></Classification>" },
                { HtmlPageID.PAGE_ONE, "<Statistics><Executions>42</Executions></Statistics>" },
            }));
            info.UpdateSQLInformation(Prefix, Pages(new Dictionary<HtmlPageID, string>
            {
                { HtmlPageID.PAGE_ZERO, "<Classification><Category>Prepared</Category></Classification>" },
                { HtmlPageID.PAGE_TWO, "<Plan><Cost>0.5</Cost></Plan>" },
            }));

            // The tiles are rebuilt in the order of the new pages.
            Assert.Equal(new[] { "Classification", "FindSQL_PAGE_TWO" }, Tiles(info));
            Assert.False(File.Exists(PageFile(HtmlPageID.PAGE_ONE)));
            Assert.Contains("<td>Prepared</td>", File.ReadAllText(PageFile(HtmlPageID.PAGE_ZERO)));
            // Deletes the temp files so the other test starts without them.
            info.Clear(Prefix);
        }
    }
}
