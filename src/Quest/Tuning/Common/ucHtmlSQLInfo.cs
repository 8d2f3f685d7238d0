using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace Quest.Tuning.Common
{
    /// <summary>
    /// Shows pages of SQL information: a tile for each page on top, and the chosen page's HTML
    /// file, written to the temp folder, in a browser below.
    /// </summary>
    public abstract class ucHtmlSQLInfo : UserControl
    {
        /// <summary>
        /// The tiles, one for each page name.
        /// </summary>
        internal ToolStrip tsPageTiles;

        /// <summary>
        /// Shows the chosen page's HTML file.
        /// </summary>
        internal WebBrowser wbSQLInfo;

        /// <summary>
        /// The pages it holds.
        /// </summary>
        protected List<THtmlPage> FHtmlPageList = new List<THtmlPage>();

        /// <summary>
        /// What the browser was last told to show.
        /// </summary>
        private string FShownLocation = "";

        public ucHtmlSQLInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.tsPageTiles = new ToolStrip();
            this.wbSQLInfo = new WebBrowser();
            this.SuspendLayout();
            this.wbSQLInfo.Dock = DockStyle.Fill;
            this.tsPageTiles.Dock = DockStyle.Top;
            this.Controls.Add(this.wbSQLInfo);
            this.Controls.Add(this.tsPageTiles);
            this.Name = "ucHtmlSQLInfo";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// True once LoadHtmlSQLInfo has loaded the pages; false after Clear.
        /// </summary>
        public bool IsLoadedSQLInfo { get; private set; }

        /// <summary>
        /// The location of the page shown, set by the subclass from GetSourceLocation.
        /// </summary>
        public string SourceLocation { get; set; }

        /// <summary>
        /// Replaces what it holds under the prefix with the pages, and lets the subclass load them.
        /// </summary>
        public void UpdateSQLInformation(string pageFilenamePrefix, List<THtmlPage> pages)
        {
            Clear(pageFilenamePrefix);
            FHtmlPageList.AddRange(pages);
            SetHtmlSQLInfo(pageFilenamePrefix);
        }

        /// <summary>
        /// Adds the subclass's own pages and loads the list.
        /// </summary>
        protected abstract void SetHtmlSQLInfo(string pageFilenamePrefix);

        /// <summary>
        /// Writes each page that has XML, its own or else xml, to its HTML file through the
        /// template, gives each page name one tile, and shows the file of pages[startPage].
        /// </summary>
        protected void LoadHtmlSQLInfo(string transformTemplate, string xml, List<THtmlPage> pages, UInt32 startPage)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            using (XmlReader templateReader = XmlReader.Create(new StringReader(transformTemplate)))
            {
                transform.Load(templateReader);
            }
            foreach (THtmlPage page in pages)
            {
                string pageXml = page.XmlDoc ?? xml;
                if (!string.IsNullOrEmpty(pageXml))
                {
                    using (XmlReader pageReader = XmlReader.Create(new StringReader(pageXml)))
                    using (StreamWriter htmlWriter = new StreamWriter(PageFile(page.PageName)))
                    {
                        transform.Transform(pageReader, null, htmlWriter);
                    }
                }
                ToolStripItem tile = tsPageTiles.Items[page.PageName];
                if (tile == null)
                {
                    tile = tsPageTiles.Items.Add(page.PageName);
                    tile.Name = page.PageName;
                    tile.Click += new EventHandler(tile_Click);
                }
                if (!string.IsNullOrEmpty(page.PageTile))
                {
                    tile.Text = page.PageTile;
                }
            }
            ShowLocation(PageFile(pages[(int)startPage].PageName));
            IsLoadedSQLInfo = true;
        }

        /// <summary>
        /// The full path of the file that the browser was last told to show.
        /// </summary>
        protected string GetSourceLocation()
        {
            return FShownLocation;
        }

        /// <summary>
        /// Drops the pages whose names start with the prefix, with their tiles and files, and
        /// shows a blank page.
        /// </summary>
        public void Clear(string pageFilenamePrefix)
        {
            foreach (THtmlPage page in FHtmlPageList.FindAll(p => p.PageName.StartsWith(pageFilenamePrefix)))
            {
                FHtmlPageList.Remove(page);
                tsPageTiles.Items.RemoveByKey(page.PageName);
                File.Delete(PageFile(page.PageName));
            }
            ShowLocation("about:blank");
            IsLoadedSQLInfo = false;
        }

        /// <summary>
        /// The HTML file of the page name, in the temp folder.
        /// </summary>
        private static string PageFile(string pageName)
        {
            return Path.Combine(Path.GetTempPath(), pageName + ".html");
        }

        /// <summary>
        /// Tells the browser to show the location.
        /// </summary>
        private void ShowLocation(string location)
        {
            FShownLocation = location;
            wbSQLInfo.Navigate(location);
        }

        private void tile_Click(object sender, EventArgs e)
        {
            ShowLocation(PageFile(((ToolStripItem)sender).Name));
        }
    }
}
