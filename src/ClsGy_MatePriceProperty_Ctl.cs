/*
 * Stores and reads purchase price rows of table Gy_MatePriceProperty through oCn. Each row holds
 * material, unit, quantity range, currency, type, price, validity dates and maker. DetailColl is
 * the in-memory set of rows for one record. ShowBill clears DetailColl and refills it from the
 * rows whose HItemID matches the key, turning dates into short-date strings. AddNew and ModifyByID
 * write those strings back unchanged. CheckBill and AbandonCheck set or clear the checker fields,
 * BatchModifyBill sets one price for a whole record, and GetMatePriceBySup asks a stored procedure
 * for a material and supplier price.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using System.Data;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsGy_MatePriceProperty_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection helper shared by all methods; transactions opened in the write methods live
        /// on this instance.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Rows of the current record. In this model the dates, including HMakeDate, are held as
        /// strings.
        /// </summary>
        public List<ClsGy_MatePriceProperty_Model> DetailColl = new List<ClsGy_MatePriceProperty_Model>();
        public string HOldNumber;
        public ClsGy_MatePriceProperty_Ctl()
            : base()
        {
            // Table name given to the base class.
            this.MvarItemKey = "Gy_MatePriceProperty";
            this.MvarReportTitle = "采购价格资料设置";
        }
        /// <summary>
        /// Doubles single quotes so a value can be placed in a '...' literal, for example a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        //放弃审核
        public Boolean AbandonCheck(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                // Clears the checker and check date of the record; errors come back as false with
                // the message in sReturn.
                oCn.RunProc(" Update Gy_MatePriceProperty set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        //审核单据
        public Boolean CheckBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                // Besides stamping the checker and server date, this sets HUsed to 0 on every row
                // of the record.
                oCn.RunProc(" Update Gy_MatePriceProperty set HUsed=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        //新增
        public override Boolean AddNew()
        {
            try
            {
                oCn.BeginTran();
                foreach (ClsGy_MatePriceProperty_Model detail in DetailColl)
                {
                    // Dates and maker come from the entry itself as quoted strings, so they are
                    // stored as the caller set them. Quantities, price and IDs are written
                    // unquoted, and HUsed becomes 1 or 0.
                    oCn.RunProc("Insert into Gy_MatePriceProperty  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" + detail.HInterID + "," + detail.HEntryID + "," + detail.HMaterID + "," + detail.HRelationID + "," + detail.HUnitID + "," + detail.HBeginQty + "," + detail.HEndQty + "," + detail.HCurID + ",'" + SqlText(detail.HType) + "'," + detail.HPrice + ",'" + SqlText(detail.HBeginDate) + "','" + SqlText(detail.HEndDate) + "'," + Convert.ToString(detail.HUsed ? 1 : 0) + ",'" + SqlText(detail.HRemark) + "','" + SqlText(detail.HMaker) + "','" + SqlText(detail.HMakeDate) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Undoes this call's inserts and rethrows the exception to the caller.
                oCn.RollBack();
                throw Err;
            }
        }
        //修改
        public override Boolean ModifyByID(Int64 sItemID)
        {
            try
            {
                // No empty-list check: with an empty DetailColl the record is deleted and nothing
                // is inserted.
                oCn.BeginTran();
                // Old rows are removed first, then each entry is inserted with the same column
                // list as AddNew.
                base.DeleteByID(sItemID);
                foreach (ClsGy_MatePriceProperty_Model detail in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_MatePriceProperty  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" + detail.HInterID + "," + detail.HEntryID + "," + detail.HMaterID + "," + detail.HRelationID + "," + detail.HUnitID + "," + detail.HBeginQty + "," + detail.HEndQty + "," + detail.HCurID + ",'" + SqlText(detail.HType) + "'," + detail.HPrice + ",'" + SqlText(detail.HBeginDate) + "','" + SqlText(detail.HEndDate) + "'," + Convert.ToString(detail.HUsed ? 1 : 0) + ",'" + SqlText(detail.HRemark) + "','" + SqlText(detail.HMaker) + "','" + SqlText(detail.HMakeDate) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }
        //显示单据
        public Boolean ShowBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                DataSet Ds = new DataSet();
                Ds = oCn.RunProcReturn("Select * from Gy_MatePriceProperty Where HitemID=" + lngBillKey.ToString(), "Gy_MatePriceProperty");
                // Cleared first so rows of a previously shown record do not stay in the list.
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MatePriceProperty_Model omodel = new ClsGy_MatePriceProperty_Model();
                    // Each column goes through ToString before conversion, so a DBNull cell is
                    // passed on as an empty string.
                    omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HInterID"].ToString());
                    omodel.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodel.HRelationID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HRelationID"].ToString());
                    // HRemark and HChecker are trimmed, while HType and HMaker are copied as
                    // returned.
                    omodel.HRemark = Ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HBeginQty = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HBeginQty"].ToString());
                    omodel.HEndQty = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HEndQty"].ToString());
                    omodel.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HUnitID"].ToString());
                    omodel.HPrice = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HPrice"].ToString());
                    omodel.HCurID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HCurID"].ToString());
                    omodel.HType = Ds.Tables[0].Rows[i]["HType"].ToString();
                    omodel.HMaker = Ds.Tables[0].Rows[i]["HMaker"].ToString();
                    // Dates are turned back into short-date strings so the model round-trips
                    // through AddNew and ModifyByID, which quote these strings directly.
                    omodel.HMakeDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HMakeDate"]).ToShortDateString();
                    omodel.HBeginDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HBeginDate"]).ToShortDateString();
                    omodel.HEndDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HEndDate"]).ToShortDateString();
                    omodel.HChecker = Ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCheckDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HCheckDate"]).ToShortDateString();


                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        public Boolean BatchModifyBill(Int64 lngBillKey, Double sPrice, ref String sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Sets one price on every row of the record. A failure rolls back, puts the
                // message in sReturn and returns false.
                oCn.RunProc(" Update Gy_MatePriceProperty set HPrice=" + sPrice + "  Where HItemID=" + lngBillKey.ToString());

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                return false;
            }
        }
        public double GetMatePriceBySup(long HMaterID, long HSupID)
        {
            try
            {

                // Both IDs are passed as the procedure's two arguments, material first, then
                // supplier.
                string sql = "exec  h_p_Gy_GetMatePrice_Sup " + HMaterID + "," + HSupID;
                // The result table is named gy_czygl in the returned DataSet; the price is read
                // from its first table below.
                DataSet Ds = oCn.RunProcReturn(sql, "gy_czygl");

                // Only the first row is read. If the procedure returns no rows, the indexer throws
                // and the catch returns 0.
                double d = ClsPub.isDoule(Ds.Tables[0].Rows[0]["单价"]);
                return d;
            }
            catch (Exception)
            {
                // Any error, including an empty result, gives 0, which callers cannot tell apart
                // from a real zero price.
                return 0;
            }
        }
         
    }
}
