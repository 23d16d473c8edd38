using Xunit;

namespace DAL.Tests
{
    // Job 9: purchasing, supplier, outsourcing.
    public class PurchasingTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Purchasing));
        }

        [Fact]
        public void EveryBillModifies()
        {
            Sweep.Check(TradeBills.Modify(Jobs.Purchasing));
        }
    }
}
