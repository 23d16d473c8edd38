/*
 * Writes group rows to Gy_Group, building SQL text from the public oModel and running it through
 * one ClsCN connection. The caller fills oModel, and HOldNumber before an edit, then calls AddNew
 * or ModifyByID. Each puts its statements in one transaction, commits after the last one, and on
 * an exception rolls back and rethrows. Besides the tree columns, each row carries HEmpQty,
 * HDeptID, HDeptNumber and HProcID. HavParentCode checks whether another active row already uses a
 * number.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Group_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        //定义对象
        private ClsCN oCn=new ClsCN();
        /// <summary>
        /// AddNew and ModifyByID read every column value from here; HavParentCode also writes
        /// HItemID into it.
        /// </summary>
        public Model.ClsGy_Group_Model oModel = new Model.ClsGy_Group_Model();
        public string HOldNumber;
        public ClsGy_Group_Ctl()
        {            
            MvarItemKey = "Gy_Group";
            MvarReportTitle = "班组设置";
            oModel = new Model.ClsGy_Group_Model();
        }

        /// <summary>
        /// Doubles single quotes, e.g. O'Neil to O''Neil, so text stays inside its SQL literal;
        /// null is written as an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HDeptID and HDeptNumber are both stored as given, and nothing here checks that
                // they name the same department. Booleans become 1 or 0 via Convert.ToInt16.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HEmpQty,HDeptID,HDeptNumber,HProcID,HLevel,HEndFlag,HStopflag,HRemark,HBarCodeForBase)"
                           + "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','"+ SqlText(oModel.HShortNumber) + "'," 
                           + oModel.HParentID.ToString() + "," + oModel.HEmpQty.ToString() + "," + oModel.HDeptID.ToString() + ",'" + SqlText(oModel.HDeptNumber) + "'," + oModel.HProcID.ToString() + "," + oModel.HLevel.ToString() + ","
                           + Convert.ToString(System.Convert.ToInt16(oModel.HEndFlag)) + "," + Convert.ToString(System.Convert.ToInt16(oModel.HStopflag))
                           + ",'" + SqlText(oModel.HRemark)+ "','" + SqlText(oModel.HBarCode) + "')",
                           ref ClsPub.sExeReturnInfo);


                //更新父节点的是否末级为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                // The parent's HEndflag=0 update ran before this, so both statements commit
                // together. An HParentID that matches no row makes that update a no-op.
                oCn.Commit();
                return true;

            }
            catch (Exception e)
            {
                //回滚在提交之前
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Rewrites all editable columns of row sItemID, then runs h_p_Gy_UpdateNumber and clears
        /// HEndflag on the new parent, all in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                //更新明细专用
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',"
                                       + "HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
                                       +"HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                                       + ",HEmpQty=" + oModel.HEmpQty.ToString() + ",HDeptID=" + oModel.HDeptID.ToString() + ",HProcID=" + oModel.HProcID.ToString()
                                       + ",HDeptNumber='" + SqlText(oModel.HDeptNumber) +"',HBarCodeForBase='" + SqlText(oModel.HBarCode)
                                       +"',HEndflag=" + Convert.ToString(System.Convert.ToInt16(oModel.HEndFlag))
                                       + ",HStopflag=" + Convert.ToString(System.Convert.ToInt16(oModel.HStopflag)) + ",HRemark= '" + SqlText(oModel.HRemark) + "'"
                                       + " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);


            
                // The new and old numbers are each sent with a dot appended, e.g. '05.' and '03.'.
                // HOldNumber must be set beforehand, or an empty string goes in.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                //更新父节点的是否末级为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;

            }
            catch (Exception e)
            {
                //回滚在提交之前
                oCn.RollBack();
                throw e;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                                
                // When several rows match, the query has no ORDER BY, so which ID ends up here is
                // not fixed.
                oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
    }
}
