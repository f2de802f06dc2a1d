/*
 * Keeps a catalog of messages keyed by MSGID, each with English and French text and optional help
 * links, and returns the text or link for the current language. Lookups fill the list through
 * InitAllMessages when it is empty, then scan it in order, and the first entry with a matching id
 * wins. The numbered ErrorMessage variants put their arguments into the looked-up text with
 * String.Format.
 */
using System;

//**************************************************************************
// NLS Messages Processing Functions
// Class;      TaxEngineNLS
//**************************************************************************


namespace ZenleRex.TaxEngine
{
    public partial class TaxEngineNLS
    {
        private static System.Collections.ArrayList messages = new System.Collections.ArrayList();
        /// <summary>
        /// Read once from ApplicationStorage.Language when the class is first used; after that, the
        /// language only changes through the IsFrensh setter.
        /// </summary>
        private static bool isFrensh = ApplicationStorage.Language == TaxFormLanguage.French;

        private static void NewMsq(MSGID id, string en_msg, string fr_msg)
        {
            messages.Add(new MessageCatalogDef(id, en_msg, fr_msg));
        }
        private static void NewMsq(MSGID id, string en_msg, string fr_msg, string link_en, string link_fr)
        {
            messages.Add(new MessageCatalogDef(id, en_msg, fr_msg, link_en, link_fr));
        }

        public static void InitAllMessages()
        {
            InitMsg();
        }

        public static bool IsFrensh
        {
            get { return isFrensh;}
            set { isFrensh = value; }
        }

        public static string AmountToString (double amount)
        {
            string amountStr = System.Convert.ToString(amount);
            int dot = amountStr.IndexOf(".");
            // Cuts the number to two decimals without rounding: "12.3456" becomes "12.34", while
            // "12.3" and "12" are returned unchanged. Convert.ToString uses the current culture,
            // so with a comma separator no dot is found and the full string is returned.
            if (dot >= 0 && dot + 3 < amountStr.Length)
                return amountStr.Substring (0, dot + 3);
            else
                return amountStr;
        }

        public static string ErrorHelpLink(MSGID id)
        {
            if (messages.Count == 0) InitAllMessages();

            foreach (object o in messages)
            {
                MessageCatalogDef i = o as MessageCatalogDef;
                if (i != null && i.id == id)
                {
                    if (isFrensh)
                        return i.helpLink_fr;
                    else
                        return i.helpLink_en;
                }
            }
            // An unknown id gives an empty link, whereas ErrorMessage returns a "Message not
            // found" text.
            return "";
        }

        // Get message by ID
        public static string Message(MSGID id)
        {
            return ErrorMessage(id);
        }

        // Get message by ID
        public static string ErrorMessage(MSGID id)
        {
            if (messages.Count == 0) InitAllMessages();

            foreach (object o in messages)
            {
                MessageCatalogDef i = o as MessageCatalogDef;
                if (i != null && i.id == id)
                {
                    if (isFrensh)
                        return i.message_fr;
                    else
                        return i.message_en;
                }
            }
            return "Message not found: " + id;
        }

        public static string ErrorMessage1(MSGID id, string parm1)
        {
            // The catalog text may only use placeholder {0} here; a higher index makes
            // String.Format throw a FormatException.
            return String.Format(ErrorMessage(id), parm1);
        }

        public static string ErrorMessage2(MSGID id, string parm1, string parm2)
        {
            return String.Format(ErrorMessage(id), parm1, parm2);
        }

        public static string ErrorMessage3(MSGID id, string parm1, string parm2, string parm3)
        {
            return String.Format(ErrorMessage(id), parm1, parm2, parm3);
        }
    }
}
