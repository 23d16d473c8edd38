/*
 * Loads one Gy_ArchivesArk row into the public omodel, looked up either by HItemID or by HNumber.
 * Both lookups return false when nothing matches. Otherwise they pass the DataSet to GetInfo,
 * which builds a fresh model from the first row. SQLName holds the list query of active cabinets
 * for the base class.
 */
using System;
using System.Data;

namespace DAL
{
    public  class ClsGy_ArchivesArk_View:DBUtility.ClsGy_Base_View 
    {
        /// <summary>
        /// Each view has its own connection, separate from any control object's transaction.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_ArchivesArk_Model omodel = new Model.ClsGy_ArchivesArk_Model();
        public ClsGy_ArchivesArk_View()
        {
            MvarReportTitle = "档案柜设置";
            MvarItemKey = "Gy_ArchivesArk";
            // Lists only rows with HStopflag=0, in HItemID order, with Chinese column captions for
            // the number and name.
            SQLName = "Select HItemID,HNumber 档案柜代码,HName 档案柜 from Gy_ArchivesArk where HStopflag=0 Order by HItemID ";
        }


        public void Dispose()
        {
            // Only suppresses finalization; nothing is released here.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = new DataSet();
                // There is no HStopflag filter, so stopped rows are found too, unlike in the list
                // query.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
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
                DataSet oDs = new DataSet();
                // Quotes in the number are doubled before it goes into the literal. Stopped rows
                // also match, and when several rows share a number, only the first one returned is
                // loaded.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads row 0 of table 0, so an empty result would throw; that is why both lookups check
        /// the row count first.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new object replaces omodel, so anyone holding the old reference keeps its
                // previous values.
                omodel = new Model.ClsGy_ArchivesArk_Model();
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
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
