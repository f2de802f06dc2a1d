/*
 * Builds and converts the XML for a tax return. RTLine turns values into generic return lines
 * keyed by field code, small helpers map province codes and reformat dates, and the serializers
 * turn objects into XML text and back. AddNode(object, ...) shows the round trip: the object is
 * serialized, parsed into an XmlDocument, one child of the root is added or updated, and a new
 * object is deserialized from the result. SerializeObjectCRA picks namespace prefixes from the
 * product version and the survey answers, then patches a schemaLocation attribute into the root
 * tag by text replacement. The static fields at the end are shared by every instance.
 */
namespace ZenleRex.TaxEngine
{
    using ZenleRex.TaxEngine.CRAXML;
    using System;
    using System.Data;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {


        /// <summary>
        /// Rounds to two decimals, then the int cast drops the fraction, so only whole units reach
        /// FieldValue: 12.78 becomes "12", and -3.7 becomes "-3".
        /// </summary>
        protected CRAXML.GenericReturnLineType RTLine(string code, double val)
        {
            return new CRAXML.GenericReturnLineType()
            {
                FieldCode = code,
                FieldValue = Convert.ToString((int)Math.Round(val, 2))
            };
        }

        /// <summary>
        /// Removes every '-' and space before checking that the rest is a whole number, so "123-456
        /// 789" is stored as "123456789". A leading minus sign is lost, so "-50" is stored as "50".
        /// If the value is empty or not numeric, this throws with the field code and the raw value;
        /// if it is null, Replace throws first.
        /// </summary>
        protected CRAXML.GenericReturnLineType RTLine(string code, string val)
        {

            CRAXML.GenericReturnLineType glt = new CRAXML.GenericReturnLineType();
            long lval = 0;
            string newval = val.Replace("-", "");
            newval = newval.Replace(" ", "");
            if (Int64.TryParse(newval, out lval))
            {
                glt.FieldCode = code;
                glt.FieldValue = newval;
            }
            else
            {
                throw new Exception("Data error for field: " + code + " and value: " + val);
            }
            return glt;
        }

        /// <summary>
        /// The match is exact and case-sensitive over thirteen two-letter codes. Anything else,
        /// including lowercase or a null value, throws instead of returning a default.
        /// </summary>
        protected CRAXML.AddressProvinceCode XmlProvCode(string provSumb)
        {
            switch (provSumb)
            {
                case "AB": return CRAXML.AddressProvinceCode.AB;
                case "BC": return CRAXML.AddressProvinceCode.BC;
                case "MB": return CRAXML.AddressProvinceCode.MB;
                case "NB": return CRAXML.AddressProvinceCode.NB;
                case "NL": return CRAXML.AddressProvinceCode.NL;
                case "NS": return CRAXML.AddressProvinceCode.NS;
                case "NT": return CRAXML.AddressProvinceCode.NT;
                case "NU": return CRAXML.AddressProvinceCode.NU;
                case "ON": return CRAXML.AddressProvinceCode.ON;
                case "PE": return CRAXML.AddressProvinceCode.PE;
                case "QC": return CRAXML.AddressProvinceCode.QC;
                case "SK": return CRAXML.AddressProvinceCode.SK;
                case "YT": return CRAXML.AddressProvinceCode.YT;
                default:
                    throw new Exception("Unable to determine the province of residence");
            }
        }

        /// <summary>
        /// Unlike XmlProvCode, this never throws: an unknown, lowercase or null code falls through
        /// to QC.
        /// </summary>
        protected MRQXML.codeProvince ProvForQC(string pv)
        {
            switch (pv)
            {
                case "ON": return MRQXML.codeProvince.ON;
                case "QC": return MRQXML.codeProvince.QC;
                case "AB":
                    return MRQXML.codeProvince.AB;
                case "BC":
                    return MRQXML.codeProvince.BC;
                case "MB":
                    return MRQXML.codeProvince.MB;
                case "NB":
                    return MRQXML.codeProvince.NB;
                case "NL":
                    return MRQXML.codeProvince.NL;
                case "NS":
                    return MRQXML.codeProvince.NS;
                case "NT":
                    return MRQXML.codeProvince.NT;
                case "NU":
                    return MRQXML.codeProvince.NU;
                case "PE":
                    return MRQXML.codeProvince.PE;
                case "SK":
                    return MRQXML.codeProvince.SK;
                case "YT":
                    return MRQXML.codeProvince.YT;
                default:
                    return MRQXML.codeProvince.QC;
            }
        }

        /// <summary>
        /// Expects a yyyyMMdd string. The insert at 6 runs first so that index 4 is still
        /// unshifted: "20161231" becomes "201612-31" and then "2016-12-31". A string shorter than
        /// six characters throws ArgumentOutOfRangeException.
        /// </summary>
        protected string ToQCDate(string ddt)
        {
            return ddt.Insert(6, "-").Insert(4, "-");
        }

        /// <summary>
        /// Same transformation as ToQCDate, so "20170430" becomes "2017-04-30".
        /// </summary>
        protected string ToXmlDate(string ddt)
        {
            return ddt.Insert(6, "-").Insert(4, "-");
        }


        /// <summary>
        /// XML element names cannot start with a digit, so numeric field codes get a "TP" prefix:
        /// "5033" becomes "TP5033". The argument must really be a string, or the cast throws. An
        /// empty string makes the index-0 check throw.
        /// </summary>
        protected string ElemName(object tia)
        {
            string name = (string)tia;
            if(char.IsNumber(name,0))
            {
                return "TP" + name;
            }
            return name;
        }



        /// <summary>
        /// Searches only the direct children of the root, by absolute path. The first match has its
        /// text replaced. If there is no match, a new element is appended at the end. Calling this
        /// twice with the same name therefore updates the value rather than duplicating the
        /// element.
        /// </summary>
        protected void AddNode(XmlDocument xdoc, string name, string value)
        {
            XmlElement root = xdoc.DocumentElement;
            XmlNode xn = root.SelectSingleNode("/" + root.Name + "/" + ElemName(name));
            if(xn != null)
            {
                xn.InnerText = value;
                return;
            }
            XmlNode nd = xdoc.CreateElement(ElemName(name));
            nd.InnerText = value;
            root.AppendChild(nd);
        }

        /// <summary>
        /// The caller must use the returned object, because xroot itself is not changed. The value
        /// is written with two decimals in the current culture: 7 becomes "7.00" and 3.456 becomes
        /// "3.46". If SerializeObject returns null, XmlDoc throws on the null content.
        /// </summary>
        protected object AddNode(object xroot, string name, double value)
        {
            XmlDocument xdoc = XmlDoc(SerializeObject(xroot));
            AddNode(xdoc, name, string.Format("{0:0.00}", value));
            return DeserializeObject(xdoc, new XmlSerializer(xroot.GetType()));
        }

        /// <summary>
        /// Encodes the string as UTF-8 and deserializes straight from that in-memory copy.
        /// </summary>
        protected object DeserializeObject(string pXmlizedString, XmlSerializer xs)
        {
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            CustomXmlTextWriter xmlTextWriter = new CustomXmlTextWriter(memoryStream, Encoding.UTF8);
            memoryStream.Position = 0;
            return xs.Deserialize(memoryStream);
        }

        /// <summary>
        /// Loads the document from the UTF-8 bytes of the string, with the stream rewound to the
        /// start.
        /// </summary>
        protected static XmlDocument XmlDoc(string content)
        {
            MemoryStream mem = new MemoryStream(Encoding.UTF8.GetBytes(content));
            mem.Flush();
            mem.Position = 0;
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(mem);
            return xdoc;
        }

        /// <summary>
        /// Save leaves the stream at its end, so the rewind to 0 is needed; without it, Deserialize
        /// would find no root element and throw. The catch passes every exception on unchanged.
        /// </summary>
        protected object DeserializeObject(XmlDocument xdoc, XmlSerializer xs)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                xdoc.Save(memoryStream);
                memoryStream.Position = 0;
                CustomXmlTextWriter xmlTextWriter = new CustomXmlTextWriter(memoryStream, Encoding.UTF8);
                return xs.Deserialize(memoryStream);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Defaults to UTF-8. The result is null on any serialization failure.
        /// </summary>
        public string SerializeObject(object pObject)
        {
            return SerializeObject(pObject, Encoding.UTF8);
        }

        /// <summary>
        /// Registers the "ted" prefix, writes with line breaks but zero indentation, and reads back
        /// the bytes written to the memory stream. The Replace adds the xsi declaration and a
        /// schemaLocation only where the exact "ted" declaration text appears; otherwise the output
        /// is left as written. Any exception yields null rather than propagating.
        /// </summary>
        public string SerializeObject(object pObject, Encoding encode)
        {
            try
            {
                XmlSerializerNamespaces ns;
                ns = new XmlSerializerNamespaces();
                ns.Add("ted", "http://www.revenuquebec.ca/T3");
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(pObject.GetType());
                CustomXmlTextWriter xmlTextWriter = new CustomXmlTextWriter(memoryStream, encode);
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.Indentation = 0;
                xs.Serialize(xmlTextWriter, pObject, ns);
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                return encode.GetString(memoryStream.ToArray()).Replace("xmlns:ted=\"http://www.revenuquebec.ca/T3\"", "xmlns:ted=\"http://www.revenuquebec.ca/T3\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.revenuquebec.ca/T3 TedSchemaTransmission_2016.xsd\"");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True when at least one of the five T183 survey answers is non-empty. If all five are "",
        /// the summed length is 0, so the result is false.
        /// </summary>
        private static bool HasVurveyData
        {
            get
            {
                TaxEngineManager em = TaxApplication.CurrentEngineManager;
                string tia;
                    tia = em.GetString("T183", "SurvQ1");
                string tib = em.GetString("T183", "SurvQ2");
                string tic = em.GetString("T183", "SurvQ3");
                string tid = em.GetString("T183", "SurvQ4");
                string tie = em.GetString("T183", "SurvQ5");
                return tia.Length+tib.Length+tic.Length+tid.Length+tie.Length != 0;
            }
        }

        /// <summary>
        /// The prefix set depends on the product: Diy returns get the ef and efile prefixes, plus
        /// surv only when survey data exists, while all other products get net. The xsi prefix is
        /// always declared so that the schemaLocation inserted later resolves.
        /// </summary>
        public static string SerializeObjectCRA(object pObject, Encoding encode)
        {
            try
            {
                XmlSerializerNamespaces ns;
                ns = new XmlSerializerNamespaces();
                ns.Add("sfd", "http://www.cra-arc.gc.ca/xmlns/sfd/2017/1-0-0");
                ns.Add("comm","http://www.cra-arc.gc.ca/xmlns/comm/2017/1-0-0");

                if (TaxApplication.ProductVersion == ProductVersionType.Diy)
                {
                    ns.Add("ef", "http://www.cra-arc.gc.ca/xmlns/ef/2017/1-0-0");
                    ns.Add("efile", "http://www.cra-arc.gc.ca/xmlns/efile/2017/1-0-0");
                    if (HasVurveyData)
                    {
                        ns.Add("surv", "http://www.cra-arc.gc.ca/xmlns/surv/1-0-0");
                    }

                }
                else
                {
                    ns.Add("net", "http://www.cra-arc.gc.ca/xmlns/netfile/2017/1-0-0");
                }

                ns.Add("t1", "http://www.cra-arc.gc.ca/xmlns/t1/2017/1-0-0");
                ns.Add("tp", "http://www.cra-arc.gc.ca/xmlns/tp/2017/1-0-0");
                ns.Add("t1rq", "http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0");
                ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                ns.Add("ccms", "http://www.cra-arc.gc.ca/xmlns/ccms/1-1-0");

                string xmlString = null;
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(pObject.GetType());
                CustomXmlTextWriter xmlTextWriter = new CustomXmlTextWriter(memoryStream, encode);
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.Indentation = 8;
                xs.Serialize(xmlTextWriter, pObject, ns);
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                xmlString = encode.GetString(memoryStream.ToArray());
                // The schemaLocation is spliced in by text, so it lands only if the root start tag
                // is written exactly as "<efile:Efile xmlns" or "<net:Netfile xmlns". Otherwise
                // the string is returned unpatched, and exceptions propagate to the caller.
                if (TaxApplication.ProductVersion == ProductVersionType.Diy)
                {
                    xmlString = xmlString.Replace("<efile:Efile xmlns", "<efile:Efile xsi:schemaLocation=\"http://www.cra-arc.gc.ca/xmlns/efile/2017/1-0-0 efile.xsd\" xmlns");
                }
                else
                {
                    xmlString = xmlString.Replace("<net:Netfile xmlns", "<net:Netfile xsi:schemaLocation=\"http://www.cra-arc.gc.ca/xmlns/netfile/2017/1-0-0 netfile.xsd\" xmlns");
                }
                return xmlString;
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Decodes the bytes as UTF-8; this is the inverse of StringToUTF8ByteArray.
        /// </summary>
        protected string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding enc = (UTF8Encoding)Encoding.UTF8;
            return enc.GetString(characters);
        }

        /// <summary>
        /// Produces the bytes that DeserializeObject(string, ...) reads.
        /// </summary>
        protected byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding enc = new UTF8Encoding();
            return enc.GetBytes(pXmlString);
        }
        /// <summary>
        /// All of the following fields are static, so every processor instance in the process reads
        /// and writes the same values.
        /// </summary>
        private static int ErrorsCount = 0;
        /// <summary>
        /// This encoding name differs from the UTF-8 that SerializeObject uses by default.
        /// </summary>
        private static string ENCODING = "iso-8859-1";
        private static string ErrorMessage = "";
        private static bool _isMac = false;
        public static bool TESTMODE = false;
        private static string ReleaseDate = "20170516";
        public static string BuildDate = "19/09/2017 8:32 AM EST";
        private static int _currentMajorVersion = 12;
        private static int _currentNEMinorVersion = 11;
        private static int _currentNEMinorMinorVersion = 2;
        private static int _currentEFMinorVersion = 11;
        private static int _currentEFtMinorMinorVersion = 2;
        protected static string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        private static int _numberOfDaysInYear = 0;
        private static string[] smallFields = new[] { "5033", "5034", "431", "5277", "5278", "5279", "308" };
        private static string[] negFields = new[] { "107","110","122","124","126","127","132","135","137","138","139","141","143","150","153","155","174","176","260","5355","5507","5530","6706","8519","9369","9899","9944","9946","9969" };

        private static TaxDataRep.FilingsTabDataTable _fillingsTab = null;
        private static TaxDataRep.FilingsValuesDataTable _fillingsVals = null;
        private static TaxDataRep.SequenceNumbRow _sequenceNumber = null;

        /// <summary>
        /// The two sequence counters start at 0, and the last index and last table id start at -1.
        /// </summary>
        private static int _currentTabSeq = 0;
        private static int _currentValSeq = 0;
        private static string _lastTab = "";
        private static long _lastIdx = -1;
        private static int _lastTbId = -1;

    }
}
