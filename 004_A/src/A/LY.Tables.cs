/*
 * Builds forty rectangular string tables, each seven columns wide, and stores each one in a static
 * field of LY inside the type's static constructor. Every cell is one of three things: the result
 * of an OJ.V call on an integer argument, an empty string literal, or, in two rows of W, a
 * concatenation that also reads TaxEngineManager.V. Each table is filled completely in a local
 * array before its field is set, and the blocks run in source order from O to FP. Nothing here
 * reads the fields back. Many argument rows recur across tables, but each copy is written out on
 * its own, so editing one copy leaves the others as they were.
 */
using ZenleRex.TaxEngine;

namespace A
{
    public partial class LY
    {
        /// <summary>
        /// The runtime runs this constructor at most once, before the first instance of LY is
        /// created or any static member of LY is used, and makes other threads wait until it
        /// finishes. C# allows only one static constructor across all parts of a partial class, so
        /// all table setup for LY has to stay in this body. If any OJ.V call or concatenation
        /// throws, callers see a TypeInitializationException, and every later use of LY fails the
        /// same way for the rest of the process, including fields assigned before the failure.
        /// </summary>
        static LY()
        {
            // Rows and columns are counted from zero in these comments. A rectangular initializer
            // needs every row to be the same width, so adding or dropping a cell in one row stops
            // the code from compiling; every row here has seven cells. O has 47 rows and 329
            // cells. Of these, 325 come from OJ.V and four are the literal "" in column 5, at rows
            // 12, 13, 14 and 33. In those rows column 4 holds 36908, 36908, 112999 and 36908
            // instead of the usual 66911.
            var tableO = new string[,]
                      {
                          { OJ.V(114544), OJ.V(114615), OJ.V(48707), OJ.V(48707), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114783), OJ.V(114810), OJ.V(18426), OJ.V(114847), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(112516), OJ.V(112561), OJ.V(26992), OJ.V(112503), OJ.V(113005), OJ.V(114475), OJ.V(114684) },
                          { OJ.V(114858), OJ.V(114893), OJ.V(98033), OJ.V(48681), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114926), OJ.V(114983), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115053), OJ.V(115110), OJ.V(115175), OJ.V(113089), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115180), OJ.V(115227), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115290), OJ.V(115325), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115476), OJ.V(115519), OJ.V(107856), OJ.V(48653), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115562), OJ.V(115619), OJ.V(103727), OJ.V(115698), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115711), OJ.V(115845), OJ.V(115880), OJ.V(115885), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(115902), OJ.V(116025), OJ.V(115880), OJ.V(116050), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(116067), OJ.V(116098), OJ.V(116125), OJ.V(116130), OJ.V(112999), "", OJ.V(114684) },
                          { OJ.V(116143), OJ.V(116178), OJ.V(103892), OJ.V(116217), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(116230), OJ.V(116285), OJ.V(116368), OJ.V(116373), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(116386), OJ.V(116437), OJ.V(116538), OJ.V(116543), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(116556), OJ.V(116665), OJ.V(116807), OJ.V(116812), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(116825), OJ.V(116898), OJ.V(98114), OJ.V(116975), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(116988), OJ.V(117067), OJ.V(117170), OJ.V(117175), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(117188), OJ.V(117229), OJ.V(117322), OJ.V(117327), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(117340), OJ.V(117433), OJ.V(117573), OJ.V(117578), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(117591), OJ.V(117666), OJ.V(104487), OJ.V(117751), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(117764), OJ.V(117861), OJ.V(104805), OJ.V(118005), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118018), OJ.V(118063), OJ.V(118104), OJ.V(118109), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118122), OJ.V(118215), OJ.V(118369), OJ.V(118374), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118387), OJ.V(118408), OJ.V(118451), OJ.V(118456), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118469), OJ.V(118510), OJ.V(105771), OJ.V(118551), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118564), OJ.V(118601), OJ.V(118644), OJ.V(118649), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118662), OJ.V(118723), OJ.V(118834), OJ.V(118839), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118852), OJ.V(118901), OJ.V(118966), OJ.V(118971), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118984), OJ.V(119031), OJ.V(119080), OJ.V(119085), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(119098), OJ.V(119205), OJ.V(119080), OJ.V(119234), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(119251), OJ.V(119308), OJ.V(119379), OJ.V(119384), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(119397), OJ.V(119462), OJ.V(119541), OJ.V(119546), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(119559), OJ.V(119634), OJ.V(119743), OJ.V(119748), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(119761), OJ.V(119806), OJ.V(119851), OJ.V(119856), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(119869), OJ.V(119976), OJ.V(120101), OJ.V(120106), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(120119), OJ.V(120164), OJ.V(120213), OJ.V(48694), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(120218), OJ.V(120279), OJ.V(120404), OJ.V(120409), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(120422), OJ.V(120475), OJ.V(120554), OJ.V(120559), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(120572), OJ.V(120649), OJ.V(120748), OJ.V(120753), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(120766), OJ.V(120805), OJ.V(120864), OJ.V(120869), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(120882), OJ.V(120995), OJ.V(121100), OJ.V(121105), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(121118), OJ.V(121169), OJ.V(121250), OJ.V(121255), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(121268), OJ.V(121412), OJ.V(121576), OJ.V(121581), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // O receives the array only after all 329 cells are computed, so no half-filled table
            // is ever stored in it. As a worked case, O.GetLength(0) is 47 and O.GetLength(1) is
            // 7, and O[3, 4] holds the OJ.V(113005) result. A first index of 47 or more, or a
            // second of 7 or more, throws IndexOutOfRangeException. Row 3 is the only row of O
            // with 113005 and 114475 in columns 4 and 5, and every row of O passes 114684 in
            // column 6.
            O = tableO;
            // P has four rows. Row 1 is the argument row 114687, 114732, 18426, 78544, 25600,
            // 25585, 114684, which is also row 1 in 35 of the 40 tables; OP, PP, VP, ZP and YP
            // lack it. Row 0 passes 57870 in both column 2 and column 3. Row 2 carries the column
            // 2 and 3 pair 26992/112503 that O uses in row 3. Row 3 carries 122069/122074, which M
            // row 2 and D row 5 also use.
            var tableP = new string[,]
                      {
                          { OJ.V(121594), OJ.V(121685), OJ.V(57870), OJ.V(57870), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(121815), OJ.V(121852), OJ.V(26992), OJ.V(112503), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(121901), OJ.V(121972), OJ.V(122069), OJ.V(122074), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // P.Length is 28, four rows of seven. Every cell of P comes from OJ.V, with no empty
            // literal, and all four rows end in 114684.
            P = tableP;
            // V has 42 rows and no empty literal, so all 294 cells come from OJ.V. Apart from row
            // 1, every row passes 66911, 25585 and 114684 in columns 4 to 6. Row 5 repeats O row 9
            // argument for argument, and row 16 repeats O row 28.
            var tableV = new string[,]
                      {
                          { OJ.V(122087), OJ.V(122219), OJ.V(57879), OJ.V(48584), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(122328), OJ.V(122379), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(122464), OJ.V(122499), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(122544), OJ.V(122595), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(122668), OJ.V(122687), OJ.V(107856), OJ.V(48653), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(122700), OJ.V(122787), OJ.V(107856), OJ.V(122856), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(122873), OJ.V(123079), OJ.V(115880), OJ.V(115885), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(123289), OJ.V(123473), OJ.V(115880), OJ.V(123665), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(123678), OJ.V(123737), OJ.V(103892), OJ.V(116217), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(123834), OJ.V(123901), OJ.V(103892), OJ.V(124006), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(124023), OJ.V(124128), OJ.V(116368), OJ.V(116373), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118564), OJ.V(118601), OJ.V(116807), OJ.V(116812), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(124245), OJ.V(124310), OJ.V(104487), OJ.V(117751), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(124387), OJ.V(124460), OJ.V(118104), OJ.V(118109), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118469), OJ.V(118510), OJ.V(105771), OJ.V(118551), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(124535), OJ.V(124604), OJ.V(106328), OJ.V(48612), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(124746), OJ.V(124823), OJ.V(106328), OJ.V(48625), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(124967), OJ.V(125054), OJ.V(125137), OJ.V(125144), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(125159), OJ.V(125190), OJ.V(125239), OJ.V(125246), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(125261), OJ.V(125380), OJ.V(125530), OJ.V(125537), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(125552), OJ.V(125581), OJ.V(125648), OJ.V(125655), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(125670), OJ.V(125755), OJ.V(125850), OJ.V(125857), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(116386), OJ.V(125872), OJ.V(99632), OJ.V(125927), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(125942), OJ.V(126023), OJ.V(126114), OJ.V(126121), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(126136), OJ.V(126185), OJ.V(126262), OJ.V(126269), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(126284), OJ.V(126383), OJ.V(126519), OJ.V(126526), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(126541), OJ.V(126598), OJ.V(126715), OJ.V(126722), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(126737), OJ.V(126867), OJ.V(54620), OJ.V(127061), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(127076), OJ.V(127113), OJ.V(127194), OJ.V(127201), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(127216), OJ.V(127277), OJ.V(127378), OJ.V(127385), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(127400), OJ.V(127461), OJ.V(127538), OJ.V(127545), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(127560), OJ.V(127629), OJ.V(127706), OJ.V(127713), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(127728), OJ.V(127789), OJ.V(127868), OJ.V(127875), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(127890), OJ.V(127941), OJ.V(128016), OJ.V(128023), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(128038), OJ.V(128155), OJ.V(128016), OJ.V(128285), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(128304), OJ.V(128383), OJ.V(128498), OJ.V(128505), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(128520), OJ.V(120995), OJ.V(128635), OJ.V(128642), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(128657), OJ.V(128764), OJ.V(54627), OJ.V(128918), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(128933), OJ.V(129012), OJ.V(129152), OJ.V(129159), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(129174), OJ.V(129235), OJ.V(129318), OJ.V(129325), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // Column 2 repeats inside V with a different column 3 each time. Rows 6 and 7 share
            // 107856, rows 8 and 9 share 115880, rows 10 and 11 share 103892, rows 17 and 18 share
            // 106328, and rows 35 and 36 share 128016. So column 2 alone does not single out a
            // row. Row 13 takes columns 0 and 1 from O row 29 (118564, 118601) but pairs them with
            // 116807/116812.
            V = tableV;
            // Z has 17 rows. Row 2 is the one row that breaks the common pattern: it passes
            // 13824/129665 in columns 2 and 3, 113002 in column 4, and "" in column 5. Row 9 is
            // the row 115371, 115410, 107655, 115463, 66911, 25585, 114684. That exact row also
            // appears in O, V, U, L, C and M.
            var tableZ = new string[,]
                      {
                          { OJ.V(129340), OJ.V(129457), OJ.V(57886), OJ.V(87728), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(129593), OJ.V(129622), OJ.V(13824), OJ.V(129665), OJ.V(113002), "", OJ.V(114684) },
                          { OJ.V(129676), OJ.V(129715), OJ.V(98033), OJ.V(48681), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(129770), OJ.V(129833), OJ.V(107302), OJ.V(113063), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(129938), OJ.V(130025), OJ.V(115175), OJ.V(113089), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130126), OJ.V(130165), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130220), OJ.V(130273), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130362), OJ.V(130423), OJ.V(130520), OJ.V(130525), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130538), OJ.V(130591), OJ.V(103362), OJ.V(130664), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130677), OJ.V(130728), OJ.V(107856), OJ.V(48653), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130789), OJ.V(130852), OJ.V(103727), OJ.V(115698), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130915), OJ.V(130978), OJ.V(103441), OJ.V(131063), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(131076), OJ.V(131107), OJ.V(103892), OJ.V(116217), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(131156), OJ.V(131247), OJ.V(116538), OJ.V(116543), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(131336), OJ.V(131431), OJ.V(98114), OJ.V(116975), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // Z.Length is 119, of which 118 cells come from OJ.V; Z[2, 5] is the one empty
            // literal. Row 10 (130538, 130591, 103362, 130664) has the same column 0 and columns 2
            // and 3 as L row 7. The two rows differ only in column 1, where L passes 137614.
            Z = tableZ;
            // U has seven rows. Row 5 passes 36908 in column 4 and "" in column 5. Its column 1
            // argument, 116025, is the one O row 13 uses in column 1, but there it sits beside
            // other captions. Row 6 is the 115371 row that recurs in six other tables.
            var tableU = new string[,]
                      {
                          { OJ.V(131550), OJ.V(131613), OJ.V(57893), OJ.V(48666), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(131684), OJ.V(131713), OJ.V(98033), OJ.V(48681), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(131740), OJ.V(131829), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(131910), OJ.V(131987), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(132078), OJ.V(116025), OJ.V(115366), OJ.V(48599), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // U has 49 cells, 48 from OJ.V, with U[5, 5] the only empty one. Rows 2 to 4 use the
            // column 2 and 3 pairs 98033/48681, 115048/113076 and 104482/113102. O rows 4, 5 and 7
            // use the same three pairs.
            U = tableU;
            // S has 16 rows. Rows 3 and 7 pair 36908 in column 4 with "" in column 5. Row 11
            // passes 8417 in column 5; only S, B, N and A use 8417 there. Row 12 starts with the
            // 115371/115410 pair of the recurring row but carries 103892/116217 in columns 2 and
            // 3.
            var tableS = new string[,]
                      {
                          { OJ.V(132097), OJ.V(132162), OJ.V(57900), OJ.V(87779), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(132247), OJ.V(132280), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(132317), OJ.V(132404), OJ.V(115048), OJ.V(132481), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(132498), OJ.V(132535), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(132582), OJ.V(132643), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(132730), OJ.V(132801), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(132870), OJ.V(132951), OJ.V(107856), OJ.V(48653), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(133020), OJ.V(133049), OJ.V(133074), OJ.V(133079), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(133092), OJ.V(133175), OJ.V(103727), OJ.V(115698), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(133302), OJ.V(133331), OJ.V(103441), OJ.V(131063), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(133354), OJ.V(133407), OJ.V(115880), OJ.V(123665), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(103892), OJ.V(116217), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(133464), OJ.V(133529), OJ.V(116807), OJ.V(116812), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(133592), OJ.V(133701), OJ.V(104081), OJ.V(133816), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(133829), OJ.V(133860), OJ.V(104487), OJ.V(117751), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // S.Length is 112, with 110 cells from OJ.V. Rows 2 and 3 both pass 115048 in column
            // 2, paired with 113076 and 132481 in column 3. As in V, column 2 by itself does not
            // tell these rows apart.
            S = tableS;
            // B has nine rows. Row 6 reuses the column 0, 1 and 5 arguments of S row 11 (133354,
            // 133407, 8417) but places 107655/115463 in columns 2 and 3. B row 8 instead carries S
            // row 11's 115880/123665 beside 115371/115410. A given column 0 and 1 pair can
            // therefore come with different columns 2 and 3 from one table to the next.
            var tableB = new string[,]
                      {
                          { OJ.V(133905), OJ.V(134043), OJ.V(57911), OJ.V(87760), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(134197), OJ.V(134228), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(134267), OJ.V(134370), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(134483), OJ.V(134598), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(134740), OJ.V(134823), OJ.V(107655), OJ.V(134888), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(133354), OJ.V(133407), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(134905), OJ.V(134932), OJ.V(107856), OJ.V(48653), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(115880), OJ.V(123665), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // B has 63 cells, 62 from OJ.V; B[5, 5] is the only empty literal, in the one row of B
            // with 36908 in column 4.
            B = tableB;
            // N has 13 rows. Row 9 is the row with 113010 in column 4 and 18426 in column 5. The
            // same seven arguments form D row 10, A row 6 and W row 42, and no other row of these
            // tables passes 113010. Rows 6 and 11 pass 8417 in column 5.
            var tableN = new string[,]
                      {
                          { OJ.V(134949), OJ.V(135046), OJ.V(57922), OJ.V(135182), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135199), OJ.V(135333), OJ.V(133074), OJ.V(133079), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135475), OJ.V(135546), OJ.V(103892), OJ.V(116217), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135623), OJ.V(135696), OJ.V(95652), OJ.V(135783), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135796), OJ.V(135881), OJ.V(116368), OJ.V(116373), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135964), OJ.V(136011), OJ.V(116807), OJ.V(116812), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(136064), OJ.V(136089), OJ.V(104081), OJ.V(133816), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136118), OJ.V(136219), OJ.V(98114), OJ.V(116975), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136328), OJ.V(136522), OJ.V(48577), OJ.V(136589), OJ.V(113010), OJ.V(18426), OJ.V(114684) },
                          { OJ.V(136600), OJ.V(136655), OJ.V(117170), OJ.V(117175), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136754), OJ.V(136817), OJ.V(117322), OJ.V(117327), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(136890), OJ.V(136953), OJ.V(117573), OJ.V(117578), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // N has no empty literal, so all 91 cells come from OJ.V. Rows 3, 4 and 5 open with
            // the column 0 and 1 pairs 135475/135546, 135623/135696 and 135796/135881. The same
            // pairs return in D rows 19 to 21 and W rows 39 to 41, each time with different
            // columns 2 and 3.
            N = tableN;
            // L has eight rows. Every row except row 1 passes 66911, 25585 and 114684 in columns 4
            // to 6. Row 0 passes 114502 and 137274 in columns 2 and 3. Row 3 uses the pair
            // 137451/113115, which also appears in C row 12, D row 17 and R row 6.
            var tableL = new string[,]
                      {
                          { OJ.V(137078), OJ.V(137175), OJ.V(114502), OJ.V(137274), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(137295), OJ.V(137336), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(137377), OJ.V(137414), OJ.V(137451), OJ.V(113115), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(137456), OJ.V(137499), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(137536), OJ.V(137575), OJ.V(130520), OJ.V(130525), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(130538), OJ.V(137614), OJ.V(103362), OJ.V(130664), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // L has 56 cells, all from OJ.V. Row 6 is the recurring 115371 row. Row 7 keeps Z row
            // 10's column 0 and columns 2 and 3 but passes 137614 in column 1.
            L = tableL;
            // C has 13 rows. Row 2 passes 18426/113052 with 36908 and "" in columns 4 and 5. Rows
            // 5 and 6 pass 112999 in column 4 but keep 25585 in column 5. Row 7 ends in 113276; it
            // is the only row in the eighteen tables O through Q whose column 6 is not 114684.
            var tableC = new string[,]
                      {
                          { OJ.V(137687), OJ.V(137788), OJ.V(109883), OJ.V(87743), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(137911), OJ.V(137958), OJ.V(18426), OJ.V(113052), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(137995), OJ.V(138032), OJ.V(98033), OJ.V(48681), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138077), OJ.V(138114), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138161), OJ.V(138220), OJ.V(130520), OJ.V(130525), OJ.V(112999), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138275), OJ.V(138334), OJ.V(103362), OJ.V(130664), OJ.V(112999), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138385), OJ.V(138426), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138485), OJ.V(138518), OJ.V(107302), OJ.V(113063), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138565), OJ.V(138592), OJ.V(115175), OJ.V(113089), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138637), OJ.V(138664), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138703), OJ.V(138750), OJ.V(137451), OJ.V(113115), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // C has 91 cells, 90 from OJ.V; C[2, 5] is the only empty literal. Rows 9 to 11 use
            // the pairs 107302/113063, 115175/113089 and 104482/113102, which also sit in Z rows 4
            // to 6.
            C = tableC;
            // M has nine rows, and every row except row 1 follows the 66911, 25585, 114684
            // pattern. Row 0 passes 114515 in both column 2 and column 3. Row 2 carries
            // 122069/122074, the pair of P row 3 and D row 5.
            var tableM = new string[,]
                      {
                          { OJ.V(138801), OJ.V(138973), OJ.V(114515), OJ.V(114515), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(139107), OJ.V(139172), OJ.V(122069), OJ.V(122074), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(139261), OJ.V(139326), OJ.V(98033), OJ.V(48681), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(139411), OJ.V(139438), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(139475), OJ.V(139578), OJ.V(115175), OJ.V(113089), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(139718), OJ.V(139797), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(139910), OJ.V(139937), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // M has 63 cells, all from OJ.V. Row 8 is the recurring 115371 row.
            M = tableM;
            // D has 23 rows. Row 2 (140110, 140286, 18426, 114039, 113002, 25585, 114684) is
            // repeated unchanged as A row 2, and row 10 is the 113010 row. Rows 6, 7 and 8 share
            // 106998 in column 2 with three different column 3 arguments. Row 16 pairs 66911 in
            // column 4 with an empty column 5, unlike every other row of D.
            var tableD = new string[,]
                      {
                          { OJ.V(139968), OJ.V(140039), OJ.V(57976), OJ.V(57976), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140110), OJ.V(140286), OJ.V(18426), OJ.V(114039), OJ.V(113002), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140486), OJ.V(140599), OJ.V(26992), OJ.V(112503), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140729), OJ.V(140844), OJ.V(107297), OJ.V(140984), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140997), OJ.V(141124), OJ.V(122069), OJ.V(122074), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(141260), OJ.V(141351), OJ.V(106998), OJ.V(141452), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(141465), OJ.V(141556), OJ.V(106998), OJ.V(141667), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(141684), OJ.V(141793), OJ.V(106998), OJ.V(141904), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136064), OJ.V(136089), OJ.V(98033), OJ.V(48681), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136328), OJ.V(136522), OJ.V(48577), OJ.V(136589), OJ.V(113010), OJ.V(18426), OJ.V(114684) },
                          { OJ.V(141921), OJ.V(141950), OJ.V(107302), OJ.V(113063), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(141985), OJ.V(142018), OJ.V(115048), OJ.V(113076), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(142057), OJ.V(142144), OJ.V(115175), OJ.V(142278), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(142295), OJ.V(142370), OJ.V(115175), OJ.V(113089), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(142447), OJ.V(142494), OJ.V(104482), OJ.V(113102), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(142557), OJ.V(142670), OJ.V(137451), OJ.V(142765), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(142782), OJ.V(142833), OJ.V(137451), OJ.V(113115), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(142886), OJ.V(142983), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135475), OJ.V(135546), OJ.V(107856), OJ.V(48653), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135623), OJ.V(135696), OJ.V(133074), OJ.V(133079), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135796), OJ.V(135881), OJ.V(103727), OJ.V(115698), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(143104), OJ.V(143161), OJ.V(103892), OJ.V(116217), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // D has 161 cells, 160 from OJ.V. The column 0 and 1 pairs of rows 3, 4 and 5
            // (140486/140599, 140729/140844, 140997/141124) come back in A rows 5, 14 and 20, each
            // with other columns 2 and 3.
            D = tableD;
            // T has five rows. Row 2 passes 26992/112503, as O row 3 and P row 2 do. Row 3 pairs
            // 18426/143596 with 36908 and "". Row 4 passes 107297/140984, the pair of D row 4 and
            // K row 5.
            var tableT = new string[,]
                      {
                          { OJ.V(143238), OJ.V(143297), OJ.V(57992), OJ.V(87798), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(143354), OJ.V(143415), OJ.V(26992), OJ.V(112503), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(143488), OJ.V(143537), OJ.V(18426), OJ.V(143596), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(143607), OJ.V(143743), OJ.V(107297), OJ.V(140984), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // T has 35 cells, 34 from OJ.V; T[3, 5] is the only empty literal.
            T = tableT;
            // K has six rows. Row 0 passes 57981 and 144273 in columns 2 and 3. Row 2 passes
            // 26997/144358 with 112999 in column 4 and keeps 25585 in column 5. Rows 4 and 5 share
            // 107297 in column 2, with 144505 and 140984 in column 3.
            var tableK = new string[,]
                      {
                          { OJ.V(143889), OJ.V(144073), OJ.V(57981), OJ.V(144273), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(144292), OJ.V(144325), OJ.V(26997), OJ.V(144358), OJ.V(112999), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(144369), OJ.V(144406), OJ.V(26992), OJ.V(112503), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(144431), OJ.V(144466), OJ.V(107297), OJ.V(144505), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(144522), OJ.V(144593), OJ.V(107297), OJ.V(140984), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // K has 42 cells, all from OJ.V. Row 3 repeats the 26992/112503 pair again, beside its
            // own captions.
            K = tableK;
            // R has ten rows. Rows 2 to 5 each use a different column 4 argument: 36908, 112601,
            // 112996 and 25600. Row 2 passes 144997 in column 5, and row 3 leaves column 5 as "".
            // RP repeats most of these rows.
            var tableR = new string[,]
                      {
                          { OJ.V(144676), OJ.V(144765), OJ.V(58003), OJ.V(58003), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(144842), OJ.V(144909), OJ.V(18426), OJ.V(144988), OJ.V(36908), OJ.V(144997), OJ.V(114684) },
                          { OJ.V(145120), OJ.V(145141), OJ.V(98033), OJ.V(48681), OJ.V(112601), "", OJ.V(114684) },
                          { OJ.V(145162), OJ.V(145207), OJ.V(115048), OJ.V(113076), OJ.V(112996), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(145244), OJ.V(145301), OJ.V(115175), OJ.V(113089), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(145346), OJ.V(145367), OJ.V(137451), OJ.V(113115), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(145398), OJ.V(145435), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(145484), OJ.V(145573), OJ.V(130520), OJ.V(130525), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(145646), OJ.V(145687), OJ.V(18426), OJ.V(145726), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // R has 70 cells, 69 from OJ.V. RP repeats R rows 2, 3, 4, 7 and 9 argument for
            // argument as its rows 2, 3, 4, 6 and 8, except that column 6 becomes 113276. RP row 5
            // keeps R row 5 but changes column 1. R row 6 has no counterpart in RP. R row 8
            // becomes RP row 7 with new columns 0 and 1.
            R = tableR;
            // A has 26 rows. It passes 8417 in column 5 at rows 3, 7, 11 and 12, more often than
            // any other table. Row 2 repeats D row 2, and row 6 is the 113010 row.
            var tableA = new string[,]
                      {
                          { OJ.V(145743), OJ.V(145862), OJ.V(58014), OJ.V(48640), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140110), OJ.V(140286), OJ.V(18426), OJ.V(114039), OJ.V(113002), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(145989), OJ.V(146016), OJ.V(130520), OJ.V(130525), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(146049), OJ.V(146100), OJ.V(107655), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140486), OJ.V(140599), OJ.V(103362), OJ.V(130664), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136328), OJ.V(136522), OJ.V(48577), OJ.V(136589), OJ.V(113010), OJ.V(18426), OJ.V(114684) },
                          { OJ.V(146171), OJ.V(146218), OJ.V(107856), OJ.V(48653), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(146293), OJ.V(146382), OJ.V(133074), OJ.V(133079), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(146512), OJ.V(146623), OJ.V(133074), OJ.V(146777), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136064), OJ.V(136089), OJ.V(103727), OJ.V(115698), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(146794), OJ.V(146958), OJ.V(103892), OJ.V(116217), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(147134), OJ.V(147280), OJ.V(103892), OJ.V(124006), OJ.V(66911), OJ.V(8417), OJ.V(114684) },
                          { OJ.V(147478), OJ.V(147529), OJ.V(95652), OJ.V(135783), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140729), OJ.V(140844), OJ.V(116368), OJ.V(116373), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(147586), OJ.V(147651), OJ.V(116538), OJ.V(116543), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(147762), OJ.V(147835), OJ.V(116807), OJ.V(116812), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(147954), OJ.V(148001), OJ.V(104081), OJ.V(133816), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(148092), OJ.V(148175), OJ.V(117170), OJ.V(117175), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(148278), OJ.V(148321), OJ.V(117322), OJ.V(117327), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(140997), OJ.V(141124), OJ.V(117573), OJ.V(117578), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(148388), OJ.V(148431), OJ.V(104805), OJ.V(118005), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(148498), OJ.V(148579), OJ.V(118104), OJ.V(118109), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(148680), OJ.V(135546), OJ.V(148753), OJ.V(148758), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135623), OJ.V(135696), OJ.V(148771), OJ.V(148776), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135796), OJ.V(135881), OJ.V(148789), OJ.V(148794), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // A has no empty literal, so all 182 cells come from OJ.V. Rows 24 and 25 open with
            // the 135623/135696 and 135796/135881 pairs seen in N, D and W. Row 23 takes only
            // 135546 in column 1, beside its own column 0.
            A = tableA;
            // Rows 2 and 3 build their caption, description and default by concatenating TaxEngineManager.V
            // between two OJ.V results. The concatenation runs once, here, so W keeps whatever
            // TaxEngineManager.V held when LY was initialised; a later change to TaxEngineManager.V does not reach these
            // cells. A null operand of string concatenation contributes nothing instead of
            // throwing. Rows 4 to 16 use input kinds other than 66911, and all except rows 11 and
            // 16 (defaults 150465 and 151221) have an empty default. From row 17 on, the usual
            // 66911/25585 pattern resumes.
            var tableW = new string[,]
                      {
                          { OJ.V(148807), OJ.V(148886), OJ.V(58019), OJ.V(58019), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(148989) + TaxEngineManager.V + OJ.V(149076), OJ.V(149087) + TaxEngineManager.V + OJ.V(149076), OJ.V(18426), OJ.V(149180), OJ.V(112601), TaxEngineManager.V + OJ.V(149195), OJ.V(114684) },
                          { OJ.V(149208) + TaxEngineManager.V + OJ.V(149291), OJ.V(149302) + TaxEngineManager.V + OJ.V(149291), OJ.V(18426), OJ.V(149393), OJ.V(112601), TaxEngineManager.V + OJ.V(149408), OJ.V(114684) },
                          { OJ.V(149421), OJ.V(149462), OJ.V(18426), OJ.V(149501), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(149510), OJ.V(149557), OJ.V(18426), OJ.V(149610), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(149621), OJ.V(149676), OJ.V(18426), OJ.V(149731), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(149736), OJ.V(149763), OJ.V(18426), OJ.V(149794), OJ.V(114539), "", OJ.V(114684) },
                          { OJ.V(149805), OJ.V(149904), OJ.V(18426), OJ.V(149995), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(150010), OJ.V(150085), OJ.V(18426), OJ.V(150154), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(150167), OJ.V(150230), OJ.V(18426), OJ.V(150301), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(150312), OJ.V(150379), OJ.V(18426), OJ.V(150454), OJ.V(25600), OJ.V(150465), OJ.V(114684) },
                          { OJ.V(150482), OJ.V(150561), OJ.V(150652), OJ.V(140984), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(150659), OJ.V(150684), OJ.V(150719), OJ.V(150726), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(78727), OJ.V(150737), OJ.V(150762), OJ.V(129665), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(150769), OJ.V(150866), OJ.V(151016), OJ.V(112503), OJ.V(113002), "", OJ.V(114684) },
                          { OJ.V(151023), OJ.V(151106), OJ.V(151203), OJ.V(151210), OJ.V(25600), OJ.V(151221), OJ.V(114684) },
                          { OJ.V(151240), OJ.V(151323), OJ.V(151414), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(151421), OJ.V(151502), OJ.V(98223), OJ.V(151583), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(151600), OJ.V(151683), OJ.V(151764), OJ.V(130525), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(151771), OJ.V(151856), OJ.V(125239), OJ.V(115463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(151945), OJ.V(152010), OJ.V(125530), OJ.V(125537), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(152121), OJ.V(152202), OJ.V(125850), OJ.V(130664), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(152289), OJ.V(152392), OJ.V(98552), OJ.V(48653), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(152487), OJ.V(152598), OJ.V(125137), OJ.V(133079), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(152721), OJ.V(152812), OJ.V(98893), OJ.V(115698), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(152927), OJ.V(152962), OJ.V(153011), OJ.V(153018), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136064), OJ.V(153033), OJ.V(153058), OJ.V(116217), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(153065), OJ.V(153110), OJ.V(99632), OJ.V(133816), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(153165), OJ.V(153246), OJ.V(126114), OJ.V(116812), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(153335), OJ.V(153392), OJ.V(126262), OJ.V(153463), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(153478), OJ.V(153531), OJ.V(153606), OJ.V(117175), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(153613), OJ.V(153678), OJ.V(153769), OJ.V(153776), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(153791), OJ.V(153840), OJ.V(99785), OJ.V(117578), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(153897), OJ.V(153958), OJ.V(126715), OJ.V(154033), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(154048), OJ.V(154103), OJ.V(54620), OJ.V(154176), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(154191), OJ.V(154246), OJ.V(127194), OJ.V(154309), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(154324), OJ.V(154385), OJ.V(154444), OJ.V(148776), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(154451), OJ.V(154570), OJ.V(127538), OJ.V(148794), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135475), OJ.V(135546), OJ.V(127868), OJ.V(127875), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135623), OJ.V(135696), OJ.V(128016), OJ.V(118649), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(135796), OJ.V(135881), OJ.V(128498), OJ.V(128505), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(136328), OJ.V(136522), OJ.V(48577), OJ.V(136589), OJ.V(113010), OJ.V(18426), OJ.V(114684) },
                          { OJ.V(154714), OJ.V(154787), OJ.V(128635), OJ.V(118971), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(154876), OJ.V(154993), OJ.V(100620), OJ.V(155145), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(155160), OJ.V(155259), OJ.V(155393), OJ.V(155400), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(155413), OJ.V(155460), OJ.V(101583), OJ.V(155511), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(155524), OJ.V(155569), OJ.V(155620), OJ.V(119748), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(155627), OJ.V(155688), OJ.V(155765), OJ.V(155772), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(115371), OJ.V(115410), OJ.V(155787), OJ.V(120559), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(155794), OJ.V(155821), OJ.V(155868), OJ.V(155875), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(155890), OJ.V(155951), OJ.V(156020), OJ.V(156027), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(156046), OJ.V(156125), OJ.V(156261), OJ.V(120753), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(156268), OJ.V(156389), OJ.V(156527), OJ.V(156534), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(156549), OJ.V(156582), OJ.V(156615), OJ.V(156622), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(156635), OJ.V(156732), OJ.V(156855), OJ.V(156862), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // W is the largest table: 56 rows and 392 cells, 11 of them empty literals. In rows 2
            // and 3, TaxEngineManager.V is read separately for columns 0, 1 and 5, so three times
            // per row, in left-to-right order. Row 42 is the 113010 row. Row 49 opens with
            // 115371/115410 but passes 155787/120559. Rows 39 to 41 reuse N's column 0 and 1 pairs
            // with yet other columns 2 and 3.
            W = tableW;
            // Q has four rows. Row 2 passes 367/157104 with 112999 in column 4. Row 3 passes
            // 13809/151210. The column 3 argument 151210 is also used by W row 16 and ZP row 5,
            // and 157104 by ZP row 4.
            var tableQ = new string[,]
                      {
                          { OJ.V(156877), OJ.V(156956), OJ.V(58030), OJ.V(157041), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(157056), OJ.V(157079), OJ.V(367), OJ.V(157104), OJ.V(112999), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(157115), OJ.V(157136), OJ.V(13809), OJ.V(151210), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // Q has 28 cells, all from OJ.V, and every row ends in 25585, 114684.
            Q = tableQ;
            // OP has five rows and is the first of the tables without the recurring row 1. Row 0
            // passes 157371 in columns 2 and 3, as PP row 0 does. Row 3 matches PP row 2 argument
            // for argument. Row 4 passes 14119 in both column 0 and column 3, and matches VP row
            // 7.
            var tableOP = new string[,]
                      {
                          { OJ.V(157165), OJ.V(157254), OJ.V(157371), OJ.V(157371), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(157382), OJ.V(157427), OJ.V(97363), OJ.V(157494), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(157507), OJ.V(157574), OJ.V(120864), OJ.V(120869), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(157659), OJ.V(157684), OJ.V(18426), OJ.V(157711), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(14119), OJ.V(157726), OJ.V(18426), OJ.V(14119), OJ.V(36908), OJ.V(25585), OJ.V(114684) }
                      };
            // OP has 35 cells, all from OJ.V. Row 4 pairs 36908 in column 4 with 25585 in column
            // 5. In O, U, S, B, C and T, by contrast, rows with 36908 leave column 5 empty.
            OP = tableOP;
            // PP has four rows. Row 3 differs from OP row 4 only in column 3, where it passes
            // 158075 instead of 14119. The argument 158075 is also column 3 of UP row 2 and BP row
            // 4.
            var tablePP = new string[,]
                      {
                          { OJ.V(157739), OJ.V(157816), OJ.V(157371), OJ.V(157371), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(157976), OJ.V(158017), OJ.V(18426), OJ.V(158068), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(157659), OJ.V(157684), OJ.V(18426), OJ.V(157711), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(14119), OJ.V(157726), OJ.V(18426), OJ.V(158075), OJ.V(36908), OJ.V(25585), OJ.V(114684) }
                      };
            // PP has 28 cells, all from OJ.V.
            PP = tablePP;
            // VP has eight rows. Rows 1 to 3 pass 48577 in column 2, the same argument the 113010
            // row uses there. Rows 4 to 6 pass 18426. Row 1 is the only VP row with 25600 in
            // column 4, and row 7 matches OP row 4.
            var tableVP = new string[,]
                      {
                          { OJ.V(158086), OJ.V(158147), OJ.V(158220), OJ.V(158220), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(158229), OJ.V(158260), OJ.V(48577), OJ.V(158295), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(158306), OJ.V(158383), OJ.V(48577), OJ.V(158478), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(158491), OJ.V(158572), OJ.V(48577), OJ.V(158663), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(158676), OJ.V(158791), OJ.V(18426), OJ.V(158923), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(158938), OJ.V(159057), OJ.V(18426), OJ.V(159184), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(159199), OJ.V(159254), OJ.V(18426), OJ.V(159333), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(14119), OJ.V(157726), OJ.V(18426), OJ.V(14119), OJ.V(36908), OJ.V(25585), OJ.V(114684) }
                      };
            // VP has 56 cells, all from OJ.V. Row 0 passes 158220 in both column 2 and column 3.
            VP = tableVP;
            // IP has five rows. Row 2 passes 18426/159945. Rows 3 and 4 carry 160082/160085 and
            // 160218/160221 with 112999 in column 4. With 161033/159945, these pairs start the
            // column 2 and 3 sequence that UP and the tables after it repeat in runs.
            var tableIP = new string[,]
                      {
                          { OJ.V(159344), OJ.V(159480), OJ.V(114528), OJ.V(114528), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(159684), OJ.V(159793), OJ.V(18426), OJ.V(159945), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(159956), OJ.V(160019), OJ.V(160082), OJ.V(160085), OJ.V(112999), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(160096), OJ.V(160159), OJ.V(160218), OJ.V(160221), OJ.V(112999), OJ.V(25585), OJ.V(114684) }
                      };
            // IP has 35 cells, all from OJ.V, and every row ends in 25585, 114684.
            IP = tableIP;
            // ZP has six rows and puts the literal "" in column 2 of every row; no other table
            // leaves that column empty. Rows 0 and 4 share columns 0 and 1 (160232, 160275) and
            // differ in column 3 (61582 versus 157104). In ZP, therefore, columns 0 and 1 do not
            // single out a row. ZP has no recurring row 1.
            var tableZP = new string[,]
                      {
                          { OJ.V(160232), OJ.V(160275), "", OJ.V(61582), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(160326), OJ.V(160371), "", OJ.V(160416), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(160427), OJ.V(160470), "", OJ.V(160531), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(160542), OJ.V(160623), "", OJ.V(160720), OJ.V(112999), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(160232), OJ.V(160275), "", OJ.V(157104), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(160729), OJ.V(160768), "", OJ.V(151210), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // ZP has 42 cells, of which 36 come from OJ.V. Every row ends in 25585, 114684. Row 3
            // is the only row with 112999 in column 4.
            ZP = tableZP;
            // UP has 33 rows. Row 0 ends in 48707, as YP row 0 does, instead of 114684. Row 2
            // matches BP row 4. Row 3 repeats O row 2 but with "" in column 5 and 113276 in column
            // 6. From row 4 on, column 2 walks through 161033, 160082, 160218, 161283, 25564,
            // 25567, 25570 and onward, and later tables pick up runs of this order.
            var tableUP = new string[,]
                      {
                          { OJ.V(160809), OJ.V(160886), OJ.V(58054), OJ.V(58054), OJ.V(66911), OJ.V(25585), OJ.V(48707) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(160977), OJ.V(161004), OJ.V(18426), OJ.V(158075), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(114783), OJ.V(114810), OJ.V(18426), OJ.V(114847), OJ.V(25600), "", OJ.V(113276) },
                          { OJ.V(114858), OJ.V(114893), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(161036), OJ.V(161077), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(161114), OJ.V(161173), OJ.V(160218), OJ.V(160221), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(161238), OJ.V(115325), OJ.V(161283), OJ.V(161286), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(161297), OJ.V(161370), OJ.V(25564), OJ.V(161415), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(118387), OJ.V(161426), OJ.V(25567), OJ.V(161471), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(161482), OJ.V(161551), OJ.V(25570), OJ.V(161602), OJ.V(66911), OJ.V(25585), OJ.V(25570) },
                          { OJ.V(161613), OJ.V(161718), OJ.V(25570), OJ.V(161829), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(161844), OJ.V(161937), OJ.V(25573), OJ.V(162058), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(162069), OJ.V(162203), OJ.V(114684), OJ.V(162256), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(162267), OJ.V(162372), OJ.V(114684), OJ.V(162483), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(162498), OJ.V(162642), OJ.V(25576), OJ.V(162810), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(162821), OJ.V(162926), OJ.V(25579), OJ.V(163056), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(163067), OJ.V(163096), OJ.V(13042), OJ.V(163129), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(163140), OJ.V(163245), OJ.V(25582), OJ.V(163354), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(163365), OJ.V(118510), OJ.V(25585), OJ.V(163404), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(163415), OJ.V(163484), OJ.V(113276), OJ.V(163593), OJ.V(112991), OJ.V(114466), OJ.V(114684) },
                          { OJ.V(163604), OJ.V(163701), OJ.V(25588), OJ.V(163772), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(163783), OJ.V(163832), OJ.V(25591), OJ.V(163867), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(163878), OJ.V(163981), OJ.V(25594), OJ.V(164066), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164079), OJ.V(164172), OJ.V(25594), OJ.V(164251), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164264), OJ.V(164291), OJ.V(25597), OJ.V(164324), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164335), OJ.V(164396), OJ.V(25600), OJ.V(164437), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164448), OJ.V(164483), OJ.V(25603), OJ.V(164524), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164535), OJ.V(164582), OJ.V(25606), OJ.V(164627), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164638), OJ.V(164727), OJ.V(25609), OJ.V(164844), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164855), OJ.V(164920), OJ.V(164981), OJ.V(164988), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(164997), OJ.V(165074), OJ.V(156855), OJ.V(165145), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(165154), OJ.V(165247), OJ.V(165348), OJ.V(165355), OJ.V(66911), OJ.V(25585), OJ.V(113276) }
                      };
            // UP has 231 cells, 225 from OJ.V; column 5 is empty at rows 2, 3, 4, 5, 11 and 14.
            // Column 6 is 113276 at rows 3, 5, 6, 7, 9, 12, 18, 19 and 32. Row 10 ends in 25570,
            // the same argument as its own column 2. Row 20 is the only row here with 112991 and
            // 114466 in columns 4 and 5.
            UP = tableUP;
            // YP has 23 rows and no recurring row 1. Every row passes 66911 in column 4. Column 5
            // is empty at rows 1, 2, 3, 5 and 6. Column 6 is 113276 at rows 1, 2, 5, 6, 7, 12, 14,
            // 16, 19 and 20. Row 0 passes 114466 in columns 2 and 3 and ends in 48707.
            var tableYP = new string[,]
                      {
                          { OJ.V(165364), OJ.V(165467), OJ.V(114466), OJ.V(114466), OJ.V(66911), OJ.V(25585), OJ.V(48707) },
                          { OJ.V(165599), OJ.V(165692), OJ.V(165795), OJ.V(165800), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(165813), OJ.V(165963), OJ.V(166044), OJ.V(166049), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(166062), OJ.V(166175), OJ.V(166286), OJ.V(166291), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(166304), OJ.V(166436), OJ.V(166513), OJ.V(166518), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(166531), OJ.V(166626), OJ.V(166689), OJ.V(166694), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(166707), OJ.V(166782), OJ.V(166831), OJ.V(166836), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(166849), OJ.V(166902), OJ.V(166923), OJ.V(166928), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(166941), OJ.V(166994), OJ.V(167087), OJ.V(167092), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(167105), OJ.V(167257), OJ.V(167447), OJ.V(167452), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(167465), OJ.V(167685), OJ.V(167945), OJ.V(167950), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(167963), OJ.V(168000), OJ.V(168045), OJ.V(168050), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(138637), OJ.V(168063), OJ.V(168102), OJ.V(168107), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(168120), OJ.V(168159), OJ.V(110648), OJ.V(168180), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(168193), OJ.V(168290), OJ.V(168377), OJ.V(168382), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(168395), OJ.V(168464), OJ.V(168527), OJ.V(168532), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(168545), OJ.V(168668), OJ.V(168713), OJ.V(168718), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(168731), OJ.V(168772), OJ.V(168807), OJ.V(168812), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(168825), OJ.V(168979), OJ.V(169135), OJ.V(169140), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(169153), OJ.V(169238), OJ.V(169319), OJ.V(169324), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(169337), OJ.V(169416), OJ.V(169501), OJ.V(169506), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(169519), OJ.V(169580), OJ.V(169651), OJ.V(169656), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(169669), OJ.V(169750), OJ.V(169807), OJ.V(169812), OJ.V(66911), OJ.V(25585), OJ.V(114684) }
                      };
            // YP has 161 cells, 156 from OJ.V. Unlike UP, no column 2 argument repeats within YP.
            // Row 12 reuses column 0 of C row 11 (138637) beside its own column 1.
            YP = tableYP;
            // BP has 22 rows. Its row 0 ends in an empty literal, as row 0 does in NP, EP, HP, LP,
            // XP, GP, MP, DP, TP, KP, JP and FP. From row 2 on, every BP row leaves column 5
            // empty. Row 2 (169987, 170072, 18426, 113052, 36908, "", 114684) is also row 2 of EP,
            // GP, MP and KP.
            var tableBP = new string[,]
                      {
                          { OJ.V(169825), OJ.V(169906), OJ.V(58066), OJ.V(58066), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(169987), OJ.V(170072), OJ.V(18426), OJ.V(113052), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(170149), OJ.V(170266), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(160977), OJ.V(161004), OJ.V(18426), OJ.V(158075), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(170333), OJ.V(170414), OJ.V(160082), OJ.V(170505), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(170518), OJ.V(170567), OJ.V(160082), OJ.V(170610), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(170623), OJ.V(170797), OJ.V(160218), OJ.V(170999), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(171012), OJ.V(171041), OJ.V(160218), OJ.V(171074), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(171087), OJ.V(171184), OJ.V(161283), OJ.V(161286), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(171289), OJ.V(171435), OJ.V(25564), OJ.V(161415), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(171532), OJ.V(171603), OJ.V(25567), OJ.V(161471), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(171696), OJ.V(171876), OJ.V(25570), OJ.V(161602), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(172012), OJ.V(172067), OJ.V(25573), OJ.V(162058), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(172126), OJ.V(172237), OJ.V(114684), OJ.V(162256), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(161297), OJ.V(172340), OJ.V(25576), OJ.V(162810), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(172409), OJ.V(172470), OJ.V(25579), OJ.V(172539), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(172552), OJ.V(172613), OJ.V(25579), OJ.V(172682), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(172695), OJ.V(172835), OJ.V(13042), OJ.V(163129), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(172930), OJ.V(173060), OJ.V(113276), OJ.V(163593), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(173153), OJ.V(173186), OJ.V(25582), OJ.V(163354), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(165154), OJ.V(165247), OJ.V(165348), OJ.V(173235), OJ.V(66911), "", OJ.V(113276) }
                      };
            // BP has 154 cells, 133 from OJ.V, since 21 are empty literals. Row 21 matches UP row
            // 32 except in column 3 (173235 versus 165355). Row 6 passes 170610 in column 3, which
            // XP row 3 uses as well.
            BP = tableBP;
            // NP has four rows. Rows 2 and 3 take the first two pairs of the sequence,
            // 161033/159945 and 160082/160085, and both leave column 5 empty.
            var tableNP = new string[,]
                      {
                          { OJ.V(173250), OJ.V(173394), OJ.V(58160), OJ.V(58160), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(173540), OJ.V(173704), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(173954), OJ.V(174126), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(114684) }
                      };
            // NP has 28 cells, 25 from OJ.V; the empty cells are NP[0, 6], NP[2, 5] and NP[3, 5].
            NP = tableNP;
            // EP has 22 rows with BP's layout: row 0 ends empty, and column 5 is empty from row 2
            // on. Column 4 changes near the end, with 36908 at rows 16 to 18, 25600 at rows 19 and
            // 20, and 112999 at row 21. Row 3 is the only EP row ending in 113276.
            var tableEP = new string[,]
                      {
                          { OJ.V(174328), OJ.V(174399), OJ.V(58087), OJ.V(58087), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(169987), OJ.V(170072), OJ.V(18426), OJ.V(113052), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(174472), OJ.V(174525), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(174590), OJ.V(174665), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(174740), OJ.V(174920), OJ.V(160218), OJ.V(160221), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(175086), OJ.V(175230), OJ.V(161283), OJ.V(161286), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(136064), OJ.V(136089), OJ.V(25564), OJ.V(161415), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(175380), OJ.V(175507), OJ.V(25567), OJ.V(161471), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(175659), OJ.V(175760), OJ.V(25573), OJ.V(162058), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(175890), OJ.V(176080), OJ.V(114684), OJ.V(162256), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(176286), OJ.V(176389), OJ.V(25576), OJ.V(162810), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(176488), OJ.V(176541), OJ.V(25579), OJ.V(163056), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(176584), OJ.V(176718), OJ.V(25582), OJ.V(163354), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(176868), OJ.V(176977), OJ.V(113276), OJ.V(163593), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(177096), OJ.V(177282), OJ.V(25588), OJ.V(163772), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(177468), OJ.V(177501), OJ.V(25591), OJ.V(163867), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(177540), OJ.V(177615), OJ.V(25594), OJ.V(177670), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(177681), OJ.V(177708), OJ.V(25597), OJ.V(164324), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(177751), OJ.V(177790), OJ.V(25600), OJ.V(164437), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(177829), OJ.V(177898), OJ.V(25603), OJ.V(164524), OJ.V(25600), "", OJ.V(114684) },
                          { OJ.V(177951), OJ.V(177984), OJ.V(25606), OJ.V(164627), OJ.V(112999), "", OJ.V(114684) }
                      };
            // EP has 154 cells, 133 from OJ.V. Its column 2 order follows UP's sequence but leaves
            // out 25570, 13042 and 25585. Row 17 pairs 25594 with 177670, where UP uses 164066.
            EP = tableEP;
            // HP has five rows. Rows 2 to 4 take only three pairs of the sequence: 161033/159945,
            // 161283/161286 and 25570/161602. Row 4's columns 0 and 1 (178664, 161370) also open
            // GP row 14, which pairs them with 114684/162256 instead.
            var tableHP = new string[,]
                      {
                          { OJ.V(178013), OJ.V(178096), OJ.V(58094), OJ.V(58094), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(178195), OJ.V(178300), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(178502), OJ.V(178577), OJ.V(161283), OJ.V(161286), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(178664), OJ.V(161370), OJ.V(25570), OJ.V(161602), OJ.V(66911), "", OJ.V(114684) }
                      };
            // HP has 35 cells, 31 from OJ.V. Row 2 is the only HP row ending in 113276.
            HP = tableHP;
            // LP has nine rows. It follows the sequence from 161033 to 25570 with one departure:
            // row 3 pairs 160082 with 161286, the column 3 argument that row 5 pairs with 161283.
            var tableLP = new string[,]
                      {
                          { OJ.V(178717), OJ.V(178806), OJ.V(58101), OJ.V(58101), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(178913), OJ.V(179115), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(179261), OJ.V(179397), OJ.V(160082), OJ.V(161286), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(179537), OJ.V(179669), OJ.V(160218), OJ.V(160221), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(179790), OJ.V(180048), OJ.V(161283), OJ.V(161286), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(180234), OJ.V(180374), OJ.V(25564), OJ.V(161415), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(180467), OJ.V(180607), OJ.V(25567), OJ.V(161471), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(180737), OJ.V(180887), OJ.V(25570), OJ.V(161602), OJ.V(66911), "", OJ.V(114684) }
                      };
            // LP has 63 cells, 55 from OJ.V. The eight empty literals are LP[0, 6] and column 5 of
            // rows 2 to 8, and every row from 1 on ends in 114684.
            LP = tableLP;
            // XP has four rows. Row 3 pairs 160082 with 170610 rather than 160085; BP row 6 also
            // uses 170610.
            var tableXP = new string[,]
                      {
                          { OJ.V(180994), OJ.V(181083), OJ.V(58108), OJ.V(58108), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(181176), OJ.V(181263), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(181334), OJ.V(181389), OJ.V(160082), OJ.V(170610), OJ.V(66911), "", OJ.V(114684) }
                      };
            // XP has 28 cells, 25 from OJ.V, and its empty cells follow the same positions as
            // NP's.
            XP = tableXP;
            // GP has 15 rows. Rows 2 to 4 match MP rows 2 to 4 argument for argument. Rows 8 and 9
            // use the pairs 182664/182669 and 183104/183109, which no other table uses.
            var tableGP = new string[,]
                      {
                          { OJ.V(181450), OJ.V(181541), OJ.V(58178), OJ.V(58178), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(169987), OJ.V(170072), OJ.V(18426), OJ.V(113052), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(135475), OJ.V(135546), OJ.V(181656), OJ.V(181661), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(181674), OJ.V(181745), OJ.V(181822), OJ.V(181827), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(181840), OJ.V(181891), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(181948), OJ.V(182063), OJ.V(160218), OJ.V(160221), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(182182), OJ.V(182249), OJ.V(161283), OJ.V(161286), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(182372), OJ.V(182508), OJ.V(182664), OJ.V(182669), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(182682), OJ.V(182878), OJ.V(183104), OJ.V(183109), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(183122), OJ.V(183165), OJ.V(25564), OJ.V(161415), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(183208), OJ.V(183307), OJ.V(25567), OJ.V(161471), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(183422), OJ.V(183461), OJ.V(25570), OJ.V(161602), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(183522), OJ.V(183605), OJ.V(25573), OJ.V(162058), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(178664), OJ.V(161370), OJ.V(114684), OJ.V(162256), OJ.V(66911), "", OJ.V(114684) }
                      };
            // GP has 105 cells, 91 from OJ.V. Column 6 is 113276 at rows 5, 7, 9, 10 and 13 and
            // 114684 in the other rows from 1 on.
            GP = tableGP;
            // MP has 14 rows. Rows 1 to 6 end in 114684 and rows 7 to 13 end in 113276. MP has no
            // 161033/159945 row; its run of the sequence starts at 160082 in row 5.
            var tableMP = new string[,]
                      {
                          { OJ.V(183720), OJ.V(183777), OJ.V(58073), OJ.V(58073), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(169987), OJ.V(170072), OJ.V(18426), OJ.V(113052), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(135475), OJ.V(135546), OJ.V(181656), OJ.V(181661), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(181674), OJ.V(181745), OJ.V(181822), OJ.V(181827), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(183840), OJ.V(183965), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(183422), OJ.V(183461), OJ.V(160218), OJ.V(160221), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(184101), OJ.V(184118), OJ.V(161283), OJ.V(161286), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(184135), OJ.V(184204), OJ.V(25564), OJ.V(161415), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(184275), OJ.V(184338), OJ.V(25567), OJ.V(161471), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(184417), OJ.V(184454), OJ.V(25570), OJ.V(161602), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(184487), OJ.V(184550), OJ.V(25573), OJ.V(162058), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(142447), OJ.V(184613), OJ.V(114684), OJ.V(162256), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(184684), OJ.V(184735), OJ.V(25576), OJ.V(162810), OJ.V(66911), "", OJ.V(113276) }
                      };
            // MP has 98 cells, 85 from OJ.V. The empty cells are MP[0, 6] and column 5 of rows 2
            // to 13.
            MP = tableMP;
            // DP has three rows. Its only row beyond the recurring row 1 passes 161033/159945 with
            // an empty column 5.
            var tableDP = new string[,]
                      {
                          { OJ.V(184788), OJ.V(184839), OJ.V(58080), OJ.V(58080), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(184892), OJ.V(184975), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(114684) }
                      };
            // DP.GetLength(0) is 3, and DP has 21 cells. DP[0, 6] and DP[2, 5] are the two empty
            // literals, so 19 cells come from OJ.V.
            DP = tableDP;
            // TP has six rows. Rows 2 and 4 share column 0 (185272) but differ in column 1. Row 2
            // pairs 161033 with 181661 rather than 159945, and 181661 is also column 3 of GP and
            // MP row 3.
            var tableTP = new string[,]
                      {
                          { OJ.V(185048), OJ.V(185149), OJ.V(58115), OJ.V(58115), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(185272), OJ.V(185395), OJ.V(161033), OJ.V(181661), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(185533), OJ.V(185626), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(185272), OJ.V(185739), OJ.V(25570), OJ.V(161602), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(185879), OJ.V(185972), OJ.V(25573), OJ.V(162058), OJ.V(66911), "", OJ.V(114684) }
                      };
            // TP has 42 cells, 37 from OJ.V, and every row from 1 on ends in 114684.
            TP = tableTP;
            // KP has 19 rows. Rows 10 to 12 all pass 25570 in column 2, with three different
            // column 3 arguments (186825, 186936, 186949). Rows 5 and 6 reuse the column 0 and 1
            // pairs of GP and MP rows 3 and 4 but carry other columns 2 and 3.
            var tableKP = new string[,]
                      {
                          { OJ.V(186087), OJ.V(186136), OJ.V(58124), OJ.V(58124), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(169987), OJ.V(170072), OJ.V(18426), OJ.V(113052), OJ.V(36908), "", OJ.V(114684) },
                          { OJ.V(186197), OJ.V(146016), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(186224), OJ.V(186269), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(135475), OJ.V(135546), OJ.V(186324), OJ.V(170999), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(181674), OJ.V(181745), OJ.V(80714), OJ.V(171074), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(186329), OJ.V(186430), OJ.V(161283), OJ.V(161286), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(146171), OJ.V(186517), OJ.V(25564), OJ.V(161415), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(136600), OJ.V(186598), OJ.V(25567), OJ.V(161471), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(186687), OJ.V(186750), OJ.V(25570), OJ.V(186825), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(186838), OJ.V(186885), OJ.V(25570), OJ.V(186936), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(136064), OJ.V(136089), OJ.V(25570), OJ.V(186949), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(186962), OJ.V(187057), OJ.V(25573), OJ.V(162058), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(183208), OJ.V(187150), OJ.V(114684), OJ.V(162256), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(183422), OJ.V(187253), OJ.V(25576), OJ.V(162810), OJ.V(66911), "", OJ.V(113276) },
                          { OJ.V(187314), OJ.V(187389), OJ.V(25579), OJ.V(163056), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(183522), OJ.V(183605), OJ.V(13042), OJ.V(163129), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(187496), OJ.V(187577), OJ.V(25582), OJ.V(163354), OJ.V(66911), "", OJ.V(114684) }
                      };
            // KP has 133 cells, 115 from OJ.V. Column 6 is 113276 at rows 3 to 9 and 13 to 15, and
            // 114684 in the other rows from 1 on.
            KP = tableKP;
            // RP has nine rows. Unlike BP and the tables after it, row 0 ends in 114684 rather
            // than an empty literal. Every row from 2 on ends in 113276.
            var tableRP = new string[,]
                      {
                          { OJ.V(187664), OJ.V(187725), OJ.V(58133), OJ.V(58133), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(144842), OJ.V(144909), OJ.V(18426), OJ.V(144988), OJ.V(36908), OJ.V(144997), OJ.V(113276) },
                          { OJ.V(145120), OJ.V(145141), OJ.V(98033), OJ.V(48681), OJ.V(112601), "", OJ.V(113276) },
                          { OJ.V(145162), OJ.V(145207), OJ.V(115048), OJ.V(113076), OJ.V(112996), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(145244), OJ.V(187784), OJ.V(115175), OJ.V(113089), OJ.V(25600), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(145398), OJ.V(145435), OJ.V(115366), OJ.V(48599), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(187829), OJ.V(187920), OJ.V(130520), OJ.V(130525), OJ.V(66911), OJ.V(25585), OJ.V(113276) },
                          { OJ.V(145646), OJ.V(145687), OJ.V(18426), OJ.V(145726), OJ.V(66911), OJ.V(25585), OJ.V(113276) }
                      };
            // RP has 63 cells, 62 from OJ.V; RP[3, 5] is the only empty literal, carried over from
            // R row 3.
            RP = tableRP;
            // AP has ten rows, and row 0 ends in 114684. Rows 2 to 9 run through eight pairs in
            // UP's order, from 161033/159945 to 25573/162058. Rows 2 to 6 keep 25585 in column 5.
            // Row 7 switches column 4 to 112601 and empties column 5. Rows 8 and 9 keep 66911 but
            // also leave column 5 empty.
            var tableAP = new string[,]
                      {
                          { OJ.V(187985), OJ.V(188064), OJ.V(58142), OJ.V(58142), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(188157), OJ.V(188182), OJ.V(161033), OJ.V(159945), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(188215), OJ.V(188276), OJ.V(160082), OJ.V(160085), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(188341), OJ.V(188380), OJ.V(160218), OJ.V(160221), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(188429), OJ.V(188496), OJ.V(161283), OJ.V(161286), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(188575), OJ.V(188694), OJ.V(25564), OJ.V(161415), OJ.V(66911), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(188781), OJ.V(188878), OJ.V(25567), OJ.V(161471), OJ.V(112601), "", OJ.V(114684) },
                          { OJ.V(188977), OJ.V(189113), OJ.V(25570), OJ.V(161602), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(189257), OJ.V(189417), OJ.V(25573), OJ.V(162058), OJ.V(66911), "", OJ.V(114684) }
                      };
            // AP has 70 cells, 67 from OJ.V, and every row ends in 114684.
            AP = tableAP;
            // JP has three rows. Beyond the recurring row 1, its only row passes 160082/160085
            // with an empty column 5.
            var tableJP = new string[,]
                      {
                          { OJ.V(189500), OJ.V(189632), OJ.V(58151), OJ.V(58151), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(189770), OJ.V(189914), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(114684) }
                      };
            // JP has 21 cells, 19 from OJ.V, the same shape and empty-cell positions as DP.
            JP = tableJP;
            // FP has six rows. Row 0 passes 190062 in both column 0 and column 1 and 58187 in both
            // column 2 and column 3. Rows 2 to 5 run the first four pairs of the sequence. Row 5
            // passes 25600 in column 4 where the others pass 66911.
            var tableFP = new string[,]
                      {
                          { OJ.V(190062), OJ.V(190062), OJ.V(58187), OJ.V(58187), OJ.V(66911), OJ.V(25585), "" },
                          { OJ.V(114687), OJ.V(114732), OJ.V(18426), OJ.V(78544), OJ.V(25600), OJ.V(25585), OJ.V(114684) },
                          { OJ.V(190169), OJ.V(190194), OJ.V(161033), OJ.V(159945), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(190223), OJ.V(190244), OJ.V(160082), OJ.V(160085), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(190273), OJ.V(190306), OJ.V(160218), OJ.V(160221), OJ.V(66911), "", OJ.V(114684) },
                          { OJ.V(190333), OJ.V(190400), OJ.V(161283), OJ.V(161286), OJ.V(25600), "", OJ.V(114684) }
                      };
            // FP has 42 cells, 37 from OJ.V. This is the last assignment in the constructor. Once
            // it completes, all forty fields hold their tables and LY's static members can be
            // used.
            FP = tableFP;
        }
    }
}
