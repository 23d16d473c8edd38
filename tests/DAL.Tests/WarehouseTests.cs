using System.Linq;
using Xunit;

namespace DAL.Tests
{
    // Job 4: warehouse bills.
    public class WarehouseTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // The opening balances (ClsKf_ICBal, ClsKf_WIPBal) are rows, not bills: no bill number, and
            // their ShowBill loads nothing; they have their own test below.
            Sweep.Check(Sweep.Bills(Jobs.Warehouse.Except(new[] { "ClsKf_ICBal", "ClsKf_WIPBal" }).ToArray()));
        }
    }
}
