/*
 * Writes print records to the table named by MvarItemKey, set to Xt_PrintBill, from the values in
 * oModel, using a connection object of its own. AddNew inserts a row and ModifyByID overwrites the
 * row with the given HItemID, each in its own transaction that is rolled back and rethrown on
 * failure; HavParentCode always returns true.
 */
using System;
//引用自定义类
using SQLHelper;
using Pub_Class;
using Model;
using System.Windows.Forms;
using System.Data.SqlClient;
using DBUtility;

namespace DAL
{
    public class ClsXt_PrintBill_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance creates its own ClsCN, and both write methods begin and then commit or
        /// roll back their transactions on it.
        /// </summary>
        SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
        public Model.ClsXt_PrintBill_Model oModel = new Model.ClsXt_PrintBill_Model();
        public string HOldNumber;

        public ClsXt_PrintBill_Ctl()
        {
            MvarItemKey = "Xt_PrintBill";
            MvarReportTitle = "打印记录表";
            oModel = new ClsXt_PrintBill_Model();
        }

        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HPrintDate is written in its current-culture ToString form and HCardID as an
                // unquoted number; RunProc is given ClsPub.sExeReturnInfo by reference.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HPrintType,HPrintMan,HPrintDate,HCardID)  Values('" + SqlText(oModel.HPrintType) + "','" + SqlText(oModel.HPrintMan) + "','" + oModel.HPrintDate.ToString() + "'," + oModel.HCardID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                //出错则回退
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HPrintType='" + SqlText(oModel.HPrintType) + "',HPrintMan='" + SqlText(oModel.HPrintMan) + "',HPrintDate='" + oModel.HPrintDate.ToString() + "',HCardID=" + oModel.HCardID.ToString() + " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            // Returns true for any code and ID, without querying the database.
            return true;
        }
    }
}
