/*
 * Wraps an XmlDocument that must conform to the schema given to the constructor, plus a cursor
 * element that attribute reads and writes, child listing and navigation act on. Loading from a
 * file, text or a reader first unloads any prior state, validates while reading, checks the root's
 * namespace, registers the prefix "x" for the schema's target namespace and puts the cursor on the
 * root. Saving validates the whole document again before writing. Most members first check that a
 * document is loaded and, for element work, that a cursor is set, throwing
 * InvalidOperationException otherwise. Error messages are built in layers: the text, then
 * attribute, element-path and file lines below it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace bratalio;

/// <summary>
/// Derived classes supply the schema text and drive loading, navigation and saving through the
/// protected members; the cursor and file paths are per-instance state shared by all of them.
/// </summary>
public abstract class XmlConfigurationBase
{
    /// <summary>
    /// Null means no document is loaded; IsDocumentLoaded and every Verify check rest on this
    /// field, and UnloadDocument clears it together with the other three fields.
    /// </summary>
    XmlDocument         _document;
    XmlNamespaceManager _namespaceManager;
    /// <summary>
    /// The cursor; loading sets it to the root, while ResetCurentElement or SetCurentElement(null)
    /// can leave it null with a document still loaded.
    /// </summary>
    XmlElement          _currentElement;
    /// <summary>
    /// _filePath keeps the path as the caller gave it and _fileFullPath its absolute form from
    /// Path.GetFullPath; both stay null after loading from text or a reader and after
    /// ResetFilePath.
    /// </summary>
    string              _filePath, _fileFullPath;


    /// <summary>
    /// When no file path is stored the message passes through unchanged; otherwise a file line is
    /// appended.
    /// </summary>
    protected internal EXmlConfiguration CreateExceptionWithFile(string message)
    {
        return new(ProvideErrorMessageWithFile(message));
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected internal EXmlConfiguration CreateExceptionWithFile(string messageFmt, params object[] args)
    {
        // Placeholders are filled before the file line is added, so braces inside the file path
        // are never read as format items.
        return CreateExceptionWithFile(string.Format(messageFmt, args));
    }


    /// <summary>
    /// Reads CurrentElementPath, so a selected current element is required; without one the call
    /// itself throws InvalidOperationException instead of returning the exception.
    /// </summary>
    protected internal EXmlConfiguration CreateExceptionWithPath(string message)
    {
        return new(ProvideErrorMessageWithPath(message));
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected internal EXmlConfiguration CreateExceptionWithPath(string messageFmt, params object[] args)
    {
        return CreateExceptionWithPath(string.Format(messageFmt, args));
    }


    /// <summary>
    /// The result has the message, then the attribute line, the element-path line and, if a file is
    /// set, the file line.
    /// </summary>
    protected internal EXmlConfiguration CreateExceptionWithPathAndAttribute(string attributeName, string message)
    {
        return new(ProvideErrorMessageWithPathAndAttribute(attributeName, message));
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected internal EXmlConfiguration CreateExceptionWithPathAndAttribute(string attributeName, string messageFmt, params object[] args)
    {
        return CreateExceptionWithPathAndAttribute(attributeName, string.Format(messageFmt, args));
    }


    /// <summary>
    /// Needs no current element, because the path is supplied and only the file path is read from
    /// state.
    /// </summary>
    protected internal EXmlConfiguration CreateExceptionWithExplicitPath(string elementPath, string message)
    {
        return new(ProvideErrorMessageWithExplicitPath(elementPath, message));
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected internal EXmlConfiguration CreateExceptionWithExplicitPath(string elementPath, string messageFmt,
        params object[] args)
    {
        return CreateExceptionWithExplicitPath(elementPath, string.Format(messageFmt, args));
    }


    /// <summary>
    /// Unlike the explicit-path variant without an attribute, this still needs a selected current
    /// element, since ComposeErrorMessageWithPathAndAttribute checks for one even when the path is
    /// given.
    /// </summary>
    protected internal EXmlConfiguration CreateExceptionWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
    {
        return new(ProvideErrorMessageWithExplicitPathAndAttribute(elementPath, attributeName, message));
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected internal EXmlConfiguration CreateExceptionWithExplicitPathAndAttribute(string elementPath, string attributeName, string messageFmt, params object[] args)
    {
        return CreateExceptionWithExplicitPathAndAttribute(elementPath, attributeName, string.Format(messageFmt, args));
    }


    /// <summary>
    /// Throws InvalidOperationException, not EXmlConfiguration, and adds no file line to it.
    /// </summary>
    protected void VerifyDocumentLoaded()
    {
        if( !IsDocumentLoaded )
            throw new InvalidOperationException(local.T(rc.XmlConfigurationBase._Document_has_not_been_loaded_into_XML_configuration, "Документ не был загружен в XML-конфигурацию."));
    }


    /// <summary>
    /// The document check runs first, so with nothing loaded the caller sees the "not loaded" error
    /// rather than this one.
    /// </summary>
    protected void VerifyCurrentElementSelected()
    {
        VerifyDocumentLoaded();

        if( !IsCurrentElementSelected )
            throw new InvalidOperationException(ProvideErrorMessageWithFile(local.T(rc.XmlConfigurationBase._Current_element_is_not_selected_for_XML_configuration, "Текущий элемент не выбран для XML-конфигурации.")));
    }


    /// <summary>
    /// Validates the whole in-memory tree against the schema set attached during loading; the
    /// handler throws on the first reported problem, so validation stops there.
    /// </summary>
    protected void ValidateDocument()
    {
        Document.Validate(ValidateSchema_Handler);
    }


    /// <summary>
    /// Warnings are treated like errors: both become an XmlSchemaValidationException with the
    /// validator's message.
    /// </summary>
    static void ValidateSchema_Handler(object sender, ValidationEventArgs e)
    {
        if( e.Severity.IsOneOf(XmlSeverityType.Error, XmlSeverityType.Warning) )
            throw new XmlSchemaValidationException(e.Message);
    }


    /// <summary>
    /// Reads the raw field through FileFullPathN, so this works with no path stored or no document
    /// loaded.
    /// </summary>
    protected string ProvideErrorMessageWithFile(string message)
    {
        return ComposeErrorMessageWithFile(FileFullPathN, message);
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected string ProvideErrorMessageWithFile(string messageFmt, params object[] args)
    {
        return ProvideErrorMessageWithFile(string.Format(messageFmt, args));
    }


    protected string ProvideErrorMessageWithPath(string message)
    {
        return ComposeErrorMessageWithPath(FileFullPathN, CurrentElementPath, message);
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected string ProvideErrorMessageWithPath(string messageFmt, params object[] args)
    {
        return ProvideErrorMessageWithPath(string.Format(messageFmt, args));
    }


    protected string ProvideErrorMessageWithPathAndAttribute(string attributeName, string message)
    {
        return ComposeErrorMessageWithPathAndAttribute(FileFullPathN, CurrentElementPath, attributeName, message);
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected string ProvideErrorMessageWithPathAndAttribute(string attributeName, string messageFmt, params object[] args)
    {
        return ProvideErrorMessageWithPathAndAttribute(attributeName, string.Format(messageFmt, args));
    }


    protected string ProvideErrorMessageWithExplicitPath(string elementPath, string message)
    {
        return ComposeErrorMessageWithPath(FileFullPathN, elementPath, message);
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected string ProvideErrorMessageWithExplicitPath(string elementPath, string messageFmt, params object[] args)
    {
        return ProvideErrorMessageWithExplicitPath(elementPath, string.Format(messageFmt, args));
    }


    protected string ProvideErrorMessageWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
    {
        return ComposeErrorMessageWithPathAndAttribute(FileFullPathN, elementPath, attributeName, message);
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected string ProvideErrorMessageWithExplicitPathAndAttribute(string elementPath, string attributeName, string messageFmt, params object[] args)
    {
        return ProvideErrorMessageWithExplicitPathAndAttribute(elementPath, attributeName, string.Format(messageFmt, args));
    }


    /// <remarks>Not <see cref="VerifyDocumentLoaded"/> uses, for appending internal documentation info.</remarks>
    protected static string ComposeErrorMessageWithFile(string filePath, string message)
    {
        // With a null path the message is returned as is. Otherwise the result is the message, a
        // line break, then the file label and the quoted path; for "Bad value" and C:\cfg.xml the
        // second line ends with “C:\cfg.xml”.
        return filePath == null ? message : str.FMT("{0}\n" + local.T(rc.XmlConfigurationBase.File, "Файл") + ": “{1}”.", message, filePath);
    }


    /// <remarks><paramref name="filePath"/> can be <see langword="null"/>.</remarks>
    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    protected static string ComposeErrorMessageWithFile(string filePath, string messageFmt, params object[] args)
    {
        return ComposeErrorMessageWithFile(filePath, string.Format(messageFmt, args));
    }


    /// <remarks>File path can be <see langword="null"/>.</remarks>
    protected static string ComposeErrorMessageWithPath(string filePath, string elementPath, string message)
    {
        // The path line is attached first and the file line is composed outermost, so the file
        // line always comes last.
        return ComposeErrorMessageWithFile(
            filePath,
            string.Format("{0}\n" + local.T(rc.XmlConfigurationBase.ElementPath, "Путь к элементу") + ": “{1}”.", message, elementPath)
        );
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    /// <remarks>File path can be <see langword="null"/>.</remarks>
    protected static string ComposeErrorMessageWithPath(string filePath, string elementPath, string messageFmt, params object[] args)
    {
        return ComposeErrorMessageWithPath(filePath, elementPath, string.Format(messageFmt, args));
    }


    protected string ComposeErrorMessageWithPathAndAttribute(string filePath, string elementPath, string attributeName, string message)
    {
        // Requires a selected current element even though elementPath is passed in explicitly.
        VerifyCurrentElementSelected();

        return ComposeErrorMessageWithPath(
            filePath,
            elementPath,
            string.Format("{0}\n" + local.T(rc.XmlConfigurationBase.Attribute, "Атрибут") + ": “{1}”.", message, attributeName)
        );
    }


    /// <param name="args">Parameters for <paramref name="messageFmt"/>.</param>
    /// <remarks>File path can be <see langword="null"/>.</remarks>
    protected string ComposeErrorMessageWithPathAndAttribute(string filePath, string elementPath, string attributeName, string messageFmt, params object[] args)
    {
        return ComposeErrorMessageWithPathAndAttribute(filePath, elementPath, attributeName, string.Format(messageFmt, args));
    }


    /// <exception cref="EXmlConfiguration"/>
    protected void LoadDocument(string filePath)
    {
        // Passes the path and a null reader; the file path is stored only if loading succeeds.
        LoadDocumentX(filePath, null);
    }


    /// <param name="xml"><see cref="Document"/>.<see cref="XmlDocument.InnerXml"/> of another <see cref="XmlConfigurationBase"/>.</param>
    /// <exception cref="EXmlConfiguration"/>
    protected void LoadDocumentFromText(string xml)
    {
        // Loading through a reader leaves the file path unset, so the parameterless SaveDocument
        // throws until SetFilePath is called.
        LoadDocumentWithReader(new StringReader(xml));
    }


    /// <exception cref="EXmlConfiguration"/>
    protected void LoadDocumentWithReader(TextReader input)
    {
        LoadDocumentX(null, input);
    }


    /// <summary>
    /// The schema is kept; only the document, cursor, namespace manager and paths are cleared.
    /// </summary>
    protected void UnloadDocument()
    {
        _document = null;
        _currentElement = null;
        _namespaceManager = null;
        _filePath = _fileFullPath = null;
    }


    /// <exception cref="InvalidOperationException">File path of document has not been set.</exception>
    protected void SaveDocument()
    {
        if( FilePath == null )
            throw new InvalidOperationException(local.T(rc.XmlConfigurationBase._File_path_has_not_been_set_for_document_saving_of_XML_configuration, "Файловый маршрут не был установлен для сохранения документа XML-конфигурации."));

        // Saves to the absolute path stored at load or by SetFilePath; the stored path stays as it
        // was because setFilePath is false.
        SaveDocument(FileFullPath);
    }


    /// <exception cref="EXmlConfiguration"/>
    protected void SaveDocument(string filePath)
    {
        SaveDocument(filePath, false);
    }


    /// <param name="setFilePath">Call <see cref="SetFilePath"/> after document saving.</param>
    /// <exception cref="EXmlConfiguration"/>
    protected void SaveDocument(string filePath, bool setFilePath)
    {
        VerifyDocumentLoaded();

        string fileFullPath;

        try
        {
            // Path resolution, validation and writing share one try, so a bad path, a schema
            // failure or an I/O error all become EXmlConfiguration carrying only the original
            // message. Validating before Save keeps an invalid document from being written.
            fileFullPath = Path.GetFullPath(filePath);
            ValidateDocument();
            Document.Save(fileFullPath);
        }
        catch( Exception x )
        {
            throw new EXmlConfiguration(x.Message);
        }

        // The path is recorded only after a successful save, so a failed save keeps the previous
        // path.
        if( setFilePath )
        {
            _filePath = filePath;
            _fileFullPath = fileFullPath;
        }
    }


    /// <exception cref="EXmlConfiguration"/>
    protected void SetFilePath(string filePath)
    {
        VerifyDocumentLoaded();

        string fileFullPath;

        try
        {
            // Resolving first means an invalid path leaves the stored paths unchanged; the error
            // cites the path as the caller gave it.
            fileFullPath = Path.GetFullPath(filePath);
        }
        catch( Exception x )
        {
            throw new EXmlConfiguration(ComposeErrorMessageWithFile(filePath, x.Message));
        }

        _filePath = filePath;
        _fileFullPath = fileFullPath;
    }


    protected void ResetFilePath()
    {
        _filePath = _fileFullPath = null;
    }


    /// <exception cref="EXmlConfiguration"/>
    void LoadDocumentX([rel_opt] string filePath, [rel_opt] TextReader input)
    {
        // These two guards, as their messages state, demand that exactly one of filePath and input
        // be given.
        if( ops.AllNulls(input, filePath) )
            throw e_argument.New("One of following arguments must not be null: “{0}”,“{1}”.", nameof(filePath), nameof(input));

        if( !ops.HasNull(input, filePath) )
            throw e_argument.New("One of following arguments must be null: “{0}”,“{1}”.", nameof(filePath), nameof(input));

        // Unloading before reading means a failed load leaves the object with no document at all,
        // not the old one.
        UnloadDocument();

        // The schema set plus ValidationType.Schema makes the reader validate during Load; with no
        // event handler attached, schema errors throw from Load.
        var schemaSet = new XmlSchemaSet();
        var readerSettings = new XmlReaderSettings();
        schemaSet.Add(Schema);
        readerSettings.ValidationType = ValidationType.Schema;
        readerSettings.Schemas = schemaSet;
        var document = new XmlDocument();
        XmlNamespaceManager namespaceManager;
        string fileFullPath = null;

        try
        {
            if( filePath != null )
                fileFullPath = Path.GetFullPath(filePath);

            // Reads from the supplied TextReader if there is one, else from the resolved file;
            // CloseInput is left at its default, so disposing the XmlReader leaves the caller's
            // TextReader open.
            using( var reader = input != null ? XmlReader.Create(input, readerSettings) : XmlReader.Create(fileFullPath.NN(), readerSettings) )
            {
                document.Load(reader);
            }

            var rootElement = document.DocumentElement
                ?? throw new EXmlConfiguration(local.T(rc.XmlConfigurationBase._XML_document_does_dot_have_expected_root_element, "XML-документ не содержит ожидаемого корневого элемента."));

            // The root must be in the schema's target namespace; navigation relies on this, since
            // every step is qualified with that namespace.
            if( rootElement.NamespaceURI != Schema.TargetNamespace )
                throw e_xml_configuration.New(local.T(rc.XmlConfigurationBase._Element_of_XML_document_must_belong_to_following_namespace_0, "Элемент XML-документа должен принадлежать следующему пространству имён: “{0}”."), Schema.TargetNamespace);

            // The prefix "x" bound here is the one TryNavigateTo puts before each path step.
            namespaceManager = new(document.NameTable);
            namespaceManager.AddNamespace("x", Schema.TargetNamespace);
        }
        catch( Exception x )
        {
            // FileNotFoundException passes through unwrapped so callers can tell a missing file
            // from a broken one. Everything else, including the EXmlConfiguration thrown above, is
            // rewrapped with a file line, preferring the full path when it was resolved.
            if( x is FileNotFoundException )
                throw;
            throw new EXmlConfiguration(ComposeErrorMessageWithFile(fileFullPath ?? filePath, x.Message));
        }

        // State is committed only after every check has passed; with a reader the paths stay null
        // because UnloadDocument cleared them.
        if( filePath != null )
        {
            _filePath = filePath;
            _fileFullPath = fileFullPath;
        }

        _currentElement = document.DocumentElement;
        _namespaceManager = namespaceManager;
        _document = document;
    }


    /// <returns>The same, as was received.</returns>
    /// <exception cref="EXmlConfiguration"/>
    [strict_result]
    public string StrictAttributeValueOf(XmlAttributeCollection attributes, string name)
    {
        // Null from the indexer means the attribute is missing. An empty value is returned as is.
        var a = attributes[name];

        if( a == null )
            throw AttributeValueNotFoundError(name);

        return a.Value;
    }


    /// <summary>Provides the same info, as at <see cref="StrictAttributeValue"/>.</summary>
    public EXmlConfiguration AttributeValueNotFoundError(string name)
    {
        // The message names the current element's path whatever collection was searched, so a
        // selected current element is required.
        return CreateExceptionWithPath(local.T(rc.XmlConfigurationBase._XML_attribute_value_is_not_found_by_name_0_attribute, "Значение XML-атрибута по имени не найдено: “{0}” (атрибут)."), name);
    }


    /// <exception cref="EXmlConfiguration"/>
    protected XmlElement CreateElement(string name)
    {
        VerifyDocumentLoaded();

        try
        {
            // New elements get the schema's target namespace so TryNavigateTo's "x:" steps can
            // find them; failures such as an invalid name are rewrapped with a file line.
            return Document.CreateElement(name, TargetNamespace);
        }
        catch( Exception x )
        {
            throw CreateExceptionWithFile(x.Message);
        }
    }


    /// <returns>Created child element.</returns>
    /// <exception cref="EXmlConfiguration"/>
    protected XmlElement CreateAndAppendElement(string name)
    {
        // Appends to the current element, which must be selected; the cursor stays where it was
        // rather than moving to the new child.
        var e = CreateElement(name);
        CurrentElement.AppendChild(e);
        return e;
    }


    /// <exception cref="EXmlConfiguration"></exception>
    protected void RemoveAttribute(string name)
    {
        RemoveAttribute(name, false);
    }


    /// <returns><c>true</c> - attribute was removed. <c>false</c> - attribute was not found and was not removed.</returns>
    /// <exception cref="EXmlConfiguration"/>
    bool RemoveAttribute(string name, bool ignoreNotFoundError)
    {
        VerifyCurrentElementSelected();

        try
        {
            var attr = CurrentElement.GetAttributeNode(name);

            if( attr == null )
            {
                // With ignoreNotFoundError set, a missing attribute returns false quietly;
                // SetAttributeValueAddRemove uses this when given a null value.
                if( ignoreNotFoundError )
                    return false;
                else
                    throw new ENotFound(ProvideErrorMessageWithFile(local.T(rc.XmlConfigurationBase._Attribute_not_found_0, "Атрибут не найден: “{0}”."), name));
            }

            CurrentElement.RemoveAttributeNode(attr);
        }
        catch( Exception x )
        {
            // Every failure, including the not-found one thrown just above, is rewrapped with the
            // current element path; ENotFound keeps its type so callers can still catch it
            // separately.
            var ec = CreateExceptionWithPath(x.Message);

            if( x is ENotFound )
                throw new ENotFound(ec.Message);
            else
                throw ec;
        }

        return true;
    }


    /// <exception cref="EXmlConfiguration"/>
    protected string GetElementPath(XmlElement element)
    {
        // Walks up the parent chain, prepending "/name" at each step. For <item> under root
        // <config> the built string is "/#document/config/item", and the prefix is stripped to
        // give "/config/item". For a detached element the path starts at its topmost ancestor and
        // is left as built.
        VerifyDocumentLoaded();

        var sb = new StringBuilder();

        for( XmlNode node = element; node != null; node = node.ParentNode )
            sb.Insert(0, "/" + node.Name);

        string s = sb.ToString();
        return s.StartsWith("/#document/") ? s.Remove(0, "/#document".Length) : s;
    }


    /// <returns>Can be <see langword="null"/>.</returns>
    /// <exception cref="EXmlConfiguration"/>
    protected XmlNode GetCurrentElement()
    {
        // Unlike CurrentElement, returns null instead of throwing when no cursor is set.
        VerifyDocumentLoaded();
        return _currentElement;
    }


    /// <summary>Adds root element <see cref="XmlElement.Name"/> to must-be path starting from '/'.</summary>
    protected string NormalizeElementPath(string elementPath)
    {
        VerifyDocumentLoaded();
        // A relative path gets the root name put in front: "section/item" under root "config"
        // becomes "/config/section/item". A path that starts with '/' is used unchanged, so it
        // must include the root name itself.
        return elementPath.StartsWith("/") ? elementPath : string.Format("/{0}/{1}", DocumentElement.Name, elementPath);
    }


    /// <summary>Tells whether <paramref name="name"/> attribute exists (has its value).</summary>
    /// <param name="name">Name (qualified name) of attribute.</param>
    /// <exception cref="EXmlConfiguration"/>
    protected bool HasAttribute(string name) => AttributeValueN(name) != null;


    /// <param name="name"><see cref="XmlAttribute.Name"/> (qualified name) of attribute.</param>
    /// <returns>Can be <see langword="null"/>.</returns>
    /// <exception cref="EXmlConfiguration"/>
    protected string AttributeValueN(string name) => CurrentElement.Attributes[name]?.Value;


    /// <returns>Can be <see langword="empty"/> for mandatory attribute. Can't be <see langword="null"/>.</returns>
    [strict_result]
    protected string StrictAttributeValue(string name) => StrictAttributeValueOf(CurrentElement.Attributes, name);


    /// <summary>Creates new attribute with <paramref name="value"/> if it does not exists, or changes value of existed attribute.</summary>
    /// <returns><paramref name="value"/>.</returns>
    /// <exception cref="EXmlConfiguration"/>
    protected string SetAttributeValue(string name, string value)
    {
        // Goes through CurrentElement, so a selected element is required; an existing attribute is
        // overwritten.
        CurrentElement.SetAttribute(name, value);
        return value;
    }


    /// <returns><paramref name="value"/>.</returns>
    /// <exception cref="EXmlConfiguration"/>
    /// <remarks>If <paramref name="value"/> is <see langword="null"/>, then attribute is removed from element. Calls <see cref="SetAttributeValue"/> otherwise.</remarks>
    protected string SetAttributeValueAddRemove(string name, string value)
    {
        // The else clause nearest the end of the method pairs with value != null, and the one
        // inside pairs with HasAttribute, so a null value takes the removal branch.
        if( value != null )
            if( HasAttribute(name) )
                SetAttributeValue(name, value);
            else
            {
                // A missing attribute is created from the document and appended to the current
                // element's collection.
                var a = Document.CreateAttribute(name);
                a.Value = value;
                CurrentElement.Attributes.Append(a);
            }
        else
            RemoveAttribute(name, true);

        // Returns the value even when it is null and the attribute was removed.
        return value;
    }


    /// <summary>Changes current element to root element of document.</summary>
    /// <returns>Document element.</returns>
    /// <exception cref="EXmlConfiguration"/>
    protected XmlElement SelectDocumentElement() => CurrentElement = Document.DocumentElement.NN();


    /// <summary>Changes current element to specified element.</summary>
    /// <returns><paramref name="element"/>.</returns>
    /// <exception cref="EXmlConfiguration"/>
    protected XmlElement SetCurentElement(XmlElement element) => CurrentElement = element;


    /// <summary>Resets current element out this document at all. As it was when the document has been just loaded.</summary>
    /// <exception cref="EXmlConfiguration"/>
    protected void ResetCurentElement()
    {
        // Once reset, CurrentElement throws until SelectDocumentElement, SetCurentElement or a
        // successful navigation sets the cursor again.
        VerifyDocumentLoaded();
        _currentElement = null;
    }


    /// <exception cref="EXmlConfiguration">
    /// A XML element of specified path has not been found.
    /// <inheritdoc cref="TryNavigateTo"/>
    /// </exception>
    protected XmlElement NavigateTo(string elementPath)
    {
        // TryNavigateTo normalizes the path on its own; it is normalized again here only for the
        // message, which carries the file line but no element path.
        if( !TryNavigateTo(elementPath) )
            throw CreateExceptionWithFile(local.T(rc.XmlConfigurationBase._XML_element_path_is_not_found_0, "Не найден путь к XML-элементу: “{0}”."), NormalizeElementPath(elementPath));

        return CurrentElement;
    }


    /// <returns><c>true</c> if specified element path has been found, and becomes current element. <c>false</c> otherwise.</returns>
    /// <exception cref="EArgument"><paramref name="elementPath"/> does not point to an element</exception>
    /// <exception cref="EXmlConfiguration"/>
    protected bool TryNavigateTo(string elementPath)
    {
        // XPath can be used here, but a path must be exact, without //, etc.

        elementPath = NormalizeElementPath(elementPath);

        // Every '/' becomes "/x:", qualifying each step with the schema namespace; "/config/item"
        // turns into "/x:config/x:item". All other characters are copied as they are.
        var xpathExpr = new StringBuilder();

        foreach( var c in elementPath )
            if( c == '/' )
                xpathExpr.Append("/x:");
            else
                xpathExpr.Append(c);

        // SelectSingleNode returns the first match in document order, so among siblings with the
        // same name the first one is selected.
        var node = Document.SelectSingleNode(xpathExpr.ToString(), NamespaceManager);

        if( node == null )
            return false;

        // A match that is not an element raises an argument error and leaves the cursor unchanged.
        if( node is not XmlElement element )
            throw e_argument.New(local.T(rc.XmlConfigurationBase._Incorrect_path_for_navigation_0__Path_to_XML_element_was_expected, "Некорректный путь навигации: “{0}”.\nОжидался маршрут к элементу XML."), elementPath);

        CurrentElement = element;
        return true;
    }


    /// <remarks><b>Immediate selection.</b></remarks>
    /// <exception cref="EXmlConfiguration"/>
    protected XmlNode[] GetChildElements()
    {
        // Lists only the direct children of the current element that are element nodes; text,
        // comments and other node types are skipped.
        return GetChildElementList().ToArray();
    }


    /// <remarks><b>Immediate selection.</b></remarks>
    protected static XmlNode[] GetChildElements(XmlNode node)
    {
        return GetChildElementList(node).ToArray();
    }


    /// <remarks><b>Immediate selection.</b></remarks>
    /// <exception cref="EXmlConfiguration"/>
    protected List<XmlNode> GetChildElementList()
    {
        return GetChildElementList(CurrentElement);
    }


    /// <remarks><b>Immediate selection.</b></remarks>
    protected static List<XmlNode> GetChildElementList(XmlNode node)
    {
        // Filters ChildNodes by NodeType, so an empty list comes back for a node with no element
        // children.
        var lis = new List<XmlNode>();
        
        foreach( var n in node.ChildNodes.OfType<XmlNode>() )
            if( n.NodeType == XmlNodeType.Element )
                lis.Add(n);

        return lis;
    }


    /// <summary>
    /// True from load until UnloadDocument; every Verify check rests on this.
    /// </summary>
    protected bool IsDocumentLoaded => _document != null;

    /// <summary>
    /// Checks that a document is loaded before reading the stored path.
    /// </summary>
    protected string FilePath
    {
        get
        {
            VerifyDocumentLoaded();
            return prop_check.Initialized(_filePath, GetType(), nameof(FilePath));
        }
    }


    /// <summary>
    /// The N-suffixed properties return the raw field with no checks and may be null.
    /// </summary>
    protected string FilePathN => _filePath;


    protected string FileFullPath
    {
        get
        {
            VerifyDocumentLoaded();
            return prop_check.Initialized(_fileFullPath, GetType(), nameof(FileFullPath));
        }
    }


    protected string FileFullPathN => _fileFullPath;


    /// <summary>
    /// Namespace given to every element made by CreateElement and required on the root at load.
    /// </summary>
    protected string TargetNamespace => Schema.TargetNamespace;


    /// <summary>XML-schema of this configuration.</summary>
    protected XmlSchema Schema { get; private set; }


    /// <summary>
    /// Holds the "x" prefix binding made at load.
    /// </summary>
    protected XmlNamespaceManager NamespaceManager
    {
        get
        {
            VerifyDocumentLoaded();
            return _namespaceManager.NN();
        }
    }


    /// <exception cref="EXmlConfiguration"/>
    protected XmlElement CurrentElement
    {
        // The getter needs a loaded document and a selected cursor; the private setter needs only
        // a loaded document and accepts null.
        get
        {
            VerifyCurrentElementSelected();
            return _currentElement.NN();
        }

        private set
        {
            VerifyDocumentLoaded();
            _currentElement = value;
        }
    }


    /// <summary>
    /// Raw cursor, no checks; null when none is selected.
    /// </summary>
    protected XmlElement CurrentElementN => _currentElement;


    /// <exception cref="EXmlConfiguration"/>
    protected string CurrentElementPath => GetElementPath(CurrentElement);


    /// <exception cref="EXmlConfiguration"/>
    protected bool IsCurrentElementSelected => GetCurrentElement() != null;


    /// <exception cref="EXmlConfiguration"/>
    protected XmlDocument Document
    {
        // Checks that a document is loaded before returning it.
        get
        {
            VerifyDocumentLoaded();
            return _document.NN();
        }
    }


    /// <summary>
    /// Raw document, no checks; null when nothing is loaded.
    /// </summary>
    protected XmlDocument DocumentN => _document;


    /// <exception cref="EXmlConfiguration"/>
    protected XmlElement DocumentElement => Document.DocumentElement.NN();


    /// <exception cref="EXmlConfiguration"/>
    protected XmlAttributeCollection Attributes => CurrentElement.Attributes;


    /// <summary>Creates XML document configuration with XML-schema.</summary>
    protected XmlConfigurationBase(string schemaText)
    {
        // The schema is parsed once per instance; with a null handler, XmlSchema.Read throws on an
        // invalid schema instead of returning.
        using var reader = new StringReader(schemaText);
        Schema = XmlSchema.Read(reader, null) ?? throw new EUnexpected("Successfully read XML-schema is unexpectedly null.");
    }


    /// <summary>Creates memberwise new object and do not change its <see cref="IsDocumentLoaded"/> state (there is no access to private storage fields of any other <see cref="XmlConfigurationBase"/>).</summary>
    /// <param name="cloneDocument">
    /// <c>true</c> - make a copy of the document, if it is loaded.
    /// <inheritdoc cref="LoadDocumentFromText"/>
    /// </param>
    protected virtual XmlConfigurationBase Duplicate(bool cloneDocument = true)
    {
        // MemberwiseClone copies references, so without cloning the copy shares the XmlDocument,
        // namespace manager and cursor with the original. With cloning, reloading from InnerXml
        // gives the copy its own validated document, puts its cursor on the root and clears its
        // file paths, while the Schema reference stays shared.
        var newObj = (XmlConfigurationBase)MemberwiseClone();

        if( cloneDocument && IsDocumentLoaded )
            newObj.LoadDocumentFromText(Document.InnerXml);

        return newObj;
    }


    /// <summary>
    /// Nested type deriving from the generated resource class; it declares only an empty
    /// constructor.
    /// </summary>
    class RC : rc.XmlConfigurationBase
    {
        public RC()
        {
        }
    }
}
