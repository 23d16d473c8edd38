using Xunit;

namespace DAL.Tests
{
    // Job 4: warehouse bills.
    public class WarehouseTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Warehouse));
        }
    }
}
