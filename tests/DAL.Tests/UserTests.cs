/*
 * Runs one user account through its whole life on ClsUser: add, sign in, rename with a new
 * password, change the password, list, delete. Each step reads back through another ClsUser
 * method, so a step that fails also breaks the checks after it.
 */
using System.Data;
using DAL;
using Xunit;

namespace DAL.Tests
{
    // Job 1: sign-in and user accounts, through the real ClsUser over the stand-in.
    public class UserTests
    {
        [Fact]
        public void UserSignsInAndIsMaintained()
        {
            ClsUser oUser = new ClsUser { UserCode = "T001", UserName = "tester", Psd = "pw1" };
            // Clears any T001 left from an earlier run; its result is not checked, because there
            // may be nothing to delete.
            oUser.DeleteCzymc("T001");
            Assert.True(oUser.AddCzymc());

            Assert.Equal(1, oUser.CheckCzymc("tester", "pw1").Tables[0].Rows.Count);
            Assert.Equal(0, oUser.CheckCzymc("tester", "wrong").Tables[0].Rows.Count);
            // A name carrying a quote and an or-clause that is always true must match no account;
            // the input is read only as a name.
            Assert.Equal(0, oUser.CheckCzymc("tester' or '1'='1", "x").Tables[0].Rows.Count);

            oUser.UserName = "tester2";
            oUser.Psd = "pw2";
            Assert.True(oUser.UpdateCzymc("T001"));
            Assert.Equal("tester2", oUser.GetUserByMainID("T001").Tables[0].Rows[0]["Czymc"]);
            // After UpdateCzymc, the old password no longer finds the account (null), and the new
            // one does.
            Assert.Null(oUser.CheckMainID("T001", "pw1"));
            Assert.NotNull(oUser.CheckMainID("T001", "pw2"));

            // ChangePsd finds the account by the name it signs in with.
            oUser.UserCode = "tester2";
            oUser.Psd = "pw3";
            Assert.True(oUser.ChangePsd());
            Assert.Equal(1, oUser.CheckCzymc("tester2", "pw3").Tables[0].Rows.Count);
            // DataTable.Select filters the full list on its Czybm column; exactly one row must
            // hold the code T001.
            Assert.Equal(1, oUser.GetAllUser().Tables[0].Select("Czybm='T001'").Length);

            Assert.True(oUser.DeleteCzymc("T001"));
            Assert.Equal(0, oUser.GetUserByMainID("T001").Tables[0].Rows.Count);
        }
    }
}
