/*
 * Loads one payment-method row from Gy_PaymentMode into the public omodel field. GetInfoByID and
 * GetInfoByNumber each run a single SELECT through oCn and return false if nothing matches.
 * Otherwise they pass the result to GetInfo, which copies the first row into a new model. SQLName,
 * set in the constructor, lists active rows with Chinese column aliases.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsGy_PaymentMode_View : DBUtility.ClsGy_Base_View 
    {
        ClsCN oCn = new ClsCN();

        /// <summary>
        /// GetInfo replaces this on every successful lookup; read it only after a true return.
        /// </summary>
        public ClsGy_PaymentMode_Model omodel = new ClsGy_PaymentMode_Model();
        public ClsGy_PaymentMode_View()
        {
            MvarReportTitle = "支付方式";
            MvarItemKey = "Gy_PaymentMode";
            // Only rows with HStopflag=0 appear, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 支付方式代码,HName 支付方式 from Gy_PaymentMode where HStopflag=0 Order by HItemID ";

        }
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public void Dispose()
        {
            // Releases nothing; oCn is left as it is.
            System.GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                // The ID is sent as a quoted literal.
                sSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'";
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Checked before GetInfo, because GetInfo reads Rows[0] unconditionally.
                if (oTb.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oTb);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                // SqlText doubles any single quotes in the number before it is quoted.
                sSQL = "Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'";
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oTb.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oTb);
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model, so fields from an earlier lookup do not carry over.
                omodel = new ClsGy_PaymentMode_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
