using Xunit;

namespace DAL.Tests
{
    // Job 11: CRM.
    public class CrmTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Crm));
        }
    }
}
