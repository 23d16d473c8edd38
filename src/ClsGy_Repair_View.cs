/*
 * Reads Gy_Repair rows into the public omodel. GetInfoByID and GetInfoByNumber query by ID or
 * number, return false when no row matches, and otherwise pass the DataSet to GetInfo, which fills
 * a new model from the first row. SQLName is the list query over active rows ordered by HItemID.
 */
using System;
using System.Data;
using System.Data.SqlClient ;

using SQLHelper;

using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{

    public class ClsGy_Repair_View : ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        public Model.ClsGy_Repair_Model omodel = new Model.ClsGy_Repair_Model();

        public ClsGy_Repair_View()
        {
            MvarReportTitle = "维修项目设置";
            MvarItemKey = "Gy_Repair";
            // Stopped rows are left out; number and name appear under display captions.
            SQLName = "Select HItemID,HNumber 维修项目代码,HName 维修项目 from Gy_Repair where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public   override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No row gives false, and omodel keeps whatever an earlier read left in it.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return  GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw ( e);
            }
        }
        public   override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // If several rows share the number, GetInfo reads only the first.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Replacing the model each call keeps values from a previous read from leaking in.
                omodel = new Model.ClsGy_Repair_Model();
                // ClsPub helpers convert each column to the model's type.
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

                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Doubles single quotes so the number stays one literal, e.g. a'b becomes a''b.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
    }
}
