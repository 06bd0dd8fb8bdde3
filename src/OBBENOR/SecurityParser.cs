/*
 * Turns an XML string into a tree of SecurityElement nodes by streaming it through XmlReader with
 * a stack of open elements. Each start tag is attached to the element on top of the stack, or
 * becomes the root when the stack is empty, and each end tag pops. The tree stays in the instance
 * until the next LoadXml. ToXml hands it out, and the two static helpers search a single level of
 * children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace OBBENOR
{
    /// <summary>
    /// Reads an XML text into a System.Security.SecurityElement tree (tags, attributes, text) and
    /// finds child elements by tag. Used for Tables/serverlist.xml and the room NPC-wave files.
    /// </summary>
    public class SecurityParser
    {
        private SecurityElement m_oRoot = null;

        /// <summary>
        /// Parses strXml; on empty or malformed text no tree is kept and ToXml returns null.
        /// </summary>
        public void LoadXml(string strXml)
        {
            // Reset first so a failed or empty parse does not leave the tree from an earlier call.
            m_oRoot = null;
            if (string.IsNullOrEmpty(strXml))
            {
                return;
            }

            try
            {
                XmlReaderSettings oSettings = new XmlReaderSettings();
                // Comments and processing instructions are skipped, and a DTD is passed over
                // rather than processed, so mostly elements and text reach the switch.
                oSettings.IgnoreComments = true;
                oSettings.IgnoreProcessingInstructions = true;
                oSettings.DtdProcessing = DtdProcessing.Ignore;

                Stack<SecurityElement> oStack = new Stack<SecurityElement>();
                // A leading byte-order mark is stripped before the reader sees the text.
                using (XmlReader oReader = XmlReader.Create(new StringReader(strXml.TrimStart('\uFEFF')), oSettings))
                {
                    while (oReader.Read())
                    {
                        switch (oReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                {
                                    SecurityElement oElement = new SecurityElement(oReader.Name);
                                    // Must be read before the attribute loop, because after
                                    // MoveToNextAttribute the reader sits on an attribute node,
                                    // where IsEmptyElement is false.
                                    bool bEmpty = oReader.IsEmptyElement;
                                    while (oReader.MoveToNextAttribute())
                                    {
                                        // XmlReader hands back decoded values. Escaping them again
                                        // keeps characters such as < or & from being rejected by
                                        // SecurityElement.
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

                                    // A self-closing tag produces no EndElement, so pushing it
                                    // would leave it open and make later siblings its children.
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
                                // Text and CDATA pieces are appended, so an element whose text is
                                // split keeps all of it. Whitespace-only runs arrive as other node
                                // types and are dropped.
                                oStack.Peek().Text = (oStack.Peek().Text ?? string.Empty) + SecurityElement.Escape(oReader.Value);
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception drops the partly built tree and logs a warning, so callers see
                // null.
                m_oRoot = null;
                CLogProcessor.Instance().LOG_WRN("SecurityParser.LoadXml failed: {0}", e.Message);
            }
        }

        public SecurityElement ToXml()
        {
            return m_oRoot;
        }

        /// <summary>
        /// The first direct child of oElement with the tag, or null.
        /// </summary>
        public static SecurityElement FirstChildElement(SecurityElement oElement, string strTag)
        {
            if (oElement == null || oElement.Children == null)
            {
                return null;
            }

            // Children is a non-generic collection; foreach casts each entry to SecurityElement.
            foreach (SecurityElement oChild in oElement.Children)
            {
                if (oChild.Tag == strTag)
                {
                    return oChild;
                }
            }
            return null;
        }

        /// <summary>
        /// All direct children of oElement with the tag, in document order (empty list if none).
        /// </summary>
        public static List<SecurityElement> GetAllChildElement(SecurityElement oElement, string strTag)
        {
            List<SecurityElement> oList = new List<SecurityElement>();
            if (oElement == null || oElement.Children == null)
            {
                return oList;
            }

            foreach (SecurityElement oChild in oElement.Children)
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
