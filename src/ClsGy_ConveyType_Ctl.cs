/*
 * Stores transport-mode master records in Gy_ConveyType by building SQL text from the public
 * oModel, and passes every string value through ClsSqlText.Quote first. The caller fills oModel,
 * and sets HOldNumber before a modify, then calls AddNew, ModifyByID or HavParentCode. The write
 * methods run their statements between oCn.BeginTran and Commit. On any exception they call
 * RollBack and rethrow, so they return true or throw and never return false.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsGy_ConveyType_Ctl:ClsGy_Base_Ctl
    {
        #region 变量
       /// <summary>
       /// Every statement in this class goes through this one connection, so the BeginTran, Commit
       /// and RollBack calls all act on it.
       /// </summary>
       private ClsCN oCn=new ClsCN();
       /// <summary>
       /// Set this to the record's number from before the edit, because ModifyByID passes it to
       /// h_p_Gy_UpdateNumber. If it is null, Quote returns null and the argument becomes just '.'.
       /// </summary>
       public string HOldNumber;
       public ClsGy_ConveyType_Model oModel = new ClsGy_ConveyType_Model();
        #endregion
       
       public ClsGy_ConveyType_Ctl()
        {
            // MvarItemKey is concatenated into each statement as the table name, unquoted.
            MvarItemKey = "Gy_ConveyType";
            MvarReportTitle = "运输方式设置";
            oModel = new ClsGy_ConveyType_Model();
        }
        //新增
        public  override bool AddNew()
        {
            try
            {
                //开启事务
                oCn.BeginTran();
                // The booleans are written as 1 or 0, and HMakeTime is set by the server's
                // getdate(). The statement never supplies HItemID. Quote doubles any single quote
                // in the strings, so a number typed as A'1 reaches SQL as 'A''1'.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel," +
                    "HEndFlag,HStopflag,HMakeTime,HRemark)  Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) +
                    "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + System.Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    System.Convert.ToString(oModel.HStopflag ? 1 : 0) + ",getdate(),'" + ClsSqlText.Quote(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // This runs in the same transaction as the insert and sets HEndflag to 0 on the
                // row whose HItemID equals the new record's HParentID. If no row has that ID,
                // nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // RollBack runs before the rethrow, so an insert that succeeded is not left in
                // place when the parent update fails.
                oCn.RollBack();
                throw e ;
            }
        }
        //修改
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                //开启事务
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" +
                    ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + System.Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                    ",HStopflag=" + System.Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // The new and old numbers each get a trailing period. For example, HNumber 01.02
                // and HOldNumber 01.03 produce exec h_p_Gy_UpdateNumber
                // 'Gy_ConveyType','01.02.','01.03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                //保存修改
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
       //检查父类编号是否存在
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // Only rows with HStopflag=0 count, and the record being edited (sItemID) is
                // excluded, so a record never matches itself.
                DataSet oTs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (oTs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // This has a side effect. The first match's HItemID overwrites oModel.HItemID,
                    // so callers can read the found parent's ID from there.
                    oModel.HItemID = System.Convert.ToInt64(oTs.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
    }
}
