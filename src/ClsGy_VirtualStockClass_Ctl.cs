/*
 * Inserts and edits Gy_VirtualStockClass rows using values a caller has placed in oModel, and
 * checks whether a code is already used by another active row. AddNew and ModifyByID each group
 * their statements in one transaction on oCn. They commit at the end, or roll back and rethrow on
 * any exception. ModifyByID also needs HOldNumber to hold the number before the edit.
 */
using System;
using System.Data;

using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;



namespace DAL
{
    //----  表：Gy_VirtualStockClass 类  ----
    //----  描述：修改数据  ----
    public class ClsGy_VirtualStockClass_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Pre-edit number, read only by ModifyByID when it calls h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        public ClsGy_VirtualStockClass_Model oModel = new ClsGy_VirtualStockClass_Model();
        private ClsCN oCn = new ClsCN();

        //'类初始化,设置缺省值
        public ClsGy_VirtualStockClass_Ctl()
        {
            MvarItemKey = "Gy_VirtualStockClass";

            MvarReportTitle = "出入库类型设置";

            oModel = new ClsGy_VirtualStockClass_Model();
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text is quoted and passed through SqlText, numbers go in unquoted, and flags go
                // in as 1 or 0; HItemID is left for the database to assign.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                            " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                 // Sets HEndflag=0 on the parent row within the same transaction; a parent ID that
                 // matches no row changes nothing.
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            } 
        }

        //'函数:ModifyByID
        //'描述:根据关键内码修改一条记录
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Writes every editable column of the row sItemID, taking all values from oModel;
                // sItemID, not oModel.HItemID, picks the row.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                
                // Both numbers go to the procedure with a trailing dot, e.g. 02 and 01 become
                // '02.' and '01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
               
                // Runs after the renumbering and clears HEndflag on whichever row oModel.HParentID
                // now names.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID) 
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;

                // A match stores the found key in oModel.HItemID, overwriting whatever was there.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

    }
  

}
