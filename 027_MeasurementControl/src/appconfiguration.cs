/*
 * Reads connection settings from an XML document whose base is built from the
 * MeasurementControl_XSD resource; Load fills the four public fields from the Connection element.
 */
using System;


namespace MeasurementControl
{
	public class AppConfiguration : LorvoZo.XHXmlConfigurationBase
	{
		public String ServerName;
		public String DatabaseName;
		public Boolean SystemAuthentication;
		public Boolean AlwaysShowDialog;


		public AppConfiguration()
			: base(Properties.Resources.MeasurementControl_XSD)
		{
		}


		public void Load(String filePath)
		{
			LoadDocument(filePath);
			NavigateTo("Connection");
			ServerName = AttributeValues["ServerName"];
			DatabaseName = AttributeValues["DatabaseName"];
			// Each flag is true only when the attribute text is exactly "true"; null or any other
			// text gives false.
			SystemAuthentication = AttributeValueOrNull("SystemAuthentication") == "true";
			AlwaysShowDialog = AttributeValueOrNull("AlwaysShowDialog") == "true";
		}
	}
}
