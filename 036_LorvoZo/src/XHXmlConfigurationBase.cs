using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace LorvoZo
{
  /// <summary>
  /// Base of an XML configuration: the document is read through a reader that validates it
  /// against the schema given to the constructor, its root must be in the schema's target
  /// namespace, and the attributes of the current element are read by name.
  /// </summary>
  public abstract class XHXmlConfigurationBase
  {
    static XHXmlConfigurationBase()
    {
      LorvoZo_Windows.Access();
    }

    private readonly XmlSchema _Schema_;
    private XmlDocument _Document_;
    private XmlNamespaceManager _NamespaceManager_;
    private XmlElement _CurrentElement_;
    private XHXmlAttributeValueCollection _CurrentAttributeValues_;
    private string _FileFullPath_;

    /// <summary>
    /// The schema text is parsed once here; a schema that does not parse throws.
    /// </summary>
    protected XHXmlConfigurationBase( string schemaText )
    {
      XHArgChecking.VerifyNotNull( schemaText );

      using( StringReader sr = new StringReader( schemaText ) )
        _Schema_ = XmlSchema.Read( sr, null );
    }

    /// <summary>
    /// The attribute values of the current element; reading a missing one throws
    /// XHObjectNotFoundException naming the element and the file.
    /// </summary>
    protected XHXmlAttributeValueCollection AttributeValues
    {
      get
      {
        VerifyCurrentElementSelected();
        return _CurrentAttributeValues_;
      }
    }

    /// <summary>
    /// Loads and validates the file; the root element becomes the current element. A missing file
    /// throws FileNotFoundException; any other failure throws XHOperationFailedException with the
    /// file's path. A failed load leaves no document loaded.
    /// </summary>
    protected void LoadDocument( string filePath )
    {
      XHArgChecking.VerifyNotNull( filePath );

      _Document_ = null;
      _NamespaceManager_ = null;
      _CurrentElement_ = null;
      _CurrentAttributeValues_ = null;
      _FileFullPath_ = null;

      XmlSchemaSet schemaSet = new XmlSchemaSet();
      schemaSet.Add( _Schema_ );
      XmlReaderSettings settings = new XmlReaderSettings();
      settings.ValidationType = ValidationType.Schema;
      settings.Schemas = schemaSet;
      // Warnings fail the load as errors do.
      settings.ValidationEventHandler += ( sender, e ) => { throw new XmlSchemaValidationException( e.Message ); };

      XmlDocument document = new XmlDocument();
      XmlNamespaceManager namespaceManager;
      string fullFilePath = null;
      try
      {
        fullFilePath = Path.GetFullPath( filePath );
        using( XmlReader reader = XmlReader.Create( fullFilePath, settings ) )
          document.Load( reader );

        // A root outside the target namespace is not covered by the schema, so validation alone
        // would let it through.
        if( document.DocumentElement.NamespaceURI != _Schema_.TargetNamespace )
          throw new XHOperationFailedException( string.Format(
            "Element of XML document must belong to the following namespace: \"{0}\".", _Schema_.TargetNamespace ) );

        namespaceManager = new XmlNamespaceManager( document.NameTable );
        // NavigateTo puts this prefix before every step of a path.
        namespaceManager.AddNamespace( "x", _Schema_.TargetNamespace );
      }
      catch( Exception e )
      {
        if( e is FileNotFoundException )
          throw;
        throw new XHOperationFailedException( ComposeErrorMessageWithFile( fullFilePath ?? filePath, e.Message ) );
      }

      _Document_ = document;
      _NamespaceManager_ = namespaceManager;
      _FileFullPath_ = fullFilePath;
      SetCurrentElement( document.DocumentElement );
    }

    /// <summary>
    /// Makes the element at the path current. A path without a leading '/' starts at the root
    /// element: with root "Config", "Connection" means "/Config/Connection". A path that finds no
    /// element throws XHOperationFailedException.
    /// </summary>
    protected XmlElement NavigateTo( string elementPath )
    {
      XHArgChecking.VerifyNotNull( elementPath );
      VerifyDocumentLoaded();

      if( !elementPath.StartsWith( "/" ) )
        elementPath = "/" + _Document_.DocumentElement.Name + "/" + elementPath;

      // Each step is matched in the target namespace: "/Config/Connection" becomes
      // "/x:Config/x:Connection".
      StringBuilder sb = new StringBuilder();
      foreach( char c in elementPath )
        sb.Append( c == '/' ? "/x:" : c.ToString() );

      XmlElement element = _Document_.SelectSingleNode( sb.ToString(), _NamespaceManager_ ) as XmlElement;
      if( element == null )
        throw new XHOperationFailedException( ComposeErrorMessageWithFile( _FileFullPath_,
          string.Format( "XML element path is not found: \"{0}\".", elementPath ) ) );

      SetCurrentElement( element );
      return element;
    }

    /// <summary>
    /// The value of the current element's attribute, or null if it has none.
    /// </summary>
    [XHOptionalResult]
    protected string AttributeValueOrNull( string name )
    {
      XHArgChecking.VerifyNotNull( name );
      VerifyCurrentElementSelected();

      XmlAttribute attribute = _CurrentElement_.Attributes[name];
      return attribute == null ? null : attribute.Value;
    }

    private void SetCurrentElement( XmlElement element )
    {
      var values = new XHXmlAttributeValueCollection( ComposeErrorMessageWithFile( _FileFullPath_,
        string.Format( "Element path: \"{0}\".", GetElementPath( element ) ) ) );
      foreach( XmlAttribute attribute in element.Attributes )
        values.Add( attribute.Name, attribute.Value );

      _CurrentAttributeValues_ = values;
      _CurrentElement_ = element;
    }

    private static string GetElementPath( XmlElement element )
    {
      StringBuilder sb = new StringBuilder();
      for( XmlNode node = element; node != null && node.NodeType == XmlNodeType.Element; node = node.ParentNode )
        sb.Insert( 0, "/" + node.Name );
      return sb.ToString();
    }

    private void VerifyDocumentLoaded()
    {
      if( _Document_ == null )
        throw new InvalidOperationException( "Document was not loaded to XML-configuration." );
    }

    private void VerifyCurrentElementSelected()
    {
      VerifyDocumentLoaded();
      if( _CurrentElement_ == null )
        throw new InvalidOperationException( "Current element is not selected for XML-configuration." );
    }

    /// <summary>
    /// "Bad value" with "C:\a.xml" gives "Bad value\nFile: "C:\a.xml"."; a null path leaves the
    /// message as it is.
    /// </summary>
    private static string ComposeErrorMessageWithFile( [XHOptional] string filePath, string message )
    {
      return filePath != null ? string.Format( "{0}\nFile: \"{1}\".", message, filePath ) : message;
    }
  }

  /// <summary>
  /// Attribute values of an XML configuration element by attribute name; reading a missing one
  /// throws.
  /// </summary>
  public class XHXmlAttributeValueCollection
  {
    private readonly Dictionary<string, string> _Values_ = new Dictionary<string, string>();
    private readonly string _Location_;

    internal XHXmlAttributeValueCollection( string location )
    {
      _Location_ = location;
    }

    internal void Add( string name, string value )
    {
      _Values_.Add( name, value );
    }

    public string this[string name]
    {
      get
      {
        XHArgChecking.VerifyNotNull( name );

        string value;
        if( !_Values_.TryGetValue( name, out value ) )
          throw XHObjectNotFoundExceptionCreator.Create( "XML attribute value not found by name: \"{0}\" (attribute).\n{1}", name, _Location_ );
        return value;
      }
    }
  }
}
