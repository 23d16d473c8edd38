using System;
using System.Configuration;
using System.Data;
using DAL;

namespace Example
{
    /// <summary>
    /// The start: opens the database named in App.config through the DAL's own classes and signs a user in.
    /// Usage: Example.exe [user password]   (the first run adds the user "admin" with password "admin")
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string sUser = args.Length > 0 ? args[0] : "admin";
            string sPsd = args.Length > 1 ? args[1] : "admin";
            ConnectionStringSettings oSet = ConfigurationManager.ConnectionStrings["ClsCN"];
            Console.WriteLine("database: " + oSet.ProviderName + " (" + oSet.ConnectionString.Split(';')[2] + ")");

            ClsUser oUser = new ClsUser();
            if (oUser.GetAllUser().Tables[0].Select("Czymc='admin'").Length == 0)
            {
                oUser.UserCode = "0001";
                oUser.UserName = "admin";
                oUser.Psd = "admin";
                oUser.AddCzymc();
                Console.WriteLine("added user admin (code 0001)");
            }

            DataSet ds = oUser.CheckCzymc(sUser, sPsd);
            if (ds.Tables[0].Rows.Count == 0)
            {
                Console.WriteLine("sign-in refused for " + sUser);
                return 1;
            }
            Pub_Class.ClsPub.CurUserName = sUser;
            Console.WriteLine("signed in as " + sUser + " (code " + ds.Tables[0].Rows[0]["Czybm"] + ")");
            Console.WriteLine("server date: " + Pub_Class.ClsPub.GetServerDate(-1));

            // a base-data job: a bank saved through its Ctl class and read back through its View class
            ClsGy_Bank_View oView = new ClsGy_Bank_View();
            if (!oView.GetInfoByNumber("B01"))
            {
                ClsGy_Bank_Ctl oCtl = new ClsGy_Bank_Ctl();
                oCtl.oModel.HNumber = "B01";
                oCtl.oModel.HName = "Bank of the example";
                oCtl.oModel.HLevel = 1;
                oCtl.oModel.HEndFlag = true;
                oCtl.AddNew();
                oView.GetInfoByNumber("B01");
            }
            Console.WriteLine("bank " + oView.omodel.HNumber + ": " + oView.omodel.HName + " (ID " + oView.omodel.HItemID + ")");
            return 0;
        }
    }
}
