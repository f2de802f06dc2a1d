/*
 * Supplies the host form framework with one tax form set: a fixed table of field definitions, the
 * views of it shown to the user, and the lists of form codes and report rows that the current
 * return needs. The static constructor builds every choice list and field once and numbers the
 * fields from a shared counter. FieldList then filters and caches views of that table, depending
 * on preferences and on the region code that CalcEngine reports. BuildLines, ExportForms and the
 * two private amount checks read values through GetAmount, GetText and CalcEngine and decide,
 * section by section, which codes or table rows to emit. All tables and caches are static, so
 * every instance shares them, and once a cache is built it is never rebuilt.
 */
using System;
using System.Collections.Specialized;
using ZenleRex.TaxEngine;
namespace App.Catalog {
    /// <summary>
    /// FormBase subclass with no instance fields of its own: every table lives in static fields,
    /// and return values come from CalcEngine and the base class's GetAmount and GetText, so any
    /// two instances produce the same field views.
    /// </summary>
    public class FormRegistry : FormBase {
        /// <summary>
        /// Field view used when the region code matches the lookup key tested in FieldList. It is
        /// built once, on first need, from visibleFields and is one slot longer: slots 0 to 3 are
        /// null, four entries are swapped for regionOverrides members, and the last slot holds
        /// regionOverrides[2]. It is never rebuilt, so it keeps whatever visibleFields held at that
        /// moment.
        /// </summary>
        private static FormField[] regionFields;

        /// <summary>
        /// Cache of allFields with the compact filter applied, filled by the first FieldList call
        /// that gets past the early return. Its length is fixed at that time by
        /// AppPreferences.CompactMode: 116 when compact, 120 otherwise. Because of the null check
        /// it is never rebuilt, so a later change to CompactMode does not change it.
        /// </summary>
        private static FormField[] visibleFields = null;

        /// <summary>
        /// Eleven choices, used only by the field in allFields slot 43, which passes -1 before the
        /// array.
        /// </summary>
        private static string[] choiceSet1;

        private static string[] choiceSet2;

        /// <summary>
        /// Three choices for the field in allFields slot 45.
        /// </summary>
        private static string[] choiceSet3;

        /// <summary>
        /// Three choices for the field in allFields slot 37.
        /// </summary>
        private static string[] choiceSet4;

        /// <summary>
        /// Six choices for the field in allFields slot 44.
        /// </summary>
        private static string[] choiceSet5;

        /// <summary>
        /// Three choices for the field in allFields slot 54.
        /// </summary>
        private static string[] choiceSet6;

        /// <summary>
        /// Three choices for the field in allFields slot 71.
        /// </summary>
        private static string[] choiceSet7;

        /// <summary>
        /// Six choices for the field in allFields slot 22.
        /// </summary>
        private static string[] choiceSet8;

        /// <summary>
        /// Three choices for the field in allFields slot 25.
        /// </summary>
        private static string[] choiceSet9;

        /// <summary>
        /// Two choices for the field in allFields slot 66.
        /// </summary>
        private static string[] choiceSet10;

        /// <summary>
        /// Three choices shared by the twelve fields in allFields slots 90 to 101, which pass
        /// indices 0 to 11 along with this same array.
        /// </summary>
        private static string[] choiceSet11;

        /// <summary>
        /// Two choices shared by slots 102 to 104, which pass indices 0, 1 and 2.
        /// </summary>
        private static string[] choiceSet12;

        /// <summary>
        /// Two choices shared by slots 56 to 58, with indices 0 to 2.
        /// </summary>
        private static string[] choiceSet13;

        /// <summary>
        /// Two choices shared by slots 49 to 51, with indices 0 to 2. BuildLines emits the codes of
        /// these three fields from three separate indexed engine values.
        /// </summary>
        private static string[] choiceSet14;

        /// <summary>
        /// Four choices for the field in allFields slot 48.
        /// </summary>
        private static string[] choiceSet15;

        /// <summary>
        /// Four choices for the field in allFields slot 68.
        /// </summary>
        private static string[] choiceSet16;

        private static string[] choiceSet17;

        /// <summary>
        /// Three choices for the field in allFields slot 8, whose code BuildLines adds when
        /// HasPrimaryAmounts is true.
        /// </summary>
        private static string[] choiceSet18;

        /// <summary>
        /// Three choices for the field in allFields slot 21.
        /// </summary>
        private static string[] choiceSet19;

        /// <summary>
        /// Three choices shared by slots 38 to 40, with indices 0 to 2. These are the three fields
        /// whose codes BuildLines emits when CalcEngine.IsAlternate is false.
        /// </summary>
        private static string[] choiceSet20;

        /// <summary>
        /// Three choices shared by slots 29 to 31, with indices 0 to 2. These are the codes
        /// BuildLines emits when CalcEngine.IsAlternate is true.
        /// </summary>
        private static string[] choiceSet21;

        /// <summary>
        /// Three choices for the field in slot 14, which FieldList replaces with regionOverrides[4]
        /// in the region layout.
        /// </summary>
        private static string[] choiceSet22;

        /// <summary>
        /// Used only by regionOverrides[4]. In the region layout, the field that replaces slot 14
        /// therefore offers this list instead of choiceSet22.
        /// </summary>
        private static string[] choiceSet23;

        /// <summary>
        /// Three choices for the field in allFields slot 5.
        /// </summary>
        private static string[] choiceSet24;

        /// <summary>
        /// Five replacement fields for the region layout. FieldList matches entries by code and
        /// copies the replaced field's Number into the override before swapping it in, so the
        /// literal numbers given in the static constructor (79, 82, 91, 92, 88) hold only until
        /// regionFields is first built. These objects are static and shared, so every holder sees
        /// that renumbering.
        /// </summary>
        private static FormField[] regionOverrides;

        /// <summary>
        /// Counter that hands out field numbers while the static constructor runs; SkipIds also
        /// advances it. After construction it stands at 196, one past the number of slot 118. No
        /// member reads it after that, because SkipIds is called only from the static constructor.
        /// </summary>
        private static int nextId;

        /// <summary>
        /// Master table of 120 slots. Slots 0 to 3 are left null and slots 4 to 119 each hold a
        /// field. FieldList returns it unchanged outside normal mode when the region code does not
        /// match; otherwise it serves as the source that visibleFields is copied from.
        /// </summary>
        private static FormField[] allFields;

        /// <summary>
        /// Passes every argument to FormBase unchanged. The static tables are built by the static
        /// constructor before any instance exists, so nothing needs setting up here.
        /// </summary>
        public FormRegistry(FormContext context, FormOptions options, int x, int y)
        : base(context, options, x, y) {
        }

        /// <summary>
        /// Runs once, before the class is first used. It builds the choice lists first, because
        /// several field constructors below take them, then the region overrides, then the main
        /// table. Field numbers come from nextId, reset to 79: slot 4 gets 79 and each later slot
        /// the next number, slot 15 gets 90, slot 16 gets 93 through SkipIds, and from slot 17
        /// onward slot k gets k + 77, ending at 195 in slot 118.
        /// </summary>
        static FormRegistry() {
            // Each entry is resolved through StringLookup when the class initializes, so the lists
            // hold the looked-up strings, and lists shared by several fields are shared by
            // reference.
            choiceSet1 = new string[] { StringLookup.Get(12100), StringLookup.Get(12137), StringLookup.Get(12174), StringLookup.Get(12211), StringLookup.Get(12248), StringLookup.Get(12285), StringLookup.Get(12322), StringLookup.Get(12359), StringLookup.Get(12396), StringLookup.Get(12433), StringLookup.Get(12472) };
            choiceSet2 = new string[] { StringLookup.Get(12511), StringLookup.Get(12556) };
            choiceSet3 = new string[] { StringLookup.Get(12601), StringLookup.Get(12638), StringLookup.Get(12675) };
            choiceSet4 = new string[] { StringLookup.Get(12712), StringLookup.Get(12761), StringLookup.Get(12810) };
            choiceSet5 = new string[] { StringLookup.Get(12859), StringLookup.Get(12896), StringLookup.Get(12933), StringLookup.Get(12970), StringLookup.Get(13007), StringLookup.Get(13044) };
            choiceSet6 = new string[] { StringLookup.Get(13081), StringLookup.Get(13126), StringLookup.Get(13171) };
            choiceSet7 = new string[] { StringLookup.Get(13216), StringLookup.Get(13257), StringLookup.Get(13298) };
            choiceSet8 = new string[] { StringLookup.Get(13339), StringLookup.Get(13378), StringLookup.Get(13417), StringLookup.Get(13456), StringLookup.Get(13495), StringLookup.Get(13534) };
            choiceSet9 = new string[] { StringLookup.Get(13573), StringLookup.Get(13612), StringLookup.Get(13651) };
            choiceSet10 = new string[] { StringLookup.Get(13690), StringLookup.Get(13729) };
            choiceSet11 = new string[] { StringLookup.Get(13768), StringLookup.Get(13805), StringLookup.Get(13842) };
            choiceSet12 = new string[] { StringLookup.Get(13879), StringLookup.Get(13916) };
            choiceSet13 = new string[] { StringLookup.Get(13953), StringLookup.Get(13988) };
            choiceSet14 = new string[] { StringLookup.Get(14023), StringLookup.Get(14058) };
            choiceSet15 = new string[] { StringLookup.Get(14093), StringLookup.Get(14134), StringLookup.Get(14175), StringLookup.Get(14216) };
            choiceSet16 = new string[] { StringLookup.Get(14257), StringLookup.Get(14298), StringLookup.Get(14339), StringLookup.Get(14380) };
            choiceSet17 = new string[] { StringLookup.Get(14421), StringLookup.Get(14460), StringLookup.Get(14499) };
            choiceSet18 = new string[] { StringLookup.Get(14538), StringLookup.Get(14583), StringLookup.Get(14628) };
            choiceSet19 = new string[] { StringLookup.Get(14673), StringLookup.Get(14712), StringLookup.Get(14751) };
            choiceSet20 = new string[] { StringLookup.Get(14790), StringLookup.Get(14829), StringLookup.Get(14868) };
            choiceSet21 = new string[] { StringLookup.Get(14907), StringLookup.Get(14946), StringLookup.Get(14985) };
            choiceSet22 = new string[] { StringLookup.Get(15024), StringLookup.Get(15069), StringLookup.Get(15114) };
            choiceSet23 = new string[] { StringLookup.Get(15159), StringLookup.Get(15202), StringLookup.Get(15245) };
            choiceSet24 = new string[] { StringLookup.Get(15288), StringLookup.Get(15333), StringLookup.Get(15378) };
            // The overrides take literal numbers and leave nextId untouched, so building them
            // first keeps the main sequence starting at 79. Entries 0, 1, 3 and 4 share their code
            // key with a main field (slots 4, 7, 16 and 14). Entry 2 shares no code with any main
            // field and is appended to the region layout instead of replacing one.
            FormField[] overrides = new FormField[5];
            overrides[0] = new FormField(79, StringLookup.Get(8752), StringLookup.Get(15423), StringLookup.Get(15466), StringLookup.Get(15509), StringLookup.Get(15554), false);
            overrides[1] = new FormField(82, StringLookup.Get(8759), StringLookup.Get(15599), StringLookup.Get(15636), StringLookup.Get(15792), true);
            overrides[2] = new FormField(91, StringLookup.Get(9533), StringLookup.Get(15938), StringLookup.Get(15977), StringLookup.Get(16163), true);
            overrides[3] = new FormField(92, StringLookup.Get(8766), StringLookup.Get(16365), StringLookup.Get(16404), StringLookup.Get(16503), true);
            overrides[4] = new FormField(88, StringLookup.Get(8775), -1, choiceSet23, StringLookup.Get(16639), StringLookup.Get(16773), true);
            regionOverrides = overrides;
            // Reset after the overrides so that the first main field gets 79, the same number as
            // regionOverrides[0], which replaces it in the region layout.
            nextId = 79;
            // Slots 0 to 3 are never assigned and stay null. FieldList relies on this: it copies
            // these nulls through and begins its code checks at index 4.
            FormField[] fields = new FormField[120];
            fields[4] = new FormField(nextId++, StringLookup.Get(8752), StringLookup.Get(16959), StringLookup.Get(17004), StringLookup.Get(15509), StringLookup.Get(15554), false);
            fields[5] = new FormField(nextId++, StringLookup.Get(17049), -1, choiceSet24, StringLookup.Get(17056), StringLookup.Get(17089), false);
            fields[6] = new FormField(nextId++, StringLookup.Get(17118), StringLookup.Get(17127), StringLookup.Get(17170), StringLookup.Get(17207), true);
            fields[7] = new FormField(nextId++, StringLookup.Get(8759), StringLookup.Get(17242), StringLookup.Get(15636), StringLookup.Get(15792), true);
            fields[8] = new FormField(nextId++, StringLookup.Get(8963), -1, choiceSet18, StringLookup.Get(17281), StringLookup.Get(17354), true);
            // Separator, total and header entries also take a number from nextId, so each one
            // shifts the numbers of every field after it by one.
            fields[9] = new FormSeparator(nextId++);
            fields[10] = new FormField(nextId++, StringLookup.Get(9128), StringLookup.Get(17429), StringLookup.Get(17468), StringLookup.Get(17551), true);
            fields[11] = new FormChoiceField(nextId++, StringLookup.Get(9179), -1, StringLookup.Get(17630), StringLookup.Get(17766));
            fields[12] = new FormField(nextId++, StringLookup.Get(376), StringLookup.Get(17920), StringLookup.Get(17965), StringLookup.Get(18010), StringLookup.Get(18085), true);
            fields[13] = new FormField(nextId++, StringLookup.Get(9289), StringLookup.Get(18192), StringLookup.Get(18237), StringLookup.Get(18282), StringLookup.Get(18450), true);
            fields[14] = new FormField(nextId++, StringLookup.Get(8775), -1, choiceSet22, StringLookup.Get(16639), StringLookup.Get(16773), true);
            fields[15] = new FormField(nextId++, StringLookup.Get(9497), StringLookup.Get(18662), StringLookup.Get(18707), StringLookup.Get(18752), StringLookup.Get(18813), true);
            // SkipIds is used here instead of nextId++. nextId is 91 at this point, so this field
            // gets 93 and nextId becomes 94, and the main sequence never uses 91 or 92. In the
            // region layout, FieldList sets regionOverrides[2] and [3] to this field's number
            // minus one and to its number, that is 92 and 93.
            fields[16] = new FormField(SkipIds, StringLookup.Get(8766), StringLookup.Get(18840), StringLookup.Get(16404), StringLookup.Get(16503), true);
            fields[17] = new FormField(nextId++, StringLookup.Get(9624), StringLookup.Get(18881), StringLookup.Get(18922), StringLookup.Get(19001), true);
            fields[18] = new FormTotal(nextId++, true, true, true);
            fields[19] = new FormField(nextId++, StringLookup.Get(9663), StringLookup.Get(19106), StringLookup.Get(19147), StringLookup.Get(19325), true);
            fields[20] = new FormField(nextId++, StringLookup.Get(9733), StringLookup.Get(19565), StringLookup.Get(19606), StringLookup.Get(19647), StringLookup.Get(19760), true);
            fields[21] = new FormField(nextId++, StringLookup.Get(10101), -1, choiceSet19, StringLookup.Get(19902), StringLookup.Get(19993), true);
            fields[22] = new FormField(nextId++, StringLookup.Get(20129), -1, choiceSet8, StringLookup.Get(20142), StringLookup.Get(20231), true);
            fields[23] = new FormField(nextId++, StringLookup.Get(10169), StringLookup.Get(20326), StringLookup.Get(20361), StringLookup.Get(20476), true);
            fields[24] = new FormField(nextId++, StringLookup.Get(10850), StringLookup.Get(20616), StringLookup.Get(20651), StringLookup.Get(20778), true);
            fields[25] = new FormField(nextId++, StringLookup.Get(10217), -1, choiceSet9, StringLookup.Get(20924), StringLookup.Get(20977), true);
            fields[26] = new FormField(nextId++, StringLookup.Get(10241), StringLookup.Get(21052), StringLookup.Get(21087), StringLookup.Get(21196), true);
            fields[27] = new FormField(nextId++, StringLookup.Get(10254), StringLookup.Get(21338), StringLookup.Get(21377), StringLookup.Get(21416), StringLookup.Get(21483), true);
            fields[28] = new FormField(nextId++, StringLookup.Get(10895), StringLookup.Get(21596), StringLookup.Get(21631), StringLookup.Get(21793), true);
            fields[29] = new FormField(nextId++, StringLookup.Get(11033), 0, choiceSet21, StringLookup.Get(21963), StringLookup.Get(22193), true);
            fields[30] = new FormField(nextId++, StringLookup.Get(11050), 1, choiceSet21, StringLookup.Get(22413), StringLookup.Get(22643), true);
            fields[31] = new FormField(nextId++, StringLookup.Get(11067), 2, choiceSet21, StringLookup.Get(22863), StringLookup.Get(23093), true);
            fields[32] = new FormField(nextId++, StringLookup.Get(10366), StringLookup.Get(23313), StringLookup.Get(23348), StringLookup.Get(23469), true);
            fields[33] = new FormField(nextId++, StringLookup.Get(10390), StringLookup.Get(23609), StringLookup.Get(23644), StringLookup.Get(23713), true);
            fields[34] = new FormField(nextId++, StringLookup.Get(23800), StringLookup.Get(23817), StringLookup.Get(23860), StringLookup.Get(23983), true);
            fields[35] = new FormField(nextId++, StringLookup.Get(10265), StringLookup.Get(24125), StringLookup.Get(24164), StringLookup.Get(24203), StringLookup.Get(24328), true);
            fields[36] = new FormField(nextId++, StringLookup.Get(10915), StringLookup.Get(24522), StringLookup.Get(24557), StringLookup.Get(24660), true);
            fields[37] = new FormField(nextId++, StringLookup.Get(10998), -1, choiceSet4, StringLookup.Get(24779), StringLookup.Get(24874), true);
            fields[38] = new FormField(nextId++, StringLookup.Get(11084), 0, choiceSet20, StringLookup.Get(24995), StringLookup.Get(25169), true);
            fields[39] = new FormField(nextId++, StringLookup.Get(11101), 1, choiceSet20, StringLookup.Get(25299), StringLookup.Get(25473), true);
            fields[40] = new FormField(nextId++, StringLookup.Get(11118), 2, choiceSet20, StringLookup.Get(25603), StringLookup.Get(25777), true);
            fields[41] = new FormField(nextId++, StringLookup.Get(10451), StringLookup.Get(25907), StringLookup.Get(25946), StringLookup.Get(25985), StringLookup.Get(26058), true);
            fields[42] = new FormField(nextId++, StringLookup.Get(10486), StringLookup.Get(26175), StringLookup.Get(26210), StringLookup.Get(26303), true);
            fields[43] = new FormField(nextId++, StringLookup.Get(11222), -1, choiceSet1, StringLookup.Get(26447), StringLookup.Get(26534), true);
            fields[44] = new FormField(nextId++, StringLookup.Get(9873), -1, choiceSet5, StringLookup.Get(26633), StringLookup.Get(26692), true);
            fields[45] = new FormField(nextId++, StringLookup.Get(10012), -1, choiceSet3, StringLookup.Get(26763), StringLookup.Get(26834), true);
            fields[46] = new FormField(nextId++, StringLookup.Get(10937), StringLookup.Get(26925), StringLookup.Get(26958), StringLookup.Get(27029), true);
            fields[47] = new FormField(nextId++, StringLookup.Get(10063), StringLookup.Get(27134), StringLookup.Get(27171), StringLookup.Get(27208), StringLookup.Get(27325), true);
            fields[48] = new FormField(nextId++, StringLookup.Get(10826), -1, choiceSet15, StringLookup.Get(27452), StringLookup.Get(27563), true);
            fields[49] = new FormField(nextId++, StringLookup.Get(9777), 0, choiceSet14, StringLookup.Get(27743), StringLookup.Get(27808), true);
            fields[50] = new FormField(nextId++, StringLookup.Get(9792), 1, choiceSet14, StringLookup.Get(27895), StringLookup.Get(27960), true);
            fields[51] = new FormField(nextId++, StringLookup.Get(9807), 2, choiceSet14, StringLookup.Get(28047), StringLookup.Get(28112), true);
            fields[52] = new FormField(nextId++, StringLookup.Get(9724), StringLookup.Get(28199), StringLookup.Get(28234), StringLookup.Get(28269), StringLookup.Get(28332), true);
            fields[53] = new FormField(nextId++, StringLookup.Get(28427), StringLookup.Get(28442), StringLookup.Get(28483), StringLookup.Get(28564), true);
            fields[54] = new FormField(nextId++, StringLookup.Get(28685), -1, choiceSet6, StringLookup.Get(28692), StringLookup.Get(28727), true);
            fields[55] = new FormField(nextId++, StringLookup.Get(28782), StringLookup.Get(28801), StringLookup.Get(28844), StringLookup.Get(28955), true);
            fields[56] = new FormField(nextId++, StringLookup.Get(29060), 0, choiceSet13, StringLookup.Get(29075), StringLookup.Get(29164), true);
            fields[57] = new FormField(nextId++, StringLookup.Get(29269), 1, choiceSet13, StringLookup.Get(29284), StringLookup.Get(29373), true);
            fields[58] = new FormField(nextId++, StringLookup.Get(29478), 2, choiceSet13, StringLookup.Get(29493), StringLookup.Get(29582), true);
            fields[59] = new FormField(nextId++, StringLookup.Get(29687), StringLookup.Get(29698), StringLookup.Get(29737), StringLookup.Get(29776), StringLookup.Get(29833), true);
            fields[60] = new FormField(nextId++, StringLookup.Get(8728), StringLookup.Get(29912), StringLookup.Get(29949), StringLookup.Get(29986), StringLookup.Get(30176), false);
            fields[61] = new FormField(nextId++, StringLookup.Get(8739), StringLookup.Get(30442), StringLookup.Get(30481), StringLookup.Get(30520), StringLookup.Get(30617), true);
            fields[62] = new FormField(nextId++, StringLookup.Get(8710), StringLookup.Get(30734), StringLookup.Get(30771), StringLookup.Get(30808), StringLookup.Get(30891), true);
            fields[63] = new FormField(nextId++, StringLookup.Get(8719), StringLookup.Get(30992), StringLookup.Get(31025), StringLookup.Get(31136), true);
            fields[64] = new FormField(nextId++, StringLookup.Get(10499), StringLookup.Get(31243), StringLookup.Get(31278), StringLookup.Get(31428), true);
            fields[65] = new FormField(nextId++, StringLookup.Get(10551), StringLookup.Get(31592), StringLookup.Get(31627), StringLookup.Get(31791), true);
            fields[66] = new FormField(nextId++, StringLookup.Get(10588), -1, choiceSet10, StringLookup.Get(31963), StringLookup.Get(32249), true);
            fields[67] = new FormField(nextId++, StringLookup.Get(10654), StringLookup.Get(32563), StringLookup.Get(32598), StringLookup.Get(32713), true);
            fields[68] = new FormField(nextId++, StringLookup.Get(10782), -1, choiceSet16, StringLookup.Get(32887), StringLookup.Get(33071), true);
            fields[69] = new FormField(nextId++, StringLookup.Get(10793), StringLookup.Get(33277), StringLookup.Get(33312), StringLookup.Get(33474), true);
            fields[70] = new FormField(nextId++, StringLookup.Get(33674), StringLookup.Get(33681), StringLookup.Get(33718), StringLookup.Get(33755), StringLookup.Get(33818), true);
            fields[71] = new FormField(nextId++, StringLookup.Get(33909), -1, choiceSet7, StringLookup.Get(33918), StringLookup.Get(34029), true);
            // Eighteen text fields with indices 0 to 17 fill slots 72 to 89. Slot 72 gets number
            // 149 and slot 89 gets 166.
            fields[72] = new FormTextField(nextId++, StringLookup.Get(34195), 0, StringLookup.Get(34214), StringLookup.Get(34271));
            fields[73] = new FormTextField(nextId++, StringLookup.Get(34342), 1, StringLookup.Get(34361), StringLookup.Get(34418));
            fields[74] = new FormTextField(nextId++, StringLookup.Get(34489), 2, StringLookup.Get(34508), StringLookup.Get(34565));
            fields[75] = new FormTextField(nextId++, StringLookup.Get(34636), 3, StringLookup.Get(34655), StringLookup.Get(34712));
            fields[76] = new FormTextField(nextId++, StringLookup.Get(34783), 4, StringLookup.Get(34802), StringLookup.Get(34859));
            fields[77] = new FormTextField(nextId++, StringLookup.Get(34930), 5, StringLookup.Get(34949), StringLookup.Get(35006));
            fields[78] = new FormTextField(nextId++, StringLookup.Get(35077), 6, StringLookup.Get(35098), StringLookup.Get(35217));
            fields[79] = new FormTextField(nextId++, StringLookup.Get(35347), 7, StringLookup.Get(35368), StringLookup.Get(35487));
            fields[80] = new FormTextField(nextId++, StringLookup.Get(35617), 8, StringLookup.Get(35638), StringLookup.Get(35757));
            fields[81] = new FormTextField(nextId++, StringLookup.Get(35887), 9, StringLookup.Get(35908), StringLookup.Get(36027));
            fields[82] = new FormTextField(nextId++, StringLookup.Get(36157), 10, StringLookup.Get(36178), StringLookup.Get(36297));
            fields[83] = new FormTextField(nextId++, StringLookup.Get(36427), 11, StringLookup.Get(36448), StringLookup.Get(36567));
            fields[84] = new FormTextField(nextId++, StringLookup.Get(36697), 12, StringLookup.Get(36716), StringLookup.Get(36809));
            fields[85] = new FormTextField(nextId++, StringLookup.Get(36947), 13, StringLookup.Get(36966), StringLookup.Get(37059));
            fields[86] = new FormTextField(nextId++, StringLookup.Get(37197), 14, StringLookup.Get(37216), StringLookup.Get(37309));
            fields[87] = new FormTextField(nextId++, StringLookup.Get(37447), 15, StringLookup.Get(37466), StringLookup.Get(37559));
            fields[88] = new FormTextField(nextId++, StringLookup.Get(37697), 16, StringLookup.Get(37716), StringLookup.Get(37809));
            fields[89] = new FormTextField(nextId++, StringLookup.Get(37947), 17, StringLookup.Get(37966), StringLookup.Get(38059));
            // Twelve entries share choiceSet11 with indices 0 to 11 and are numbered 167 to 178.
            fields[90] = new FormField(nextId++, StringLookup.Get(38197), 0, choiceSet11, StringLookup.Get(38214), StringLookup.Get(38269), true);
            fields[91] = new FormField(nextId++, StringLookup.Get(38336), 1, choiceSet11, StringLookup.Get(38353), StringLookup.Get(38408), true);
            fields[92] = new FormField(nextId++, StringLookup.Get(38475), 2, choiceSet11, StringLookup.Get(38492), StringLookup.Get(38547), true);
            fields[93] = new FormField(nextId++, StringLookup.Get(38614), 3, choiceSet11, StringLookup.Get(38631), StringLookup.Get(38686), true);
            fields[94] = new FormField(nextId++, StringLookup.Get(38753), 4, choiceSet11, StringLookup.Get(38770), StringLookup.Get(38825), true);
            fields[95] = new FormField(nextId++, StringLookup.Get(38892), 5, choiceSet11, StringLookup.Get(38909), StringLookup.Get(38964), true);
            fields[96] = new FormField(nextId++, StringLookup.Get(39031), 6, choiceSet11, StringLookup.Get(39048), StringLookup.Get(39103), true);
            fields[97] = new FormField(nextId++, StringLookup.Get(39170), 7, choiceSet11, StringLookup.Get(39187), StringLookup.Get(39242), true);
            fields[98] = new FormField(nextId++, StringLookup.Get(39309), 8, choiceSet11, StringLookup.Get(39326), StringLookup.Get(39381), true);
            fields[99] = new FormField(nextId++, StringLookup.Get(39448), 9, choiceSet11, StringLookup.Get(39467), StringLookup.Get(39524), true);
            fields[100] = new FormField(nextId++, StringLookup.Get(39593), 10, choiceSet11, StringLookup.Get(39612), StringLookup.Get(39669), true);
            fields[101] = new FormField(nextId++, StringLookup.Get(39738), 11, choiceSet11, StringLookup.Get(39757), StringLookup.Get(39814), true);
            // Three entries share choiceSet12 with indices 0 to 2 and are numbered 179 to 181. The
            // header that follows in slot 105 takes 182.
            fields[102] = new FormField(nextId++, StringLookup.Get(39883), 0, choiceSet12, StringLookup.Get(39900), StringLookup.Get(39981), true);
            fields[103] = new FormField(nextId++, StringLookup.Get(40050), 1, choiceSet12, StringLookup.Get(40067), StringLookup.Get(40148), true);
            fields[104] = new FormField(nextId++, StringLookup.Get(40217), 2, choiceSet12, StringLookup.Get(40234), StringLookup.Get(40315), true);
            fields[105] = new FormHeader(nextId++);
            fields[106] = new FormField(nextId++, StringLookup.Get(11306), StringLookup.Get(40384), StringLookup.Get(40423), StringLookup.Get(40462), StringLookup.Get(40650), true);
            // Six amount fields with indices 0 to 5 fill slots 107 to 112 and are numbered 184 to
            // 189.
            fields[107] = new FormAmountField(nextId++, StringLookup.Get(40922), 0, StringLookup.Get(40941), StringLookup.Get(40996));
            fields[108] = new FormAmountField(nextId++, StringLookup.Get(41053), 1, StringLookup.Get(41072), StringLookup.Get(41127));
            fields[109] = new FormAmountField(nextId++, StringLookup.Get(41184), 2, StringLookup.Get(41203), StringLookup.Get(41258));
            fields[110] = new FormAmountField(nextId++, StringLookup.Get(41315), 3, StringLookup.Get(41334), StringLookup.Get(41389));
            fields[111] = new FormAmountField(nextId++, StringLookup.Get(41446), 4, StringLookup.Get(41465), StringLookup.Get(41520));
            fields[112] = new FormAmountField(nextId++, StringLookup.Get(41577), 5, StringLookup.Get(41596), StringLookup.Get(41651));
            // Summary entries in slots 113 to 118 carry indices 18 to 23 and numbers 190 to 195.
            // The last one leaves nextId at 196.
            fields[113] = new FormSummary(nextId++, StringLookup.Get(41708), 18, StringLookup.Get(41727), StringLookup.Get(41810));
            fields[114] = new FormSummary(nextId++, StringLookup.Get(41948), 19, StringLookup.Get(41967), StringLookup.Get(42050));
            fields[115] = new FormSummary(nextId++, StringLookup.Get(42188), 20, StringLookup.Get(42207), StringLookup.Get(42290));
            fields[116] = new FormSummary(nextId++, StringLookup.Get(42428), 21, StringLookup.Get(42447), StringLookup.Get(42530));
            fields[117] = new FormSummary(nextId++, StringLookup.Get(42668), 22, StringLookup.Get(42687), StringLookup.Get(42770));
            fields[118] = new FormSummary(nextId++, StringLookup.Get(42908), 23, StringLookup.Get(42927), StringLookup.Get(43010));
            // The fixed number 300 keeps this entry outside the 79 to 195 sequence. As the last
            // slot, it is the last entry of visibleFields in both modes, and only
            // regionOverrides[2] follows it in the region layout.
            fields[119] = new FormField(300, StringLookup.Get(43148), StringLookup.Get(43163), StringLookup.Get(43202), StringLookup.Get(43265), false);
            allFields = fields;
        }

        /// <summary>
        /// Hands the path to the engine. This class holds no per-instance data of its own to load.
        /// </summary>
        public override void LoadState(string path) {
            CalcEngine.LoadState(path);
        }

        /// <summary>
        /// Like LoadState, this writes nothing of its own; the engine receives the same path.
        /// </summary>
        public override void SaveState(string path) {
            CalcEngine.SaveState(path);
        }

        /// <summary>
        /// Lets the base class fill its entries first, then appends one entry per name the engine
        /// reports, in the engine's order.
        /// </summary>
        public override void LoadEntries() {
            base.LoadEntries();
            foreach (string name in CalcEngine.GetFormNames())
                AddEntry(name);
            // The entry marked selected may come from the base class rather than the engine names.
            // With no entries at all, nothing is selected and nothing fails.
            if (this.Entries.Count != 0)
                this.Entries.GetAt(0).Selected = true;
        }

        /// <summary>
        /// Chooses one of three field views. Outside normal mode with a non-matching region code it
        /// returns allFields directly. Otherwise it builds visibleFields once, then returns the
        /// region layout when the region code matches and visibleFields when it does not. The
        /// arrays returned are the shared caches themselves, so a caller that writes into them
        /// changes what every later caller sees.
        /// </summary>
        public override FormField[] FieldList {
            get {
                // Both conditions must hold for the early return. In normal mode, or in any mode
                // with the matching region code, control continues to the cached views.
                if (AppPreferences.Mode != FormMode.Normal)
                    if (!CalcEngine.RegionCode.Equals(StringLookup.Get(8705)))
                        return allFields;
                // Count of fields removed by the compact filter. It must equal the number of slots
                // that match the four codes below, which is exactly one each (slots 60 to 63).
                // More matches would run past the end of visibleFields; fewer would leave trailing
                // nulls that the region loop would then dereference.
                int skipped = 4;
                if (visibleFields == null) {
                    // The compact length is fixed here from the preference at first build. Each
                    // later call skips this block, because visibleFields is no longer null.
                    if (AppPreferences.CompactMode)
                        visibleFields = (new FormField[allFields.GetLength(0) - skipped]);
                    else
                        visibleFields = (new FormField[allFields.GetLength(0)]);
                    int count = 0;
                    for (int index = 0; index < allFields.GetLength(0); index++) {
                        // The null test is part of the skip condition, so null slots are not
                        // skipped: slots 0 to 3 are copied as nulls and keep their positions. The
                        // four codes are dropped only in compact mode, and since they sit in slots
                        // 60 to 63, every later field moves down four places; for example slot 119
                        // lands at index 115.
                        if (allFields[index] != null && AppPreferences.CompactMode && (allFields[index].Code.Equals(StringLookup.Get(8710)) || allFields[index].Code.Equals(StringLookup.Get(8719)) || allFields[index].Code.Equals(StringLookup.Get(8728)) || allFields[index].Code.Equals(StringLookup.Get(8739))))
                            continue;
                        visibleFields[count++] = allFields[index];
                    }
                }
                // The region layout is built at most once and afterwards returned from the cache.
                // visibleFields is non-null here because the block above has already run.
                if (CalcEngine.RegionCode.Equals(StringLookup.Get(8705))) {
                    if (regionFields != null)
                        return regionFields;
                    // The extra slot holds regionOverrides[2], appended after the loop. With 120
                    // visible fields this gives 121 slots; in compact mode it gives 117.
                    regionFields = new FormField[visibleFields.GetLength(0) + 1];
                    regionFields[0] = regionFields[1] = regionFields[2] = regionFields[3] = null;
                    int index;
                    // index is declared outside the loops because its final value, the length of
                    // visibleFields, is the slot that receives the appended override.
                    for (index = 4; index < visibleFields.GetLength(0); index++)
                        regionFields[index] = visibleFields[index];
                    // Slots 0 to 3 are skipped because they hold null. Codes are matched against
                    // visibleFields, which this loop does not change.
                    for (index = 4; index < visibleFields.GetLength(0); index++) {
                        string code = visibleFields[index].Code;
                        // In C#, == on strings compares contents, so the match is by value. Each
                        // override takes the Number of the field it replaces before it is stored,
                        // so the region layout keeps the normal numbering; for slot 4 that copies
                        // 79.
                        if (code == StringLookup.Get(8752)) {
                            regionOverrides[0].Number = regionFields[index].Number;
                            regionFields[index] = regionOverrides[0];
                        }
                        else if (code == StringLookup.Get(8759)) {
                            regionOverrides[1].Number = regionFields[index].Number;
                            regionFields[index] = regionOverrides[1];
                        }
                        else if (code == StringLookup.Get(8766)) {
                            // One match sets two overrides. The slot 16 field is numbered 93, so
                            // regionOverrides[2] gets 92 and regionOverrides[3] gets 93. Entry 3
                            // replaces the field at this position, while entry 2 goes at the end
                            // after the loop carrying 92, a number the main sequence never
                            // assigns.
                            regionOverrides[2].Number = regionFields[index].Number - 1;
                            regionOverrides[3].Number = regionFields[index].Number;
                            regionFields[index] = regionOverrides[3];
                        }
                        else if (code == StringLookup.Get(8775)) {
                            // The slot 14 field is numbered 89, so regionOverrides[4] changes from
                            // its initial 88 to 89.
                            regionOverrides[4].Number = regionFields[index].Number;
                            regionFields[index] = regionOverrides[4];
                        }
                    }
                    // After the loop, index equals the length of visibleFields, which is the last
                    // slot. regionOverrides[2] gets its number only in the branch above for the
                    // slot 16 code; that field sits before slot 60, so compact mode never removes
                    // it.
                    regionFields[index] = regionOverrides[2];
                    return regionFields;
                }
                // Returns the filtered array built above, including its four leading nulls.
                return visibleFields;
            }
        }

        /// <summary>
        /// Returns a new, empty collection on every call, so a caller that adds to it does not
        /// affect later calls.
        /// </summary>
        public override StringCollection ValidationErrors {
            get {
                return new StringCollection();
            }
        }

        /// <summary>
        /// True when a count read as text from one section is at least 1, or, failing that, when
        /// any of 23 listed amounts is non-zero. The checks stop at the first non-zero amount.
        /// Empty or non-numeric text leaves count at 0, because int.TryParse writes 0 on failure,
        /// and then the amounts decide. For example, "2" returns true at once, while "abc" or "-1"
        /// falls through to the amounts.
        /// </summary>
        private bool HasPrimaryAmounts {
            get {
                int count = 0;
                string text = GetText(StringLookup.Get(1135), StringLookup.Get(8782));
                if (text.Length != 0)
                    int.TryParse(text, out count);
                if (count < 1) {
                    // Each test returns as soon as it finds a non-zero amount. Reordering the
                    // tests changes how many lookups run, not the result.
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8797))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8812))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8827))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8842))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8857))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8872))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8887))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1162))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1177))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1192))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1207))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1222))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1237))))
                        return true;
                    // These two tests read a different section key from the other 21.
                    if (IsNonZero(GetAmount(StringLookup.Get(8902), StringLookup.Get(1252))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(8902), StringLookup.Get(1267))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1282))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1297))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1312))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1327))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1342))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(1357))))
                        return true;
                    if (IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8933))))
                        return true;
                    // The last test's result is the answer, so when all 23 amounts are zero the
                    // property is false.
                    return IsNonZero(GetAmount(StringLookup.Get(1135), StringLookup.Get(8948)));
                }
                return true;
            }
        }

        /// <summary>
        /// Collects, in a fixed order, the codes of the forms the given return needs. Most checks
        /// run only when detailed is true. The remaining checks are independent of the flag, so the
        /// summary list is always the detail list with the guarded codes removed, in the same
        /// relative order. Many of the codes are the same lookup keys that the static constructor
        /// gives to fields; the others are indexed labels made from a prefix, a 1-based number and
        /// a suffix.
        /// </summary>
        private StringCollection BuildLines(TaxReturn taxReturn, bool detailed) {
            StringCollection lines = new StringCollection();
            // Detail mode always starts with this code, the key shared by slot 4 and
            // regionOverrides[0].
            if (detailed)
                lines.Add(StringLookup.Get(8752));
            // Adds the key of the slot 7 field, which regionOverrides[1] replaces in the region
            // layout.
            if (detailed) {
                if (IsNonZero(GetAmount(StringLookup.Get(448), StringLookup.Get(5479))))
                    lines.Add(StringLookup.Get(8759));
            }
            if (detailed) {
                // The nested code is added only after the slot 8 code, so it never appears without
                // it. Either of two amounts in another section is enough to trigger it.
                if (HasPrimaryAmounts) {
                    lines.Add(StringLookup.Get(8963));
                    if (IsNonZero(GetAmount(StringLookup.Get(8902), StringLookup.Get(8970))) || IsNonZero(GetAmount(StringLookup.Get(8902), StringLookup.Get(8989))))
                        lines.Add(StringLookup.Get(9008));
                }
            }
            if (detailed) {
                // Here the section that holds the amounts and the code added (slot 12) share one
                // key.
                if (IsNonZero(GetAmount(StringLookup.Get(376), StringLookup.Get(9027))) || IsNonZero(GetAmount(StringLookup.Get(376), StringLookup.Get(9034))))
                    lines.Add(StringLookup.Get(376));
            }
            // There is no detailed guard, so this check and the other unguarded ones below also
            // feed GetSummaryLines. The code is the key of slot 10.
            if (GetAmount(StringLookup.Get(9041), StringLookup.Get(9068)) != 0 || GetAmount(StringLookup.Get(9041), StringLookup.Get(9083)) != 0 || GetAmount(StringLookup.Get(9041), StringLookup.Get(9098)) != 0 || GetAmount(StringLookup.Get(9041), StringLookup.Get(9113)) != 0)
                lines.Add(StringLookup.Get(9128));
            // Unguarded. Adds the key of slot 11, the choice field, when one amount in another
            // section or any of three in its own section is non-zero.
            if (IsNonZero(GetAmount(StringLookup.Get(9135), StringLookup.Get(9164))) || IsNonZero(GetAmount(StringLookup.Get(9179), StringLookup.Get(9186))) || IsNonZero(GetAmount(StringLookup.Get(9179), StringLookup.Get(9199))) || IsNonZero(GetAmount(StringLookup.Get(9179), StringLookup.Get(9212))))
                lines.Add(StringLookup.Get(9179));
            if (detailed) {
                // Any of six amounts adds the key of slot 13.
                if (IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(6157))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(475))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(5499))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(9250))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(9263))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(9276))))
                    lines.Add(StringLookup.Get(9289));
            }
            // Runs only for returns that are not secondary. In the matching region it reads a
            // different section with three values; other regions read the slot 14 key's own
            // section with seven. Both branches add the same code, and an int value counts when it
            // is non-zero.
            if (detailed && !taxReturn.IsSecondary) {
                if (CalcEngine.RegionCode.Equals(StringLookup.Get(8705))) {
                    if (IsNonZero(GetAmount(StringLookup.Get(9296), StringLookup.Get(9305))) || CalcEngine.GetIntValue(StringLookup.Get(9296), StringLookup.Get(9314)) != 0 || IsNonZero(GetAmount(StringLookup.Get(9296), StringLookup.Get(9323))))
                        lines.Add(StringLookup.Get(8775));
                }
                else if (IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9340))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9355))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9370))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9305))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9387))) || CalcEngine.GetIntValue(StringLookup.Get(8775), StringLookup.Get(9396)) != 0 || CalcEngine.GetIntValue(StringLookup.Get(8775), StringLookup.Get(9405)) != 0)
                    lines.Add(StringLookup.Get(8775));
            }
            if (detailed) {
                // Any of six amounts adds the key of slot 15.
                if (IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(5479))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9441))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9456))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(5512))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9471))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9482))))
                    lines.Add(StringLookup.Get(9497));
            }
            // Region-only check. It adds the code of regionOverrides[2], the field that FieldList
            // appends to the region layout. Its first test reads a section other than the one
            // whose code is added.
            if (CalcEngine.RegionCode.Equals(StringLookup.Get(8705))) {
                if (detailed) {
                    if (IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(9276))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9542))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9547))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9552))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(578))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9557))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9564))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9571))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9578))))
                        lines.Add(StringLookup.Get(9533));
                }
            }
            if (detailed) {
                // Adds the slot 16 key, which FieldList replaces with regionOverrides[3] in the
                // region layout.
                if (IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(9276))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(9585))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(6157))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(475))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(9598))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(9585))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(9611))))
                    lines.Add(StringLookup.Get(8766));
            }
            // Unguarded. The second code is added only when the slot 17 code is, and it reads its
            // value directly from CalcEngine.GetValue instead of GetAmount.
            if (IsNonZero(GetAmount(StringLookup.Get(9624), StringLookup.Get(5534)))) {
                lines.Add(StringLookup.Get(9624));
                if (IsNonZero(CalcEngine.GetValue(StringLookup.Get(9624), StringLookup.Get(6175))))
                    lines.Add(StringLookup.Get(9633));
            }
            if (detailed) {
                // Adds the key of slot 19. The three amounts of that key's own section are tested
                // separately further down, to decide both another code and a report row.
                if (IsNonZero(GetAmount(StringLookup.Get(9135), StringLookup.Get(9648))))
                    lines.Add(StringLookup.Get(9663));
            }
            if (detailed) {
                // Any of seven amounts adds the key of slot 52.
                if (IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9679))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9684))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9689))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9694))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9699))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9708))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9717))))
                    lines.Add(StringLookup.Get(9724));
            }
            // Unguarded. Adds the key of slot 20 when one amount in its own section is non-zero.
            if (IsNonZero(GetAmount(StringLookup.Get(9733), StringLookup.Get(9744))))
                lines.Add(StringLookup.Get(9733));
            if (detailed) {
                // Three separate checks read indices 0, 1 and 2 of the same engine value. Each
                // adds its own code (slots 49 to 51) independently, so any combination of the
                // three may appear.
                if (IsNonZero(CalcEngine.GetValue(StringLookup.Get(9757), StringLookup.Get(9764), 0)))
                    lines.Add(StringLookup.Get(9777));
            }
            if (detailed) {
                if (IsNonZero(CalcEngine.GetValue(StringLookup.Get(9757), StringLookup.Get(9764), 1)))
                    lines.Add(StringLookup.Get(9792));
            }
            if (detailed) {
                if (IsNonZero(CalcEngine.GetValue(StringLookup.Get(9757), StringLookup.Get(9764), 2)))
                    lines.Add(StringLookup.Get(9807));
            }
            if (detailed) {
                // Any of twelve amounts in one section adds the key of slot 44. ExportForms tests
                // the same section with stricter rules for four of the keys.
                if (IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9822))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(518))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(548))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(578))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(610))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9829))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9578))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9836))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9843))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9850))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9857))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9864))))
                    lines.Add(StringLookup.Get(9873));
            }
            if (detailed) {
                // Any of seven amounts adds the key of slot 45.
                if (IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9901))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9914))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9929))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9944))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9961))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9978))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9995))))
                    lines.Add(StringLookup.Get(10012));
            }
            if (detailed) {
                // Any of five amounts adds the key of slot 47.
                if (IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(6268))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(10032))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(9744))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(10045))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(10054))))
                    lines.Add(StringLookup.Get(10063));
            }
            // Unguarded. Adds the slot 21 key when the stored text equals a fixed lookup value
            // exactly; string.Equals compares here ordinally and case-sensitively.
            if (GetText(StringLookup.Get(10074), StringLookup.Get(10085)).Equals(StringLookup.Get(10098)))
                lines.Add(StringLookup.Get(10101));
            if (detailed) {
                // Any of six amounts adds the key of slot 23.
                if (IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(9471))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(5512))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10125))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10136))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10147))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10158))))
                    lines.Add(StringLookup.Get(10169));
            }
            if (detailed) {
                // Any of four amounts adds the key of slot 25.
                if (IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(6157))) || IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(10193))) || IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(5545))) || IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(10204))))
                    lines.Add(StringLookup.Get(10217));
            }
            if (detailed) {
                // Any of three amounts adds the key of slot 26.
                if (IsNonZero(GetAmount(StringLookup.Get(10230), StringLookup.Get(6157))) || IsNonZero(GetAmount(StringLookup.Get(10230), StringLookup.Get(5512))) || IsNonZero(GetAmount(StringLookup.Get(10230), StringLookup.Get(5534))))
                    lines.Add(StringLookup.Get(10241));
            }
            // Unguarded. The section and the code added (slot 27) share one key.
            if (IsNonZero(GetAmount(StringLookup.Get(10254), StringLookup.Get(10032))))
                lines.Add(StringLookup.Get(10254));
            if (detailed) {
                // HasSecondaryAmounts decides this code (slot 35); ExportForms uses the same
                // property for its matching table row.
                if (HasSecondaryAmounts)
                    lines.Add(StringLookup.Get(10265));
            }
            // Unguarded. The three amounts tested here are the ones that make ExportForms write a
            // row for that section. The slot 32 key is added only when all three are zero and at
            // least one of four amounts in another section is non-zero.
            if (!IsNonZero(GetAmount(StringLookup.Get(9663), StringLookup.Get(10278))) && !IsNonZero(GetAmount(StringLookup.Get(9663), StringLookup.Get(10289))) && !IsNonZero(GetAmount(StringLookup.Get(9663), StringLookup.Get(10300)))) {
                if (IsNonZero(GetAmount(StringLookup.Get(10311), StringLookup.Get(10330))) || IsNonZero(GetAmount(StringLookup.Get(10311), StringLookup.Get(10339))) || IsNonZero(GetAmount(StringLookup.Get(10311), StringLookup.Get(10350))) || IsNonZero(GetAmount(StringLookup.Get(10311), StringLookup.Get(10359))))
                    lines.Add(StringLookup.Get(10366));
            }
            if (detailed) {
                // Either of two amounts adds the key of slot 33. A third amount of the same
                // section decides the unguarded slot 36 code further down.
                if (IsNonZero(GetAmount(StringLookup.Get(10379), StringLookup.Get(5523))) || IsNonZero(GetAmount(StringLookup.Get(10379), StringLookup.Get(9598))))
                    lines.Add(StringLookup.Get(10390));
            }
            if (detailed) {
                // Any of seven amounts adds the key of slot 41.
                if (IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(5545))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(10414))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(475))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(9744))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(5499))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(10425))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(10438))))
                    lines.Add(StringLookup.Get(10451));
            }
            if (detailed) {
                // One amount adds the key of slot 42.
                if (IsNonZero(GetAmount(StringLookup.Get(10464), StringLookup.Get(10475))))
                    lines.Add(StringLookup.Get(10486));
            }
            if (detailed) {
                // Here the section and the code added (slot 64) share one key.
                if (IsNonZero(GetAmount(StringLookup.Get(10499), StringLookup.Get(10510))) || IsNonZero(GetAmount(StringLookup.Get(10499), StringLookup.Get(10525))) || IsNonZero(GetAmount(StringLookup.Get(10499), StringLookup.Get(10540))))
                    lines.Add(StringLookup.Get(10499));
            }
            if (detailed) {
                // Here the section and the code added (slot 65) share one key.
                if (IsNonZero(GetAmount(StringLookup.Get(10551), StringLookup.Get(10562))) || IsNonZero(GetAmount(StringLookup.Get(10551), StringLookup.Get(10573))))
                    lines.Add(StringLookup.Get(10551));
            }
            if (detailed) {
                // Any of six amounts adds the key of slot 66.
                if (IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10599))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10610))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10621))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10632))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10540))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10643))))
                    lines.Add(StringLookup.Get(10588));
            }
            if (detailed) {
                // The key of slot 67 is added when its one amount differs from 0.
                if (GetAmount(StringLookup.Get(10654), StringLookup.Get(10665)) != 0)
                    lines.Add(StringLookup.Get(10654));
            }
            // Runs only for secondary returns, the opposite of the guard on the earlier region
            // check. Adds the key of slot 68.
            if (detailed && taxReturn.IsSecondary) {
                if (IsNonZero(GetAmount(StringLookup.Get(1436), StringLookup.Get(10676))) || IsNonZero(GetAmount(StringLookup.Get(1436), StringLookup.Get(10687))) || IsNonZero(GetAmount(StringLookup.Get(10698), StringLookup.Get(10725))) || IsNonZero(GetAmount(StringLookup.Get(10740), StringLookup.Get(10767))))
                    lines.Add(StringLookup.Get(10782));
            }
            // Unguarded. This section also closes ExportForms, so it shows in the summary list,
            // the detail list and the report.
            if (IsNonZero(GetAmount(StringLookup.Get(10793), StringLookup.Get(10804))) || IsNonZero(GetAmount(StringLookup.Get(10793), StringLookup.Get(10815))))
                lines.Add(StringLookup.Get(10793));
            // Unguarded. Adds the key of slot 48 when one amount of its own section differs from
            // 0.
            if (GetAmount(StringLookup.Get(10826), StringLookup.Get(9263)) != 0)
                lines.Add(StringLookup.Get(10826));
            // Unguarded. Adds the key of slot 24 from three amounts of another section.
            if (GetAmount(StringLookup.Get(10839), StringLookup.Get(9471)) != 0 || GetAmount(StringLookup.Get(10839), StringLookup.Get(10032)) != 0 || GetAmount(StringLookup.Get(10839), StringLookup.Get(9764)) != 0)
                lines.Add(StringLookup.Get(10850));
            // Unguarded. Adds the key of slot 28 from three amounts of another section.
            if (GetAmount(StringLookup.Get(10863), StringLookup.Get(10874)) != 0 || GetAmount(StringLookup.Get(10863), StringLookup.Get(10881)) != 0 || GetAmount(StringLookup.Get(10863), StringLookup.Get(10888)) != 0)
                lines.Add(StringLookup.Get(10895));
            // Unguarded. Adds the key of slot 36 from a third amount of the section tested for
            // slot 33.
            if (GetAmount(StringLookup.Get(10379), StringLookup.Get(10908)) != 0)
                lines.Add(StringLookup.Get(10915));
            // Unguarded. Adds the key of slot 46.
            if (GetAmount(StringLookup.Get(10928), StringLookup.Get(10032)) != 0)
                lines.Add(StringLookup.Get(10937));
            // Unguarded. Any listed amount that differs from 0 adds the key of slot 37.
            if (GetAmount(StringLookup.Get(10948), StringLookup.Get(10959)) != 0 || GetAmount(StringLookup.Get(10948), StringLookup.Get(10968)) != 0 || GetAmount(StringLookup.Get(10948), StringLookup.Get(10973)) != 0 || GetAmount(StringLookup.Get(10948), StringLookup.Get(10978)) != 0 || GetAmount(StringLookup.Get(10948), StringLookup.Get(10959)) != 0 || GetAmount(StringLookup.Get(10948), StringLookup.Get(10989)) != 0)
                lines.Add(StringLookup.Get(10998));
            // CalcEngine.IsAlternate picks which trio of codes is emitted: slots 29 to 31 when
            // true, 38 to 40 when false. Both branches test the same three indexed amounts, so the
            // same indices appear either way.
            if (CalcEngine.IsAlternate) {
                if (GetAmount(StringLookup.Get(11011), StringLookup.Get(11022), 0) != 0)
                    lines.Add(StringLookup.Get(11033));
                if (GetAmount(StringLookup.Get(11011), StringLookup.Get(11022), 1) != 0)
                    lines.Add(StringLookup.Get(11050));
                if (GetAmount(StringLookup.Get(11011), StringLookup.Get(11022), 2) != 0)
                    lines.Add(StringLookup.Get(11067));
            }
            else {
                if (GetAmount(StringLookup.Get(11011), StringLookup.Get(11022), 0) != 0)
                    lines.Add(StringLookup.Get(11084));
                if (GetAmount(StringLookup.Get(11011), StringLookup.Get(11022), 1) != 0)
                    lines.Add(StringLookup.Get(11101));
                if (GetAmount(StringLookup.Get(11011), StringLookup.Get(11022), 2) != 0)
                    lines.Add(StringLookup.Get(11118));
            }
            // Added when the engine holds an entry under this pair of keys. It is one of the four
            // codes that compact mode hides from FieldList, so it can appear in these lists even
            // when its field is not shown.
            if (CalcEngine.HasEntry(StringLookup.Get(8710), StringLookup.Get(11135)))
                lines.Add(StringLookup.Get(8710));
            // Indexed codes: each label is a fixed prefix, the 1-based index and a fixed suffix.
            // For i = 0 the middle part is Convert.ToString(1), that is "1". An index is added
            // only when one of its two amounts differs from 0.
            for (int i = 0; i < 3; i++) {
                if (GetAmount(StringLookup.Get(11156), StringLookup.Get(11163), i) != 0 || GetAmount(StringLookup.Get(11156), StringLookup.Get(11174), i) != 0)
                    lines.Add(StringLookup.Get(11185) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
            }
            if (GetAmount(StringLookup.Get(11196), StringLookup.Get(11209)) != 0)
                lines.Add(StringLookup.Get(11222));
            // Each active person at positions 0 to 2 adds one indexed code. A null record from
            // GetPerson is skipped, and so is an inactive one.
            for (int i = 0; i < 3; i++) {
                PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11233), i);
                if (person != null) {
                    if (person.IsActive)
                        lines.Add(StringLookup.Get(11242) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
                }
            }
            // Only position 0 of this collection is read. An active record adds the fixed code,
            // and the slot 106 key follows only when one of three amounts in another section also
            // differs from 0.
            PersonRecord firstPerson = CalcEngine.GetPerson(StringLookup.Get(11255), 0);
            if (firstPerson != null && firstPerson.IsActive) {
                lines.Add(StringLookup.Get(3984));
                if (GetAmount(StringLookup.Get(11270), StringLookup.Get(11285)) != 0 || GetAmount(StringLookup.Get(11270), StringLookup.Get(11292)) != 0 || GetAmount(StringLookup.Get(11270), StringLookup.Get(11299)) != 0)
                    lines.Add(StringLookup.Get(11306));
            }
            // Twelve positions, each adding a code numbered 1 to 12 when the record exists and is
            // active.
            for (int i = 0; i < 12; i++) {
                PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11319), i);
                if (person != null) {
                    if (person.IsActive)
                        lines.Add(StringLookup.Get(11332) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
                }
            }
            // Six positions of another collection, numbered 1 to 6, with the same null and active
            // tests.
            for (int i = 0; i < 6; i++) {
                PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11345), i);
                if (person != null) {
                    if (person.IsActive)
                        lines.Add(StringLookup.Get(11360) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
                }
            }
            // The next four loops read one person collection in blocks of six, in this order:
            // positions 6 to 11, 12 to 17, 18 to 23 and finally 0 to 5, each block with its own
            // prefix. The number in the code restarts at 1 for each block; for example, i = 2 in
            // this loop reads position 8 and produces prefix + "3" + suffix.
            for (int i = 0; i < 6; i++) {
                PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11375), 6 + i);
                if (person != null && person.IsActive)
                    lines.Add(StringLookup.Get(11390) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
            }
            for (int i = 0; i < 6; i++) {
                PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11375), 12 + i);
                if (person != null) {
                    if (person.IsActive)
                        lines.Add(StringLookup.Get(11407) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
                }
            }
            for (int i = 0; i < 6; i++) {
                PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11375), 18 + i);
                if (person != null) {
                    if (person.IsActive)
                        lines.Add(StringLookup.Get(11422) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
                }
            }
            for (int i = 0; i < 6; i++) {
                // The block at positions 0 to 5 comes last, after the three higher blocks, so its
                // codes end the list.
                PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11375), i);
                if (person != null && person.IsActive)
                    lines.Add(StringLookup.Get(11437) + Convert.ToString((i + 1)) + StringLookup.Get(1578));
            }
            return lines;
        }

        /// <summary>
        /// Summary list: only the checks in BuildLines that have no detailed guard.
        /// </summary>
        public override StringCollection GetSummaryLines(TaxReturn taxReturn) {
            return BuildLines(taxReturn, false);
        }

        /// <summary>
        /// Detail list: every check in BuildLines, in the same order.
        /// </summary>
        public override StringCollection GetDetailLines(TaxReturn taxReturn) {
            return BuildLines(taxReturn, true);
        }

        /// <summary>
        /// Writes this form set into a report. It first lays out two element files under a folder
        /// of the install directory, then appends one unconditional table row and conditional rows
        /// for sections with non-zero amounts. Rows before the label variable use the
        /// preference-dependent prefix in their third argument; rows after it pass the section key
        /// itself and share one group label. Its conditions resemble those in BuildLines but are
        /// written out separately, and several of them test different keys.
        /// </summary>
        public override void ExportForms(TaxReturn taxReturn, ReportBuilder report) {
            // The base path is the install directory joined by plain concatenation to a fixed
            // lookup suffix; only the two layout calls below use it.
            string basePath = ZenleRex.TaxEngine.ApplicationStorage.InstallDir + StringLookup.Get(11452);
            // The column-side preference, not CalcEngine.IsAlternate, picks the prefix, the first
            // row's middle argument and the group label variant here.
            bool alternate = AppPreferences.Side == ColumnSide.Right;
            report.LayoutElements(basePath + StringLookup.Get(11497));
            report.LayoutElements(basePath + StringLookup.Get(11516));
            string prefix = alternate ? StringLookup.Get(11554) : StringLookup.Get(11535);
            // Written whatever the amounts are. It is the only early row whose middle argument is
            // not empty.
            report.AppendTableRows(StringLookup.Get(11569), alternate ? StringLookup.Get(11623) : StringLookup.Get(11588), prefix + StringLookup.Get(11658));
            // Same test as the slot 7 detail code in BuildLines.
            if (IsNonZero(GetAmount(StringLookup.Get(448), StringLookup.Get(5479))))
                report.AppendTableRows(StringLookup.Get(429), "", prefix + StringLookup.Get(11661));
            // Same property as the slot 8 detail code, but without the nested second test.
            if (HasPrimaryAmounts)
                report.AppendTableRows(StringLookup.Get(11664), "", prefix + StringLookup.Get(11683));
            if (IsNonZero(GetAmount(StringLookup.Get(376), StringLookup.Get(9027))) || IsNonZero(GetAmount(StringLookup.Get(376), StringLookup.Get(9034))))
                report.AppendTableRows(StringLookup.Get(357), "", prefix + StringLookup.Get(11686));
            // Tests a key list that overlaps with, but is not the same as, the detail-line check
            // for this section in BuildLines, so editing one does not update the other.
            if (IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(5534))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(475))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(10032))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(9263))) || IsNonZero(GetAmount(StringLookup.Get(9223), StringLookup.Get(9276))))
                report.AppendTableRows(StringLookup.Get(11689), "", prefix + StringLookup.Get(11708));
            // Skipped for secondary returns, as in BuildLines. In the matching region, two more
            // int values count here than in the detail-line check.
            if (!taxReturn.IsSecondary) {
                if (CalcEngine.RegionCode.Equals(StringLookup.Get(8705))) {
                    if (IsNonZero(GetAmount(StringLookup.Get(9296), StringLookup.Get(9305))) || CalcEngine.GetIntValue(StringLookup.Get(9296), StringLookup.Get(9314)) != 0 || CalcEngine.GetIntValue(StringLookup.Get(9296), StringLookup.Get(11711)) != 0 || CalcEngine.GetIntValue(StringLookup.Get(9296), StringLookup.Get(9340)) != 0 || IsNonZero(GetAmount(StringLookup.Get(9296), StringLookup.Get(9323))))
                        report.AppendTableRows(StringLookup.Get(11726), "", prefix + StringLookup.Get(11745));
                }
                else if (IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9340))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9370))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9355))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9305))) || IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(9387))) || CalcEngine.GetIntValue(StringLookup.Get(1436), StringLookup.Get(10676)) != 0 && IsNonZero(GetAmount(StringLookup.Get(8775), StringLookup.Get(11748))) || CalcEngine.GetIntValue(StringLookup.Get(8775), StringLookup.Get(9396)) != 0 || CalcEngine.GetIntValue(StringLookup.Get(8775), StringLookup.Get(9405)) != 0)
                    report.AppendTableRows(StringLookup.Get(11726), "", prefix + StringLookup.Get(11745));
            }
            if (IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(5479))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9441))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9456))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(5512))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9471))) || IsNonZero(GetAmount(StringLookup.Get(9414), StringLookup.Get(9482))))
                report.AppendTableRows(StringLookup.Get(11763), "", prefix + StringLookup.Get(11782));
            if (CalcEngine.RegionCode.Equals(StringLookup.Get(8705))) {
                // Region-only row. It tests three amounts of the section, fewer than the matching
                // detail-line check.
                if (IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(9542))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(11785))) || IsNonZero(GetAmount(StringLookup.Get(9533), StringLookup.Get(11794))))
                    report.AppendTableRows(StringLookup.Get(11803), "", prefix + StringLookup.Get(11824));
            }
            // Four amounts decide this row, a shorter list than the seven in the detail-line check
            // for the slot 16 code.
            if (IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(5512))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(6157))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(475))) || IsNonZero(GetAmount(StringLookup.Get(9504), StringLookup.Get(9585))))
                report.AppendTableRows(StringLookup.Get(11829), "", prefix + StringLookup.Get(11850));
            // These are the three amounts whose all-zero state lets BuildLines add the slot 32
            // code.
            if (IsNonZero(GetAmount(StringLookup.Get(9663), StringLookup.Get(10278))) || IsNonZero(GetAmount(StringLookup.Get(9663), StringLookup.Get(10289))) || IsNonZero(GetAmount(StringLookup.Get(9663), StringLookup.Get(10300))))
                report.AppendTableRows(StringLookup.Get(11855), "", prefix + StringLookup.Get(11876));
            // Group label, given only to the first conditional row written below. Each row that is
            // written clears it, so later rows get an empty string. If only the second and fourth
            // sections in this group qualify, the second gets the label and the fourth gets "". If
            // none qualifies, the label is never written.
            string label = alternate ? StringLookup.Get(11892) : StringLookup.Get(11881);
            if (IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9679))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9684))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9689))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9694))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9699))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9708))) || IsNonZero(GetAmount(StringLookup.Get(9672), StringLookup.Get(9717)))) {
                report.AppendTableRows(StringLookup.Get(9672), label, StringLookup.Get(9672));
                label = "";
            }
            // For four of the keys, an amount counts only when it is non-zero and also not exactly
            // 1, because && binds tighter than ||. An amount of 1 in those four alone therefore
            // adds no row, while the other keys count on any non-zero value.
            if (IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9822))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(518))) && GetAmount(StringLookup.Get(509), StringLookup.Get(518)) != 1 || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(548))) && GetAmount(StringLookup.Get(509), StringLookup.Get(548)) != 1 || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(578))) && GetAmount(StringLookup.Get(509), StringLookup.Get(578)) != 1 || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(610))) && GetAmount(StringLookup.Get(509), StringLookup.Get(610)) != 1 || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9829))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9578))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9836))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9843))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9850))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9857))) || IsNonZero(GetAmount(StringLookup.Get(509), StringLookup.Get(9864)))) {
                report.AppendTableRows(StringLookup.Get(509), label, StringLookup.Get(509));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9901))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9914))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9929))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9944))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9961))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9978))) || IsNonZero(GetAmount(StringLookup.Get(9884), StringLookup.Get(9995)))) {
                // The row key differs from the section whose amounts are tested; as in the other
                // grouped rows, the first and third arguments are the same key.
                report.AppendTableRows(StringLookup.Get(11915), label, StringLookup.Get(11915));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(6268))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(10032))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(9744))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(10045))) || IsNonZero(GetAmount(StringLookup.Get(10023), StringLookup.Get(10054)))) {
                report.AppendTableRows(StringLookup.Get(10023), label, StringLookup.Get(10023));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(9471))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(5512))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10125))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10136))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10147))) || IsNonZero(GetAmount(StringLookup.Get(10114), StringLookup.Get(10158)))) {
                report.AppendTableRows(StringLookup.Get(10114), label, StringLookup.Get(10114));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(6157))) || IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(10193))) || IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(5545))) || IsNonZero(GetAmount(StringLookup.Get(10182), StringLookup.Get(10204)))) {
                report.AppendTableRows(StringLookup.Get(10182), label, StringLookup.Get(10182));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10230), StringLookup.Get(6157))) || IsNonZero(GetAmount(StringLookup.Get(10230), StringLookup.Get(5512))) || IsNonZero(GetAmount(StringLookup.Get(10230), StringLookup.Get(5534)))) {
                report.AppendTableRows(StringLookup.Get(10230), label, StringLookup.Get(10230));
                label = "";
            }
            // The same property BuildLines uses for the slot 35 code. The row key is the section
            // that property reads.
            if (HasSecondaryAmounts) {
                report.AppendTableRows(StringLookup.Get(11924), label, StringLookup.Get(11924));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10379), StringLookup.Get(5523))) || IsNonZero(GetAmount(StringLookup.Get(10379), StringLookup.Get(9598)))) {
                report.AppendTableRows(StringLookup.Get(10379), label, StringLookup.Get(10379));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(5545))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(10414))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(475))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(9744))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(5499))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(10425))) || IsNonZero(GetAmount(StringLookup.Get(10403), StringLookup.Get(10438)))) {
                report.AppendTableRows(StringLookup.Get(10403), label, StringLookup.Get(10403));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10464), StringLookup.Get(10475)))) {
                report.AppendTableRows(StringLookup.Get(10464), label, StringLookup.Get(10464));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10499), StringLookup.Get(10510))) || IsNonZero(GetAmount(StringLookup.Get(10499), StringLookup.Get(10525))) || IsNonZero(GetAmount(StringLookup.Get(10499), StringLookup.Get(10540)))) {
                report.AppendTableRows(StringLookup.Get(10499), label, StringLookup.Get(10499));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10551), StringLookup.Get(10562))) || IsNonZero(GetAmount(StringLookup.Get(10551), StringLookup.Get(10573)))) {
                report.AppendTableRows(StringLookup.Get(10551), label, StringLookup.Get(10551));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10599))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10610))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10621))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10632))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10540))) || IsNonZero(GetAmount(StringLookup.Get(10588), StringLookup.Get(10643)))) {
                report.AppendTableRows(StringLookup.Get(10588), label, StringLookup.Get(10588));
                label = "";
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10654), StringLookup.Get(10665)))) {
                report.AppendTableRows(StringLookup.Get(10654), label, StringLookup.Get(10654));
                label = "";
            }
            // Only secondary returns get this row, matching the guard in BuildLines.
            if (taxReturn.IsSecondary) {
                if (IsNonZero(GetAmount(StringLookup.Get(1436), StringLookup.Get(10676))) || IsNonZero(GetAmount(StringLookup.Get(1436), StringLookup.Get(10687))) || IsNonZero(GetAmount(StringLookup.Get(10698), StringLookup.Get(10725))) || IsNonZero(GetAmount(StringLookup.Get(10740), StringLookup.Get(10767)))) {
                    report.AppendTableRows(StringLookup.Get(10782), label, StringLookup.Get(10782));
                    label = "";
                }
            }
            if (IsNonZero(GetAmount(StringLookup.Get(10793), StringLookup.Get(10804))) || IsNonZero(GetAmount(StringLookup.Get(10793), StringLookup.Get(10815)))) {
                report.AppendTableRows(StringLookup.Get(10793), label, StringLookup.Get(10793));
                label = "";
            }
        }

        /// <summary>
        /// True when any of 15 amounts in one section is non-zero. The nested ifs act as a chain of
        /// ors: each level goes on only while the amounts so far are zero. When the first 14 are
        /// zero, the 15th test's result is returned; any earlier non-zero amount falls out to the
        /// return true below.
        /// </summary>
        private bool HasSecondaryAmounts {
            get {
                if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(11935))))
                    if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(11946))))
                        if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(11957))))
                            if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(11968))))
                                if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(11979))))
                                    if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(11990))))
                                        if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12001))))
                                            if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12012))))
                                                if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12023))))
                                                    if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12034))))
                                                        if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12045))))
                                                            if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12056))))
                                                                if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12067))))
                                                                    if (!IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12078))))
                                                                        return IsNonZero(GetAmount(StringLookup.Get(11924), StringLookup.Get(12089)));
                // Reached as soon as one of the first 14 tests finds a non-zero amount.
                return true;
            }
        }

        /// <summary>
        /// Appends every item in array order, keeping duplicates. A null items array makes the
        /// foreach throw NullReferenceException.
        /// </summary>
        private void AddAll(StringCollection target, string[] items) {
            foreach (string item in items)
                target.Add(item);
        }

        /// <summary>
        /// Moves nextId forward by two and returns the new value with a post-increment. In the
        /// static constructor nextId is 91 when this runs, so it becomes 93 and 93 is returned.
        /// Numbers 91 and 92 are never assigned from the main sequence. Those are the same two
        /// numbers given to regionOverrides[2] and regionOverrides[3] in the static constructor.
        /// </summary>
        private static int SkipIds {
            get {
                // nextId is left one past the value just returned. The next nextId++ therefore
                // yields the following value.
                nextId += 2;
                return nextId++;
            }
        }
    }
}
