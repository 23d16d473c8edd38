/*
 * Writes Gy_SourceSub rows from the public oModel: AddNew inserts one, ModifyByID rewrites one by
 * HItemID, and HavParentCode looks up another row by number. Callers fill oModel first, and also
 * HOldNumber before an edit. Each write runs on oCn inside a transaction that commits after its
 * last statement, or rolls back and rethrows if any statement throws.
 */
using System;
using System.Data;

using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;



namespace DAL
{
    //----  表：Gy_SourceSub 类  ----
    //----  描述：修改数据  ----
    public class ClsGy_SourceSub_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Number the row had before editing. ModifyByID passes it with the new HNumber to
        /// h_p_Gy_UpdateNumber, so it must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_SourceSub_Model oModel = new ClsGy_SourceSub_Model();
        private ClsCN oCn = new ClsCN();

        //'类初始化,设置缺省值
        public ClsGy_SourceSub_Ctl()
        {
            MvarItemKey = "Gy_SourceSub";

            MvarReportTitle = "生产子资源设置";

            oModel = new ClsGy_SourceSub_Model();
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
                // Text values are quoted and passed through SqlText, numbers go in unquoted, and
                // the two flags go in as 1 or 0. HItemID is not in the column list, so the new
                // row's key comes from the database side.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HType,HSourceID,HCenterID,HEquipFileID_K3,HLevel,HEndFlag,HStopflag,HRemark,HProcID,HBarCode) " +
                            "Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + ",'" + SqlText(oModel.HType) + "'," + oModel.HSourceID.ToString() + "," + oModel.HCenterID.ToString() + "," + oModel.HEquipFileID_K3.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HProcID.ToString() + ",'" + SqlText(oModel.HBarCode) + "')", ref ClsPub.sExeReturnInfo);

                // Clears HEndflag on the parent row named by HParentID, in the same transaction as
                // the insert. If no row has that ID, for example HParentID 0 with no row 0, the
                // update affects no rows.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                // Undoes whichever of the statements already ran before rethrowing.
                oCn.RollBack();
                throw E;
            } 
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HProcID=" + oModel.HProcID.ToString() + ",HEquipFileID_K3=" + oModel.HEquipFileID_K3.ToString() + ",HSourceID=" + oModel.HSourceID.ToString() + ",HCenterID=" + oModel.HCenterID.ToString() + ",HType='" + SqlText(oModel.HType) + "',HBarCode='" + SqlText(oModel.HBarCode) + "',HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                
                // Passes the table key plus the new and old numbers, each with a dot appended;
                // e.g. new 01.02 and old 01.03 are sent as '01.02.' and '01.03.'. It runs after
                // the row update and before the parent flag update, all in one transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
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
                // Finds a row that is not stopped, has HNumber equal to sCode and is not the row
                // sItemID itself; when several match, only the first is used.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;

                // On a match this overwrites oModel.HItemID with the found row's key, so a caller
                // reading oModel.HItemID afterwards sees that key; AddNew does not read HItemID.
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
