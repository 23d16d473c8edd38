/*
 * Loads a single Gy_SingleBuyer row into the public omodel field, found either by HItemID or by
 * HNumber. Both finders build a SELECT on the table named by MvarItemKey, return false when
 * nothing matches, and otherwise hand the DataSet to GetInfo, which copies the first row column by
 * column into a fresh model. The constructor fills the base-class settings that the finders and
 * the base class read: report title, table key, web view name and the SQLName list query.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Pub_Class;
using SQLHelper;
using Pub_Control;
using Model;
using DBUtility;

namespace DAL
{
    //----  表：Gy_SingleBuyer 类  ----
    //----  描述：显示  ----
    
    public class ClsGy_SingleBuyer_View : ClsGy_Base_View
    {

        /// <summary>
        /// Holds the last row loaded. GetInfo replaces it with a new instance on each call, so a
        /// lookup that returns false leaves the previous values in place.
        /// </summary>
        public ClsGy_SingleBuyer_Model omodel = new ClsGy_SingleBuyer_Model();
        private ClsCN oCn = new ClsCN();



        //'类初始化,设置缺省值
        public ClsGy_SingleBuyer_View()
        {
            
            ViewNameForWeb = "h_v_Gy_SingleBuyer_ForWeb";

            MvarReportTitle = "个人买家设置";
            MvarItemKey = "Gy_SingleBuyer";
            // The list query shows only rows with HStopflag=0, with the code and name columns
            // given display headings, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 个人买家代码,HName 个人买家 from Gy_SingleBuyer where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; the oCn object is left as it is.
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
            // ab'c becomes ab''c; null stays null and concatenates as an empty string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }


        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is compared as a quoted literal, leaving the conversion to the
                // database.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_SingleBuyer_Model();
                // Only row 0 is read. Convert.ToInt64 and the bool casts throw on a DBNull value,
                // while ToString on DBNull gives an empty string. So null text columns load as "",
                // but a null numeric or flag column makes the whole load fail.
                omodel.HItemID =Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber=DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName=DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode=DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber=DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID=Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel=Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag=(bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag=(bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark=DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
		
				omodel.HEmpID=Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpID"]);
				omodel.HSex=DS.Tables[0].Rows[0]["HSex"].ToString().Trim();
				omodel.HBirthDay =ClsPub.isDate( DS.Tables[0].Rows[0]["HBirthDay"] );
				omodel.HAge=Convert.ToInt64(DS.Tables[0].Rows[0]["HAge"]);
				omodel.HLinkPhone=DS.Tables[0].Rows[0]["HLinkPhone"].ToString().Trim();
				omodel.HEmail=DS.Tables[0].Rows[0]["HEmail"].ToString().Trim();
				omodel.HQQ=DS.Tables[0].Rows[0]["HQQ"].ToString().Trim();
				omodel.HIDCard=DS.Tables[0].Rows[0]["HIDCard"].ToString().Trim();
				omodel.HAreaUserID=Convert.ToInt64(DS.Tables[0].Rows[0]["HAreaUserID"]);
				omodel.HBuildingNo=DS.Tables[0].Rows[0]["HBuildingNo"].ToString().Trim();
				omodel.HRoomNo=DS.Tables[0].Rows[0]["HRoomNo"].ToString().Trim();
				omodel.HAddress=DS.Tables[0].Rows[0]["HAddress"].ToString().Trim();
                omodel.HUseFlag = DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();
                return true;
            }
            catch (Exception E)
            {
                throw E;
            } 
        }
    }
 
}
