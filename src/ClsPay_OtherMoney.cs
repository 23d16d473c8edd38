/*
 * Saves and reloads a flat list of amount rows in the single table Pay_OtherMoney, where all rows
 * of one bill share one HInterID. AddBill gets a new ID from ClsPub.CreateBillID and inserts every
 * DetailColl entry under it. ModifyBill calls the base delete methods and then inserts DetailColl
 * again under the given key. Both write methods run inside a transaction that commits at the end
 * or rolls back on any exception. ShowBill reads the rows back into DetailColl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 补扣明细
    /// </summary>
    public class ClsPay_OtherMoney : ClsXt_BaseBill
    {
        /// <summary>
        /// Only HInterID of this header is used in this class. There is no header table, and
        /// ShowBill never fills it.
        /// </summary>
        public ClsPay_OtherMoneyMain omodel = new ClsPay_OtherMoneyMain(); 
        public List<Model.ClsPay_OtherMoneySub> DetailColl = new List<Model.ClsPay_OtherMoneySub>();
        public ClsPay_OtherMoney()
        {
            MvarItemKeySub = "Pay_OtherMoney";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OtherMoney";
            MvarReportTitle = "补扣明细";
            BillType = "99999";
            HBillSubType = "99999";
        }
        ~ClsPay_OtherMoney()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Prepares text for a quoted SQL literal by doubling each single quote, so it's becomes
        /// it''s; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                // Both base calls run after BeginTran and before any insert, so an exception from
                // them or from any insert ends in the same rollback.
                this.DeleteRelation(ref sReturn, lngBillKey);
                this.DeleteBillSub(lngBillKey);
                this.omodel.HInterID = lngBillKey;
                foreach (var m in this.DetailColl)
                {
                    // With HInterID 1001, HItemID 5, HMoney 12, HType A and HRemark it's, the
                    // statement ends in values(1001,5,12,'A','it''s'). Numbers go in unquoted and
                    // text goes through SqlText.
                    this.oCn.RunProc("Insert into Pay_OtherMoney " +
                    " (HInterID,HItemID,HMoney,HType,HRemark) values" +
                    "(" + this.omodel.HInterID.ToString() + "," + m.HItemID.ToString() + "," + m.HMoney.ToString() + ",'" + SqlText(m.HType) + "','" + SqlText(m.HRemark) + "') ");
                }
                sReturn = "修改单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // One ID per call, shared by every inserted row; ModifyBill reuses the caller's
                // key instead.
                this.omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                this.oCn.BeginTran();
                foreach (var m in this.DetailColl)
                {
                    this.oCn.RunProc("Insert into Pay_OtherMoney " +
                    " (HInterID,HItemID,HMoney,HType,HRemark) values" +
                    "(" + this.omodel.HInterID.ToString() + "," + m.HItemID.ToString() + "," + m.HMoney.ToString() + ",'" + SqlText(m.HType) + "','" + SqlText(m.HRemark) + "') ");
                }
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Returns false without touching sReturn when the query gives null or no rows, so the
            // caller keeps its previous message. Otherwise each row becomes one DetailColl entry.
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Pay_OtherMoney Where HInterID=" + lngBillKey.ToString(), "Pay_OtherMoney");
                if (ds == null || ds.Tables[0].Rows.Count == 0) { return false; }
                #region //子表
                // Cleared only after matching rows were found, so a miss keeps the old list.
                this.DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsPay_OtherMoneySub pSub = new ClsPay_OtherMoneySub();
                    pSub.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    pSub.HItemID = ClsPub.isLong(ds.Tables[0].Rows[i]["HItemID"]);
                    pSub.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    pSub.HType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HType"]);
                    pSub.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HRemark"]);
                    this.DetailColl.Add(pSub);
                }
                sReturn = "显示单据成功！";
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                // The ref parameter carries the message back to the caller before the exception is
                // rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }
        
    }

}
