/*
 * Writes service type records to Gy_SecType from the public oModel, which the caller fills before
 * calling AddNew or ModifyByID. Each write method runs its statements between BeginTran and
 * Commit; if any of them throws, RollBack is called and the exception is rethrown. After the
 * insert or update, the row named by oModel.HParentID gets HEndflag 0. ModifyByID also expects
 * HOldNumber to hold the number the record had before editing. HavParentCode looks for another
 * active row with a given number.
 */
using System;
using System.Data;
using SQLHelper;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using  Model;
namespace DAL
{
	 public class  ClsGy_SecType_Ctl : ClsGy_Base_Ctl 
    {
		SQLHelper.ClsCN   oCn = new SQLHelper.ClsCN  ();
         public Model.ClsGy_SecType_Model oModel = new Model.ClsGy_SecType_Model();
       //修改前记录
       public string HOldNumber;
               
    public ClsGy_SecType_Ctl()
    {
        MvarItemKey = "Gy_SecType";
         MvarReportTitle = "服务类型设置";
        // Replaces the instance made by the field initializer, so callers start with an empty
        // model.
        oModel = new ClsGy_SecType_Model();
    }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes so that text stays inside its SQL literal: O'Brien becomes
            // O''Brien.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

          public override bool AddNew()
              {
                    try
                    {
                        // In the insert, booleans are written as 1 or 0 and text goes through
                        // SqlText. The insert and the parent update must both run before Commit is
                        // reached.
                        oCn.BeginTran();
                        //增加Gy_Base记录
                         oCn.RunProc ("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                         //修改上级记录的末级标记
                         oCn.RunProc ("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                         oCn.Commit();
                        return true;
                    }
                    catch (Exception e)
                    {
                        oCn.RollBack();
                        throw e;
                    }
              }
        public override bool ModifyByID (long sItemID ) 
        {
                     try
                    {
                        oCn.BeginTran();
                        // Overwrites every editable column of row sItemID from oModel, including
                        // HParentID and HLevel. The procedure call after it gets the table key,
                        // then the new number, then HOldNumber, each with a trailing dot: changing
                        // 0101 to 0102 passes '0102.' and '0101.'.
                        oCn.RunProc ("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" +oModel.HLevel .ToString ()+ ",HParentID=" +oModel.HParentID .ToString()+ ",HEndflag=" +Convert.ToString(oModel.HEndFlag ==true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                         //基本表中修改编码
                        oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                         //修改上级记录的末级标记
                         oCn.RunProc ("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                         oCn.Commit();
                        return true;
                    }
                    catch (Exception e)
                    {
                        oCn.RollBack();
                        throw e;
                    }
        }
        public override bool HavParentCode(string sCode, long  sItemID)
        {
            try
            {
                // Excludes sItemID so a record never matches itself. For sCode '01' and sItemID 7,
                // it finds an active row numbered 01 other than row 7.
                DataSet objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0) return false;
                // On a match, the found row's HItemID is written into oModel.HItemID, replacing
                // whatever the caller had there.
                oModel.HItemID = Convert.ToInt64(objDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        

    }
}
