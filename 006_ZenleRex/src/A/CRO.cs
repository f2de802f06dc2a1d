using K;

namespace A
{
    public class CRO : FEA
    {
        /// <summary>
        /// Passes P on to the FEA base with a zero setting and the flag off.
        /// </summary>
        public CRO(UFO P)
            : base(P, 0, false)
        {
        }

        /// <summary>
        /// Empty override, so a state change has no effect here.
        /// </summary>
        protected override void CS(bool P)
        {
        }
    }
}
