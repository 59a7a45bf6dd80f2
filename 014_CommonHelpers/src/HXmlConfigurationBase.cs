/*
 * Base for XML configuration files. It loads a document from a file, a string or a TextReader with
 * XmlResolver set to null, keeps the file path, current element and namespace manager, and saves
 * with indentation in UTF-8 without a BOM. Errors flow from CreateException* to
 * ProvideErrorMessage*, which add FilePath and the current or a given element path, and then to
 * the Compose* builders that put labelled file, path and attribute parts before the message. Each
 * load clears the current element and namespace manager, so an element must be selected again
 * before attribute or child access.
 */
using System.Xml.Schema;

namespace CommonHelpers;

public abstract partial class HXmlConfigurationBase
{
    /// <summary>
    /// The WithFile forms name only the file; the WithPath forms use CurrentElementPath and so need
    /// a selected element; the WithExplicitPath forms take the path from the caller.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithFile(string message)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithFile(message));
    }

    protected internal HXmlConfigurationException CreateExceptionWithFile(string messageFmt, params object[] parameters)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithFile(messageFmt, parameters));
    }

    protected internal HXmlConfigurationException CreateExceptionWithPath(string message)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithPath(message));
    }

    protected internal HXmlConfigurationException CreateExceptionWithPath(string messageFmt, params object[] parameters)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithPath(messageFmt, parameters));
    }

    protected internal HXmlConfigurationException CreateExceptionWithPathAndAttribute(string attributeName, string message)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithPathAndAttribute(attributeName, message));
    }

    protected internal HXmlConfigurationException CreateExceptionWithPathAndAttribute(string attributeName, string messageFmt, params object[] parameters)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithPathAndAttribute(attributeName, messageFmt, parameters));
    }

    protected internal HXmlConfigurationException CreateExceptionWithExplicitPath(string elementPath, string message)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithExplicitPath(elementPath, message));
    }

    protected internal HXmlConfigurationException CreateExceptionWithExplicitPath(string elementPath, string messageFmt, params object[] parameters)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithExplicitPath(elementPath, messageFmt, parameters));
    }

    protected internal HXmlConfigurationException CreateExceptionWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithExplicitPathAndAttribute(elementPath, attributeName, message));
    }

    protected internal HXmlConfigurationException CreateExceptionWithExplicitPathAndAttribute(string elementPath, string attributeName, string messageFmt, params object[] parameters)
    {
        return HXmlConfigExceptionCreator.Create(ProvideErrorMessageWithExplicitPathAndAttribute(elementPath, attributeName, messageFmt, parameters));
    }

    protected void VerifyDocumentLoaded()
    {
        if (!IsDocumentLoaded) throw CreateExceptionWithFile(Verbose.DOCUMENT_WAS_NOT_LOADED_TO_XML_CONFIGURATION);
    }

    protected void VerifyCurrentElementSelected()
    {
        if (!IsCurrentElementSelected) throw CreateExceptionWithFile(Verbose.CURRENT_ELEMENT_IS_NOT_SELECTED_FOR_XML_CONFIGURATION);
    }

    /// <summary>
    /// Requires a loaded document and a selected element, and checks only that element's direct
    /// child elements: the first child outside TargetNamespace throws, and deeper descendants are
    /// not examined.
    /// </summary>
    protected void ValidateDocument()
    {
        VerifyDocumentLoaded();
        VerifyCurrentElementSelected();

        string targetNamespace = TargetNamespace;
        foreach (var node in GetChildElements()){
            var element = (XmlElement)node;

            #region Verify Element's Namespace

            string elementNamespace = element.NamespaceURI;
            if (elementNamespace != targetNamespace) throw CreateExceptionWithFile(Verbose.ELEMENT_OF_XML_DOCUMENT_MUST_BELONG_TO_THE_FOLLOWING_NAMESPACE_0, targetNamespace);

            #endregion
        }
    }

    protected string ProvideErrorMessageWithFile(string message)
    {
        return ComposeErrorMessageWithFile(FilePath, message);
    }

    protected string ProvideErrorMessageWithFile(string messageFmt, params object[] parameters)
    {
        return ComposeErrorMessageWithFile(FilePath, messageFmt, parameters);
    }

    /// <summary>
    /// CurrentElementPath is built from CurrentElement, so this needs a selected element.
    /// </summary>
    protected string ProvideErrorMessageWithPath(string message)
    {
        return ComposeErrorMessageWithPath(FilePath, CurrentElementPath, message);
    }

    protected string ProvideErrorMessageWithPath(string messageFmt, params object[] parameters)
    {
        return ComposeErrorMessageWithPath(FilePath, CurrentElementPath, messageFmt, parameters);
    }

    protected string ProvideErrorMessageWithPathAndAttribute(string attributeName, string message)
    {
        return ComposeErrorMessageWithPathAndAttribute(FilePath, CurrentElementPath, attributeName, message);
    }

    protected string ProvideErrorMessageWithPathAndAttribute(string attributeName, string messageFmt, params object[] parameters)
    {
        return ComposeErrorMessageWithPathAndAttribute(FilePath, CurrentElementPath, attributeName, messageFmt, parameters);
    }

    protected string ProvideErrorMessageWithExplicitPath(string elementPath, string message)
    {
        return ComposeErrorMessageWithPath(FilePath, elementPath, message);
    }

    protected string ProvideErrorMessageWithExplicitPath(string elementPath, string messageFmt, params object[] parameters)
    {
        return ComposeErrorMessageWithPath(FilePath, elementPath, messageFmt, parameters);
    }

    protected string ProvideErrorMessageWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
    {
        return ComposeErrorMessageWithPathAndAttribute(FilePath, elementPath, attributeName, message);
    }

    protected string ProvideErrorMessageWithExplicitPathAndAttribute(string elementPath, string attributeName, string messageFmt, params object[] parameters)
    {
        return ComposeErrorMessageWithPathAndAttribute(FilePath, elementPath, attributeName, messageFmt, parameters);
    }

    protected static string ComposeErrorMessageWithFile([HOptional] string? filePath, string message)
    {
        // The message follows the Verbose.File label with the path added by InQuotes, then ': ';
        // the path may be null.
        return Verbose.File.InQuotes(filePath) + ": " + message;
    }

    protected static string ComposeErrorMessageWithFile([HOptional] string? filePath, string messageFmt, params object[] parameters)
    {
        return Verbose.File.InQuotes(filePath) + ": " + messageFmt.FormatWith(parameters);
    }

    protected static string ComposeErrorMessageWithPath([HOptional] string? filePath, string elementPath, string message)
    {
        // Parts are joined with ', ' before the final ': ', and the element path goes through
        // NormalizeNull first.
        return Verbose.File.InQuotes(filePath) + ", " + Verbose.Element_path.InQuotes(elementPath.NormalizeNull()) + ": " + message;
    }

    protected static string ComposeErrorMessageWithPath([HOptional] string? filePath, string elementPath, string messageFmt, params object[] parameters)
    {
        return Verbose.File.InQuotes(filePath) + ", " + Verbose.Element_path.InQuotes(elementPath.NormalizeNull()) + ": " + messageFmt.FormatWith(parameters);
    }

    protected string ComposeErrorMessageWithPathAndAttribute([HOptional] string? filePath, string elementPath, string attributeName, string message)
    {
        // Adds the labelled attribute name as a third part before ': '.
        return Verbose.File.InQuotes(filePath) + ", " + Verbose.Element_path.InQuotes(elementPath.NormalizeNull()) + ", " + Verbose.Attribute.InQuotes(attributeName) + ": " + message;
    }

    protected string ComposeErrorMessageWithPathAndAttribute([HOptional] string? filePath, string elementPath, string attributeName, string messageFmt, params object[] parameters)
    {
        return Verbose.File.InQuotes(filePath) + ", " + Verbose.Element_path.InQuotes(elementPath.NormalizeNull()) + ", " + Verbose.Attribute.InQuotes(attributeName) + ": " + messageFmt.FormatWith(parameters);
    }

    /// <summary>
    /// MakeSchema runs first, then state is reset on a fresh XmlDocument whose XmlResolver is null,
    /// so external resources are not fetched while loading.
    /// </summary>
    protected void LoadDocument(string filePath)
    {
        MakeSchema();

        _document = new XmlDocument();
        _document.XmlResolver = null!;
        _currentElement = null!;
        _namespaceManager = null;
        _isCurrentRootElement = false;

        #region Read Config File

        _document.Load(filePath);

        #endregion

        // The path is recorded only after Load returns, with subdirectory symbols collapsed and
        // the extended-path prefix dropped.
        _filePath = Paths.Paths.DropExtendedPathPrefix(HPath.CollapseSubdirSymbols(filePath));
    }

    protected void LoadDocumentFromText(string xml)
    {
        MakeSchema();

        _document = new XmlDocument();
        _document.XmlResolver = null!;
        _currentElement = null!;
        _namespaceManager = null;
        _isCurrentRootElement = false;

        #region Read Config Xml

        _document.LoadXml(xml);

        #endregion

        // A document read from text has no file path, so SaveDocument() without a path throws
        // until SetFilePath or SaveDocument(path) supplies one.
        _filePath = null;
    }

    protected void LoadDocumentWithReader(TextReader input)
    {
        MakeSchema();

        _document = new XmlDocument();
        _currentElement = null!;
        _namespaceManager = null;
        _isCurrentRootElement = false;

        #region Read Config File

        // The resolver is nulled on both the reader and the document before loading; the reader is
        // closed after Load returns.
        XmlTextReader configReader = new(input);
        configReader.XmlResolver = null!;
        _document.XmlResolver = null!;
        _document.Load(configReader);
        configReader.Close();

        #endregion

        _filePath = null;
    }

    protected void UnloadDocument()
    {
        _filePath = null;
        _document = null!;
        _currentElement = null!;
        _namespaceManager = null;
        _isCurrentRootElement = false;
        // Also drops the schema, so TargetNamespace cannot be read again until the next load runs
        // MakeSchema.
        _schema = null!;
    }

    protected void SaveDocument()
    {
        VerifyDocumentLoaded();

        string? filePath = FilePath;
        // A document loaded from text or a reader, or after ResetFilePath, has no path and throws
        // here.
        if (filePath == null) throw CreateExceptionWithFile(Verbose.FILE_PATH_WAS_NOT_SET_FOR_DOCUMENT_SAVING_OF_XML_CONFIGURATION);

        SaveDocument(filePath);
    }

    protected void SaveDocument(string filePath)
    {
        SaveDocument(filePath, true);
    }

    protected void SaveDocument(string filePath, bool setFilePath)
    {
        VerifyDocumentLoaded();

        // The new path is recorded before writing, so it stays set even if the write throws.
        if (setFilePath) SetFilePath(filePath);

        #region Save Config File

        // Flush before Close pushes buffered output to the file.
        XmlTextWriter configWriter = new(filePath, TextOptions.UTF8noBOM) {
            // Format the file so it can be editable.
            Formatting = Formatting.Indented
        };
        _document.Save(configWriter);
        configWriter.Flush();
        configWriter.Close();

        #endregion
    }

    protected void SetFilePath(string filePath)
    {
        VerifyDocumentLoaded();
        // Normalized the same way as in LoadDocument.
        _filePath = Paths.Paths.DropExtendedPathPrefix(HPath.CollapseSubdirSymbols(filePath));
    }

    /// <summary>
    /// After this, SaveDocument() without a path throws.
    /// </summary>
    protected void ResetFilePath()
    {
        VerifyDocumentLoaded();
        _filePath = null;
    }
}
