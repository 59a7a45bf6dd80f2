/*
 * Tests XmlConfigurationBase through a small subclass with an inline schema: loading from a file
 * or text, navigating by relative or absolute path, reading required and optional attributes,
 * removing an attribute by setting null, and saving. Schema violations and missing paths are
 * expected as EXmlConfiguration. A separate test checks that an ApplicationSettingsBase subclass
 * returns its declared defaults, with numbers parsed the same under a non-English culture.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>XmlConfigurationBase: schema-checked load, navigation, attributes, save.</summary>
public class XmlConfigurationTests
{
    /// <summary>
    /// Config only re-exposes the base class's protected members so the tests can call them
    /// directly.
    /// </summary>
    sealed class Config : XmlConfigurationBase
    {
        /// <summary>
        /// The schema requires name on db and types timeout as an integer, so a db element without
        /// name fails validation.
        /// </summary>
        const string Schema =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:t' xmlns='urn:t' elementFormDefault='qualified'>" +
            "<xs:element name='cfg'><xs:complexType><xs:sequence><xs:element name='db' minOccurs='0'><xs:complexType>" +
            "<xs:attribute name='name' type='xs:string' use='required'/><xs:attribute name='timeout' type='xs:int'/>" +
            "</xs:complexType></xs:element></xs:sequence></xs:complexType></xs:element></xs:schema>";

        public Config() : base(Schema) { }
        public void Load(string path) => LoadDocument(path);
        public void LoadText(string xml) => LoadDocumentFromText(xml);
        public void Save() => SaveDocument();
        public void Go(string path) => NavigateTo(path);
        public string Attr(string name) => StrictAttributeValue(name);
        public string AttrN(string name) => AttributeValueN(name);
        public void Set(string name, string value) => SetAttributeValueAddRemove(name, value);
        public string Path => CurrentElementPath;
    }

    sealed class Settings : bratalio.ApplicationSettingsBase
    {
        public Settings() => Constructor(true);
        [UserScopedSetting, DefaultSettingValue("server")]
        public string Host => GetValue<string>();
        [UserScopedSetting, DefaultSettingValue("1.5")]
        public double Ratio => GetValue<double>();
        protected override Type ActualType => typeof(Settings);
        protected override void ProbeValues() { ProbeValue(Host); ProbeValue(Ratio); }
    }

    [Fact]
    public void Load_navigate_read_change_save()
    {
        var file = System.IO.Path.GetTempFileName();
        try
        {
            File.WriteAllText(file, "<cfg xmlns='urn:t'><db name='main' timeout='30'/></cfg>");
            var config = new Config();
            config.Load(file);
            config.Go("db");
            Assert.Equal("/cfg/db", config.Path);
            Assert.Equal("main", config.Attr("name"));
            // Passing null removes the attribute, so after the save and reload AttrN returns null
            // while the strict Attr throws.
            config.Set("timeout", null);
            config.Save();

            var reloaded = new Config();
            reloaded.Load(file);
            // An absolute path reaches the same element that the relative "db" reached from the
            // root.
            reloaded.Go("/cfg/db");
            Assert.Null(reloaded.AttrN("timeout"));
            Assert.Contains("(attribute)", Assert.Throws<EXmlConfiguration>(() => reloaded.Attr("timeout")).Message);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void Schema_violation_and_missing_path_are_configuration_errors()
    {
        var config = new Config();
        // The first text lacks the required name attribute, and the second uses a namespace other
        // than the schema's target.
        Assert.Throws<EXmlConfiguration>(() => config.LoadText("<cfg xmlns='urn:t'><db/></cfg>"));
        Assert.Throws<EXmlConfiguration>(() => config.LoadText("<cfg xmlns='urn:other'/>"));

        config.LoadText("<cfg xmlns='urn:t'/>");
        // The document loads because db is optional, but navigating to it fails and the message
        // names the full missing path.
        var e = Assert.Throws<EXmlConfiguration>(() => config.Go("db"));
        Assert.Contains("XML element path is not found: “/cfg/db”.", e.Message);
    }

    [Fact]
    public void Settings_defaults_read_strings_and_invariant_numbers()
    {
        var culture = CultureInfo.CurrentCulture;
        // German culture uses a comma as the decimal separator, so Ratio equals 1.5 only if the
        // default "1.5" is parsed independently of the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var settings = new Settings();
            Assert.Equal("server", settings.Host);
            Assert.Equal(1.5, settings.Ratio);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
