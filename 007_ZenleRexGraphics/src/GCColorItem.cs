/*
 * Pairs a float component array with the CGColor built from it, so a color cache can find an
 * existing CGColor by comparing components one by one.
 */
using System;
using CoreGraphics;

namespace ZenleRex.Graphics
{
    public class GCColorItem
    {
        private float[] components;
        public CGColor color;

        public GCColorItem(float[] cmpts, CGColor cl)
        {
            components = cmpts;
            color= cl;
        }

        private Boolean Fequal(float f1, float f2)
        {
            // Equality within 0.0001 either way, exclusive: 0.5 and 0.50005 match, while 0.5 and
            // 0.5002 do not.
            return f1 < f2 + 0.0001 && f1 > f2 - 0.0001;
        }

        public Boolean IsEqual(float[] cmpts)
        {
            // Arrays of different length never match.
            if (components.Length != cmpts.Length)
            {
                return false;
            }
            for (int i = 0; i < components.Length; i++)
            {
                if (!Fequal(components[i], cmpts[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
