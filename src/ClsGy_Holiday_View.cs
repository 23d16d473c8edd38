/*
 * Loads Gy_Holiday rows into the public omodel field. GetInfoByID and GetInfoByNumber each run a
 * SELECT and return false when no row comes back. Otherwise they pass the DataSet to GetInfo,
 * which replaces omodel with a fresh model filled from the first row through the ClsPub conversion
 * helpers. The constructor sets SQLName to a list query of active rows ordered by HItemID. Callers
 * should read omodel only after a true result.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using System;
    using System.Data;

    public class ClsGy_Holiday_View : ClsGy_Base_View
    {
        public ClsGy_Holiday_Model omodel = new ClsGy_Holiday_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_Holiday_View()
        {
            this.MvarReportTitle = "节假日设置";
            this.MvarItemKey = "Gy_Holiday";
            // The Chinese aliases become the column headings of the list, and rows with HStopflag
            // other than 0 are left out.
            this.SQLName = "Select HItemID,HNumber 节假日代码,HName 节假日 from Gy_Holiday where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization. It releases nothing itself and does not touch oCn.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model on each call ensures that no value from an earlier lookup survives
                // into this one.
                omodel = new ClsGy_Holiday_Model();
                // Only Rows[0] is read, so extra matching rows are ignored. An empty table makes
                // this indexing throw, which is why both lookup methods check Count first.
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // The date comes back as a string, matching how ClsGy_Holiday_Ctl writes it as
                // quoted text.
                omodel.HHolidayDate=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHolidayDate"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The numeric ID is wrapped in quotes here, unlike the unquoted HItemID
                // comparisons in ClsGy_Holiday_Ctl.
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
                if(Ds.Tables[0].Rows.Count==0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(Ds);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Escapes quotes inline the same way SqlText does. There is no HStopflag filter,
                // so stopped records are still found here, unlike in HavParentCode.
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+(sNumber==null?null:sNumber.Replace("'","''"))+"'",MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
                if(Ds.Tables[0].Rows.Count==0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(Ds);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
