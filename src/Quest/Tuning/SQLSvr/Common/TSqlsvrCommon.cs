using System.IO;
using System.Windows.Forms;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>
    /// Helpers shared by the SQL Server screens.
    /// </summary>
    public static class TSqlsvrCommon
    {
        /// <summary>
        /// Opens the topic in the help file, the compiled documentation beside this assembly with
        /// the assembly's name and the extension .chm. That file is not part of this code.
        /// </summary>
        public static void ShowSqlHelpTopic(Control owner, int helpTopicId)
        {
            string helpFile = Path.ChangeExtension(typeof(TSqlsvrCommon).Assembly.Location, ".chm");
            Help.ShowHelp(owner, helpFile, HelpNavigator.TopicId, helpTopicId.ToString());
        }
    }
}
