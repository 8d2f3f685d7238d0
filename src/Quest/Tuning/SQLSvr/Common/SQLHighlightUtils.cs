using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>
    /// Finds and highlights a fragment of SQL in an editor.
    /// </summary>
    public static class SQLHighlightUtils
    {
        /// <summary>
        /// The fragment's words, split at white space, empty parts dropped.
        /// </summary>
        public static List<string> SplitStringToList(string sql)
        {
            return sql.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Every place where the words stand in the editor's text in that order, with any run of
        /// white space between them, as [start, end] pairs (end exclusive) in text order.
        /// </summary>
        public static List<List<int>> StartOffSet(RichTextBox editor, List<string> words)
        {
            Regex fragment = new Regex(string.Join(@"\s+", words.Select(Regex.Escape)));
            return fragment.Matches(editor.Text).Cast<Match>()
                .Select(m => new List<int> { m.Index, m.Index + m.Length })
                .ToList();
        }

        /// <summary>
        /// Highlights each place of the words in the control's text, moves the caret to the first,
        /// and returns whether it found any.
        /// </summary>
        public static bool HighLightSQLTextInEditorSucess(SQLTextEditorCtrlQSOSS control, List<string> words, Color color)
        {
            List<List<int>> places = StartOffSet(control.syeSQLText, words);
            foreach (List<int> place in places)
            {
                control.AddHighlightIndicator(place[0], place[1] - place[0], color);
            }
            if (places.Count > 0)
            {
                control.GotoCaret(places[0][0]);
            }
            return places.Count > 0;
        }
    }
}
