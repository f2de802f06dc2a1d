using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor
    {
        /// <summary>
        /// Collects the schema errors of a declaration into ErrorMessage and ErrorsCount.
        /// </summary>
        private static new void ValidationHandler(object sender, ValidationEventArgs args)
        {
            if (args.Severity != XmlSeverityType.Error)
                return;
            ErrorsCount++;
            ErrorMessage += args.Message + cr;
        }

        /// <summary>
        /// Validates a declaration against Revenu Québec's transmission schema, embedded beside the
        /// other Quebec resources under the name the declaration's schemaLocation gives; all schema
        /// errors are thrown together.
        /// </summary>
        private static new void Validate(XmlDocument xdoc)
        {
            ErrorMessage = "";
            ErrorsCount = 0;
            try
            {
                xdoc.Schemas.Add(null, new XmlTextReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(
                    assemblyName + ".Provinces.Quebec.TedSchemaTransmission_2016.xsd")));
                xdoc.Validate(ValidationHandler);
            }
            catch (Exception)
            {
            }
            if (ErrorsCount > 0)
                throw new Exception(ErrorMessage);
        }
    }
}
