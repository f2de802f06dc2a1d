namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// 2016 limits that the engine and the programs share.
    /// </summary>
    public static class TaxGlobalContants
    {
        // Medical expenses: part-time attendant care, van adaptation (20% of the cost, up to this
        // amount) and moving to accessible housing, federal and Ontario.
        public const double MedicalExpAtt = 10000;
        public const double MedicalExpVan = 5000;
        public const double MedicalExpMov = 2000;
        public const double MedicalExpONAtt = 14416;
        public const double MedicalExpONVan = 5000;
        public const double MedicalExpONMov = 2000;

        // Adoption expenses claimed per child.
        public const double AdoptionExpFedMax = 15455;
        public const double AdoptionExpYTMax = 15455;
        public const double AdoptionExpMBMax = 10000;
        public const double AdoptionExpNLMax = 12417;
        public const double AdoptionExpQCMax = 20000;
    }

    // Table and column names as constants.
    public static class P428_Constants
    {
        public const string TableName = "P428";
        public const string Line9 = "Line9";
        public const string Line14 = "Line14";
        public const string Line15 = "Line15";
        public const string Line16 = "Line16";
        public const string Line22 = "Line22";
        public const string Line37 = "Line37";
        public const string L5833 = "L5833";
        public const string L5839 = "L5839";
        public const string L5841 = "L5841";
    }

    public static class P479_Constants { public const string TableName = "P479"; }
    public static class PS2_Constants { public const string Line9 = "Line9"; }
    public static class PS11_Constants { public const string Line13 = "Line13"; }
    public static class RC269_Constants { public const string TableName = "RC269"; public const string L5120 = "L5120"; }
    public static class SCHEDULE_9 { public const string Line16 = "Line16"; public const string Line17 = "Line17"; }
    public static class TAXABLE_INCOME { public const string Line260 = "Line260"; }
    public static class FEDERAL_TAX { public const string Line317 = "Line317"; }
    public static class USER_FEDERAL_TAXCUT { public const string Line316 = "Line316"; }
    public static class MB428A_Constants { public const string TableName = "MB428A"; }
    public static class MB479A_Constants { public const string TableName = "MB479A"; }
    public static class MBT1005_Constants { public const string TableName = "MBT1005"; }
    public static class MBT1241_Constants { public const string TableName = "MBT1241"; }
    public static class MBT1256_Constants { public const string TableName = "MBT1256"; }
    public static class MBT1256_1_Constants { public const string TableName = "MBT1256_1"; }
    public static class MBT1256_2_Constants { public const string TableName = "MBT1256_2"; }
    public static class MBT4164_Constants { public const string TableName = "MBT4164"; }
}
