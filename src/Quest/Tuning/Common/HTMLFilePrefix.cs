using System.Resources;

namespace Quest.Tuning.Common
{
    /// <summary>
    /// The prefixes of the HTML file names, read from the library's string table.
    /// </summary>
    public static class HTMLFilePrefix
    {
        /// <summary>
        /// The string table HTMLFilePrefix.resx, embedded in this assembly.
        /// </summary>
        private static readonly ResourceManager FStrings =
            new ResourceManager("Quest.Tuning.Common.HTMLFilePrefix", typeof(HTMLFilePrefix).Assembly);

        /// <summary>
        /// The text of the string table for the key.
        /// </summary>
        public static string LangTran(string key)
        {
            return FStrings.GetString(key);
        }
    }
}
