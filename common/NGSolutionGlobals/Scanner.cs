using System.Xml;

namespace NGSolutionGlobals
{
    /// <summary>
    /// The document of a package that the report prints.
    /// </summary>
    public class Scanner
    {
        private XmlDocument document;

        public Scanner(XmlDocument document)
        {
            this.document = document;
        }

        public XmlDocument Document
        {
            get { return this.document; }
        }
    }
}
