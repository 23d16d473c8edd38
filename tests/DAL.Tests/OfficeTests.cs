using Xunit;

namespace DAL.Tests
{
    // Job 13: OA and office.
    public class OfficeTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Office));
        }
    }
}
