/*
 * Reads Gy_RoutingGroup rows into the public omodel. GetInfoByID and GetInfoByNumber query by ID
 * or number, return false when nothing matches, and otherwise hand the DataSet to GetInfo, which
 * builds a new model from the first row. SQLName is the list query over active rows ordered by
 * HItemID.
 */
using System;
using System.Data;

using SQLHelper;

using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{

    public class ClsGy_RoutingGroup_View : ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        public Model.ClsGy_RoutingGroup_Model omodel = new Model.ClsGy_RoutingGroup_Model();

        public ClsGy_RoutingGroup_View()
        {
            MvarReportTitle = "工艺路线大类设置";
            MvarItemKey = "Gy_RoutingGroup";
            // Only rows with HStopflag=0 are listed, with number and name under display captions.
            SQLName = "Select HItemID,HNumber 工艺路线大类代码,HName 工艺路线大类 from Gy_RoutingGroup where HStopflag=0 Order by HItemID ";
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
                // When several rows share the number, GetInfo takes only the first.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model each call, so nothing from an earlier read remains.
                this.omodel = new Model.ClsGy_RoutingGroup_Model();
                // Convert.ToInt64 and the bool casts throw on a NULL column, while text columns go
                // through ToString, so NULL becomes an empty string, and are trimmed.
                this.omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                this.omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                this.omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                this.omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                this.omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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
