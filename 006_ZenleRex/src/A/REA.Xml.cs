using System;
using System.Linq;
using System.Text;
using ZenleRex.TaxEngine2016.CRAXML;
using ZenleRex.TaxEngine2016.TaxDataRep;
using CRAXML = ZenleRex.TaxEngine2016.CRAXML;
using MRQXML = ZenleRex.TaxEngine2016.MRQXML;

using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace A
{
    /// <summary>
    /// Base class of each serializable electronically filed forms. 
    /// Utilize the Xml.NET class to implement most functions.
    /// </summary>
    public abstract partial class REA : YSO
    {
        #region Helper methods for parsing financial data
        /// <summary>
        /// Builds one return line from a field code and an amount, removing two separator strings
        /// before parsing. The stored value is the cleaned text, not the input. Anything still not
        /// parsing as a long throws, naming the field and the raw value. A null fieldValue throws
        /// before parsing.
        /// </summary>
        protected GenericReturnLineType XKP(string fieldCode, string fieldValue)
        {
            var line = new GenericReturnLineType();

            long number;

            string cleaned = fieldValue.Replace(VEO.K(325), "");
            cleaned = cleaned.Replace(VEO.K(222), "");
            if (long.TryParse(cleaned, out number))
            {
                line.FieldCode = fieldCode;
                line.FieldValue = cleaned;
            }
            else
            {
                throw new Exception(VEO.K(9301) + fieldCode + VEO.K(9346) + fieldValue);
            }

            return line;
        }

        /// <summary>
        /// Maps a province string to the federal enum. An unmatched value, including null, throws.
        /// </summary>
        protected CRAXML.AddressProvinceCode AKP(string province)
        {
            if (province == VEO.K(7445)) return CRAXML.AddressProvinceCode.AB;
            if (province == VEO.K(900)) return CRAXML.AddressProvinceCode.BC;
            if (province == VEO.K(436)) return CRAXML.AddressProvinceCode.MB;
            if (province == VEO.K(5320)) return CRAXML.AddressProvinceCode.NB;
            if (province == VEO.K(962)) return CRAXML.AddressProvinceCode.NL;
            if (province == VEO.K(7440)) return CRAXML.AddressProvinceCode.NS;
            if (province == VEO.K(967)) return CRAXML.AddressProvinceCode.NT;
            if (province == VEO.K(7450)) return CRAXML.AddressProvinceCode.NU;
            if (province == VEO.K(5325)) return CRAXML.AddressProvinceCode.ON;
            if (province == VEO.K(5315)) return CRAXML.AddressProvinceCode.PE;
            if (province == VEO.K(1206)) return CRAXML.AddressProvinceCode.QC;
            if (province == VEO.K(5188)) return CRAXML.AddressProvinceCode.SK;
            if (province == VEO.K(895)) return CRAXML.AddressProvinceCode.YT;

            throw new Exception(VEO.K(9371));
        }

        /// <summary>
        /// Same mapping for the Quebec enum, but an unmatched value, including null, quietly yields
        /// QC instead of throwing.
        /// </summary>
        protected MRQXML.codeProvince MKP(string province)
        {
            if (province == VEO.K(7445)) return MRQXML.codeProvince.AB;
            if (province == VEO.K(900)) return MRQXML.codeProvince.BC;
            if (province == VEO.K(436)) return MRQXML.codeProvince.MB;
            if (province == VEO.K(5320)) return MRQXML.codeProvince.NB;
            if (province == VEO.K(962)) return MRQXML.codeProvince.NL;
            if (province == VEO.K(7440)) return MRQXML.codeProvince.NS;
            if (province == VEO.K(967)) return MRQXML.codeProvince.NT;
            if (province == VEO.K(7450)) return MRQXML.codeProvince.NU;
            if (province == VEO.K(5325)) return MRQXML.codeProvince.ON;
            if (province == VEO.K(5315)) return MRQXML.codeProvince.PE;
            if (province == VEO.K(1206)) return MRQXML.codeProvince.QC;
            if (province == VEO.K(5188)) return MRQXML.codeProvince.SK;
            if (province == VEO.K(895)) return MRQXML.codeProvince.YT;

            return MRQXML.codeProvince.QC;
        }

        protected string UKP(string value)
        {
            // Inserts at 6 before 4 so the second insert does not shift the first position. For
            // example "20160415" becomes "2016", separator, "04", separator, "15". The input needs
            // at least 6 characters.
            return value.Insert(6, VEO.K(325)).Insert(4, VEO.K(325));
        }

        protected string OKP(string value)
        {
            return value.Insert(6, VEO.K(325)).Insert(4, VEO.K(325));
        }

        /// <summary>
        /// Element names that start with a digit get a prefix, since XML names cannot begin with
        /// one. Throws on a non-string or empty argument.
        /// </summary>
        protected string HKP(object name)
        {
            var text = (string)name;
            if (Char.IsNumber(text, 0))
            {
                return VEO.K(9462) + text;
            }
            else
            {
                return text;
            }
        }


        /// <summary>
        /// Looks for the element under the root by path. It overwrites the first match's text. If
        /// there is no match, it appends a new element at the end of the root.
        /// </summary>
        protected void ZKP(XmlDocument document, string name, string value)
        {
            var root = document.DocumentElement;
            var node = root.SelectSingleNode(
              VEO.K(9467) +
              root.Name + VEO.K(9467) + HKP(name));

            if (node != null)
            {
                node.InnerText = value;
            }
            else
            {
                var element = document.CreateElement(HKP(name));
                element.InnerText = value;
                root.AppendChild(element);
            }
        }

        /// <summary>
        /// Round-trips the form through XML to set one value. The result is a new object of the
        /// same type, and the passed form is not modified. If serialization fails, NKP returns
        /// null, and that fails when loaded here.
        /// </summary>
        protected object ZKP(object form, string name, double value)
        {
            var xml = NKP(form);
            var document = YKP(xml);

            ZKP(document, name, string.Format(VEO.K(9470), value));


            return DKP(document, new XmlSerializer(form.GetType()));
        }

        protected object DKP(string xml, XmlSerializer serializer)
        {
            var stream = new MemoryStream(JKP(xml));
            var writer = new WFO(stream, System.Text.Encoding.UTF8);

            // Rewinds so deserialization reads from the start of the buffer.
            stream.Position = 0;

            return serializer.Deserialize(stream);
        }


        protected static XmlDocument YKP(string xml)
        {
            var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml));
            stream.Flush();
            stream.Position = 0;

            var document = new XmlDocument();
            // Without a resolver, external DTDs and entities are not fetched while loading.
            document.XmlResolver = null;
            document.Load(stream);

            return document;
        }

        protected object DKP(XmlDocument document, XmlSerializer serializer)
        {
            try
            {
                var stream = new MemoryStream();
                document.Save(stream);
                // Save leaves the position at the end, so it must be reset before Deserialize.
                stream.Position = 0;

                var writer = new WFO(stream, System.Text.Encoding.UTF8);

                return serializer.Deserialize(stream);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string NKP(object form)
        {
            return NKP(form, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Any failure is swallowed and yields null, so callers must check. Indentation 0 puts each
        /// element on its own line with no leading spaces.
        /// </summary>
        public string NKP(object form, Encoding encoding)
        {
            try
            {

                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(VEO.K(9487), VEO.K(9494));

                var stream = new MemoryStream();
                var serializer = new XmlSerializer(form.GetType());

                var writer = new WFO(stream, encoding);
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 0;
                serializer.Serialize(writer, form, namespaces);

                stream = (MemoryStream)writer.BaseStream;
                // Text is always decoded as UTF-8, then one fixed string is replaced in the
                // output.
                return GKP(stream.ToArray()).Replace(VEO.K(9553), VEO.K(9636));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True when at least one of the five settings in the same section is non-empty.
        /// </summary>
        private static bool HasConfiguredValues { get {
            UFO settings = SSO.YK;
            string first = settings.BU(VEO.K(6634), VEO.K(6678));
            string second = settings.BU(VEO.K(6634), VEO.K(6691));
            string third = settings.BU(VEO.K(6634), VEO.K(6704));
            string fourth = settings.BU(VEO.K(6634), VEO.K(6717));
            string fifth = settings.BU(VEO.K(6634), VEO.K(6730));

            return first.Length + second.Length + third.Length + fourth.Length + fifth.Length != 0;
        } }

        public static string VKP(object form, System.Text.Encoding encoding)
        {
            try
            {

                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(VEO.K(9992), VEO.K(9999));
                namespaces.Add(VEO.K(2266), VEO.K(2275));

                // The namespace set depends on the current document kind. One extra namespace is
                // declared only when configured values exist.
                if (SSO.VP == TPD.DocEn)
                {
                    namespaces.Add(VEO.K(10090), VEO.K(10095));
                    namespaces.Add(VEO.K(10184), VEO.K(10195));
                    if (HasConfiguredValues)
                        namespaces.Add(VEO.K(10290), VEO.K(10299));
                }
                else
                {
                    namespaces.Add(VEO.K(10382), VEO.K(10389));
                }

                namespaces.Add(VEO.K(10488), VEO.K(10493));
                namespaces.Add(VEO.K(10582), VEO.K(10587));
                namespaces.Add(VEO.K(10676), VEO.K(10685));

                namespaces.Add(VEO.K(2642), VEO.K(2649));
                namespaces.Add(VEO.K(2174), VEO.K(2183));


                string result = null;
                var stream = new MemoryStream();
                var serializer = new XmlSerializer(form.GetType());

                var writer = new WFO(stream, encoding);
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 8;
                serializer.Serialize(writer, form, namespaces);

                stream = (MemoryStream)writer.BaseStream;
                // Decodes with the same encoding used for writing. Unlike NKP, errors propagate to
                // the caller.
                result = encoding.GetString(stream.ToArray());


                // The same document-kind test picks which fixed text replacement is applied to the
                // serialized output.
                if (SSO.VP == TPD.DocEn)
                {
                    result = result.Replace(VEO.K(10784), VEO.K(10821));
                }
                else
                {
                    result = result.Replace(VEO.K(11017), VEO.K(11054));
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected string GKP(byte[] data)
        {
            return System.Text.Encoding.UTF8.GetString(data);
        }

        protected byte[] JKP(string text)
        {
            return new System.Text.UTF8Encoding().GetBytes(text);
        }
        #endregion
    }
}
