/*
 * NetfilePrompt holds prompt text with either a target table and column plus an int or string
 * value, or an info id. CustomXmlTextWriter writes decimal and double values with the
 * invariant-culture format "#.00" and passes other value types to the base writer.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;


namespace ZenleRex.TaxEngine
{
    public partial class NetfilePrompt
    {
        /// <summary>
        /// This is a static and writable default id, shared by all instances.
        /// </summary>
        public static byte NetfilePromptInfoId = 1;

        public string Prompt, TabName, ColName, StrVal, NoForm;
        public int Val;
        public byte InfoId;

        public NetfilePrompt(string prmt, string tab, string col, int val, string form)
        {
            Prompt = prmt;
            TabName = tab;
            ColName = col;
            Val = val;
            StrVal = null;
            InfoId = 0;
            NoForm = form;
        }

        public NetfilePrompt(string prmt, string tab, string col, string valStr, string form)
        {
            Prompt = prmt;
            TabName = tab;
            ColName = col;
            // A Val of -1 marks the string-valued form, and the int constructor leaves StrVal
            // null.
            Val = -1;
            StrVal = valStr;
            InfoId = 0;
            NoForm = form;
        }

        /// <summary>
        /// This form sets only the prompt and id, so the table, column, string and form fields stay
        /// null and Val stays 0.
        /// </summary>
        public NetfilePrompt(string prmt, byte infId)
        {
            Prompt = prmt;
            InfoId = infId;
        }
    }

    public class CustomXmlTextWriter : XmlTextWriter
    {
        public CustomXmlTextWriter(System.IO.MemoryStream memoryStream, System.Text.Encoding encode)
            : base(memoryStream, encode)
        { }

        public override void WriteValue(decimal value)
        {
            // With "#.00", 1234.5 is written as "1234.50", 0.25 as ".25", 0 as ".00" and -3 as
            // "-3.00".
            base.WriteValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:#.00}", value));
        }

        public override void WriteValue(double value)
        {
            base.WriteValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:#.00}", value));
        }

        public override void WriteValue(string value)
        {
            base.WriteValue(value);
        }

        public override void WriteValue(int value)
        {
            base.WriteValue(value);
        }

        public override void WriteValue(object value)
        {
            base.WriteValue(value);
        }
    }

}
