/*
 * Holds public fields for one item that belongs to a USO owner. The constructor sets P, K, N and
 * A, stores the owner in R, starts C as PSO.P, and leaves V and Q null. The other string fields
 * start empty rather than null.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;

namespace A
{
    public class KSO
    {
        public string P;
        public string K;
        public string A;
        public int N;
        public int W;
        public Object V;
        public Object Q;
        public string M = "";
        public string U = "";
        public string O = "";
        public string Z = "";
        public string D = "";
        public string S = "";
        public string L = "";
        public string B = "";
        public string T = "";

        public string XP = "";
        public string PP = "";
        public string KP = "";
        public string AP = "";
        public string MP = "";
        public string UP = "";
        public string OP = "";
        public string HP = "";
        public string ZP = "";
        public string DP = "";


        public PSO C;
        public USO R;
        public KSO(string pValue, string kValue, int nValue, string aValue, USO owner)
        {
            this.P = pValue;
            this.K = kValue;
            N = nValue;
            R = owner;
            this.A = aValue;
            C = PSO.P;
            // Sets U and M to the empty string again, which their initializers already did.
            this.U = ""; this.M = "";
            this.V = null;
            Q = null;
        }
    }
}
