/*
 * Looks up a single work shift through the view h_v_Gy_WorkShift and copies its fields into
 * omodel. The constructor sets the view name as MvarItemKey and sets SQLName to a list of active
 * shifts (HStopflag=0) ordered by HItemID. GetInfoByID and GetInfoByNumber each query the view
 * and, when a row comes back, pass the DataSet to GetInfo, which builds a fresh omodel from the
 * first row. A missing row gives false; query or conversion errors are rethrown.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public class ClsGy_WorkShift_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_WorkShiftMain omodel = new Model.ClsGy_WorkShiftMain();
        public ClsGy_WorkShift_View()
        {
            MvarReportTitle = "班次设置";
            MvarItemKey = "h_v_Gy_WorkShift";
            // Only HItemID, number and name are listed, with Chinese column captions, and stopped
            // shifts are left out.
            SQLName = "Select HItemID,HNumber 班次代码,HName 班次名称 from h_v_Gy_WorkShift where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization; it does not release oCn.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet oD = new DataSet();
                // The numeric ID is compared as a quoted string, e.g. HItemID='42', which leaves
                // the conversion to the database.
                oD = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oD.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oD);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oD = new DataSet();
                // Null becomes an empty search value and single quotes are doubled before the
                // number is embedded.
                oD = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oD.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oD);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Reads only row 0, so if several rows match, the rest are ignored. The view's HItemID
        /// column is stored in omodel.HInterID.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model object replaces the old one, so references taken from omodel before
                // this call keep the earlier values.
                omodel = new ClsGy_WorkShiftMain();
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HNote = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNote"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HWorkTimes = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HWorkTimes"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
