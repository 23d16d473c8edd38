/*
 * Loads Gy_RepairType rows into the public omodel for reading. GetInfoByID and GetInfoByNumber
 * query by ID or number, return false when nothing matches, and otherwise hand the DataSet to
 * GetInfo, which builds a fresh model from the first row. SQLName holds the list query over active
 * rows ordered by HItemID.
 */
using System;
using System.Data;

using SQLHelper;

using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{

    public class ClsGy_RepairType_View : ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        public Model.ClsGy_RepairType_Model omodel = new Model.ClsGy_RepairType_Model();

        public ClsGy_RepairType_View()
        {
            MvarReportTitle = "维修方式设置";
            MvarItemKey = "Gy_RepairType";
            // Only rows with HStopflag=0 are listed, with the number and name under display
            // captions.
            SQLName = "Select HItemID,HNumber 维修方式代码,HName 维修方式 from Gy_RepairType where HStopflag=0 Order by HItemID ";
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
                // No row means false, and omodel keeps whatever an earlier read left in it.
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
                // When several rows share the number, GetInfo uses only the first.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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
                // A new model each time, so no field from an earlier read survives.
                omodel = new Model.ClsGy_RepairType_Model();
                // ClsPub helpers convert each column value to the model's type.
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
