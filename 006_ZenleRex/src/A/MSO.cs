/*
 * Checks a USO against fixed expectations and throws if it does not match. A first compares
 * source.UP and source.OP with P and K and reports both pairs. It then inspects source.MP, picks
 * at most one message, and throws that message if one was set.
 */
using System;
using System.Linq;

namespace A
{
    public static class MSO
    {
        public static int P = 7;
        public static int K = 0;
        public static void A(USO source, ZSO mode)
        {
            // P and K are mutable statics, so changing them changes the accepted pair for every
            // caller.
            if (source.UP != MSO.P || source.OP != MSO.K)
            {
                string s0 = string.Format(VEO.K(347379), source.UP, source.OP);
                string v0 = string.Format(VEO.K(347379), MSO.P, MSO.K);

                throw new Exception(VEO.K(347400) + s0 + VEO.K(347455) + v0 + VEO.K(347540) + UFO.A);
            }

            string message = "";
            try
            {
                string s = source.MP;
                if (s.Contains(VEO.K(347607)))
                {
                    message = VEO.K(347616);
                }
                else if (!s.Substring(0, 1).Equals(REA.HB.Substring(0, 1)))
                {
                    message = VEO.K(347808);
                }
                else
                {
                    // Compares the last character of MP with mode's numeric value as text. For
                    // example, mode 2 matches an MP ending in "2".
                    string disMode = s.Substring(s.Length - 1, 1);
                    string thisMode = Convert.ToString((int)mode);

                    if (!disMode.Equals(thisMode))
                    {
                        if (disMode.Equals(Convert.ToString((int)3)))
                        {
                            message = VEO.K(347978);
                        }
                        else if ((int)mode == 0)
                        {
                            message = VEO.K(348284);
                        }
                        else
                        {
                            message = VEO.K(348462);
                        }
                    }

                }

            }
            catch (Exception)
            {
                // An exception while reading MP gives a fallback message unless a message was
                // already chosen. A null MP fails at Contains, and an empty one fails at
                // Substring.
                if (message.Length == 0)
                {
                    message = VEO.K(348660);
                }
            }
            if (message.Length != 0)
            {
                throw new Exception(message);
            }

        }
    }
}
