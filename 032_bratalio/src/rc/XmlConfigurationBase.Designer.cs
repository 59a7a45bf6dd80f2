namespace bratalio.rc {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class XmlConfigurationBase {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal XmlConfigurationBase() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("bratalio.resources.XmlConfigurationBase", typeof(XmlConfigurationBase).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Attribute not found: “{0}” (attribute).
        /// </summary>
        internal static string _Attribute_not_found_0 {
            get {
                return ResourceManager.GetString("_Attribute_not_found_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Current element is not selected for XML configuration.
        /// </summary>
        internal static string _Current_element_is_not_selected_for_XML_configuration {
            get {
                return ResourceManager.GetString("_Current_element_is_not_selected_for_XML_configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document has not been loaded into XML configuration.
        /// </summary>
        internal static string _Document_has_not_been_loaded_into_XML_configuration {
            get {
                return ResourceManager.GetString("_Document_has_not_been_loaded_into_XML_configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Element of XML-document must belong to following namespace: “{0}”.
        /// </summary>
        internal static string _Element_of_XML_document_must_belong_to_following_namespace_0 {
            get {
                return ResourceManager.GetString("_Element_of_XML_document_must_belong_to_following_namespace_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File path has not been set for document saving of XML configuration.
        /// </summary>
        internal static string _File_path_has_not_been_set_for_document_saving_of_XML_configuration {
            get {
                return ResourceManager.GetString("_File_path_has_not_been_set_for_document_saving_of_XML_configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect path for navigation: “{0}”.
        ///Path to XML element was expected.
        /// </summary>
        internal static string _Incorrect_path_for_navigation_0__Path_to_XML_element_was_expected {
            get {
                return ResourceManager.GetString("_Incorrect_path_for_navigation_0__Path_to_XML_element_was_expected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на XML attribute value is not found by name: “{0}” (attribute).
        /// </summary>
        internal static string _XML_attribute_value_is_not_found_by_name_0_attribute {
            get {
                return ResourceManager.GetString("_XML_attribute_value_is_not_found_by_name_0_attribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на XML-document does dot have expected root element.
        /// </summary>
        internal static string _XML_document_does_dot_have_expected_root_element {
            get {
                return ResourceManager.GetString("_XML_document_does_dot_have_expected_root_element", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на XML element path is not found: “{0}”.
        /// </summary>
        internal static string _XML_element_path_is_not_found_0 {
            get {
                return ResourceManager.GetString("_XML_element_path_is_not_found_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Attribute.
        /// </summary>
        internal static string Attribute {
            get {
                return ResourceManager.GetString("Attribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Element path.
        /// </summary>
        internal static string ElementPath {
            get {
                return ResourceManager.GetString("ElementPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File.
        /// </summary>
        internal static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
    }
}
