using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace CommonHelpers
  {
  /// <summary>
  /// Provides XML-configuration base.
  /// </summary>
  public abstract class HXmlConfigurationBase
    {
    static HXmlConfigurationBase()
      {
      CommonHelpers_Plus.Access();
      }

    #region private fields

    private readonly XmlSchema _Schema_;
    private XmlDocument _Document_;
    private XmlNamespaceManager _NamespaceManager_;
    private XmlElement _CurrentElement_;
    private HXmlAttributeValueCollection _CurrentAttributeValues_;
    private string _FilePath_;
    private string _FileFullPath_;

    #endregion

    #region protected methods

    /// <summary>
    /// Creates an exception with the specified message and with the current file info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithFile(string message)
      {
      return new HXmlConfigurationException(ProvideErrorMessageWithFile(message));
      }

    /// <summary>
    /// Creates an exception with the specified message format and with the current file info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithFile(string messageFmt, params object[] parameters)
      {
      return CreateExceptionWithFile(string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Creates an exception with the specified message and with the current path info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithPath(string message)
      {
      return new HXmlConfigurationException(ProvideErrorMessageWithPath(message));
      }

    /// <summary>
    /// Creates an exception with the specified message format and with the current path info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithPath(string messageFmt, params object[] parameters)
      {
      return CreateExceptionWithPath(string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Creates an exception with the specified message and with the current path and attribute info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithPathAndAttribute(string attributeName, string message)
      {
      return new HXmlConfigurationException(ProvideErrorMessageWithPathAndAttribute(attributeName, message));
      }

    /// <summary>
    /// Creates an exception with the specified message format and with the current path and attribute info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithPathAndAttribute(string attributeName, string messageFmt, params object[] parameters)
      {
      return CreateExceptionWithPathAndAttribute(attributeName, string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Creates an exception with the specified message, element path and with the current file info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithExplicitPath(string elementPath, string message)
      {
      return new HXmlConfigurationException(ProvideErrorMessageWithExplicitPath(elementPath, message));
      }

    /// <summary>
    /// Creates an exception with the specified message format, element path and with the current file info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithExplicitPath(string elementPath, string messageFmt, params object[] parameters)
      {
      return CreateExceptionWithExplicitPath(elementPath, string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Creates an exception with the specified message, element path, attribute info and with the current file info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
      {
      return new HXmlConfigurationException(ProvideErrorMessageWithExplicitPathAndAttribute(elementPath, attributeName, message));
      }

    /// <summary>
    /// Creates an exception with the specified message format, element path, attribute info and with the current file info.
    /// </summary>
    protected internal HXmlConfigurationException CreateExceptionWithExplicitPathAndAttribute(string elementPath, string attributeName, string messageFmt, params object[] parameters)
      {
      return CreateExceptionWithExplicitPathAndAttribute(elementPath, attributeName, string.Format(messageFmt, parameters));
      }
    #endregion

    #region private methods

    #region error messsages provisioning

    // Throws on schema validation errors and warnings.
    private static void ValidateSchema_Handler(object sender, ValidationEventArgs e)
      {
      // Warnings are treated as errors, so any schema validation warning also makes validation
      // fail.
      if(HOps.IsOneOf(e.Severity, XmlSeverityType.Error, XmlSeverityType.Warning))
        throw new XmlSchemaValidationException(e.Message);
      }
 
    #endregion

    #region error messages composing
    // Composes error message with the specified file path, path and attribute info.
    protected static string ComposeErrorMessageWithFile([HOptional] string filePath, string message)
      {
      // With a null file path the message is returned unchanged, so text loaded from a reader
      // produces messages without a file line. Example: "Bad value" with "C:\a.xml" becomes "Bad
      // value\nFile: \"C:\a.xml\"."
      return filePath != null ? string.Format("{0}\n" + Verbose.File + ": \"{1}\".", message, filePath) : message;
      }
    // Composes error message with the specified file path, path and attribute info.
    protected static string ComposeErrorMessageWithFile([HOptional] string filePath, string messageFmt, params object[] parameters)
      {
      return ComposeErrorMessageWithFile(filePath, string.Format(messageFmt, parameters));
      }

    // Composes error message with the specified file path, path and attribute info.
    protected static string ComposeErrorMessageWithPath([HOptional] string filePath, string elementPath, string message)
      {
      // The element path line comes before the file line; attribute messages add the attribute
      // line first, giving the order message, attribute, element path, file.
      return ComposeErrorMessageWithFile(filePath, string.Format("{0}\n" + Verbose.Element_path + ": \"{1}\".", message, elementPath));
      }

    // Composes error message with the specified file path, path and attribute info.
    protected static string ComposeErrorMessageWithPath([HOptional] string filePath, string elementPath, string messageFmt, params object[] parameters)
      {
      return ComposeErrorMessageWithPath(filePath, elementPath, string.Format(messageFmt, parameters));
      }

    // Composes error message with the specified file path, path and attribute info.
    protected string ComposeErrorMessageWithPathAndAttribute([HOptional] string filePath, string elementPath, string attributeName, string message)
      {
      // Requires a selected element even when elementPath is given explicitly, so attribute
      // messages throw InvalidOperationException while no element is selected.
      VerifyCurrentElementSelected();
      return ComposeErrorMessageWithPath(filePath, elementPath, string.Format("{0}\n" + Verbose.Attribute + ": \"{1}\".", message, attributeName));
      }

    // Composes error message with the specified file path, path and attribute info.
    protected string ComposeErrorMessageWithPathAndAttribute([HOptional] string filePath, string elementPath, string attributeName, string messageFmt, params object[] parameters)
      {
      return ComposeErrorMessageWithPathAndAttribute(filePath, elementPath, attributeName, string.Format(messageFmt, parameters));
      }
    #endregion

    #region low-level manipulations of attribute and its value
    // Removes the specified attribute. Optionally throws exception of type HObjectNotFoundException if the attribute doesn't exist.
    private bool RemoveAttribute(string name, bool ignoreNotFoundError)
      {
      HArgChecking.VerifyNotNull(name);
      VerifyCurrentElementSelected();

      try
        {
        XmlAttribute attribute = CurrentElement.GetAttributeNode(name);
        if(attribute == null)
          {
          // With ignoreNotFoundError a missing attribute returns false instead of throwing; it
          // returns true only when an attribute was actually removed.
          if(ignoreNotFoundError)
            return false;
          throw new HObjectNotFoundException(ProvideErrorMessageWithFile(Verbose.ATTRIBUTE_NOT_FOUND_0, name));
          }
        CurrentElement.RemoveAttributeNode(attribute);
        // The cached attribute value collection is a read-only snapshot of the attributes, so it
        // has to be rebuilt after every attribute change.
        UpdateAttributeValueCollection();
        }
      catch(Exception e)
        {
        // Every failure, including the not-found case, is rewrapped with the current element path;
        // a not-found failure keeps its HObjectNotFoundException type so callers can still catch
        // it by type.
        HXmlConfigurationException exception = CreateExceptionWithPath(e.Message);
        if(e is HObjectNotFoundException)
          throw new HObjectNotFoundException(exception.Message);
        throw exception;
        }
      return true;
      }
    #endregion

    // Verifies, that the current element is currently selected.
    protected void VerifyCurrentElementSelected()
      {
      VerifyDocumentLoaded();
      if(_CurrentElement_ == null)
        throw new InvalidOperationException(ProvideErrorMessageWithFile(Verbose.CURRENT_ELEMENT_IS_NOT_SELECTED_FOR_XML_CONFIGURATION));
      }


    // Loads the document into XML-configuration.
    private void LoadDocumentEx([HOptional] string filePath, [HOptional] TextReader input)
      {
      // Exactly one source must be given: both null fails the null checks, both non-null is
      // rejected as an incorrect argument combination.
      if(filePath == null)
        HArgChecking.VerifyNotNull(input);
      if(input == null)
        HArgChecking.VerifyNotNull(filePath);
      if(filePath != null && input != null)
        throw HArgChecking.ArgumentException_IncorrectArguments;

      // Clears all previous state first, so that nothing from the old document, such as the
      // current element or the file path, survives into the new one.
      UnloadDocument();

      XmlSchemaSet schemaSet = new XmlSchemaSet();
      // A new schema set is built for every load, with the single schema of this configuration.
      schemaSet.Add(Schema);
      XmlReaderSettings settings = new XmlReaderSettings();
      settings.ValidationType = ValidationType.Schema;
      settings.Schemas = schemaSet;
      XmlDocument document = new XmlDocument();
      XmlNamespaceManager namespaceMgr;

      string fullFilePath = null;
      try
        {
        if(filePath != null)
          fullFilePath = Path.GetFullPath(filePath);
        // Exactly one of filePath and input is non-null here. The validating reader throws on
        // schema errors while the document loads, so an invalid file never replaces the current
        // document.
        using(XmlReader reader = input == null? XmlReader.Create(fullFilePath, settings) : XmlReader.Create(input, settings))
          document.Load(reader);

        // Schema validation alone does not reject a root element in a foreign namespace when the
        // schema does not cover it, so the namespace of the root is checked explicitly. Navigation
        // also relies on it, since every XPath step is bound to the target namespace.
        if(document.DocumentElement.NamespaceURI != Schema.TargetNamespace)
          throw HXmlConfigExceptionCreator.Create(Verbose.ELEMENT_OF_XML_DOCUMENT_MUST_BELONG_TO_THE_FOLLOWING_NAMESPACE_0, Schema.TargetNamespace);

        namespaceMgr = new XmlNamespaceManager(document.NameTable);
        // The prefix "x" is the one TryNavigateTo writes before every path step; changing one
        // without the other breaks navigation.
        namespaceMgr.AddNamespace("x", Schema.TargetNamespace);
        }
      catch(Exception e)
        {
        // A missing file is rethrown as FileNotFoundException, so callers can tell it apart from a
        // malformed or invalid document; every other failure is wrapped with the file path added.
        if(e is FileNotFoundException)
          throw;
        // The full path is used when it was computed; if Path.GetFullPath itself failed, the path
        // as given is reported instead. For reader input both are null and the message carries no
        // file line.
        throw new HXmlConfigurationException(ComposeErrorMessageWithFile(fullFilePath == null ? filePath : fullFilePath, e.Message));
        }
      // Loading from a reader leaves the file path null, because UnloadDocument already cleared
      // it; a later SaveDocument() without an argument then fails until SetFilePath is called.
      if(filePath != null)
        {
        _FilePath_ = filePath;
        _FileFullPath_ = fullFilePath;
        }
      // The new state is assigned only after everything above succeeded. Note that UnloadDocument
      // ran before the load started, so a failed load still leaves the instance with no document.
      _CurrentElement_ = SetCurentElementPrepareValueCollection(document.DocumentElement);
      _NamespaceManager_ = namespaceMgr;
      _Document_ = document;
      }

    private void UpdateAttributeValueCollection()
      {
      // With no element selected the collection is null, matching the element.
      _CurrentAttributeValues_ = _CurrentElement_ == null? null :GetAttributeValues(_CurrentElement_, true);
      }

    #endregion

    #region protected properties

    /// <summary>
    /// Gets boolean value that indicates if the document was loaded.
    /// </summary>
    protected bool IsDocumentLoaded => _Document_ != null;

    /// <summary>
    /// Gets file path of the XML-configuration represented by this instance if it was set via LoadDocument() or SaveDocument() calls.
    /// Throws InvalidOperationException if the document was not loaded or file path was not set.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected string FilePath
      {
      get
        {
        VerifyDocumentLoaded();
        return _FilePath_;
        }
      }

    /// <summary>
    /// Gets normalized file path of the XML-configuration represented by this instance if it was set via LoadDocument() or SaveDocument() calls.
    /// Throws InvalidOperationException if the document was not loaded or file path was not set.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected string FileFullPath
      {
      get
        {
        VerifyDocumentLoaded();
        return _FileFullPath_;
        }
      }

    /// <summary>
    /// Gets a value of target namespace of the XML-schema defining document structure. If the document was loaded then guaranteed does not throw HNullValueException.
    /// </summary>
    protected string TargetNamespace => Schema.TargetNamespace;

    /// <summary>
    /// Gets XML-schema defining document structure.
    /// </summary>
    protected XmlSchema Schema => _Schema_;

    /// <summary>
    /// Gets namespace manager.
    /// Throws InvalidOperationException if the document had not been loaded yet.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected XmlNamespaceManager NamespaceManager
      {
      get
        {
        VerifyDocumentLoaded();
        return _NamespaceManager_;
        }
      }

    /// <summary>
    /// Gets or sets current element represented by this instance.
    /// Throws InvalidOperationException on an attempt to get current element if it had not been set yet.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// Throws HNullValueException on an attempt to set current element to null.
    /// </summary>
    [HNotNull]
    protected XmlElement CurrentElement
      {
      get
        {
        VerifyCurrentElementSelected();
        return _CurrentElement_;
        }
      // Null is rejected here; use ResetCurentElement to clear the selection.
      set
        {
        if(value == null)
          throw new HNullValueException();
        VerifyDocumentLoaded();
        SetCurentElementPrepareValueCollection(value);
        }
      }

    /// <summary>
    /// Gets element path of the XML-element represented by this instance.
    /// Throws InvalidOperationException if the element was not selected.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected string CurrentElementPath => GetElementPath(CurrentElement);

    /// <summary>
    /// Gets boolean value that shows if current element is selected.
    /// Throws InvalidOperationException if the document is not loaded.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected bool IsCurrentElementSelected => GetCurrentElement() != null;

    /// <summary>
    /// Gets document represented by this instance.
    /// Throws InvalidOperationException if the document was not loaded yet.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected XmlDocument Document
      {
      get
        {
        VerifyDocumentLoaded();
        return _Document_;
        }
      }

    /// <summary>
    /// Gets collection of attributes of the current element.
    /// Throws InvalidOperationException if the current element is not selected.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected XmlAttributeCollection Attributes => CurrentElement.Attributes;

    /// <summary>
    /// Gets collection of attribute values defined in the current element.
    /// Throws InvalidOperationException if the current element is not selected.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected HSimpleDictionary<string, string> AttributeValues
      {
      get
        {
        VerifyCurrentElementSelected();
        return _CurrentAttributeValues_;
        }
      }

    #endregion

    #region protected constructor

    /// <summary>
    /// Constructs XML-configuration with the specified schema.
    /// Throws HNullArgumentException if the argument is null.
    /// </summary>
    protected HXmlConfigurationBase(string schemaText)
      {
      HArgChecking.VerifyNotNull(schemaText);
      // The schema text is parsed once here and reused for every load; a null validation handler
      // makes schema syntax errors throw from XmlSchema.Read.
      using(StringReader sr = new StringReader(schemaText))
        _Schema_ = XmlSchema.Read(sr, null);
      }
    #endregion

    #region protected methods
    /// <summary>
    /// Gets the complex path of the specified XML-element within knowledge of this XML-configuration instance.
    /// </summary>
    protected string GetElementPath(XmlElement element)
      {
      HArgChecking.VerifyNotNull(element);
      VerifyDocumentLoaded();
      StringBuilder sb = new StringBuilder();
      for(XmlNode node = element; node != null; node = node.ParentNode)
        sb.Insert(0, "/" + node.Name);
      string path = sb.ToString();
      // The walk up ParentNode reaches the XmlDocument node, whose Name is "#document", so the raw
      // path starts with "/#document/"; removing the first 10 characters strips "/#document" and
      // keeps the leading slash. Example: root "config" with child "db" gives
      // "/#document/config/db", returned as "/config/db". An element not attached to the document
      // has no such prefix and its path is returned unchanged.
      return path.StartsWith("/#document/") ? path.Remove(0, 10) : path;
      }

    /// <summary>
    /// Gets current element.
    /// Throws InvalidOperationException if the document had not been loaded yet.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected XmlNode GetCurrentElement()
      {
      VerifyDocumentLoaded();
      return _CurrentElement_;
      }

    /// <summary>
    /// Normalizes the specified element path and returns normalized path. Path must be specified in accordance with the path format, returned by GetElementPath() method.
    /// Throws InvalidOperationException if the document had not been loaded yet.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected string NormalizeElementPath(string elementPath)
      {
      HArgChecking.VerifyNotNull(elementPath);
      VerifyDocumentLoaded();

      // A path without a leading slash is taken as relative to the root element, so "db" becomes
      // "/config/db" when the root is named "config". A path that already starts with "/" is
      // returned unchanged, even if it names a different root.
      return elementPath.StartsWith("/") ? elementPath : $"/{Document.DocumentElement.Name}/{elementPath}";
      }

    /// <summary>
    /// Verifies, that the document is loaded.
    /// </summary>
    protected void VerifyDocumentLoaded()
      {
      if(!IsDocumentLoaded)
        throw new InvalidOperationException(Verbose.DOCUMENT_WAS_NOT_LOADED_TO_XML_CONFIGURATION);
      }

    /// <summary>
    /// Validates current document with XML-schema of this XML- configuration. Throws exception if failed.
    /// </summary>
    protected void ValidateDocument()
      {
      // The schema was attached to the document by the validating reader during load, so
      // validation after edits uses the same schema.
      Document.Validate(ValidateSchema_Handler);
      }

    /// <summary>
    /// Composes error message with the specified file path and info.
    /// </summary>
    protected string ProvideErrorMessageWithFile(string message)
      {
      return ComposeErrorMessageWithFile(FileFullPath, message);
      }

    /// <summary>
    /// Composes error message with the specified file path and info.
    /// </summary>
    protected string ProvideErrorMessageWithFile(string messageFmt, params object[] parameters)
      {
      return ProvideErrorMessageWithFile(string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Composes error message with the specified file path, path and info.
    /// </summary>
    protected string ProvideErrorMessageWithPath(string message)
      {
      return ComposeErrorMessageWithPath(FileFullPath, CurrentElementPath, message);
      }

    /// <summary>
    /// Composes error message with the specified file path, path and info.
    /// </summary>
    protected string ProvideErrorMessageWithPath(string messageFmt, params object[] parameters)
      {
      return ProvideErrorMessageWithPath(string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Composes error message with the specified file path, path and attribute info.
    /// </summary>
    protected string ProvideErrorMessageWithPathAndAttribute(string attributeName, string message)
      {
      return ComposeErrorMessageWithPathAndAttribute(FileFullPath, CurrentElementPath, attributeName, message);
      }

    /// <summary>
    /// Composes error message with the specified file path, path and attribute info.
    /// </summary>
    protected string ProvideErrorMessageWithPathAndAttribute(string attributeName, string messageFmt, params object[] parameters)
      {
      return ProvideErrorMessageWithPathAndAttribute(attributeName, string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Composes error message with the specified file path, path and attribute info.
    /// </summary>
    protected string ProvideErrorMessageWithExplicitPath(string elementPath, string message)
      {
      return ComposeErrorMessageWithPath(FileFullPath, elementPath, message);
      }

    /// <summary>
    /// Composes error message with the specified file path, path and attribute info.
    /// </summary>
    protected string ProvideErrorMessageWithExplicitPath(string elementPath, string messageFmt, params object[] parameters)
      {
      return ProvideErrorMessageWithExplicitPath(elementPath, string.Format(messageFmt, parameters));
      }

    /// <summary>
    /// Composes error message with the specified file path, path and attribute info.
    /// </summary>
    protected string ProvideErrorMessageWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
      {
      return ComposeErrorMessageWithPathAndAttribute(FileFullPath, elementPath, attributeName, message);
      }

    /// <summary>
    /// Composes error message with the specified file path, path and attribute info.
    /// </summary>
    protected string ProvideErrorMessageWithExplicitPathAndAttribute(string elementPath, string attributeName, string messageFmt, params object[] parameters)
      {
      return ProvideErrorMessageWithExplicitPathAndAttribute(elementPath, attributeName, string.Format(messageFmt, parameters));
      }

    #region Load and save document

    /// <summary>
    /// Loads document from the specified file.
    /// Throws HNullArgumentException if the argument equals null.
    /// </summary>
    protected void LoadDocument(string filePath)
      {
      HArgChecking.VerifyNotNull(filePath);
      LoadDocumentEx(filePath, null);
      }

    /// <summary>
    /// Loads document from the specified text.
    /// Throws HNullArgumentException if the argument equals null.
    /// </summary>
    protected void LoadDocumentFromText(string xml)
      {
      HArgChecking.VerifyNotNull(xml);
      LoadDocumentWithReader(new StringReader(xml));
      }

    /// <summary>
    /// Loads document from the specified input reader.
    /// Throws HNullArgumentException if the argument equals null.
    /// </summary>
    protected void LoadDocumentWithReader(TextReader input)
      {
      HArgChecking.VerifyNotNull(input);
      LoadDocumentEx(null, input);
      }

    /// <summary>
    /// Unloads document from XML-configuration.
    /// </summary>
    protected void UnloadDocument()
      {
      _Document_ = null;
      _CurrentElement_ = null;
      _CurrentAttributeValues_ = null;
      _NamespaceManager_ = null;
      _FilePath_ = _FileFullPath_ = null;
      }
    #endregion
    #region Save document

    /// <summary>
    /// Saves document into the file which path is set in the FilePath property.
    /// Throws InvalidOperationException if the document is not loaded, or file path was not set.
    /// Throws HXmlConfigurationException with the source error message if any exception happened while saving the document.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected void SaveDocument()
      {
      // The FilePath getter already throws InvalidOperationException when no document is loaded;
      // the null check then covers a document that was loaded from text or a reader.
      if(FilePath == null)
        throw new InvalidOperationException(Verbose.FILE_PATH_WAS_NOT_SET_FOR_DOCUMENT_SAVING_OF_XML_CONFIGURATION);
      SaveDocument(FileFullPath);
      }

    /// <summary>
    /// Saves document into the specified file path.
    /// Throws HNullArgumentException if the argument equals null.
    /// Throws InvalidOperationException if the document is not loaded.
    /// Throws HXmlConfigurationException with the source error message if any exception happened while saving the document.
    /// </summary>
    protected void SaveDocument(string filePath)
      {
      SaveDocument(filePath, false);
      }

    /// <summary>
    /// Saves document into the specified file path.
    /// Throws HNullArgumentException if the argument equals null.
    /// Throws InvalidOperationException if the document is not loaded.
    /// Throws HXmlConfigurationException with the source error message if any exception happened while saving the document.
    /// </summary>
    protected void SaveDocument(string filePath, bool setFilePath)
      {
      HArgChecking.VerifyNotNull(filePath);
      VerifyDocumentLoaded();

      string fullFilePath = null;
      try
        {
        fullFilePath = Path.GetFullPath(filePath);
        // The document is validated before it is written, so a document that edits made invalid
        // against the schema is never saved; the failure is wrapped in HXmlConfigurationException.
        ValidateDocument();
        Document.Save(fullFilePath);
        }
      catch(Exception e)
        {
        throw new HXmlConfigurationException(e.Message);
        }
      // The stored path changes only after a successful save, and only when setFilePath is true,
      // so SaveDocument(path) alone writes a copy without moving the instance to the new file.
      if(setFilePath)
        {
        _FilePath_ = filePath;
        _FileFullPath_ = fullFilePath;
        }
      }

    /// <summary>
    /// Sets file path for the document represented by this instance.
    /// Throws HNullArgumentException if the argument equals null.
    /// Throws InvalidOperationException if the document had not been loaded yet.
    /// It also means that RuntimeAssertFailure exception can be thrown on this property access.
    /// </summary>
    protected void SetFilePath(string filePath)
      {
      HArgChecking.VerifyNotNull(filePath);
      VerifyDocumentLoaded();
      string fullPath;
      try
        {
        fullPath = Path.GetFullPath(filePath);
        }
      catch(Exception e)
        {
        throw new HXmlConfigurationException(ComposeErrorMessageWithFile(filePath, e.Message));
        }
      _FilePath_ = filePath;
      _FileFullPath_ = fullPath;
      }

    /// <summary>
    /// Resets file path for the document represented by this instance.
    /// </summary>
    protected void ResetFilePath()
      {
      // Leaves the document loaded; only the saving target is cleared.
      _FilePath_ = _FileFullPath_ = null;
      }
    #endregion
    #region
    /// <summary>
    /// Duplicates this XmlConfiguration basic instance with all its fields. If cloneDocument is true then the document also duplicated and loaded into the clone instance by value.
    /// </summary>
    protected virtual HXmlConfigurationBase Duplicate(bool cloneDocument = true)
      {
      // MemberwiseClone shares the same XmlDocument and current element with the original. When
      // cloneDocument is true the clone reloads the document from its XML text, which gives it its
      // own copy and resets its current element to the root and its file path to null.
      HXmlConfigurationBase result = (HXmlConfigurationBase) MemberwiseClone();
      // The XML is reparsed and revalidated against the schema, so a document that no longer
      // validates makes the duplication throw.
      if(cloneDocument && IsDocumentLoaded)
        result.LoadDocumentFromText(Document.InnerXml);
      return result;
      }
    #endregion
    // Possibly changes current element with element, corresponding to the specified element path.
    protected XmlElement NavigateTo(string elementPath)
      {
      if(!TryNavigateTo(elementPath))
        throw CreateExceptionWithFile(Verbose.XML_ELEMENT_PATH_IS_NOT_FOUND_0, NormalizeElementPath(elementPath));
      return CurrentElement;
      }

    // Tryies to possibly change current element with element, corresponding to the specified element path.
    protected bool TryNavigateTo(string elementPath)
      {
      elementPath = NormalizeElementPath(elementPath);
      StringBuilder sb = new StringBuilder();
      // Every '/' becomes "/x:" so each step of the path is matched in the schema target
      // namespace, which was bound to the prefix "x" at load time. Example: "/config/db" becomes
      // "/x:config/x:db". Any other character, including predicates or axes, is copied unchanged,
      // so only simple element names get the prefix.
      foreach(var c in elementPath)
        {
        if(c == '/')
          sb.Append("/x:");
        else
          sb.Append(c);
        }
      XmlNode node = _Document_.SelectSingleNode(sb.ToString(), NamespaceManager);
      if(node == null)
        return false;
      // XPath can match attributes or text as well as elements, but only an element can become the
      // current element, so any other node type is rejected as an argument error rather than
      // reported as not found.
      if(!(node is XmlElement))
        throw HArgumentExceptionCreator.Create(Verbose.INCORRECT_PATH_FOR_NAVIGATION_0__PATH_TO_XML_ELEMENT_WAS_EXPECTED, elementPath);

      // Assigning through the CurrentElement setter rebuilds the cached attribute value
      // collection, so AttributeValues matches the new element.
      CurrentElement = (XmlElement) node;
      return true;
      }

    // Gets collection of attributes of the specified node.
    protected HXmlAttributeValueCollection GetAttributeValues(XmlNode node, bool asStrictReadOnly=true)
      {
      HArgChecking.VerifyNotNull(node);
      HXmlAttributeValueCollection result = new HXmlAttributeValueCollection(this);
      // The collection keys are attribute names as written, including any prefix.
      foreach(XmlAttribute attribute in node.Attributes)
        result.Add(attribute.Name, attribute.Value);
      if(asStrictReadOnly)
        result.MakeStrictReadonly();
      return result;
      }

    // Gets child node elements of the current node.
    protected XmlNode[] GetChildElements()
      {
      VerifyCurrentElementSelected();
      return GetChildElements(CurrentElement);
      }

    // Gets child node elements of the specified node.
    protected static XmlNode[] GetChildElements(XmlNode node)
      {
      // Only element children are returned, so text, comments and whitespace nodes are skipped.
      HArgChecking.VerifyNotNull(node);
      List<XmlNode> result = new List<XmlNode>();
      foreach(XmlNode child in node.ChildNodes)
        if(child.NodeType == XmlNodeType.Element)
          result.Add(child);
      return result.ToArray();
      }

    #region creatirn and removing elements and attributes
    /// <summary>
    /// Creates XML element with the given name.
    /// Throws InvalidOperationException if the document had not been loaded yet.
    /// </summary>
    protected XmlElement CreateElement(string name)
      {
      HArgChecking.VerifyNotNull(name);
      VerifyDocumentLoaded();

      try
        {
        // New elements are always created in the target namespace, so they can be found again by
        // the "x:" paths used in navigation.
        return Document.CreateElement(name, TargetNamespace);
        }
      catch(Exception e)
        {
        throw CreateExceptionWithFile(e.Message);
        }
      }

    /// <summary>
    /// Creates XML element with the given name and appends it to the current element childs.
    /// Throws InvalidOperationException if the document had not been loaded yet or current element is not selected.
    /// </summary>
    protected XmlElement CreateAndAppendElement(string name)
      {
      return (XmlElement) CurrentElement.AppendChild(CreateElement(name));
      }

    /// <summary>
    /// Removes the specified attribute. Throws HObjectNotFoundException if the attribute does not exist.
    /// </summary>
    protected void RemoveAttribute(string name)
      {
      RemoveAttribute(name, false);
      }
    #endregion

    #region element's paths
    /// <summary>
    /// Sets current element to the XML root element
    /// </summary>
    protected XmlElement SelectDocumentElement()
      {
      return CurrentElement = Document.DocumentElement;
      }

    /// <summary>
    /// Sets current element with the specified element (or does nothing if the element is null). Null is valid value for the specified argument.
    /// </summary>
    protected XmlElement SetCurentElement([HOptional] XmlElement element)
      {
      VerifyDocumentLoaded();
      return SetCurentElementPrepareValueCollection(element);
      }

    /// <summary>
    /// Resets current element to null.
    /// </summary>
    protected XmlElement ResetCurentElement()
      {
      return SetCurentElement(null);
      }

    // Sets current element with the specified element (or does nothing if the element is null), prepares attribute values from the current element. Null is valid value for the specified argument.
    private XmlElement SetCurentElementPrepareValueCollection([HOptional] XmlElement element)
      {
      // Both fields are cleared first, so a null element leaves no element selected, and the
      // collection and the element always change together.
      _CurrentAttributeValues_ = null;
      _CurrentElement_ = null;
      if(element != null)
        {
        // The collection is built before the element is assigned, so a failure while building it
        // leaves nothing selected rather than an element without its values.
        _CurrentAttributeValues_ = GetAttributeValues(element);
        _CurrentElement_ = element;
        }
      return element;
      }
    #endregion
    #region attribute values
    // Checks existence attribute with the specified name.
    protected bool HasAttribute(string name)
      {
      // An attribute with an empty value still counts as present, since only null means missing.
      return AttributeValueOrNull(name) != null;
      }

    /// <summary>
    /// Gets value of the attribute with the given name or null if the attribute does not exist.
    /// </summary>
    [HOptionalResult]
    protected string AttributeValueOrNull(string name)
      {
      HArgChecking.VerifyNotNull(name);
      // Looks up by qualified name only, so an attribute in a namespace must be named with its
      // prefix.
      XmlAttribute attribute = CurrentElement.Attributes[name];
      return attribute == null ? null : attribute.Value;
      }

    /// <summary>
    /// Sets value of the attribute with the given name. If the attribute does not exist then a new one is created.
    /// </summary>
    protected string SetAttributeValue(string name, [HOptional]string value)
      {
      HArgChecking.VerifyNotNull(name);

      // Creates the attribute when it is missing. The cached attribute value collection is
      // rebuilt here.
      CurrentElement.SetAttribute(name, value);
      UpdateAttributeValueCollection();
      return value;
      }

    /// <summary>
    /// Sets value of the attribute with the given name. If the attribute does not exist then a new one is created. If the value is specified a null then the attribute is removed.
    /// </summary>
    protected string SetAttributeValueAddRemove(string name, [HOptional]string value)
      {
      HArgChecking.VerifyNotNull(name);

      // A null value means remove, and a missing attribute is then quietly ignored.
      if(value == null)
        RemoveAttribute(name, true);
      else
        {
        // An existing attribute is updated through SetAttributeValue, which also rebuilds the
        // cached attribute value collection.
        if(HasAttribute(name))
          SetAttributeValue(name, value);
        else
          {
          // A new attribute is created without a namespace and appended, and then the cached
          // attribute value collection is rebuilt.
          XmlAttribute attribute = Document.CreateAttribute(name);
          attribute.Value = value;
          CurrentElement.Attributes.Append(attribute);
          UpdateAttributeValueCollection();
          }
        }
      return value;
      }
    #endregion
    #endregion

    #region localized messages
    /// <summary>
    /// Provides localized messages of XML-configuration.
    /// </summary>
    public static class Verbose
      {
      public static string File
        {
        get
          {
          // A resource string, when found, takes priority over the built-in English and Russian
          // texts; any other UI language without a resource ends in an assertion failure.
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "File";
            case HInCodeSupportedLanguage.Russian:
              return "Файл";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string Element_path
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "Element path";
            case HInCodeSupportedLanguage.Russian:
              return "Путь к элементу";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string Attribute
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "Attribute";
            case HInCodeSupportedLanguage.Russian:
              return "Атрибут";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string DOCUMENT_WAS_NOT_LOADED_TO_XML_CONFIGURATION
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "Document was not loaded to XML-configuration.";
            case HInCodeSupportedLanguage.Russian:
              return "Документ не был загружен в XML-конфигурацию.";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string CURRENT_ELEMENT_IS_NOT_SELECTED_FOR_XML_CONFIGURATION
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "Current element is not selected for XML-configuration.";
            case HInCodeSupportedLanguage.Russian:
              return "Текущий элемент не выбран для XML-конфигурации.";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string FILE_PATH_WAS_NOT_SET_FOR_DOCUMENT_SAVING_OF_XML_CONFIGURATION
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "File path was not set for document saving of XML-configuration.";
            case HInCodeSupportedLanguage.Russian:
              return "Файловый маршрут не был установлен для сохранения документа XML-конфигурации.";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string ELEMENT_OF_XML_DOCUMENT_MUST_BELONG_TO_THE_FOLLOWING_NAMESPACE_0
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "Element of XML document must belong to the following namespace: \"{0}\".";
            case HInCodeSupportedLanguage.Russian:
              return "Элемент документа XML должен принадлежать следующему пространству имён: \"{0}\".";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string XML_ATTRIBUTE_VALUE_NOT_FOUND_BY_NAME_0_ATTRIBUTE
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "XML attribute value not found by name: \"{0}\" (attribute).";
            case HInCodeSupportedLanguage.Russian:
              return "Значение атрибута XML по имени не найдено: \"{0}\" (атрибут).";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string XML_ELEMENT_PATH_IS_NOT_FOUND_0
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "XML element path is not found: \"{0}\".";
            case HInCodeSupportedLanguage.Russian:
              return "Не найден путь к XML-элементу: \"{0}\".";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string INCORRECT_PATH_FOR_NAVIGATION_0__PATH_TO_XML_ELEMENT_WAS_EXPECTED
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "Incorrect path for navigation: \"{0}\".\nPath to XML-element was expected.";
            case HInCodeSupportedLanguage.Russian:
              return "Некорректный путь навигации: \"{0}\".\nОжидался маршрут к элементу XML.";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }

      public static string ATTRIBUTE_NOT_FOUND_0
        {
        get
          {
          string resource = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
          if(resource != null)
            return resource;
          switch(HInCodeSupportedLanguageSelector.UILanguage)
            {
            case HInCodeSupportedLanguage.English:
              return "Attribute not found: \"{0}\".";
            case HInCodeSupportedLanguage.Russian:
              return "Атрибут не найден: \"{0}\".";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
            }
          }
        }
      }
    #endregion
    }
  }
