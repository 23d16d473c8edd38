using Xunit;

namespace DAL.Tests
{
    // Job 14: quality, equipment, service, projects, MI.
    public class QualityTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Quality));
        }
    }
}
