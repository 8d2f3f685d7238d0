using System.IO;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>
    /// The resources embedded in this assembly.
    /// </summary>
    public static class rcResource
    {
        /// <summary>
        /// The XSLT text that turns a page's XML into HTML, from TransformTemplate.xslt.
        /// </summary>
        public static string TransformTemplate
        {
            get
            {
                using (Stream stream = typeof(rcResource).Assembly.GetManifestResourceStream("Quest.Tuning.SQLSvr.Common.TransformTemplate.xslt"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
