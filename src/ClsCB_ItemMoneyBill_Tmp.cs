/*
 * Maintains single rows of CB_ItemMoneyBill_Tmp, the expense-bill detail record table, which are
 * keyed by HItemID and grouped by year, period and HBillSubType. omodel carries one record:
 * AddBill inserts it, ModifyBill rewrites it by HItemID, ShowBill reloads it, and DeleteBill
 * clears a whole year, period and subtype group. The three writing methods each open a transaction
 * on oCn, commit on success, and on failure roll back, store the message in sReturn and rethrow.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsCB_ItemMoneyBill_Tmp : ClsXt_BaseBill
    {
        /// <summary>
        /// The one record being added, changed or shown. ShowBill overwrites its fields, and
        /// AddBill resets its HInterID to 0.
        /// </summary>
        public Model.CB_ItemMoneyBill_TmpMain omodel = new Model.CB_ItemMoneyBill_TmpMain();

        public ClsCB_ItemMoneyBill_Tmp()
        {
            // MvarItemKey and MvarItemKeySub both name CB_ItemMoneyBill_Tmp, since this class has
            // no separate header table. BillType is the value AddBill writes into HBillType.
            MvarItemKeySub = "CB_ItemMoneyBill_Tmp";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "CB_ItemMoneyBill_Tmp";
            MvarReportTitle = "费用单明细记录";
            BillType = "18020";
        }

        ~ClsCB_ItemMoneyBill_Tmp()
        {

        }

        /// <summary>
        /// Doubles single quotes for quoted SQL literals and turns null into an empty string, so a
        /// remark It's becomes It''s.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 修改单据
        /// <summary>
        /// 修改一张单据
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The update and the DeleteRelation call both run between BeginTran and Commit. A
                // failure in either reaches the catch block, which rolls back.
                oCn.BeginTran();

                // Every editable column is rewritten from omodel, so any field left at its default
                // on omodel replaces the stored value. Dates pass through ToShortDateString, which
                // follows the current culture and drops the time. HUpDater and HUpDateDate come
                // from omodel rather than being stamped here.
                oCn.RunProc("UpDate CB_ItemMoneyBill_Tmp set  " +
                    "HRoomID=" + omodel.HRoomID.ToString() +
                    ",HItMoneyID=" + omodel.HItMoneyID.ToString() +

                   ",HDate='" + omodel.HDate.ToShortDateString() + "'" +
                   ",HBeginDate='" + omodel.HBeginDate.ToShortDateString() + "'" +
                    ",HEndDate='" + omodel.HEndDate.ToShortDateString() + "'" +
                    ",HQty=" + omodel.HQty.ToString() +
                    ",HPrice=" + omodel.HPrice.ToString() +
                    ",HMoney=" + omodel.HMoney.ToString() +
                    ",HWaster=" + omodel.HWaster.ToString() +
                    ",HBeginBalance=" + omodel.HBeginBalance.ToString() +
                    ",HEndBalance=" + omodel.HEndBalance.ToString() +
                    ",HTimes=" + omodel.HTimes.ToString() +
                    ",HRelationQty=" + omodel.HRelationQty.ToString() +
                    ",HRelationMoney=" + omodel.HRelationMoney.ToString() +

                    ",HUpDater='" + SqlStr(omodel.HUpDater) + "'" +
                    ",HUpDateDate='" + SqlStr(omodel.HUpDateDate) + "'" +

                    ",HExplanation='" + SqlStr(omodel.HExplanation) + "'" +
                    ",HRemark='" + SqlStr(omodel.HRemark) + "'" +

                    " where HItemID=" + lngBillKey.ToString());

                // Runs with the same key after the update. sReturn is overwritten right
                // afterwards, so any message it leaves does not reach the caller on success.
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }
        #endregion

        #region  删除无效的数据
        /// <summary>
        /// 删除
        /// </summary>
        public bool DeleteBill(long lngBillKey, long HYear,long HPeriod ,string  HBillSubType, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Removes every row of the given year, period and subtype in one statement. Zero
                // matching rows still returns true.
                oCn.RunProc("Delete From CB_ItemMoneyBill_Tmp where HYear=" + HYear.ToString() + " and HPeriod=" + HPeriod.ToString() + " and HBillSubType='" + SqlStr(HBillSubType) + "'");
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        } 
        #endregion
        
        #region 新增临时表单据记录
        public override bool AddBill(ref string sReturn)
        {

             

            try
            {
                // Forced to 0, so every added record is stored with HInterID 0; ShowBill and
                // ModifyBill locate records by HItemID instead.
                omodel.HInterID = 0;
                oCn.BeginTran();

                // HBillType comes from BillType, HMaker from the current user name and HMakedate
                // from the server's getdate(). HItemID is not in the column list.
                oCn.RunProc("Insert Into CB_ItemMoneyBill_Tmp (" +
                    "HBillType,HInterID" +
                    ",HDate,HBeginDate,HEndDate,HYear,HPeriod,HBillSubType,HMaker,HMakedate" +
                    ",HRoomID,HItMoneyID,HQty,HPrice,HMoney,HWaster,HBeginBalance,HEndBalance,HTimes,HRelationQty,HRelationMoney" +
                    ",HRemark,HExplanation"  +

                    ")  values('" + SqlStr(BillType) + "'" +
                    "," + omodel.HInterID.ToString() +
                    ",'" + omodel.HDate.ToShortDateString() + "'" +
                    ",'" + omodel.HBeginDate.ToShortDateString() + "'" +
                    ",'" + omodel.HEndDate.ToShortDateString() + "'" +
                    "," + omodel.HYear.ToString() +
                    "," + omodel.HPeriod.ToString() +

                    ",'" + SqlStr(omodel.HBillSubType) + "'" +
                    ",'" + SqlStr(ClsPub.CurUserName) + "',getdate()" +
                   "," + omodel.HRoomID.ToString() +
                    "," + omodel.HItMoneyID.ToString() +
                    "," + omodel.HQty.ToString() +
                    "," + omodel.HPrice.ToString() +
                    "," + omodel.HMoney.ToString() +
                    "," + omodel.HWaster.ToString() +
                    "," + omodel.HBeginBalance.ToString() +
                    "," + omodel.HEndBalance.ToString() +
                    "," + omodel.HTimes.ToString() +
                    "," + omodel.HRelationQty.ToString() +
                    "," + omodel.HRelationMoney.ToString() +
                     ",'" + SqlStr(omodel.HRemark) + "'" +
                    ",'" + SqlStr(omodel.HExplanation) + "'" +
                      ") ");


                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }
        #endregion


        #region 显示单据
        /// <summary>
        /// 显示一张单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oData;
                // No matching HItemID sets the not-found message and returns false, leaving omodel
                // unchanged.
                oData = oCn.RunProcReturn("Select * from CB_ItemMoneyBill_Tmp Where HItemID=" + lngBillKey.ToString(), "CB_ItemMoneyBill_Tmp");
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HItemID = ClsPub.isLong(oData.Tables[0].Rows[0]["HItemID"]);
                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                // These three dates use Convert.ToDateTime, so a DBNull in any of them raises an
                // exception that the catch block rethrows after copying its message into sReturn.
                omodel.HDate = Convert.ToDateTime(oData.Tables[0].Rows[0]["HDate"]);
                omodel.HRemark = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HRemark"]);
                omodel.HBillSubType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HExplanation = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HBeginDate =Convert.ToDateTime(oData.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = Convert.ToDateTime(oData.Tables[0].Rows[0]["HEndDate"]);
                omodel.HItMoneyID = ClsPub.isLong(oData.Tables[0].Rows[0]["HItMoneyID"]);
                omodel.HRoomID = ClsPub.isLong(oData.Tables[0].Rows[0]["HRoomID"]);
                // Numeric columns go through ClsPub.isDoule, while the audit, close and delete
                // stamps are kept as trimmed strings.
                omodel.HQty = ClsPub.isDoule(oData.Tables[0].Rows[0]["HQty"]);
                omodel.HPrice = ClsPub.isDoule(oData.Tables[0].Rows[0]["HPrice"]);
                omodel.HMoney = ClsPub.isDoule(oData.Tables[0].Rows[0]["HMoney"]);
                omodel.HWaster = ClsPub.isDoule(oData.Tables[0].Rows[0]["HWaster"]);
                omodel.HBeginBalance = ClsPub.isDoule(oData.Tables[0].Rows[0]["HBeginBalance"]);
                omodel.HEndBalance = ClsPub.isDoule(oData.Tables[0].Rows[0]["HEndBalance"]);
                omodel.HTimes = ClsPub.isDoule(oData.Tables[0].Rows[0]["HTimes"]);
                omodel.HRelationQty = ClsPub.isDoule(oData.Tables[0].Rows[0]["HRelationQty"]);
                omodel.HRelationMoney = ClsPub.isDoule(oData.Tables[0].Rows[0]["HRelationMoney"]);
                omodel.HMaker = oData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
              
                omodel.HBackDate = oData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HUpDateDate = oData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = oData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                  omodel.HCloseDate = oData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
              
                omodel.HDeleteDate = oData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

               
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion
 

    }
}
