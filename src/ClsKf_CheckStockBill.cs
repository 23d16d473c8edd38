/*
 * Reads one stock-take bill, its header and its lines, into memory, and looks up the current stock
 * for a material in a warehouse. ShowBill loads the header row by HInterID into omodel, then loads
 * every matching line row into DetailColl, so after a true return the two together describe the
 * bill. The constructor fixes the table names and bill type used by the base class.
 * Get_ICInventoryQty does not depend on the bill state and reports its result through ref
 * parameters instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 盘点单数据库处理类
    /// </summary>
    public class ClsKf_CheckStockBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill; its fields are overwritten in place rather
        /// than replaced with a new instance.
        /// </summary>
        public Model.ClsKf_CheckStockBillMain omodel = new Model.ClsKf_CheckStockBillMain();
        /// <summary>
        /// Lines of the bill last loaded by ShowBill, in the order the query returns them; the list
        /// is cleared and refilled on each successful header load.
        /// </summary>
        public List<Model.ClsKf_CheckStockBillSub> DetailColl = new List<Model.ClsKf_CheckStockBillSub>();

        public ClsKf_CheckStockBill()
        {
            // ShowBill writes the header and line table names as literals in its queries, so
            // changing these keys does not redirect ShowBill.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "盘点单";
            BillType = "1208";
            HBillSubType = "1208";
        }

        /// <summary>
        /// The finalizer only drops the reference to the line list.
        /// </summary>
        ~ClsKf_CheckStockBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            System.Data.DataSet ds;
            System.Data.DataSet ds2;
            try
            {
                // Header lookup by the numeric HInterID, e.g. key 1001 gives ...Where
                // HInterID=1001.
                ds = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");

                if (ds.Tables[0].Rows.Count == 0)
                {
                    // On this early return, DetailColl and omodel still hold the previous bill's
                    // data, because neither is cleared before the header is found.
                    sReturn = "单据未找到！";
                    return false;
                }

                //gy_Bill信息
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate goes through Convert.ToDateTime on its string form, so an empty or
                // unparseable value throws and the bill does not load.
                omodel.HDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"].ToString());
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"].ToString());
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"].ToString());
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"].ToString());
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"].ToString());

                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"].ToString());
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"].ToString());
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"].ToString());

                // This is a direct cast, so the column must hold a non-null bit value or the cast
                // throws.
                omodel.HRedBlueFlag = ((bool)ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"].ToString());

                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates stay as trimmed strings, so a null column becomes an empty string
                // rather than a date.
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // Lines use the same key, and a bill with no lines still returns true with an
                // empty DetailColl.
                ds2 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                // Clearing the list only after the header has loaded keeps lines from different
                // bills from mixing.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_CheckStockBillSub oSub = new Model.ClsKf_CheckStockBillSub();
                    oSub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"].ToString());
                    oSub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"].ToString());
                    oSub.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"].ToString());
                    oSub.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"].ToString());
                    oSub.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"].ToString());
                    oSub.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"].ToString());
                    oSub.HSecUnitRate = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSecUnitRate"].ToString());
                    oSub.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"].ToString());
                    oSub.HSCWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCWHID"].ToString());
                    oSub.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSub.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"].ToString());
                    oSub.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"].ToString());
                    oSub.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"].ToString());
                    oSub.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"].ToString());
                    oSub.HCloseMan = ds2.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    // HCloseType passes the raw cell to ClsPub.isBool, while the fields around it
                    // are converted to strings first.
                    oSub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oSub.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oSub.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HSeOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderInterID"].ToString());
                    oSub.HSeOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderEntryID"].ToString());
                    oSub.HSeOrderBillNo = ds2.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    oSub.HPOOrderBillNo = ds2.Tables[0].Rows[i]["HPOOrderBillNo"].ToString().Trim();
                    oSub.HPOOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderInterID"].ToString());
                    oSub.HPOOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderEntryID"].ToString());
                    oSub.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"].ToString());
                    oSub.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    DetailColl.Add(oSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored in sReturn before the rethrow, so a caller that catches
                // the exception can also read it from sReturn.
                sReturn = e.Message;
                throw e;
            }
        }

        /// <summary>
        /// 取得库存量
        /// </summary>
        /// <returns>实例</returns>
        public bool Get_ICInventoryQty(Int64 HMaterID, Int64 HWhID, ref string sQty, ref string sReturn)
        {
            try
            {
                // Runs a stored procedure with both IDs as numeric arguments, e.g. material 15 and
                // warehouse 3 give exec h_p_Kf_Get_ICInventoryQty 15,3.
                System.Data.DataSet ds = oCn.RunProcReturn("exec h_p_Kf_Get_ICInventoryQty " + HMaterID.ToString() + "," + HWhID.ToString(), "xt_xtgnb");

                if (ds.Tables[0].Rows.Count == 0)
                {
                    // No row gives "0" and false with sReturn left untouched, while an error below
                    // also gives "0" and false but sets sReturn, so callers tell the two cases
                    // apart by sReturn.
                    sQty = "0";
                    return false;
                }
                else
                {
                    // The quantity is the first column of the first row, returned as text for the
                    // caller to convert.
                    sQty = ClsPub.isStrNull(ds.Tables[0].Rows[0][0]);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Exceptions are not rethrown here, unlike in ShowBill; the failure shows only
                // through the return value, sQty and sReturn.
                sReturn = e.Message;
                sQty = "0";
                return false;
            }
        }
    }
}
