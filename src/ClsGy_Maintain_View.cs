/*
 * Reads Gy_Maintain rows into the public omodel field. A lookup by ID or by number runs a SELECT
 * and returns false when the result is empty. Otherwise it calls GetInfo, which builds a new model
 * from the first row. SQLName, set in the constructor, lists the active rows with display aliases,
 * ordered by HItemID.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using System;
    using System.Data;

    public class ClsGy_Maintain_View : ClsGy_Base_View
    {
        public ClsGy_Maintain_Model omodel = new ClsGy_Maintain_Model();
        /// <summary>
        /// Used by both lookup methods to run their SELECT statements.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_Maintain_View()
        {
            this.MvarReportTitle = "保养项目设置";
            this.MvarItemKey = "Gy_Maintain";
            // Only rows with HStopflag=0 appear, and the two aliased columns give the list its
            // headings.
            this.SQLName = "Select HItemID,HNumber 保养项目代码,HName 保养项目 from Gy_Maintain where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Suppresses finalization only. No connection or other resource is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Replaces omodel outright, so stale values from a previous lookup cannot leak
                // into this result.
                omodel = new ClsGy_Maintain_Model();
                // Reads Rows[0] only. Conversion goes through ClsPub helpers rather than direct
                // casts, one per column type.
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
                // True is the only value returned here. A missing column or an empty table makes
                // the code throw instead.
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
                // The ID is compared as a quoted literal. An unknown ID yields an empty table and
                // therefore false.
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
                // Quotes are doubled inline for the number. Stopped records are included because
                // there is no HStopflag condition.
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
