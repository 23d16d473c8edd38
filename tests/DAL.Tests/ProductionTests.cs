using Xunit;

namespace DAL.Tests
{
    // Job 6: production.
    public class ProductionTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Production));
        }
    }
}
