/*
 * Routes a change to one field to the follow-up routines that field needs. CBP first resolves a
 * key: one specific field id goes through FRP, and any other id goes through a PQI found by K.HY.
 * It then compares that key against a long chain of KWY.V strings and calls the matching routines,
 * usually ending with ZA, OZP, SZP or PZP. While it runs it sets K.GZ to true and stores the
 * current field, subfield and row in PY, VY and IY. The ZY flag suppresses most follow-up calls,
 * and three branches instead queue their key in UY. A finally block runs GIP and DR if OY or WU
 * were raised, then clears the shared state and restores K.GZ.
 */
using System;
using System.Data;
using ZenleRex.TaxEngine2016.TaxDataRep;
namespace A
{
    public abstract partial class VQI : LJY
    {
        /// <summary>
        /// Handles one change to fieldId/subField at rowIndex. The key it resolves, not fieldId
        /// itself, chooses the branch.
        /// </summary>
        private void CBP(string fieldId, string subField, int rowIndex)
        {
            // Keeps the caller's K.GZ so the finally block can put it back, whether the method
            // returns early, returns normally or throws.
            bool value = K.GZ;
            try
            {
                // Clears both follow-up flags first, so the finally block acts only on requests
                // raised during this call.
                WU = false;
                OY = false;
                K.GZ = true;
                string text = fieldId;
                // Stores the current field context where the called routines can read it (the
                // branch at 99 reads VY). The finally block resets these to empty strings and -1.
                PY = fieldId;
                VY = subField;
                IY = rowIndex;
                PQI pQI;
                // For this one field id, FRP works out the key from subField and rowIndex and IJ
                // runs. For any other id, the key stays fieldId unless K.HY returns a PQI that
                // maps it through EK.
                if (text.Equals(KWY.V(135)))
                {
                    text = FRP(subField, rowIndex);
                    IJ();
                }
                else
                {
                    pQI = K.HY(text, rowIndex);
                    if (pQI != null)
                    {
                        text = pQI.EK(fieldId, subField);
                    }
                }
                // An empty key means there is nothing to dispatch. The finally block still runs
                // after this return, so it restores K.GZ a second time and runs any GIP/DR
                // follow-up.
                if (text.Length == 0)
                {
                    K.GZ = value;
                    return;
                }
                if (text == KWY.V(905))
                {
                    // Any exception from ZJ is swallowed, so a failure there never reaches the
                    // caller and the finally block runs as usual.
                    try
                    {
                        ZJ(subField);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (text == KWY.V(5989))
                {
                    // Here the whole branch depends on ZY. Other branches, such as the one at 124,
                    // always run their own routine and let ZY block only the ZA that follows.
                    if (!ZY)
                    {
                        DUP();
                        SZP(false);
                    }
                }
                else if (text == KWY.V(4845) || text == KWY.V(15813))
                {
                    if (!ZY)
                    {
                        SZP(false);
                    }
                }
                else if (text == KWY.V(15828))
                {
                    if (!ZY)
                    {
                        WJ();
                        SZP(false);
                    }
                }
                else if (text == KWY.V(5772))
                {
                    if (!ZY)
                    {
                        IZP();
                    }
                }
                else if (text == KWY.V(3422) || text == KWY.V(15861))
                {
                    if (!ZY)
                    {
                        PZP();
                    }
                }
                else if (text == KWY.V(5446) || text == KWY.V(15884) || text == KWY.V(15893) || text == KWY.V(15908) || text == KWY.V(13425))
                {
                    if (!ZY)
                    {
                        OZP();
                    }
                }
                else if (text == KWY.V(3249))
                {
                    if (!ZY)
                    {
                        OZP();
                        // VY holds the subField of this call, so ZA runs only for the two listed
                        // subfields.
                        if (VY.Equals(KWY.V(12209)) || VY.Equals(KWY.V(12235)))
                        {
                            ZA();
                        }
                    }
                }
                else if (text == KWY.V(5211))
                {
                    if (!ZY)
                    {
                        VUP();
                        OZP();
                    }
                }
                else if (text == KWY.V(15927) || text == KWY.V(15954))
                {
                    // The order here is YUP, then SSP, then ZA.
                    if (!ZY)
                    {
                        YUP();
                        SSP();
                        ZA();
                    }
                }
                else if (text == KWY.V(4140) || text == KWY.V(14059))
                {
                    HUP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(15981))
                {
                    RYP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4169) || text == KWY.V(15996) || text == KWY.V(16007))
                {
                    FUP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(16016) || text == KWY.V(16025))
                {
                    if (!ZY)
                    {
                        SZP(false);
                    }
                }
                else if (text == KWY.V(6252))
                {
                    RA();
                }
                else if (text == KWY.V(5057) || text == KWY.V(16048))
                {
                    PYP();
                    if (!ZY)
                    {
                        OZP();
                    }
                }
                else if (text == KWY.V(3293) || text == KWY.V(14591))
                {
                    BBP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4958))
                {
                    LSP();
                    if (!ZY)
                    {
                        OZP();
                    }
                }
                else if (text == KWY.V(16067))
                {
                    ESP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(16078))
                {
                    KYP();
                    if (!ZY)
                    {
                        SZP(false);
                    }
                }
                else if (text == KWY.V(16089))
                {
                    NSP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4786))
                {
                    SSP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(3797))
                {
                    XYP();
                    if (!ZY)
                    {
                        OZP();
                    }
                }
                else if (text == KWY.V(7106) || text == KWY.V(16100))
                {
                    BSP();
                    if (!ZY)
                    {
                        SZP(false);
                    }
                }
                else if (text == KWY.V(16111))
                {
                    QSP();
                }
                else if (text == KWY.V(4890) || text == KWY.V(7711))
                {
                    if (!ZY)
                    {
                        GIP();
                    }
                }
                else if (text == KWY.V(4548))
                {
                    // While ZY is set, this key is added to UY and nothing else in the branch
                    // runs. The return still passes through the finally block.
                    if (ZY)
                    {
                        UY.Add(KWY.V(4548));
                        return;
                    }
                    // When K.WV is set, DYP and TYP are wrapped in a K.OI.MZ call before them and
                    // a K.OI.DZ call after them, both using the same key.
                    if (K.WV)
                    {
                        K.OI.MZ(KWY.V(4548));
                    }
                    DYP();
                    TYP();
                    if (K.WV)
                    {
                        K.OI.DZ(KWY.V(4548));
                    }
                    // KU is true only while this ZA call runs, and set back to false once it
                    // returns.
                    KU = true;
                    ZA();
                    KU = false;
                }
                else if (text == KWY.V(16122))
                {
                    ZBP();
                }
                else if (text == KWY.V(5015) || text == KWY.V(16131) || text == KWY.V(16156) || text == KWY.V(13165) || text == KWY.V(4993) || text == KWY.V(16181) || text == KWY.V(16192) || text == KWY.V(5953) || text == KWY.V(4337) || text == KWY.V(4621) || text == KWY.V(12942) || text == KWY.V(16213) || text == KWY.V(7161))
                {
                    BBP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(1177))
                {
                    // BBP and NBP always run in this branch. PBP runs as well only for one
                    // specific subField.
                    BBP();
                    NBP();
                    if (subField.Equals(KWY.V(14833)))
                    {
                        PBP();
                    }
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(5238))
                {
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4289))
                {
                    BBP();
                    PJ();
                    // Extra check only when the subField and WK both match given values: IOP reads
                    // that column from K.UZ.UserT5007, and if BQ accepts the result, K.SY is
                    // called with a null first argument.
                    if (subField.Equals(KWY.V(4308)) && WK.Equals(KWY.V(436)))
                    {
                        if (BQ(IOP((DataTable)K.UZ.UserT5007, KWY.V(4308))))
                        {
                            K.SY(null, KWY.V(16441));
                        }
                    }
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(13872))
                {
                    VJ();
                    HSP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(16236))
                {
                    USP();
                    HSP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4676) || text == KWY.V(13342) || text == KWY.V(7777))
                {
                    BBP();
                    AA();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4719))
                {
                    BBP();
                    FA();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(5633))
                {
                    WA();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(6046))
                {
                    PBP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4245) || text == KWY.V(16247))
                {
                    BBP();
                    VBP(subField);
                    JA();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(4393))
                {
                    BBP();
                    // BBP runs before the ZY test, so it still runs when the rest of the branch is
                    // deferred into UY.
                    if (ZY)
                    {
                        UY.Add(KWY.V(4393));
                        return;
                    }
                    OJ();
                    HSP();
                    // ZA(false) runs between HSP and SSP, and the full ZA() runs last, after SSP.
                    ZA(false);
                    SSP();
                    ZA();
                }
                else if (text == KWY.V(3882))
                {
                    BBP();
                    if (ZY)
                    {
                        UY.Add(KWY.V(3882));
                        return;
                    }
                    QA();
                    // Same order as the branch above it: QA, then ZA(false), then SSP, then the
                    // full ZA().
                    ZA(false);
                    SSP();
                    ZA();
                }
                else if (text == KWY.V(6986))
                {
                    ZYP();
                    if (!ZY)
                    {
                        OZP();
                    }
                }
                else if (text == KWY.V(5430))
                {
                    if (!ZY)
                    {
                        PZP();
                    }
                }
                else if (text == KWY.V(416))
                {
                    IBP();
                }
                else if (text == KWY.V(8140) || text == KWY.V(8162) || text == KWY.V(8188))
                {
                    if (!ZY)
                    {
                        SZP(false);
                    }
                }
                else if (text == KWY.V(16260))
                {
                    // Works on row R of K.UZ.RC383, not on rowIndex.
                    GNZ gNZ = K.UZ.RC383.Rows[R] as GNZ;
                    // Rebuilds three sums and limits M = S + B to U. Example: V=3, Z=4 gives N=7;
                    // L=10, C=5 gives U=15; S=12, B=8 gives M=20, which is more than 15. S is not
                    // more than U, so S stays as it is, B becomes NOP(15, 12), and M is computed
                    // again.
                    gNZ.N = gNZ.V + gNZ.Z;
                    gNZ.U = gNZ.L + gNZ.C;
                    gNZ.M = gNZ.S + gNZ.B;
                    if (gNZ.M > gNZ.U)
                    {
                        // S is replaced through NOP only when S alone is more than U. B is then
                        // worked out from the S value that results.
                        if (gNZ.S > gNZ.U)
                        {
                            gNZ.S = NOP(gNZ.U, gNZ.S);
                        }
                        gNZ.B = NOP(gNZ.U, gNZ.S);
                        gNZ.M = gNZ.S + gNZ.B;
                    }
                }
                else if (text == KWY.V(16271) || text == KWY.V(16282))
                {
                    UBP();
                }
                else if (text == KWY.V(1963) || text == KWY.V(16297) || text == KWY.V(16316) || text == KWY.V(16335) || text == KWY.V(16354) || text == KWY.V(16373) || text == KWY.V(16392) || text == KWY.V(16411))
                {
                    SBP();
                }
                else if (text == KWY.V(16430))
                {
                    MYP();
                    if (!ZY)
                    {
                        ZA();
                    }
                }
                else if (text == KWY.V(6634))
                {
                    // DOP decides whether the suffix string is added to HFY.V before K.WZ writes
                    // the value under the same field key.
                    if (DOP(KWY.V(6634), KWY.V(16456)))
                    {
                        K.WZ(KWY.V(6634), KWY.V(11258), (object)(HFY.V + KWY.V(16469)));
                    }
                    else
                    {
                        K.WZ(KWY.V(6634), KWY.V(11258), (object)HFY.V);
                    }
                }
                else
                {
                    // Any key that matches no branch goes to MR. OZP then runs only if MR returns
                    // true and ZY is not set.
                    if (MR(text, subField, rowIndex) && !ZY)
                    {
                        OZP();
                    }
                }
            }
            finally
            {
                // Follow-ups requested during the call run here: GIP when OY is set, then DR when
                // WU is set. Both run before K.GZ is restored, so they still see it as true.
                if (OY)
                {
                    GIP();
                }
                if (WU)
                {
                    DR();
                }
                // Clears the flags and the stored field context, so no state from this call
                // carries into the next one.
                OY = (WU = false);
                PY = (VY = "");
                IY = -1;
                // Puts back the K.GZ value saved at entry, whichever path the method took to get
                // here.
                K.GZ = value;
            }
        }
    }
}
