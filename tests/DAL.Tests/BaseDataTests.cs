using Xunit;

namespace DAL.Tests
{
    // Job 2: base-data records.
    public class BaseDataTests
    {
        [Fact]
        public void EveryCtlSavesAndEveryViewReadsBack()
        {
            Sweep.Check(Sweep.BaseData(Jobs.BaseData));
        }
    }
}
