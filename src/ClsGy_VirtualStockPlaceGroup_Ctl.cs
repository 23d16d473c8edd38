/*
 * Inserts and edits Gy_VirtualStockPlaceGroup rows, including the HVirtualWHID link, from the
 * values in oModel, and looks up an active row by code in HavParentCode. AddNew runs an insert and
 * then a parent flag update. ModifyByID runs an update, the h_p_Gy_UpdateNumber renumbering call
 * and the parent flag update. Each sequence shares one transaction on oCn, committed at the end or
 * rolled back before the exception is rethrown.
 */
using System;
using System.Data;

using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    //----  表：Gy_VirtualStockPlaceGroup 类  ----
    //----  描述：修改数据  ----
    public class ClsGy_VirtualStockPlaceGroup_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Number before the edit, required by ModifyByID's renumbering call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_VirtualStockPlaceGroup_Model oModel = new ClsGy_VirtualStockPlaceGroup_Model();
        private ClsCN oCn = new ClsCN();

        //'类初始化,设置缺省值
        public ClsGy_VirtualStockPlaceGroup_Ctl()
        {
            MvarItemKey = "Gy_VirtualStockPlaceGroup";

            MvarReportTitle = "虚仓仓位组设置";

            oModel = new ClsGy_VirtualStockPlaceGroup_Model();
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
                // HVirtualWHID is written as a plain number between the flags and the remark. Text
                // values are quoted after SqlText, and flags are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HVirtualWHID,HRemark) " +
                            " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + "," + oModel.HVirtualWHID.ToString() + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                 // Clears HEndflag on the parent in the same transaction, so if this update
                 // throws, the insert above is rolled back too.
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
                // The row is chosen by sItemID, and all listed columns, including HVirtualWHID,
                // are overwritten from oModel.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HVirtualWHID=" + oModel.HVirtualWHID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                
                // New and old numbers each get a trailing dot, e.g. A1 and A0 are sent as 'A1.'
                // and 'A0.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                // Rolls back whatever the three statements had already done.
                oCn.RollBack();
                throw E;
            }
        }



        //'函数:HavParentCode
        //'描述:判断是否有上级代码
        public override bool HavParentCode(string sCode, long sItemID) 
        {
            try
            {
                // Looks for another active row (HStopflag=0, HItemID not sItemID) whose HNumber is
                // sCode.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;

                // On a match, the found key replaces oModel.HItemID.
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
