using Xunit;

namespace DAL.Tests
{
    // Job 12: HR and payroll.
    public class HRTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.HR));
        }
    }
}
