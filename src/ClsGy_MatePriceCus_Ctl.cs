/*
 * Keeps the detail rows of one Gy_MatePriceCus price record in DetailColl and moves them between
 * that list and the table. ShowBill fills DetailColl from the rows that match an HItemID. AddNew
 * inserts every entry of the list, and ModifyByID calls DeleteByID before inserting the list
 * again; both run inside a transaction on oCn. CheckBill and AbandonCheck set or clear the checker
 * columns, and BatchModifyBill sets one price on every row of a record. GetMatePriceByCus reads a
 * single price through a stored procedure.
 */
using System;
using System.Data;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;
using Model;
using System.Collections.Generic;
using DBUtility;
namespace DAL
{
    public class ClsGy_MatePriceCus_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Shared state of the class: ShowBill clears and refills it, while AddNew and ModifyByID
        /// write each entry as one table row, in list order.
        /// </summary>
        public List<ClsGy_MatePriceCus_Model> DetailColl = new List<ClsGy_MatePriceCus_Model>();
        public string HOldNumber;
        public ClsGy_MatePriceCus_Ctl()
        {
            MvarItemKey = "Gy_MatePriceCus";
            MvarReportTitle = "销售价格资料设置";
        }
        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in the built SQL, e.g.
        /// O'Brien becomes O''Brien; null becomes an empty string, so a null HType, HRemark or
        /// HMaker is stored as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Clears the checker name and date on every row of the record without a
                // transaction; sReturn is emptied only on success.
                oCn.RunProc(" Update Gy_MatePriceCus set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // HUsed is reset to 0 together with the check stamp, which uses the quote-escaped
                // current user name and the date from ClsPub.GetServerDate(-1).
                oCn.RunProc(" Update Gy_MatePriceCus set HUsed=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // An empty DetailColl still begins and commits the transaction and returns true
                // without inserting anything.
                foreach (ClsGy_MatePriceCus_Model omodel in DetailColl)
                {
                    // Booleans are written as 1 or 0 and text goes through SqlText; numbers and
                    // dates go in through ToString(), so their SQL text follows the current
                    // culture's formatting.
                    oCn.RunProc(
              "Insert into Gy_MatePriceCus " +
              " (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed," +
              "HRemark,HMaker,HMakeDate) values(" +
              omodel.HInterID.ToString() + "," + omodel.HEntryID.ToString() + "," + omodel.HMaterID.ToString() + "," + omodel.HRelationID.ToString() + "," + omodel.HUnitID.ToString()
              + "," + omodel.HBeginQty.ToString() + "," + omodel.HEndQty.ToString() + "," + omodel.HCurID.ToString() + ",'" + SqlText(omodel.HType) + "'," + omodel.HPrice.ToString() + ",'" + omodel.HBeginDate.ToString()
              + "','" + omodel.HEndDate.ToString() + "'," + Convert.ToString((omodel.HUsed == true ? 1 : 0))
              + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "','" + omodel.HMakeDate.ToString() + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing insert rolls back the whole batch, and the exception is rethrown
                // rather than reported through the return value.
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // DeleteByID runs for sItemID before every DetailColl entry is inserted again, so
                // the list must hold all rows of the record, not only the changed ones.
                DeleteByID(sItemID);
                foreach (ClsGy_MatePriceCus_Model omodel in DetailColl)
                {
                    oCn.RunProc(
              "Insert into Gy_MatePriceCus " +
              " (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed," +
              "HRemark,HMaker,HMakeDate) values(" +
              omodel.HInterID.ToString() + "," + omodel.HEntryID.ToString() + "," + omodel.HMaterID.ToString() + "," + omodel.HRelationID.ToString() + "," + omodel.HUnitID.ToString()
              + "," + omodel.HBeginQty.ToString() + "," + omodel.HEndQty.ToString() + "," + omodel.HCurID.ToString() + ",'" + SqlText(omodel.HType) + "'," + omodel.HPrice.ToString() + ",'" + omodel.HBeginDate.ToString()
              + "','" + omodel.HEndDate.ToString() + "'," + Convert.ToString((omodel.HUsed == true ? 1 : 0))
              + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "','" + omodel.HMakeDate.ToString() + "') ");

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
        public bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs = new DataSet();
                // The query can return zero rows, in which case DetailColl ends empty and the
                // method still reports success.
                oDs = oCn.RunProcReturn("Select * from Gy_MatePriceCus Where HitemID=" + lngBillKey.ToString(), "Gy_MatePriceCus");
                // The list is cleared only after the query returns, so a failed query leaves the
                // previous contents; a conversion failure part-way leaves it partly filled.
                DetailColl.Clear();
                for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MatePriceCus_Model omodel = new ClsGy_MatePriceCus_Model();
                    omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HInterID"].ToString());
                    omodel.HEntryID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodel.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodel.HRelationID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HRelationID"].ToString());
                    omodel.HRemark = oDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HBeginQty = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HBeginQty"].ToString());
                    omodel.HEndQty = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HEndQty"].ToString());
                    omodel.HUnitID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HUnitID"].ToString());
                    omodel.HPrice = ClsPub.isDoule(oDs.Tables[0].Rows[i]["HPrice"].ToString());
                    omodel.HCurID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HCurID"].ToString());
                    omodel.HType = oDs.Tables[0].Rows[i]["HType"].ToString();
                    omodel.HMaker = oDs.Tables[0].Rows[i]["HMaker"].ToString();
                    omodel.HMakeDate = ClsPub.isDate(oDs.Tables[0].Rows[i]["HMakeDate"]);
                    omodel.HBeginDate = ClsPub.isDate(oDs.Tables[0].Rows[i]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(oDs.Tables[0].Rows[i]["HEndDate"]);
                    omodel.HChecker = oDs.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCheckDate = ClsPub.isDate(oDs.Tables[0].Rows[i]["HCheckDate"]);
                   
                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        public bool BatchModifyBill(Int64 lngBillKey,double sPrice ,ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Every row of the record gets the same price, e.g. key 15 with 9.5 sets
                // HPrice=9.5 on all rows whose HItemID is 15.
                oCn.RunProc(" Update Gy_MatePriceCus set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());
                // The success text is set before Commit; if Commit throws, the catch replaces it
                // with the exception message.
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
        /// 取物料客户价格 HCusID 为往来单位ID
        /// </summary>
        public double GetMatePriceByCus(Int64 HMaterID,Int64 HCusID)
        {
            try
            {
                DataSet oDs = new DataSet();
                // The procedure receives the material ID and then the customer ID; only column 单价
                // of the first row of the first table is used.
                oDs = oCn.RunProcReturn("exec  h_p_Gy_GetMatePrice_Cus " + HMaterID.ToString() + "," + HCusID.ToString(), "gy_czygl");
                double Mprice = ClsPub.isDoule(oDs.Tables[0].Rows[0]["单价"]);
                return Mprice;
            }
            catch (Exception)
            {
                // Any failure, including a result with no rows, yields 0, so a caller cannot tell
                // a zero price from a missing one.
                return 0;
            }
        }
    }
}
