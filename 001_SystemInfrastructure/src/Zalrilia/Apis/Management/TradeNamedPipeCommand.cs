/*
 * Declares four named integer codes, from None at 0 to Order at 3.
 */
namespace Zalrilia.Apis.Management
{
    public enum TradeNamedPipeCommand
    {
        None=0,
        Bounds=1,
        Quote=2,
        Order=3,
    }
}
