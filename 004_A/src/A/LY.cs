/*
 * Declares forty static two-dimensional string tables, shared by all LY instances and visible
 * throughout the assembly. Nothing here assigns them, so each stays null until other code sets it.
 */
using System.Windows.Forms;

namespace A {
    public partial class LY {

        /// <summary>
        /// With no initializer, O starts null, and reading an element before assignment throws
        /// NullReferenceException.
        /// </summary>
        internal static string[,] O;

        internal static string[,] P;

        internal static string[,] V;

        internal static string[,] Z;

        internal static string[,] U;

        internal static string[,] S;

        internal static string[,] B;

        internal static string[,] N;

        internal static string[,] L;

        internal static string[,] C;

        internal static string[,] M;

        internal static string[,] D;

        internal static string[,] T;

        internal static string[,] K;

        internal static string[,] R;

        /// <summary>
        /// Inside LY the simple name A resolves to this field, not the enclosing namespace.
        /// </summary>
        internal static string[,] A;

        internal static string[,] W;

        internal static string[,] Q;

        internal static string[,] OP;

        internal static string[,] PP;

        internal static string[,] VP;

        internal static string[,] IP;

        internal static string[,] ZP;

        internal static string[,] UP;

        internal static string[,] YP;

        internal static string[,] BP;

        internal static string[,] NP;

        internal static string[,] EP;

        internal static string[,] HP;

        internal static string[,] LP;

        internal static string[,] XP;

        internal static string[,] GP;

        internal static string[,] MP;

        internal static string[,] DP;

        internal static string[,] TP;

        internal static string[,] KP;

        internal static string[,] RP;

        internal static string[,] AP;

        internal static string[,] JP;

        internal static string[,] FP;
        /// <summary>
        /// The empty constructor fills no tables, and because the fields are static, creating an LY
        /// neither resets nor creates them.
        /// </summary>
        public LY() {

        }
    }
}
