using Xunit;

namespace DAL.Tests
{
    // Job 10: payables, receivables, costing.
    public class FinanceTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Finance));
        }

        [Fact]
        public void EveryBillModifies()
        {
            Sweep.Check(TradeBills.Modify(Jobs.Finance));
        }
    }
}
