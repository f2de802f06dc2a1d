/*
 * Pairs a TaxRowType tag with an untyped payload, both set by the constructor.
 */
namespace ZenleRex.TDD
{
    public class TaxListItem
    {
        public TaxRowType type;
        public object data;
        public TaxListItem(TaxRowType ttp, object rw)
        {
            type = ttp;
            data = rw;
        }
    }
}
