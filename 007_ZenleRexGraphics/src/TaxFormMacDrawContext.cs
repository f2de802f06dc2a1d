/*
 * Resolves colour names used by form components into AppKit NSColor values and CoreGraphics
 * CGColor values for macOS drawing, alongside a CGContext and world and device dimensions held for
 * the drawing code. GetColor and GetGCColor follow the same order: an empty name or "B" gives
 * black, "W" gives white, then a few fixed names, then strings starting with "RGB" are parsed as
 * three integers from 0 to 255, and finally the name is looked up in a static colour table. They
 * differ in the fallback for unknown names, which is yellow for NSColor and black for CGColor.
 * Only the CGColor path caches the RGB strings it parses, by adding them to its static table.
 */
namespace ZenleRex.Graphics
{
    public class TaxFormMacDrawContext : TaxFormDrawContext
    {
        public CoreGraphics.CGContext context;
        public float WorldWidth;
        public float WorldHeight;
        public float DeviceWidth;
        public float DeviceHeight;

        /// <summary>
        /// Carries the same four component values as _inputColor, one as an AppKit NSColor in the
        /// calibrated space and the other as a CGColor in device RGB.
        /// </summary>
        public static AppKit.NSColor _inputNSColor = AppKit.NSColor.FromCalibratedRgba(1f, 0.96862745f, 0.5294118f, 1f);
        internal static AppKit.NSColor LightGreen = AppKit.NSColor.FromDeviceRgba(0.5647059f, 0.93333334f, 0.5647059f, 1f);
        internal static AppKit.NSColor DarkGreen = AppKit.NSColor.FromDeviceRgba(0f, 0.39215687f, 0f, 1f);
        public static CoreGraphics.CGColor _inputColor = new CoreGraphics.CGColor(CoreGraphics.CGColorSpace.CreateDeviceRGB(), new System.nfloat[] { 1f, 0.96862745f, 0.5294118f, 1f });
        /// <summary>
        /// The static initialisers call the map getters once; each getter call builds a new
        /// Hashtable, so these two fields hold the only instances the lookups use. _GCColorMap is
        /// also written to by GetGCColor, which adds each RGB string it parses successfully and has
        /// not seen before.
        /// </summary>
        private static System.Collections.Hashtable _ColorMap = ZenleRexColorMap;
        private static System.Collections.Hashtable _GCColorMap = ZenleRexGCColorMap;

        public TaxFormMacDrawContext()
        {
        }

        public bool IsPrinting { get; set; }

        /// <summary>
        /// Keys C1 to C17 must stay in step with the same keys in ZenleRexGCColorMap so both
        /// drawing paths give the same colour. C5 and C9 share values.
        /// </summary>
        private static System.Collections.Hashtable ZenleRexColorMap
        {
            get
            {
                // Builds a new table on every access, so code that wants the shared instance must
                // read _ColorMap rather than this property. GetColor reaches the table only for
                // names that match none of its fixed cases and are not valid RGB strings.
                return new System.Collections.Hashtable()
                {
                    { "C1", AppKit.NSColor.FromCalibratedRgba(0.9607843f, 0.9607843f, 0.9607843f, 1f) },
                    { "C2", AppKit.NSColor.FromCalibratedRgba(0.91764706f, 0.91764706f, 0.95686275f, 1f) },
                    { "C3", AppKit.NSColor.FromCalibratedRgba(0.74509805f, 0f, 0.21176471f, 1f) },
                    { "C4", AppKit.NSColor.FromCalibratedRgba(0.9764706f, 0.94509804f, 0.5647059f, 1f) },
                    { "C5", AppKit.NSColor.FromCalibratedRgba(0.1254902f, 0.47058824f, 0.72156864f, 1f) },
                    { "C6", AppKit.NSColor.FromCalibratedRgba(0.39215687f, 0.49019608f, 0.7254902f, 1f) },
                    { "C7", AppKit.NSColor.FromCalibratedRgba(0.6156863f, 0.68235296f, 0.8235294f, 1f) },
                    { "C8", AppKit.NSColor.FromCalibratedRgba(0.92156863f, 0.93333334f, 0.9647059f, 1f) },
                    { "C9", AppKit.NSColor.FromCalibratedRgba(0.1254902f, 0.47058824f, 0.72156864f, 1f) },
                    { "C10", AppKit.NSColor.FromCalibratedRgba(0.9098039f, 0.9411765f, 0.972549f, 1f) },
                    { "C11", AppKit.NSColor.FromCalibratedRgba(0.88235295f, 0f, 0.18039216f, 1f) },
                    { "C12", AppKit.NSColor.FromCalibratedRgba(0.92156863f, 0.9254902f, 0.9254902f, 1f) },
                    { "C13", AppKit.NSColor.FromCalibratedRgba(0.827451f, 0.8235294f, 0.8235294f, 1f) },
                    { "C14", AppKit.NSColor.FromCalibratedRgba(0.92941177f, 0.9607843f, 0.98039216f, 1f) },
                    { "C15", AppKit.NSColor.FromCalibratedRgba(0.85882354f, 0.9137255f, 0.8666667f, 1f) },
                    { "C16", AppKit.NSColor.FromCalibratedRgba(1f, 0.92941177f, 0.5294118f, 1f) },
                    { "C17", AppKit.NSColor.FromCalibratedRgba(0.5372549f, 0.654902f, 0.8235294f, 1f) }
                };
            }
        }

        private static System.Collections.Hashtable ZenleRexGCColorMap
        {
            get
            {
                // One device RGB colour space is used for every entry in this table. Besides C1 to
                // C17, the table holds the names that GetColor handles in its switch, because
                // GetGCColor has no such cases and resolves those names only through this lookup.
                // RoyalBlue, Pink, FedBlue, QCLighGrey, QCBlue and QCLighBlue use the same
                // components as GetColor's cases, and QCBlue matches C5 and C9.
                CoreGraphics.CGColorSpace colorSpace = CoreGraphics.CGColorSpace.CreateDeviceRGB();
                System.Collections.Hashtable map = new System.Collections.Hashtable();
                map.Add("C1", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.9607843f, 0.9607843f, 0.9607843f, 1f }));
                map.Add("C2", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.91764706f, 0.91764706f, 0.95686275f, 1f }));
                map.Add("C3", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.74509805f, 0f, 0.21176471f, 1f }));
                map.Add("C4", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.9764706f, 0.94509804f, 0.5647059f, 1f }));
                map.Add("C5", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.1254902f, 0.47058824f, 0.72156864f, 1f }));
                map.Add("C6", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.39215687f, 0.49019608f, 0.7254902f, 1f }));
                map.Add("C7", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.6156863f, 0.68235296f, 0.8235294f, 1f }));
                map.Add("C8", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.92156863f, 0.93333334f, 0.9647059f, 1f }));
                map.Add("C9", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.1254902f, 0.47058824f, 0.72156864f, 1f }));
                map.Add("C10", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.9098039f, 0.9411765f, 0.972549f, 1f }));
                map.Add("C11", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.88235295f, 0f, 0.18039216f, 1f }));
                map.Add("C12", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.92156863f, 0.9254902f, 0.9254902f, 1f }));
                map.Add("C13", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.827451f, 0.8235294f, 0.8235294f, 1f }));
                map.Add("C14", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.92941177f, 0.9607843f, 0.98039216f, 1f }));
                map.Add("C15", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.85882354f, 0.9137255f, 0.8666667f, 1f }));
                map.Add("C16", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 1f, 0.92941177f, 0.5294118f, 1f }));
                map.Add("C17", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.5372549f, 0.654902f, 0.8235294f, 1f }));
                map.Add("RoyalBlue", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0f, 0.5882353f, 0.5294118f, 1f }));
                map.Add("Pink", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.99607843f, 0.9098039f, 0.87058824f, 1f }));
                map.Add("FedBlue", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.8980392f, 0.95686275f, 0.9529412f, 1f }));
                map.Add("QCLighGrey", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.91764706f, 0.91764706f, 0.93333334f, 1f }));
                map.Add("QCBlue", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.1254902f, 0.47058824f, 0.72156864f, 1f }));
                map.Add("QCLighBlue", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.8784314f, 0.8901961f, 0.9490196f, 1f }));
                map.Add("Red", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 1f, 0f, 0f, 1f }));
                map.Add("LightGray", new CoreGraphics.CGColor(colorSpace, new System.nfloat[] { 0.91764706f, 0.91764706f, 0.91764706f, 1f }));
                return map;
            }
        }

        public AppKit.NSColor GetColor(string colorName)
        {
            // Null, empty or whitespace-only names are treated as black, so a missing colour never
            // reaches the parsing or lookup below. All comparisons here are case-sensitive, so "b"
            // or "black" fall through to the table lookup and end as yellow.
            if (string.IsNullOrWhiteSpace(colorName) || colorName.Equals("B"))
            {
                return AppKit.NSColor.Black;
            }
            if (colorName.Equals("W"))
            {
                return AppKit.NSColor.White;
            }
            // "G" is handled only in this method; GetGCColor has no case for it and returns black.
            if (colorName.Equals("G"))
            {
                return AppKit.NSColor.FromCalibratedRgba(0.85882354f, 0.94509804f, 0.8f, 1f);
            }

            switch (colorName)
            {
                case "Black":
                    return AppKit.NSColor.Black;
                case "White":
                    return AppKit.NSColor.White;
                case "RoyalBlue":
                    return AppKit.NSColor.FromCalibratedRgba(0f, 0.5882353f, 0.5294118f, 1f);
                case "LightGray":
                    return AppKit.NSColor.LightGray;
                case "Red":
                    return AppKit.NSColor.Red;
                case "Pink":
                    return AppKit.NSColor.FromCalibratedRgba(0.99607843f, 0.9098039f, 0.87058824f, 1f);
                case "FedBlue":
                    return AppKit.NSColor.FromCalibratedRgba(0.8980392f, 0.95686275f, 0.9529412f, 1f);
                case "QCLighGrey":
                    return AppKit.NSColor.FromCalibratedRgba(0.91764706f, 0.91764706f, 0.93333334f, 1f);
                case "QCBlue":
                    return AppKit.NSColor.FromCalibratedRgba(0.1254902f, 0.47058824f, 0.72156864f, 1f);
                case "QCLighBlue":
                    return AppKit.NSColor.FromCalibratedRgba(0.8784314f, 0.8901961f, 0.9490196f, 1f);
                default:
                    // Expects "RGB r g b" with single spaces and integer components, each divided
                    // by 255, so "RGB 255 128 0" gives 1, about 0.502 and 0. Missing parts,
                    // doubled spaces or non-numeric text throw, and the empty catch lets the name
                    // fall through to the table lookup, which ends in yellow because the table has
                    // no RGB keys. Values above 255 give components above 1, since nothing clamps
                    // them.
                    if (colorName.StartsWith("RGB"))
                    {
                        try
                        {
                            string[] parts = colorName.Split(new char[] { ' ' });
                            float red = System.Convert.ToInt32(parts[1]) / 255f;
                            float green = System.Convert.ToInt32(parts[2]) / 255f;
                            float blue = System.Convert.ToInt32(parts[3]) / 255f;
                            return AppKit.NSColor.FromCalibratedRgba(red, green, blue, 1f);
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    // The as-cast turns a key mapped to anything other than an NSColor into the
                    // yellow fallback.
                    if (_ColorMap.ContainsKey(colorName))
                    {
                        AppKit.NSColor mapped = _ColorMap[colorName] as AppKit.NSColor;
                        if (mapped != null)
                        {
                            return mapped;
                        }
                    }
                    return AppKit.NSColor.Yellow;
            }
        }

        public CoreGraphics.CGColor GetGCColor(string colorName)
        {
            // Null, empty, whitespace, "B", "W", "Black" and "White" return the shared black and
            // white CGColor instances from TaxComponentWinCollection, matching GetColor's handling
            // of those names.
            if (string.IsNullOrWhiteSpace(colorName) || colorName.Equals("B"))
            {
                return TaxComponentWinCollection.BLACK_cl;
            }
            if (colorName.Equals("W"))
            {
                return TaxComponentWinCollection.WHITE_cl;
            }

            switch (colorName)
            {
                case "Black":
                    return TaxComponentWinCollection.BLACK_cl;
                case "White":
                    return TaxComponentWinCollection.WHITE_cl;
                default:
                    if (colorName.StartsWith("RGB"))
                    {
                        try
                        {
                            // Parsed colours are cached under the full string, so a repeated name
                            // returns the same CGColor instance without parsing again. Names that
                            // differ only in spacing or leading zeros, such as "RGB 9 0 0" and
                            // "RGB 09 0 0", get separate entries.
                            if (_GCColorMap.ContainsKey(colorName))
                            {
                                CoreGraphics.CGColor cached = _GCColorMap[colorName] as CoreGraphics.CGColor;
                                if (cached != null)
                                {
                                    return cached;
                                }
                            }

                            string[] parts = colorName.Split(new char[] { ' ' });
                            float red = System.Convert.ToInt32(parts[1]) / 255f;
                            float green = System.Convert.ToInt32(parts[2]) / 255f;
                            float blue = System.Convert.ToInt32(parts[3]) / 255f;
                            CoreGraphics.CGColor created = new CoreGraphics.CGColor(CoreGraphics.CGColorSpace.CreateDeviceRGB(), new System.nfloat[] { red, green, blue, 1f });
                            // Only successful parses are cached: a malformed string throws before
                            // this Add and falls through to the table lookup, which ends in black.
                            _GCColorMap.Add(colorName, created);
                            return created;
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    if (_GCColorMap.ContainsKey(colorName))
                    {
                        CoreGraphics.CGColor mapped = _GCColorMap[colorName] as CoreGraphics.CGColor;
                        if (mapped != null)
                        {
                            return mapped;
                        }
                    }
                    // Unknown names, including "G" and lower-case variants, end here as black,
                    // where GetColor would give yellow.
                    return TaxComponentWinCollection.BLACK_cl;
            }
        }
    }
}
