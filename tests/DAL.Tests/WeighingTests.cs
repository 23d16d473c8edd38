using Xunit;

namespace DAL.Tests
{
    // Job 5: weighing and box change.
    public class WeighingTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Weighing));
        }
    }
}
