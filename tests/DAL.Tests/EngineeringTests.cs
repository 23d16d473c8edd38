using Xunit;

namespace DAL.Tests
{
    // Job 7: moulds, check tools, engineering data.
    public class EngineeringTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Engineering));
        }
    }
}
