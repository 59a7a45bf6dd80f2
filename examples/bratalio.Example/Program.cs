/*
 * Writes a settings file to the temp folder, then reads, changes and saves its server port through
 * a schema-checked XML configuration, and loads the file again to show the saved values. It then
 * shows a refused out-of-range port, a load that fails the schema, hex formatting and text chosen
 * by UI culture, and deletes the file. Each Host and Port access navigates to the server element
 * first.
 */
using System;
using System.Globalization;
using System.IO;
using bratalio;

namespace bratalio.Example
{
    /// <summary>Schema-checked XML settings: a server host and port.</summary>
    sealed class ServerSettings : XmlConfigurationBase
    {
        /// <summary>
        /// elementFormDefault is qualified, so the server element must be in urn:example too, and
        /// both of its attributes are required.
        /// </summary>
        const string Schema =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:example'" +
            " xmlns='urn:example' elementFormDefault='qualified'>" +
            "<xs:element name='settings'><xs:complexType><xs:sequence>" +
            "<xs:element name='server'><xs:complexType>" +
            "<xs:attribute name='host' type='xs:string' use='required'/>" +
            "<xs:attribute name='port' type='xs:int' use='required'/>" +
            "</xs:complexType></xs:element>" +
            "</xs:sequence></xs:complexType></xs:element></xs:schema>";

        public ServerSettings(string filePath) : base(Schema) => LoadDocument(filePath);

        public string Host { get { NavigateTo("server"); return StrictAttributeValue("host"); } }

        public int Port
        {
            get { NavigateTo("server"); return int.Parse(StrictAttributeValue("port")); }
            // The range check runs before the attribute is written, so a refused port leaves the
            // document unchanged.
            set { NavigateTo("server"); SetAttributeValue("port", arg_check.InRange(value, 1, 65535, nameof(Port)).ToString()); }
        }

        public void Save() => SaveDocument();
    }

    static class Program
    {
        static int Main()
        {
            var path = Path.Combine(Path.GetTempPath(), "bratalio.Example.settings.xml");
            File.WriteAllText(path, "<settings xmlns='urn:example'><server host='localhost' port='8080'/></settings>");

            var settings = new ServerSettings(path);
            Console.WriteLine("Loaded:  {0}:{1}", settings.Host, settings.Port);

            settings.Port = 9090;
            settings.Save();
            // Fresh instances read the file again, so they show what Save wrote: localhost:9090.
            Console.WriteLine("Saved:   {0}:{1}", new ServerSettings(path).Host, new ServerSettings(path).Port);

            try { settings.Port = 70000; }
            catch (ArgumentOutOfRangeException e) { Console.WriteLine("Check:   " + except.EM(e).Replace(Environment.NewLine, " ")); }

            // This file lacks the required port attribute, so the load in the constructor throws.
            File.WriteAllText(path, "<settings xmlns='urn:example'><server host='localhost'/></settings>");
            try { new ServerSettings(path); }
            catch (EXmlConfiguration e) { Console.WriteLine("Schema:  " + str.AsSingleLine(e.Message)); }

            Console.WriteLine("Hex:     {0} {1}", hex.Format(0xBEEF, 6, true), hex.Format(0x12345, 4));

            foreach (var name in new[] { "en-US", "ru-RU" })
            {
                CultureInfo.CurrentUICulture = new CultureInfo(name);
                Console.WriteLine("local.T: {0} -> {1}", name, local.T("Settings saved.", "Настройки сохранены."));
            }

            File.Delete(path);
            return 0;
        }
    }
}
