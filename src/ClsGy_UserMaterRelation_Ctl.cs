/*
 * Stores user-to-material pairs in Gy_UserMaterRelation through one ClsCN object belonging to each
 * instance. DetailColl is the list that AddNew and ModifyByID write, one HMaterID and HUserID row
 * per entry inside a transaction, and that ShowBill reloads from the rows of one HItemID.
 * CheckBill stamps rows of a key with checker and date, sets HStopflag to 0 and calls a stored
 * procedure on the key, while AbandonCheck clears the stamps. LoadProcPrice returns a price only
 * from rows that are checked, have HStopflag 0 and have an HEndDate from today on, filtered by the
 * given HMaterID and HProcID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;
using Model;

namespace DAL
{
    /// <summary>
    /// 用户物料权限表 控制入口。
    /// </summary>
    public class ClsGy_UserMaterRelation_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// This instance's connection object, used by every method; a method's BeginTran and its
        /// later Commit or RollBack both go through it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// 明细集合
        /// </summary>
        public List<ClsGy_UserMaterRelation_Model> DetailColl = new List<ClsGy_UserMaterRelation_Model>();
        /// <summary>
        /// 初始化
        /// </summary>
        public ClsGy_UserMaterRelation_Ctl()
            : base()
        {
            // The item key is the same table name that each query and update in this class
            // targets.
            MvarItemKey = "Gy_UserMaterRelation";                             //单据Key
            MvarReportTitle = "用户物料权限表";                         //报表标题
        }
        /// <summary>
        /// (审核)弃审 某一单据。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Removes the checker and check date from all rows of this HItemID, so they no
                // longer meet LoadProcPrice's HChecker<>'' condition.
                oCn.RunProc(" Update Gy_UserMaterRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                // The error is returned as false plus its message instead of propagating.
                sReturn = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// 审核 某一单据。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // HChecker gets CurUserName with single quotes doubled (a'b becomes a''b), or an empty
            // string when it is null. HCheckDate gets ClsPub.GetServerDate(-1), and HStopflag is
            // reset to 0. The stored procedure then runs with the same key, outside any
            // transaction, so an exec failure does not undo the update.
            try
            {
                //审核
                oCn.RunProc(" Update Gy_UserMaterRelation set HStopflag=0,HChecker='" + ("" + ClsPub.CurUserName).Replace("'", "''") + @"',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                //执行自动停用
                oCn.RunProc(" exec h_p_Gy_UserMaterRelationStopflag   " + lngBillKey.ToString());

                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 增加。
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // All inserts commit together, and an exception causes RollBack and is rethrown.
                // An empty DetailColl still returns true with nothing inserted.
                oCn.BeginTran();
                foreach (ClsGy_UserMaterRelation_Model DModel in DetailColl)
                {
                    // HMaterID goes in unquoted and HUserID quoted with single quotes doubled; no
                    // HItemID is supplied here.
                    oCn.RunProc(@"Insert into Gy_UserMaterRelation  (HMaterID,HUserID) values(" +  DModel.HMaterID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
                }                
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 用ID修改。
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // Checked before BeginTran, so an empty list returns false and the rows stored for
                // sItemID are not touched.
                if (DetailColl.Count == 0)
                    return false;

                oCn.BeginTran();
                // The base class DeleteByID runs after BeginTran and before the inserts, and
                // DetailColl is then written exactly as AddNew writes it.
                DeleteByID(sItemID);

                foreach (ClsGy_UserMaterRelation_Model DModel in DetailColl)
                {
                    oCn.RunProc(@"Insert into Gy_UserMaterRelation  (HMaterID,HUserID) values(" + DModel.HMaterID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Past BeginTran, failures roll back and rethrow, so false can only come from the
                // empty-list check.
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 根据单据ID显示 某一单据。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDS = new DataSet();
                //1，显示单据列表
                oDS = oCn.RunProcReturn("Select * from Gy_UserMaterRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserMaterRelation");

                // Clearing keeps entries from earlier loads out. No matching rows leave the list
                // empty, and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserMaterRelation_Model tmpModel = new ClsGy_UserMaterRelation_Model();
                    tmpModel.HItemID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HItemID"]);
                    // HMaterID and HUserID are read from the current row i.
                    tmpModel.HMaterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HMaterID"]);
                    tmpModel.HUserID = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HUserID"]);
                    DetailColl.Add(tmpModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // If a conversion throws inside the loop, false is returned and the entries added
                // so far remain in DetailColl.
                sReturn = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// 批量调价。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sPrice"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                // All rows of this HItemID get the same HPrice; for example, 6.25 writes
                // HPrice=6.25 on each.
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_UserMaterRelation set HPrice=" + sPrice.ToString() + @"  Where HItemID=" + lngBillKey.ToString());
                // Set before Commit; if Commit throws, the catch overwrites it with the exception
                // text, rolls back and returns false.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }

        }

        /// <summary>
        /// 加载单据特殊工序价格。
        /// </summary>
        /// <param name="sMaterID"></param>
        /// <param name="sProcID"></param>
        /// <returns></returns>
        public double LoadProcPrice(long sMaterID, long sProcID)
        {

            // The default of 0 is also the answer for a null DataSet, no matching row or an
            // exception.
            double Price = 0;

            try
            {
                //查询单价
                DataSet oDs = new DataSet();
                // Today's date in style 120, cut to ten characters (yyyy-mm-dd), is the lower
                // bound, so an HEndDate of today still matches; the material and process IDs
                // narrow the rows further.
                oDs = oCn.RunProcReturn("Select * from Gy_UserMaterRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserMaterRelation");
                if (oDs == null)
                {
                    return 0;
                }

                // Price is replaced on each iteration, so the last row's HPrice is the result: 4
                // then 11 gives 11. The query has no ORDER BY, so the row order is left to the
                // database.
                for (int j = 0; j < oDs.Tables[0].Rows.Count; j++)
                {
                    Price = ClsPub.isDoule(oDs.Tables[0].Rows[j]["HPrice"]);
                }
                return Price;

            }
            catch (Exception)
            {
                // Any exception is discarded, and 0 is returned with no message.
                return 0;
            }

        }

    }
}
