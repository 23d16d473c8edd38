/*
 * Loads Gy_MateNumRelation rows into the public omodel field. GetInfoByID or GetInfoByNumber
 * queries the table and returns false on an empty result; otherwise it passes the DataSet to
 * GetInfo. GetInfo replaces omodel and fills it from the first row, including HCusID and HMaterID.
 * The constructor sets SQLName to a list of active rows ordered by HItemID with Chinese display
 * aliases.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using System;
    using System.Data;

    public class ClsGy_MateNumRelation_View : ClsGy_Base_View
    {
        public ClsGy_MateNumRelation_Model omodel = new ClsGy_MateNumRelation_Model();
        /// <summary>
        /// Runs the SELECT statements for both lookups.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_MateNumRelation_View()
        {
            this.MvarReportTitle = "客户对应物料设置";
            this.MvarItemKey = "Gy_MateNumRelation";
            // The list shows only the ID, number and name, not the customer or material IDs, and
            // only rows with HStopflag=0.
            this.SQLName = "Select HItemID,HNumber 客户对应物料代码,HName 客户对应物料 from Gy_MateNumRelation where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only tells the runtime to skip finalization; nothing else is cleaned up.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model each time ensures that no field from an earlier lookup carries
                // over.
                omodel = new ClsGy_MateNumRelation_Model();
                // Reads only the first row. If the table has no rows, this indexing throws rather
                // than returning false.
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
                // The two relation IDs are converted with isLong, the same helper used for HItemID
                // and HParentID.
                omodel.HCusID=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HMaterID=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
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
                // Looks up by ID as a quoted literal and returns false when nothing matches.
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
                // Doubles quotes inline. There is no HStopflag filter here, so stopped relations
                // can still be loaded by number.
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
