/*
 * Current-element handling for the configuration. SetCurentElement sets the element and whether it
 * is the document element. NavigateTo walks element names separated by
 * HPath.MainDirectorySeparatorChar from the root or the current element, and GetElementPath builds
 * such a path back from an element. The attribute helpers read and write on the current element.
 * Duplicate clones the object and, optionally, the document, then finds the current element again
 * by its path.
 */
using System.Xml.Schema;

namespace CommonHelpers;

public abstract partial class HXmlConfigurationBase
{
    /// <summary>
    /// MemberwiseClone shares the document; with cloneDocument the clone gets a deep copy, and its
    /// current element is looked up there by path so it points into its own document.
    /// </summary>
    protected virtual HXmlConfigurationBase Duplicate(bool cloneDocument = true)
    {
        var clone = (HXmlConfigurationBase)MemberwiseClone();
        XmlDocument document = clone._document;
        if (cloneDocument){
            if (document != null) clone._document = (XmlDocument)document.Clone();
            else Debug.Assert(clone._currentElement == null);
        }
        XmlElement currentElement = clone._currentElement;
        if (currentElement != null) clone._currentElement = clone._document.HGetElementFromPath(GetElementPath(currentElement));
        return clone;
    }

    protected XmlElement CreateElement(string name)
    {
        VerifyDocumentLoaded();
        return _document.CreateElement(
                   name,
                   TargetNamespace);
    }

    protected XmlElement CreateAndAppendElement(string name)
    {
        // Selects the document element, appends the new element there in TargetNamespace, and
        // makes the new element current.
        return SetCurentElement(SelectDocumentElement().AppendNewChild(CreateElement(name)))!;
    }

    protected void RemoveAttribute(string name)
    {
        Attributes.RemoveNamedItem(name);
    }

    /// <summary>
    /// Two passes: the first counts the element and its ancestors below the document element and
    /// sums their name lengths; the second fills a char array from the end, with a separator before
    /// each name. E.g. for &lt;root&gt;&lt;a&gt;&lt;bb/&gt;&lt;/a&gt;&lt;/root&gt;, bb gives count
    /// 2 and length 3, so 5 chars: separator, "a", separator, "bb". The document element itself
    /// gives an empty string.
    /// </summary>
    protected string GetElementPath(XmlElement element)
    {
        int length = 0, count = 0;

        for (XmlElement e = element; e.ParentNode is XmlElement parent; e = parent){
            ++count;
            length += e.Name.Length;
        }

        char[] pathChars = new char[length + count]; // One separator before each element name below the document element.

        XmlElement current = element;
        for (int i = pathChars.Length; current.ParentNode is XmlElement currentParent; current = currentParent){
            string elementName = current.Name;
            int nameLength = elementName.Length;
            int startNameIdx = i - nameLength;
            int startSlashIdx = startNameIdx - 1;
            elementName.CopyTo(0, pathChars, startNameIdx, nameLength);
            pathChars[startSlashIdx] = HPath.MainDirectorySeparatorChar;
            i = startSlashIdx;
        }

        return new string(pathChars);
    }

    protected XmlNode GetCurrentElement()
    {
        // With no current element this selects the document element, which also changes the
        // current element.
        return CurrentElement ?? SelectDocumentElement();
    }

    protected string NormalizeElementPath(string elementPath)
    {
        // With a namespace manager, every separator gains the target namespace prefix, e.g. prefix
        // "p" turns separator + "a" into separator + "p:a".
        return _namespaceManager == null ? elementPath!: elementPath!.Replace(HPath.MainDirectorySeparatorChar.ToString(), HPath.MainDirectorySeparatorChar + _namespaceManager.LookupPrefix(TargetNamespace) + ":");
    }

    protected bool HasAttribute(string name)
    {
        VerifyCurrentElementSelected();
        return _currentElement!.HasAttribute(name);
    }

    [HOptionalResult]
    protected string? AttributeValueOrNull(string name)
    {
        VerifyCurrentElementSelected();
        return _currentElement!.GetAttributeNode(name)?.Value;
    }

    protected string? SetAttributeValue(string name, [HOptional] string? value)
    {
        VerifyCurrentElementSelected();
        XmlAttribute attr = _document.CreateAttribute(name);
        attr.Value = value;
        return _currentElement!.Attributes.SetNamedItem(attr)!.Value;
    }

    protected string? SetAttributeValueAddRemove(string name, [HOptional] string? value)
    {
        // A null value removes the attribute through AttributeValueOrNullAndRemove instead of
        // setting it.
        return value != null ? SetAttributeValue(name, value): AttributeValueOrNullAndRemove(Attributes, name);
    }

    protected XmlElement SelectDocumentElement()
    {
        return SetCurentElement(_document.DocumentElement);
    }

    protected XmlElement SetCurentElement([HOptional] XmlElement? element)
    {
        VerifyDocumentLoaded();

        _currentElement = element!;
        // Null clears the selection; the root flag is true only for the document element.
        _isCurrentRootElement = _currentElement != null &&
                                (_currentElement == _document.DocumentElement);
        return _currentElement!;
    }

    protected XmlElement ResetCurentElement()
    {
        return SetCurentElement(null);
    }

    /// <summary>
    /// An absolute path, or any path while nothing is selected, starts at the document element; a
    /// relative one starts at the current element. Empty segments are dropped, so an empty path
    /// selects the start element. Each name is matched by Name against child elements in order, and
    /// the current element changes only after every segment is found.
    /// </summary>
    protected XmlElement NavigateTo(string elementPath)
    {
        VerifyDocumentLoaded();

        XmlElement? currentElement;
        string currentElementPath;

        // An absolute element path starts at the document element, a relative one at the current element.
        if ((elementPath.Length > 0 && elementPath[0] == HPath.MainDirectorySeparatorChar) || _currentElement == null){
            currentElementPath = HPath.MainDirectorySeparatorChar.ToStringOnce();
            currentElement = _document.DocumentElement;
        }
        else{
            currentElement = _currentElement;
            currentElementPath = GetElementPath(currentElement) + HPath.MainDirectorySeparatorChar;
        }

        if (currentElement == null) throw CreateExceptionWithFile(Verbose.XML_ELEMENT_PATH_IS_NOT_FOUND_0, elementPath.InQuotes());

        string[] elementNames = elementPath.Split(HPath.MainDirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);

        // The namespace is read only when there are segments, so an empty path does not touch
        // Schema.
        string? targetNamespace = (elementNames.Length > 0) ? TargetNamespace : null;

        foreach (string elementName in elementNames){
            XmlElement? nextElement = null;
            foreach (XmlNode node in currentElement.ChildNodes){
                if (node is not XmlElement childElement) continue;
                // The check runs on each child element visited up to and including the match, so a
                // foreign-namespace sibling ahead of the match throws.
                if (childElement.NamespaceURI != targetNamespace) throw CreateExceptionWithExplicitPath(currentElementPath, Verbose.ELEMENT_OF_XML_DOCUMENT_MUST_BELONG_TO_THE_FOLLOWING_NAMESPACE_0, targetNamespace!);
                if (childElement.Name == elementName){
                    nextElement = childElement;
                    break;
                }
            }

            // Element was not found.
            if (nextElement == null) throw CreateExceptionWithExplicitPath(currentElementPath + elementName, Verbose.XML_ELEMENT_PATH_IS_NOT_FOUND_0, elementPath.InQuotes());

            currentElement = nextElement;
            currentElementPath += elementName + HPath.MainDirectorySeparatorChar;
        }

        #region Select Last Element

        SetCurentElement(currentElement);

        #endregion

        return currentElement;
    }

    /// <summary>
    /// Only HXmlConfigurationException is caught; on false the current element is unchanged, since
    /// NavigateTo selects only at the end.
    /// </summary>
    protected bool TryNavigateTo(string elementPath)
    {
        try{
            NavigateTo(elementPath);
            return true;
        }
        catch (HXmlConfigurationException){}
        return false;
    }

    protected HXmlAttributeValueCollection GetAttributeValues(XmlNode node, bool asStrictReadOnly = true)
    {
        XmlAttributeCollection? attributes = (node as XmlElement)?.Attributes;
        // A non-element node gives a new empty collection from CreateNew(true); otherwise the
        // extension builds one, and asStrictReadOnly is applied through EffectiveConditional.
        return attributes == null ? HXmlAttributeValueCollection.CreateNew(true): attributes.GetAttributeValues(this).EffectiveConditional(asStrictReadOnly);
    }

    protected XmlNode[] GetChildElements()
    {
        // Uses the current element, so one must be selected.
        return GetChildElements(_currentElement!);
    }
}
