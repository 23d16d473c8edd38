/*
 * Looks up check-tool records from Gy_CheckToolsFileMain. SQLName lists HInterID, number and name
 * for every row, ordered by HInterID. GetInfoByID and GetInfoByNumber each fetch matching rows and
 * hand the set to GetInfo, which rebuilds omodel from the first row. Callers read omodel after one
 * of them returns true; false means no row matched.
 */
using System;
using System.Data;
using System.Windows.Forms;


using Model;
using Pub_Class;
using Pub_Control;
using DBUtility;
using SQLHelper;




namespace DAL
{
    public class ClsGy_CheckToolsFileMain_View : ClsGy_Base_View
    {
        //建立和修改公用实体类
        public Model.ClsGy_CheckToolsFileMain omodel = new Model.ClsGy_CheckToolsFileMain();

        //连接数据库的数据层
        private ClsCN oCn = new ClsCN();
        public ClsGy_CheckToolsFileMain_View()
        {
            MvarReportTitle = "检具设置";
            MvarItemKey = "Gy_CheckToolsFileMain";

            SQLName = "Select HInterID,HCheckToolsNumber 检具代码,HName 检具 from Gy_CheckToolsFileMain Order by HInterID ";


        }

        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {

            try
            {

                // The numeric ID is quoted as a string literal, leaving the database to convert it
                // for the comparison with HInterID.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);


            }

            catch (Exception ex)
            {


                throw ex;

            }



        }

        public override bool GetInfoByNumber(string sNumber)
        {


            try
            {

                // A null number is searched as ''. Apostrophes are doubled so the value stays
                // inside its SQL literal.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HCheckToolsNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);


            }

            catch (Exception ex)
            {


                throw ex;

            }



        }
        public override bool GetInfo(DataSet Ds)
        {

            try
            {


                // A new model replaces the old one, so only HInterID, HCheckToolsNumber, HName and
                // HRemark are set; every other property keeps its default. Rows[0] is read, so
                // callers must pass a set with at least one row, as both lookup methods check.
                omodel = new Model.ClsGy_CheckToolsFileMain();
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HCheckToolsNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCheckToolsNumber"]);

             omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);                 
            omodel.HRemark  = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);



                return true;



            }

            catch (Exception ex)
            {
                throw ex;

            }





        }






    }
}
