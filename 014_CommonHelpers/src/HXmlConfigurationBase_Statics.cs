/*
 * Static helpers: GetChildElements collects a node's element children, and Verbose maps the
 * configuration's message names to the texts held in HConsole.Verbose.
 */
using System.Xml.Schema;

namespace CommonHelpers;

public abstract partial class HXmlConfigurationBase
{
    /// <summary>
    /// Counts element children first so the array has the exact size, then fills it in document
    /// order, skipping text, comments and other non-element nodes; e.g. text, &lt;a/&gt;, a comment
    /// and &lt;b/&gt; give an array of two, a and b.
    /// </summary>
    protected static XmlNode[] GetChildElements(XmlNode node)
    {
        int n = 0; 
        foreach (XmlNode child in node.ChildNodes)
            if (child is XmlElement) ++n;
        XmlNode[] buffer = new XmlNode[n];
        n = 0;
        foreach (XmlNode child in node.ChildNodes)
            if (child is XmlElement) buffer[n++] = child;
        return buffer;
    }
    
    /// <summary>
    /// Each member reads its text from HConsole.Verbose on every access; nothing is cached here.
    /// </summary>
    public static class Verbose
    {
        public static string File => HConsole.Verbose.cat_File;
        public static string Element_path => HConsole.Verbose.cat_Element_path;
        public static string Attribute => HConsole.Verbose.cat_Attribute;
        public static string DOCUMENT_WAS_NOT_LOADED_TO_XML_CONFIGURATION => HConsole.Verbose.DOCUMENT_WAS_NOT_LOADED_TO_XML_CONFIGURATION;
        public static string CURRENT_ELEMENT_IS_NOT_SELECTED_FOR_XML_CONFIGURATION => HConsole.Verbose.CURRENT_ELEMENT_IS_NOT_SELECTED_FOR_XML_CONFIGURATION;
        public static string FILE_PATH_WAS_NOT_SET_FOR_DOCUMENT_SAVING_OF_XML_CONFIGURATION => HConsole.Verbose.FILE_PATH_WAS_NOT_SET_FOR_DOCUMENT_SAVING_OF_XML_CONFIGURATION;
        public static string ELEMENT_OF_XML_DOCUMENT_MUST_BELONG_TO_THE_FOLLOWING_NAMESPACE_0 => HConsole.Verbose.ELEMENT_OF_XML_DOCUMENT_MUST_BELONG_TO_THE_FOLLOWING_NAMESPACE_0;
        public static string XML_ATTRIBUTE_VALUE_NOT_FOUND_BY_NAME_0_ATTRIBUTE => HConsole.Verbose.XML_ATTRIBUTE_VALUE_NOT_FOUND_BY_NAME_0_ATTRIBUTE;
        public static string XML_ELEMENT_PATH_IS_NOT_FOUND_0 => HConsole.Verbose.XML_ELEMENT_PATH_IS_NOT_FOUND_0;
        public static string INCORRECT_PATH_FOR_NAVIGATION_0__PATH_TO_XML_ELEMENT_WAS_EXPECTED => HConsole.Verbose.INCORRECT_PATH_FOR_NAVIGATION_0__PATH_TO_XML_ELEMENT_WAS_EXPECTED;
        public static string ATTRIBUTE_NOT_FOUND_0 => HConsole.Verbose.ATTRIBUTE_NOT_FOUND_0;
    }
}
