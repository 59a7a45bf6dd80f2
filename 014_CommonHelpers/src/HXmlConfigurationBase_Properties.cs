/*
 * Read-only views of the configuration state. CurrentElementPath and Attributes need a selected
 * element, FileFullPath a recorded file path, and TargetNamespace a built schema. AttributeValues
 * wraps the current element's attributes as a strict read-only collection.
 */
using System.Xml.Schema;

namespace CommonHelpers;

public abstract partial class HXmlConfigurationBase
{
    protected bool IsDocumentLoaded => (_document != null);
    protected string? FilePath => _filePath;
    protected string FileFullPath => HPath.GetFullPath(_filePath!);        
    protected string TargetNamespace => Schema.TargetNamespace;
    protected XmlSchema Schema => _schema;
    protected XmlNamespaceManager? NamespaceManager => _namespaceManager;

    [HNotNull]
    protected XmlElement? CurrentElement {
        get => _currentElement;
        set => _currentElement = value;
    }

    protected string CurrentElementPath => GetElementPath(CurrentElement!);
    protected bool IsCurrentElementSelected => _currentElement != null;
    protected XmlDocument Document => _document;
    protected XmlAttributeCollection Attributes => _currentElement!.Attributes;
    protected HSimpleDictionary<string, string?> AttributeValues => GetAttributeValues(_currentElement).AsStrictReadonly();
}
