/*
 * Loads one mould record from table Gy_MouldFileMain into omodel, found either by HInterID or by
 * mould code HMouldNo. Both lookup methods run a query, return false when it yields no row, and
 * otherwise pass the DataSet to GetInfo. GetInfo replaces omodel with the first row's values.
 * SQLName holds the list query the base view uses for browsing.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using Pub_Class; 
namespace DAL
{
    //此类用于基础资料档案视图的操作
    public class ClsGy_MouldFileMain_View : DBUtility.ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the last record loaded by GetInfo; callers read it after a lookup returns true.
        /// </summary>
        public Model.ClsGy_MouldFileMain omodel = new Model.ClsGy_MouldFileMain();
        public ClsGy_MouldFileMain_View()
            : base()
        {
            this.MvarReportTitle = "模治具设置";
            this.MvarItemKey = "Gy_MouldFileMain";
            // List query: internal ID plus the mould code and name under display aliases, ordered
            // by HInterID.
            this.SQLName = "Select HInterID,HMouldNo 模治具代码,HName 模治具 from Gy_MouldFileMain Order by HInterID ";
        }
        public void Dispose()
        {
            // Only suppresses finalization; no resources are released here.
            GC.SuppressFinalize(this);

        }
        public override Boolean GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet Ds;
                // The numeric ID is compared as a quoted string. Status text from the helper goes
                // into the shared ClsPub.sExeReturnInfo.
                Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HInterID='" + sItemID.ToString() + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match returns false and leaves omodel as it was.
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        public override Boolean GetInfoByNumber(String sNumber)
        {
            try
            {
                DataSet Ds;
                // Looks up by HMouldNo, the mould code column GetInfo reads into omodel.
                Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HMouldNo='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        public override Boolean GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is created so no field of a previously loaded record is carried
                // over. Only row 0 is read, even if the DataSet holds more rows.
                omodel = new ClsGy_MouldFileMain();
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HMouldNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMouldNo"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);

                return true;
            }
            catch (Exception err)
            {
                throw err;
            }

        }

    }
}
