using Xunit;

namespace DAL.Tests
{
    // Job 8: sales.
    public class SalesTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Sales));
        }

        [Fact]
        public void EveryBillModifies()
        {
            Sweep.Check(TradeBills.Modify(Jobs.Sales));
        }
    }
}
