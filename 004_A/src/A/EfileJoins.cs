// The e-file panel's names for engine classes and members (see Joins.cs for the others).
global using RJI = ZenleRex.TaxEngine.ProductVersionType;

using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace A
{
    public static class EfileJoins
    {
        /// <summary>A netfile prompt (GetNetfilePrompts): the text, the field it sets and what yes and no store.</summary>
        extension(NetfilePrompt)
        {
            public static byte O { get { return NetfilePrompt.NetfilePromptInfoId; } }
        }

        extension(NetfilePrompt p)
        {
            public byte N { get { return p.InfoId; } }
            public string P { get { return p.Prompt; } }
            public string V { get { return p.TabName; } }
            public string Z { get { return p.ColName; } }
            public string L { get { return p.NoForm; } }
            public int U { get { return p.Val; } }
            public string S { get { return p.YesVal; } }
            public string B { get { return p.NoVal; } }
        }

        /// <summary>A taxpayer of a client database, with the state the batch check gives it.</summary>
        extension(UserId u)
        {
            public string O { get { return u.FirstName; } }
            public string P { get { return u.LastName; } }
            public DbDriverInterface K { get { return u.DbDriver; } }
            public ReturnStatus T { get { return u.Status; } set { u.Status = value; } }
            public object M { get { return u.StatusInfo; } set { u.StatusInfo = value; } }
            public object D { get { return u.StatusInfo2; } set { u.StatusInfo2 = value; } }
            public string Z { get { return u.EFILEConfirmation; } }
            public string U { get { return u.FileTime; } }
        }

        /// <summary>The preparer's settings: the discounter number, and the city and province new clients default to.</summary>
        extension(TaxApplication.EfileSettingsType s)
        {
            public string W { get { return s.DiscounterNumber; } }
            public string Q { get { return ApplicationStorage.GetProperty("PreparerCity") ?? ""; } }
            public string OP { get { return ApplicationStorage.GetProperty("PreparerProvince") ?? ""; } }
        }

        /// <summary>The pension split optimizer's rows (SB): the T1032 split, the tax result, the net income.</summary>
        extension(TaxDataRep.T1032Row r)
        {
            public string DP { get { return r.L_E_1; } set { r.L_E_1 = value; } }
            public bool FZ() { return r.IsL_E_1Null(); }
            public double MP { get { return r.L_E; } set { r.L_E = value; } }
            public double XP { get { return r.L_C; } }
            public double WP { get { return r.L6804; } }
        }

        extension(TaxDataRep.UserTaxResultRow r)
        {
            public double KP { get { return r.Line484; } }
            public double TP { get { return r.Line485; } }
        }

        extension(TaxDataRep.UserNetIncomeRow r)
        {
            public double K { get { return r.Line213; } }
            public double FP { get { return r.Line232_9; } }
            public double PV { get { return r.Line234; } }
        }

        extension(DbDriverInterface d)
        {
            public string OP { get { return d.ConnectionDescription; } }
        }

        extension(NetfileEfileHandlerInterface h)
        {
            public StringCollection BA() { return h.ValidateForNetfile(false); }
            public void NJ(string fileName, KFI progress) { h.GenRefile(fileName, new Step(progress)); }
            public void XJ(string confirmation, string fileTime) { h.SaveSnapShot(confirmation, fileTime); }

            /// <summary>
            /// Called once the service has answered (after XJ kept an accepted filing): the lines of
            /// the filing just sent are no longer pending.
            /// </summary>
            public void CJ()
            {
                h.FilingsTab.Clear();
                h.FilingsValues.Clear();
            }
        }

        private class Step : NetfileProgress
        {
            private readonly KFI progress;
            public Step(KFI progress) { this.progress = progress; }
            public void NewStep() { progress.YL(); }
        }
    }
}
