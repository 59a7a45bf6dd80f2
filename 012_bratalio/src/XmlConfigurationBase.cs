/*
 * Keeps one loaded XML document together with a cursor, the current element, and reads or edits
 * attributes and child elements relative to that cursor. Loading sets the document, file path and
 * target namespace, and builds a namespace manager with the xs prefix. When the root declares
 * targetNamespace, it also maps the xm prefix and the default prefix. Navigation normalises a
 * path, selects a node by XPath through that manager, and stores the element together with a path
 * rebuilt from it. Attributes and GetChildElements act on the root when no element is selected.
 * The error helpers return EXmlConfiguration instances rather than throwing them.
 */
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace bratalio
{
    public abstract
    partial class XmlConfigurationBase
    {
        /// <summary>
        /// The message is built first and DocumentN is read afterwards. When no document is loaded,
        /// this call therefore throws DocumentN's EXmlConfiguration instead of returning one.
        /// </summary>
        protected internal
        EXmlConfiguration CreateExceptionWithFile(string message)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithFile(message), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithFile(string messageFmt, params object[] args)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithFile(messageFmt, args), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithPath(string message)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithPath(message), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithPath(string messageFmt, params object[] args)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithPath(messageFmt, args), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithPathAndAttribute(string attributeName, string message)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithPathAndAttribute(attributeName, message), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithPathAndAttribute(string attributeName, string messageFmt, params object[] args)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithPathAndAttribute(attributeName, messageFmt, args), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithExplicitPath(string elementPath, string message)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithExplicitPath(elementPath, message), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithExplicitPath(string elementPath, string messageFmt, params object[] args)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithExplicitPath(elementPath, messageFmt, args), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithExplicitPathAndAttribute(elementPath, attributeName, message), this.DocumentN
            );
        }
        
        protected internal
        EXmlConfiguration CreateExceptionWithExplicitPathAndAttribute(
            string elementPath, string attributeName, string messageFmt, params object[] args
        )
        {
            return new EXmlConfiguration(
                this.ProvideErrorMessageWithExplicitPathAndAttribute(
                    elementPath, attributeName, messageFmt, args
                ),
                this.DocumentN
            );
        }

        /// <summary>
        /// Throws rather than returning a flag, so a caller that runs it first can rely on Document
        /// being non-null afterwards.
        /// </summary>
        protected
        void VerifyDocumentLoaded()
        {
            if(!this.IsDocumentLoaded) {
                throw new EXmlConfiguration(string.Format(
                    "Missings initial configuration settings: XML settings file not loaded!!"
                ));
            }
        }
        
        /// <summary>
        /// Passes only when CurrentElement itself is set; the root fallback in CurrentElementN does
        /// not count.
        /// </summary>
        protected
        void VerifyCurrentElementSelected()
        {
            if(!this.IsCurrentElementSelected) {
                throw new EXmlConfiguration(string.Format(
                    "Missings initial configuration settings: no current XML element selected!!"
                ));
            }
        }

        protected
        void ValidateDocument()
        {
        }

        protected
        string ProvideErrorMessageWithFile(string message)
        {
            // With FilePath null, FilePathN supplies an empty string, so the message starts File
            // '': .
            return XmlConfigurationBase.ComposeErrorMessageWithFile(this.FilePathN, message);
        }
        
        protected
        string ProvideErrorMessageWithFile(string messageFmt, params object[] args)
        {
            return XmlConfigurationBase.ComposeErrorMessageWithFile(this.FilePathN, messageFmt, args);
        }

        protected
        string ProvideErrorMessageWithPath(string message)
        {
            // CurrentElementPath is null when no element is selected. string.Format renders null
            // as empty, which gives File 'a.xml' @ "": message.
            string elementPath = this.CurrentElementPath;

            return XmlConfigurationBase.ComposeErrorMessageWithPath(this.FilePathN, elementPath, message);
        }
        
        protected
        string ProvideErrorMessageWithPath(string messageFmt, params object[] args)
        {
            string elementPath = this.CurrentElementPath;

            return XmlConfigurationBase.ComposeErrorMessageWithPath(this.FilePathN, elementPath, messageFmt, args);
        }

        protected
        string ProvideErrorMessageWithPathAndAttribute(string attributeName, string message)
        {
            string elementPath = this.CurrentElementPath;

            return
                this.ComposeErrorMessageWithPathAndAttribute(this.FilePathN, elementPath, attributeName, message);
        }
        
        protected
        string ProvideErrorMessageWithPathAndAttribute(string attributeName, string messageFmt, params object[] args)
        {
            string elementPath = this.CurrentElementPath;

            return this.ComposeErrorMessageWithPathAndAttribute(
                this.FilePathN, elementPath, attributeName, messageFmt, args
            );
        }

        protected
        string ProvideErrorMessageWithExplicitPath(string elementPath, string message)
        {
            // The path comes from the caller, but a current element must still be selected, or
            // this throws.
            this.VerifyCurrentElementSelected();

            return XmlConfigurationBase.ComposeErrorMessageWithPath(this.FilePathN, elementPath, message);
        }
        
        protected
        string ProvideErrorMessageWithExplicitPath(string elementPath, string messageFmt, params object[] args)
        {
            this.VerifyCurrentElementSelected();

            return XmlConfigurationBase.ComposeErrorMessageWithPath(
                this.FilePathN, elementPath, messageFmt, args
            );
        }

        protected
        string ProvideErrorMessageWithExplicitPathAndAttribute(string elementPath, string attributeName, string message)
        {
            this.VerifyCurrentElementSelected();

            return
                this.ComposeErrorMessageWithPathAndAttribute(this.FilePathN, elementPath, attributeName, message);
        }
        
        protected
        string ProvideErrorMessageWithExplicitPathAndAttribute(
            string elementPath, string attributeName, string messageFmt, params object[] args
        )
        {
            this.VerifyCurrentElementSelected();

            return this.ComposeErrorMessageWithPathAndAttribute(
                this.FilePathN, elementPath, attributeName, messageFmt, args
            );
        }

        protected static
        string ComposeErrorMessageWithFile(string filePath, string message)
        {
            // Example: filePath cfg.xml and message bad value give File 'cfg.xml': bad value.
            string mainString = string.Format("File '{0}': {1}", filePath, message);

            return mainString;
        }

        protected static
        string ComposeErrorMessageWithFile(string filePath, string messageFmt, params object[] args)
        {
            // args are applied to messageFmt first and the result is then passed as an argument.
            // Braces in filePath or in the formatted message are therefore never read as
            // placeholders.
            string message = string.Format(messageFmt, args);
            string mainString = string.Format("File '{0}': {1}", filePath, message);
            
            return mainString;
        }

        protected static
        string ComposeErrorMessageWithPath(string filePath, string elementPath, string message)
        {
            // Example: path /b/c[2] gives File 'cfg.xml' @ "/b/c[2]": bad value.
            string mainString = string.Format(
                "File '{0}' @ \"{1}\": {2}", filePath, elementPath, message
            );

            return mainString;        
        }

        protected static
        string ComposeErrorMessageWithPath(string filePath, string elementPath, string messageFmt, params object[] args)
        {
            string message = string.Format(messageFmt, args);
            string mainString = string.Format(
                "File '{0}' @ \"{1}\": {2}", filePath, elementPath, message
            );

            return mainString;
        }

        protected
        string ComposeErrorMessageWithPathAndAttribute(
            string filePath, string elementPath, string attributeName, string message
        )
        {
            // The path is wrapped in single quotes here, while ComposeErrorMessageWithPath uses
            // double quotes. The text after = is whatever String_Quoted returns for attributeName.
            string mainString =
                $"File '{filePath}' @ '{elementPath}', {attributeName}={this.String_Quoted(attributeName)}: {message}";
                
            return mainString;
        }
        
        protected
        string ComposeErrorMessageWithPathAndAttribute(
            string filePath, string elementPath, string attributeName, string messageFmt, params object[] args
        )
        {
            string message = String.Format(messageFmt, args);
            string mainString =
                $"File '{filePath}' @ '{elementPath}', {attributeName}={this.String_Quoted(attributeName)}: {message}";
                
            return mainString;
        }

        protected
        void LoadDocument(string filePath)
        {
            var doc = new XmlDocument();

            // With no resolver, loading does not fetch external resources such as DTDs or external
            // entities.
            doc.XmlResolver = null;
            // Load throws on a missing file or malformed XML before any field is assigned. A
            // failed load thus leaves the earlier document, path and namespaces in place.
            doc.Load(filePath);

            this.FilePath = filePath;

            this.Document = doc;
            // GetAttribute returns an empty string, not null, when the root has no
            // targetNamespace. The Length test below relies on that.
            this.TargetNamespace = doc.DocumentElement.GetAttribute("targetNamespace");
            this.NamespaceManager = new XmlNamespaceManager(doc.NameTable);
            
            // The xs prefix is always mapped, so XPath expressions can name XML Schema elements
            // whether or not a target namespace exists.
            this.NamespaceManager.AddNamespace("xs", XmlSchema.Namespace);

            if(this.TargetNamespace.Length != 0) {
                // XPath 1.0 names without a prefix match only elements in no namespace. The xm
                // prefix is what lets a path select elements in the target namespace.
                this.NamespaceManager.AddNamespace("xm", this.TargetNamespace);
                this.NamespaceManager.AddNamespace(string.Empty, this.TargetNamespace);
            }
            this.NamespaceManager.PopScope();
            
            this.ValidateDocument();
        }
        
        protected
        void LoadDocumentFromText(string xml)
        {
            // The text is encoded as UTF-8 bytes and read through a MemoryStream. The using block
            // disposes the stream once LoadDocumentFromStream returns or throws.
            byte[] bin = Encoding.UTF8.GetBytes(xml);
            
            using(MemoryStream mem = new MemoryStream(bin)) {
                this.LoadDocumentFromStream(mem, null);
            }
        }
        
        protected
        void LoadDocumentWithReader(TextReader input)
        {
            XmlDocument doc = new XmlDocument();

            doc.XmlResolver = null;
            doc.Load(input);
            
            // A reader has no path, so FilePath is cleared. Until SetFilePath or SaveDocument with
            // a path records one, FilePathN is empty.
            this.FilePath = null;

            this.Document = doc;
            this.TargetNamespace = doc.DocumentElement.GetAttribute("targetNamespace");
            this.NamespaceManager = new XmlNamespaceManager(doc.NameTable);
            
            this.NamespaceManager.AddNamespace("xs", XmlSchema.Namespace);

            if(this.TargetNamespace.Length != 0) {
                this.NamespaceManager.AddNamespace("xm", this.TargetNamespace);
                this.NamespaceManager.AddNamespace(string.Empty, this.TargetNamespace);
            }
            this.NamespaceManager.PopScope();
            
            this.ValidateDocument();
        }
        
        protected
        void UnloadDocument()
        {
            // Clears everything that loading and navigation set. Afterwards IsDocumentLoaded is
            // false, and DocumentN, DocumentElement, CurrentElementN and Attributes throw.
            this.Document                   = null;
            this.NamespaceManager           = null;
            this.CurrentElement             = null;
            this.CurrentElementPath         = null;
            this.Schema                     = null;
            this.TargetNamespace            = null;
            this.FilePath                   = null;
        }

        /// <summary>
        /// Save document to file link from which was read.
        /// </summary>
        /// <remarks>
        /// Symbolic link is saved as the symbolic link. But symbolic link target can be also controlled.
        /// </remarks>
        protected
        void SaveDocument()
        {
            // Writes to FilePathN, which is an empty string when no path has been recorded.
            this.Document.Save(this.FilePathN);
        }

        /// <summary>
        /// Save document to specified file (symbolic link).
        /// </summary>
        /// <param name="filePath">Settings file path.</param>
        /// <remarks>
        /// Symbolic link is saved as the symbolic link. But symbolic link target can be also controlled.
        /// If this document is load from the file path specified in FilePath was not set it is set to the
        /// provided value.
        /// </remarks>
        protected
        void SaveDocument(string filePath)
        {
            this.Document.Save(filePath);

            // Example: after loading a.xml, SaveDocument("b.xml") writes b.xml, but a later
            // SaveDocument() still writes a.xml.
            if(this.FilePath == null)
                this.FilePath = filePath;
        }

        /// <summary>
        /// Save document to specified file (symbolic link).
        /// </summary>
        /// <param name="filePath">Settings file path.</param>
        /// <param name="setFilePath">Force FilePath to be set to the specified value.</param>
        /// <remarks>
        /// Symbolic link is saved as the symbolic link. But symbolic link target can be also controlled.
        /// </remarks>
        protected
        void SaveDocument(string filePath, bool setFilePath)
        {
            this.Document.Save(filePath);
        
            // Example: after loading a.xml, SaveDocument("b.xml", true) makes b.xml the default
            // target; with false, FilePath stays a.xml.
            if(setFilePath)
                this.FilePath = filePath;
        }

        /// <summary>
        /// Set the file path from which the document will be saved by default.
        /// </summary>
        /// <param name="filePath">Settings file path.</param>
        protected
        void SetFilePath(string filePath)
        {
            this.FilePath = filePath;
        }

        /// <summary>
        /// Reset the file path from which the document will be saved by default.
        /// </summary>
        protected
        void ResetFilePath()
        {
            this.FilePath = null;
        }

        [strict_result]
        public
        string StrictAttributeValueOf(XmlAttributeCollection attributes, string name)
        {
            // The indexer returns null for an absent name rather than throwing, so the null check
            // decides between returning the value and throwing.
            XmlAttribute xml_attribute = attributes[name];
            
            if(xml_attribute == null) {
                throw this.AttributeValueNotFoundError(name);
            }

            return xml_attribute.Value;
        }

        public
        EXmlConfiguration AttributeValueNotFoundError(string name)
        {
            // The message carries only the attribute name, without the file or element path that
            // the CreateException helpers add.
            return new EXmlConfiguration(String.Format("{0}: the attribute value is not found", name));
        }
        
        protected
        XmlElement CreateElement(string name)
        {
            // With an empty TargetNamespace the element is created in no namespace. Otherwise it
            // is created in the same namespace that loading mapped to xm.
            return this.Document.CreateElement(name, this.TargetNamespace);
        }

        protected
        XmlElement CreateAndAppendElement(string name)
        {
            XmlElement element = this.CreateElement(name);

            // Appends to CurrentElement, not to the root fallback, so an element must be selected
            // first.
            this.CurrentElement.AppendChild(element);
        
            return element;
        }

        protected
        void RemoveAttribute(string name)
        {
            XmlAttribute attribute = this.Attributes[name];
            
            // An absent attribute is left alone, and no error is raised.
            if(attribute != null)
                this.Attributes.Remove(attribute);
        }
        
        protected
        string GetElementPath(XmlElement element)
        {
            List<string> parts = new List<string>();

            // Walks from the element up toward the root and builds one step per level. The root
            // adds a step only when it is the starting element, and then that step is empty.
            for(XmlElement e = element, ve = this.DocumentElement; /* empty */; ) {
                // An element written with a prefix gets xm: in the path, whatever its own prefix
                // is; other elements get only their local name.
                string tag          = (e == ve)? "": (e.Prefix != null && e.Prefix.Length != 0)?  "/xm:" + e.LocalName: "/" + e.LocalName;
                int count           = 0, num = 0;

                // Counts the siblings that share the name and records this element's 1-based
                // position. The loop runs to the end so count holds the full total, which decides
                // below whether an index is needed.
                foreach(XmlNode c in e.ParentNode.ChildNodes) {
                    if(c.Name == e.Name) {
                        ++count;

                        if(c == e) {
                            num = count;
                            // do not break!!
                        }
                    }
                }
                // An index appears only when siblings share a name: the second of two c elements
                // gives [2], and a lone c gives nothing. The two branches after the first build
                // the same text.
                string index        =
                    (count == 1)? string.Empty:
                    (e == ve)? string.Format("[{0}]", num):
                    string.Format("[{0}]", num);
                
                parts.Insert(0, string.Format("{0}{1}", tag, index));

                // The document node above the root is not an XmlElement, so it falls back to the
                // root, and that ends the walk.
                e       = (e.ParentNode as XmlElement) ?? ve;
                
                if(e == ve)
                    break;
            }
            // Example: the second of two c elements under b, where b sits under the root, gives
            // the parts /b and /c[2] and the result /b/c[2]. The root alone gives one empty part,
            // which becomes /.
            string result =
                (parts[0].Length == 0? "/"+parts[0]: parts[0])
                + string.Join(string.Empty, parts.ToArray(), 1, parts.Count - 1);

            return result;
        }
        
        protected
        XmlNode GetCurrentElement()
        {
            return this.CurrentElementN;
        }

        protected
        string NormalizeElementPath(string elementPath)
        {
            elementPath = this.SubstituteNamespacePrefix(elementPath);

            for(int next; ; ) {
                // Example: /a/b/../c finds /.. at 4 and takes next as the / at 7. pos then walks
                // back to the / at 2, and /b/.. is removed, leaving /a/c. The loop repeats until
                // no /.. is left.
                int pos = elementPath.IndexOf("/..");
                
                if(pos == -1)
                    break;
            
                if((next = elementPath.IndexOf('/', pos + 1)) == -1)
                    next = elementPath.Length;

                while(pos > 0 && elementPath[pos-1] != '/')
                    --pos;

                // At the start of the string there is no parent step to drop. /../a has only /..
                // removed and becomes /a.
                if(pos > 0)
                    --pos;
            
                elementPath = elementPath.Remove(pos, next - pos);
            }
    
            return elementPath;
        }
        
        protected
        bool HasAttribute(string name)
        {
            return this.Attributes[name] != null;
        }
        
        protected
        string AttributeValueN(string name)
        {
            XmlAttribute xml_attribute = this.Attributes[name];

            // Returns null for an absent attribute. Callers can thus tell a missing attribute from
            // one whose value is the empty string.
            return xml_attribute != null? xml_attribute.Value: null;
        }
        
        [strict_result]
        protected
        string StrictAttributeValue(string name)
        {
            XmlAttribute xml_attribute = this.Attributes[name];

            return xml_attribute != null? xml_attribute.Value: throw this.AttributeValueNotFoundError(name);
        }
                
        protected
        string SetAttributeValue(string name, string value)
        {
            string old_value = null;
            XmlAttribute xml_attribute = this.Attributes[name];
        
            // A missing attribute is created without a namespace and null is returned. Otherwise
            // the old value is returned, so a null result means the attribute did not exist
            // before.
            if(xml_attribute == null)
                this.Attributes.Append(xml_attribute = this.Document.CreateAttribute(name));
            else
                old_value = xml_attribute.Value;

            xml_attribute.Value = value;
            
            return old_value;
        }
        
        protected
        string SetAttributeValueAddRemove(string name, string value)
        {
            string old_value = null;
        
            // A null value removes the attribute and returns what it held. Example: with a="1",
            // SetAttributeValueAddRemove("a", null) removes a and returns "1", and a second call
            // returns null.
            if(value == null) {
                XmlAttribute attribute = this.Attributes[name];

                if(attribute != null) {
                    this.Attributes.Remove(attribute);
                
                    old_value = attribute.Value;
                }
            }
        
            else {
                XmlAttribute xml_attribute = this.Attributes[name];

                if(xml_attribute == null)
                    this.Attributes.Append(xml_attribute = this.Document.CreateAttribute(name));
                else
                    old_value = xml_attribute.Value;

                xml_attribute.Value = value;
            }
            
            return old_value;
        }

        protected
        XmlElement SelectDocumentElement()
        {
            // Selects the root. Following the GetElementPath walk, its stored path is /.
            return this.SetCurentElement(this.DocumentElement);
        }

        protected
        XmlElement SetCurentElement(XmlElement element)
        {
            this.CurrentElement     = element;
            // CurrentElement and CurrentElementPath are assigned together here and in
            // UnloadDocument, so the path always describes the current element. Passing null
            // clears both.
            this.CurrentElementPath = element != null? this.GetElementPath(element): null;

            return element;
        }

        protected
        void ResetCurentElement()
        {
            this.SetCurentElement(null);
        }

        protected
        XmlElement NavigateTo(string elementPath)
        {
            // A path that matches nothing, or that matches a non-element such as an attribute,
            // becomes null through the as cast. That null is stored, so a miss deselects the
            // previous current element.
            return
                this.SetCurentElement(this.Document.SelectSingleNode(
                    this.NormalizeElementPath(elementPath),
                    this.NamespaceManager
                ) as XmlElement);
        }
        
        protected
        bool TryNavigateTo(string elementPath)
        {
            // Behaves like NavigateTo and reports only whether an element was found. A miss still
            // clears the current element.
            return
                this.SetCurentElement(
                    this.Document.SelectSingleNode(
                        this.NormalizeElementPath(elementPath),
                        this.NamespaceManager
                    ) as XmlElement
                ) != null;
        }

        protected
        XmlNode[] GetChildElements()
        {
            // Uses CurrentElementN, so with nothing selected it lists the root's children.
            return XmlConfigurationBase.GetChildElements(this.CurrentElementN);
        }
        
        protected static
        XmlNode[] GetChildElements(XmlNode node)
        {
            List<XmlNode> chain         = null;
            XmlNode[] children          = null;
            
            // Keeps only element nodes, in document order, and skips text, whitespace and
            // comments. The list is created only when the first element is found.
            for(var child = node.FirstChild; child != null; child = child.NextSibling) {
                if(child.NodeType == XmlNodeType.Element) {
                    if(chain == null)
                        chain = new List<XmlNode>();
            
                    chain.Add(child);
                }
            }
            
            // A node with no element children yields an empty array, not null.
            if(chain == null)
                children = new XmlNode[0];
            else {
                children = chain.ToArray();
            }
            
            return children;
        }

        protected
        List<XmlNode> GetChildElementList()
        {
            return XmlConfigurationBase.GetChildElementList(this.CurrentElementN);
        }
        
        protected static
        List<XmlNode> GetChildElementList(XmlNode node)
        {
            List<XmlNode> chain         = null;
            
            for(var child = node.FirstChild; child != null; child = child.NextSibling) {
                if(child.NodeType == XmlNodeType.Element) {
                    if(chain == null)
                        chain = new List<XmlNode>();
            
                    chain.Add(child);
                }
            }
            
            // Unlike GetChildElements, this returns null rather than an empty list when the node
            // has no element children.
            return chain;
        }

        protected
        bool IsDocumentLoaded
        { get {
            return this.Document != null;
        } }

        protected
        string FilePath
        {
            get;
            private set;
        }
        
        protected
        string FilePathN
        { get {
            return this.FilePath ?? string.Empty;
        } }

        protected
        string FileFullPath
        { get {
            // Path.GetFullPath resolves a relative FilePath against the process's current
            // directory at the time of each read, so the result can change when that directory
            // changes.
            return this.FilePath == null? string.Empty: Path.GetFullPath(this.FilePath);
        } }

        /// <summary>
        /// The full path is recomputed on each read, so it follows FilePath when it changes or the
        /// document is unloaded.
        /// </summary>
        string           _FileFullPathN;
        protected
        string FileFullPathN
        { get {
            return _FileFullPathN = this.FileFullPath;
        } }

        protected
        string TargetNamespace
        {
            get;
            private set;
        }

        protected
        XmlSchema Schema
        {
            get;
            private set;
        }
        
        protected
        XmlNamespaceManager NamespaceManager
        {
            get;
            private set;
        }

        protected
        XmlElement CurrentElement
        {
            get;
            private set;
        }
        
        protected
        XmlElement CurrentElementN
        { get {
            // Falls back to the root when nothing is selected. With no document loaded, the
            // fallback throws through DocumentN.
            return this.CurrentElement ?? this.DocumentElement;
        } }
        
        protected
        string CurrentElementPath
        {
            get;
            private set;
        }

        protected
        bool IsCurrentElementSelected
        { get {
            return this.CurrentElement != null;
        } }
        
        protected
        XmlDocument Document
        {
            get;
            private set;
        }

        protected
        XmlDocument DocumentN
        { get {
            XmlDocument value = this.Document;
        
            // Callers that go through DocumentN, DocumentElement, CurrentElementN or Attributes
            // get a configuration error here rather than a NullReferenceException.
            if(value == null)
                throw new EXmlConfiguration(
                    "The operation requires an XML configuration settings document loaded"
                );
            return value;
        } }

        protected
        XmlElement DocumentElement
        { get {
            return this.DocumentN.DocumentElement;
        } }

        protected
        XmlAttributeCollection Attributes
        { get {
            return this.CurrentElementN.Attributes;
        } }

        protected
        virtual
        XmlConfigurationBase Duplicate(
            bool cloneDocument = true
        )
        {
            // The base implementation always throws, so only an override can return a copy.
            throw new StaticErrorException("StaticErrorException", "StaticCheckException");
        }
    }
}
