/*
 * Builds the tree in one pass of an XmlReader, keeping a stack of open elements. Each start tag
 * becomes a SecurityElement added as a child of the element on top, or as the root when the stack
 * is empty, and each end tag pops the stack. Text goes to the top element, while comments and
 * processing instructions are skipped. ToXml returns the root of the last load, and the static
 * helpers search only direct children.
 */
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace OBBENOR
{
    /// <summary>
    /// Reads an XML document into a SecurityElement tree (tags, attributes and text), with
    /// helpers to find child elements by tag.
    /// </summary>
    public class SecurityParser
    {
        private SecurityElement m_oRoot = null;

        /// <summary>
        /// Throws XmlException when the text is not well-formed XML.
        /// </summary>
        public void LoadXml(string strXml)
        {
            m_oRoot = null;
            XmlReaderSettings oSettings = new XmlReaderSettings();
            oSettings.IgnoreComments = true;
            oSettings.IgnoreProcessingInstructions = true;
            // Ignore skips a DOCTYPE; the XmlReader default would throw on one.
            oSettings.DtdProcessing = DtdProcessing.Ignore;
            Stack<SecurityElement> oStack = new Stack<SecurityElement>();
            using (XmlReader oReader = XmlReader.Create(new StringReader(strXml), oSettings))
            {
                while (oReader.Read())
                {
                    switch (oReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                SecurityElement oElement = new SecurityElement(oReader.Name);
                                // Read before the attribute loop, because once the reader sits on
                                // an attribute IsEmptyElement is false.
                                bool bEmpty = oReader.IsEmptyElement;
                                while (oReader.MoveToNextAttribute())
                                {
                                    // SecurityElement rejects raw characters such as <, so values
                                    // are escaped first; a="x<y" is stored as x&lt;y.
                                    oElement.AddAttribute(oReader.Name, SecurityElement.Escape(oReader.Value));
                                }
                                if (oStack.Count > 0)
                                {
                                    oStack.Peek().AddChild(oElement);
                                }
                                else
                                {
                                    m_oRoot = oElement;
                                }
                                // A self-closing tag like <a/> has no EndElement, so pushing it
                                // would leave it open and make a later pop close the wrong
                                // element.
                                if (!bEmpty)
                                {
                                    oStack.Push(oElement);
                                }
                            }
                            break;
                        case XmlNodeType.EndElement:
                            oStack.Pop();
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.SignificantWhitespace:
                            if (oStack.Count > 0)
                            {
                                SecurityElement oElement = oStack.Peek();
                                // Adjacent text, CDATA and significant whitespace join into one
                                // Text. The getter returns the stored text unescaped, so the
                                // joined whole is escaped again: "x" then CDATA "<" stores x&lt;.
                                // Insignificant whitespace is dropped.
                                oElement.Text = SecurityElement.Escape((oElement.Text ?? "") + oReader.Value);
                            }
                            break;
                    }
                }
            }
        }

        public SecurityElement ToXml()
        {
            return m_oRoot;
        }

        /// <summary>
        /// The first direct child with this tag, or null.
        /// </summary>
        public static SecurityElement FirstChildElement(SecurityElement oParent, string strTag)
        {
            // An element without children has null Children, hence the check; tags compare
            // exactly, case included.
            if (oParent == null || oParent.Children == null)
            {
                return null;
            }
            foreach (SecurityElement oChild in oParent.Children)
            {
                if (oChild.Tag == strTag)
                {
                    return oChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Every direct child with this tag, in document order; empty when there is none.
        /// </summary>
        public static List<SecurityElement> GetAllChildElement(SecurityElement oParent, string strTag)
        {
            List<SecurityElement> oList = new List<SecurityElement>();
            if (oParent == null || oParent.Children == null)
            {
                return oList;
            }
            foreach (SecurityElement oChild in oParent.Children)
            {
                if (oChild.Tag == strTag)
                {
                    oList.Add(oChild);
                }
            }
            return oList;
        }
    }
}
