/*
 * Reads rows of OF_ReceiveExpressPassWord into omodel for display. SQLName lists the active rows
 * (HStopflag=0) by HItemID with two aliased columns. GetInfoByID and GetInfoByNumber each fetch
 * one row and hand it to GetInfo. Both return false when no row matches, and omodel then stays as
 * it was.
 */
using System;
using System.Linq;
using SQLHelper;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{    
    /// <summary>
    /// 快递密码设置
    /// </summary>
    public class ClsOF_ReceiveExpressPassWord_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Replaced by a new instance on each successful GetInfo, so callers should re-read this
        /// field after a lookup rather than keep an old reference.
        /// </summary>
        public Model.ClsOF_ReceiveExpressPassWord omodel = new ClsOF_ReceiveExpressPassWord();

        public ClsOF_ReceiveExpressPassWord_View()
        {
            MvarReportTitle = "收件密码设置";
            MvarItemKey = "OF_ReceiveExpressPassWord";            
            SQLName = "Select HItemID,HNumber 收件密码代码,HName 收件密码 from OF_ReceiveExpressPassWord where HStopflag=0 Order by HItemID ";
        }

        public void Dispose() {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref  ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is quote-doubled inline, and null is searched as empty text.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref  ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Reads only row 0 of the first table. Both callers check the row count first, because an
        /// empty table would throw on the Rows[0] index.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsOF_ReceiveExpressPassWord();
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
                // The user name and the password are copied along with the common item fields.
                omodel.HUserName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HUserName"]);
                omodel.HExpressPsd = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExpressPsd"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}
