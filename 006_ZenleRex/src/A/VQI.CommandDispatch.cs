/*
 * Routes a command name, an argument and an index to a fixed sequence of calls on this class, with
 * MBP as the central dispatcher. MBP first lets FRP or a handler from K.HY rewrite the command. It
 * then switches on the result. Its finally block runs the GIP and DR calls requested through the
 * OY and WU flags and clears PY, VY and IY. K.GZ is raised for the length of a dispatch and put
 * back to its earlier value at the end. DBP and TBP are entry points that act only while HZ is
 * true.
 */
using System;
using System.Data;

namespace A
{
    public abstract partial class VQI : LJY
    {
        /// <summary>
        /// Resolves the final command and runs its steps. PY, VY and IY expose the current action,
        /// argument and index to the called methods while the dispatch runs, and hold "", "" and -1
        /// once it ends.
        /// </summary>
        private void MBP(string action, string argument, int index)
        {
            // Keeping the previous K.GZ lets a nested dispatch restore the outer value instead of
            // forcing it to false.
            bool wasBusy = K.GZ;
            try
            {
                // Both flags start cleared, so only calls made during this dispatch can request
                // the GIP and DR follow-ups in the finally block.
                WU = false;
                OY = false;
                K.GZ = true;
                string command = action;
                PY = action;
                VY = argument;
                IY = index;

                // For "other", FRP maps the argument and index to a concrete command. Otherwise a
                // handler found by K.HY may replace the command, and with no handler the action
                // name is used as it is.
                if (command.Equals("other"))
                {
                    command = FRP(argument, index);

                    IJ();
                }
                else
                {
                    PQI handler = K.HY(command, index);
                    if (handler != null)
                    {
                        command = handler.EK(action, argument);
                    }
                }

                // An empty command means there is nothing to run, so K.GZ is restored here and
                // again in finally.
                if (command.Length == 0)
                {
                    K.GZ = wasBusy;
                    return;
                }

                switch (command)
                {
                    // Reached when the resolved command is still "other". Exceptions from ZJ are
                    // caught here, so they do not reach the caller.
                    case "other":
                        try
                        {
                            ZJ(argument);
                        }
                        catch (Exception)
                        {
                        }

                        return;

                    case "Exit":
                        DUP();
                        SZP(false);
                        return;

                    case "About":
                    case "Backup":
                    case "Change Password":
                    case "Initialization":
                    case "Network Setting":
                    case "Option":
                    case "Help":
                    case "Task Panel":
                        SZP(false);
                        return;

                    case "Attribute":
                        WJ();
                        SZP(false);
                        return;

                    case "Console Project":
                        IZP();
                        return;

                    case "Contents":
                    case "Select Project":
                        PZP();
                        return;

                    case "Message Box":
                    case "Restore":
                        OZP();
                        return;

                    case "Text Reader":
                        VUP();
                        OZP();
                        return;

                    case "Form List":
                        YUP();
                        SSP();
                        ZA();
                        return;

                    case "Explorer":
                        HUP();
                        ZA();
                        return;

                    case "表單總管":
                        RYP();
                        ZA();
                        return;

                    case "Windows Explorer":
                        FUP();
                        ZA();
                        return;

                    case "Window Dimmer":
                        SZP(false);
                        return;

                    case "Print Form Keep":
                        RA();
                        return;

                    case "ReOpenForm":
                        PYP();
                        OZP();
                        return;

                    case "Search Form":
                        ZA();
                        return;

                    case "DataTrans":
                        LSP();
                        OZP();
                        return;

                    case "大數據看板":
                        ESP();
                        ZA();
                        return;

                    case "Log View":
                        KYP();
                        SZP(false);
                        return;

                    case "LogLogin":
                        NSP();
                        ZA();
                        return;

                    case "Form Status":
                        SSP();
                        ZA();
                        return;

                    case "SHELL":
                        XYP();
                        OZP();
                        return;

                    case "Show_Form_State":
                        BSP();
                        SZP(false);
                        return;

                    case "Log_View_Other":
                        QSP();
                        return;

                    case "Set_Login_Info":
                        GIP();
                        return;

                    // When K.WV is set, the DYP and TYP pair is bracketed by K.OI.MZ and K.OI.DZ,
                    // both called with the same "ChangeOver" key.
                    case "ChangeOver":
                        if (K.WV)
                        {
                            K.OI.MZ("ChangeOver");
                        }

                        DYP();
                        TYP();
                        if (K.WV)
                        {
                            K.OI.DZ("ChangeOver");
                        }

                        // KU is held true only while this ZA call runs and is cleared right after
                        // it.
                        KU = true;
                        ZA();
                        KU = false;
                        return;

                    case "FormSetting":
                        BBP();
                        ZA();
                        return;

                    case "FormUpload":
                        BBP();
                        NBP();
                        // Only an argument of exactly "UploadCert" adds the PBP step, because
                        // string.Equals here compares ordinally and is case-sensitive.
                        if (argument.Equals("UploadCert"))
                        {
                            PBP();
                        }

                        ZA();
                        return;

                    case "SendEmail":
                        BBP();
                        PJ();
                        if (argument.Equals("Send_MailList"))
                        {
                            if (WK.Equals("C"))
                            {
                                if (BQ(
                                        IOP((DataTable) K.UZ.UserT5007, "Send_MailList")))
                                {
                                    K.SY(null, "sendmail://C_MailTo");
                                }
                            }
                        }

                        ZA();
                        return;

                    case "EmailToVan":
                        VJ();
                        HSP();
                        ZA();
                        return;

                    case "EmailToSmtp":
                        USP();
                        HSP();
                        ZA();
                        return;

                    case "FormSigner":
                        BBP();
                        AA();
                        ZA();
                        return;

                    case "FormImport":
                        BBP();
                        FA();
                        ZA();
                        return;

                    case "Form_API":
                        BBP();
                        WA();
                        ZA();
                        return;

                    case "Form_UpLoad":
                        PBP();
                        ZA();
                        return;

                    case "FormImport_Panel":
                        BBP();
                        VBP(argument);
                        JA();
                        ZA();
                        return;

                    case "xlimport":
                        BBP();
                        OJ();
                        HSP();
                        // ZA(false) runs between the import steps and SSP, and a plain ZA()
                        // follows SSP; TransForm below uses the same order.
                        ZA(false);
                        SSP();
                        ZA();
                        return;

                    case "TransForm":
                        BBP();
                        QA();
                        ZA(false);
                        SSP();
                        ZA();
                        return;

                    case "鍵檔":
                        ZYP();
                        OZP();
                        return;

                    case "建立目錄":
                        PZP();
                        return;

                    case "附加檔案":
                        IBP();
                        return;
                    case "Message":
                        SZP(false);
                        return;
                    case "Log View List":
                        UBP();
                        return;
                    case "反轉換":
                        MYP();
                        ZA();
                        return;

                    // Unlisted commands go to MR, and OZP runs only when MR returns true.
                    default:
                        if (MR(command, argument, index)) OZP();
                        break;
                }
            }
            finally
            {
                // These follow-ups run even when a case returned early or threw: GIP first if OY
                // was set, then DR if WU was set.
                if (OY) GIP();
                if (WU) DR();
                OY = false;
                WU = false;
                PY = "";
                VY = "";
                IY = -1;
                K.GZ = wasBusy;
            }
        }

        /// <summary>
        /// Empty hook called by DBP just before its ZA refresh, so derived classes can override it
        /// to add work to that refresh.
        /// </summary>
        protected virtual void UJ()
        {
        }

        /// <summary>
        /// Refreshes only when HZ is true and O is an HFY whose RP equals K.RP; any other object,
        /// including null, is ignored. K.GZ is set true around UJ and ZA and then set to false, not
        /// back to its earlier value.
        /// </summary>
        public void DBP(object O)
        {
            HFY form = O as HFY;
            if (!HZ || form == null || form.RP != K.RP) return;
            K.GZ = true;
            try
            {
                UJ();
                ZA();
            }
            finally
            {
                K.GZ = false;
            }
        }

        /// <summary>
        /// Handler with an event-style signature that, while HZ is true, passes the form name to
        /// CBP with the "reopenform" action and index 0. The sender is not used.
        /// </summary>
        private void TBP(object sender, string formName)
        {
            if (!HZ) return;
            CBP(formName, "reopenform", 0);
        }
    }
}
