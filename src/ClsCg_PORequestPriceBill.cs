/*
 * Data access for a purchase unit-price change request bill. ShowBill loads a header row from
 * Cg_PORequestPriceBillMain into omodel and its detail rows from Cg_PORequestPriceBillSub into
 * DetailColl. GetNewPrice looks up a price for a supplier and material. Approval and reverse
 * approval are handed to stored procedures, while closing or reopening a detail line is a direct
 * update of one Sub row. Every database call goes through the inherited oCn. Methods taking
 * sReturn put the exception message there and then rethrow, so callers get both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Pub_Class;
using DBUtility;
using System.Data.SqlClient;
using Model;

namespace DAL
{
    /// <summary>
    /// 采购单价变更申请单
    /// </summary>
    public class ClsCg_PORequestPriceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the currently loaded bill. ShowBill overwrites its fields in place, so the
        /// same instance is reused across loads and is not reset when a bill is not found.
        /// </summary>
        public Model.ClsCg_PORequestPriceBillMain omodel = new Model.ClsCg_PORequestPriceBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, one entry per Cg_PORequestPriceBillSub row. ShowBill
        /// clears and refills it.
        /// </summary>
        public List<Model.ClsCg_PORequestPriceBillSub> DetailColl = new List<Model.ClsCg_PORequestPriceBillSub>();
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsCg_PORequestPriceBill()
            : base()
        {
            // Table names the base class works with: the detail table goes in MvarItemKeySub and
            // the header table in MvarItemKey. The extra detail slots are set to empty strings.
            this.MvarItemKeySub = "Cg_PORequestPriceBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Cg_PORequestPriceBillMain";
            MvarReportTitle = "采购单价变更申请单";
            // The same code is assigned to both BillType and HBillSubType.
            this.BillType = "1111";
            this.HBillSubType = "1111";

        }
        #endregion
         #region 析构函数
        ~ClsCg_PORequestPriceBill()
        {
            DetailColl = null;
        }
        #endregion
        /// <summary>
        /// Loads bill lngBillKey by reading the header row matching HInterID into omodel, then
        /// every detail row with the same HInterID into DetailColl. When no header exists it
        /// returns false and leaves both omodel and DetailColl as they were.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oRds;
                // The key is formatted from a long, so the WHERE clause only ever receives digits;
                // for example, key 1024 gives HInterID=1024. Only the first returned row is read
                // below.
                oRds = oCn.RunProcReturn("Select * from Cg_PORequestPriceBillMain Where HInterID=" + lngBillKey.ToString() + "", "Cg_PORequestPriceBillMain");
                if (oRds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and flag columns go through the ClsPub converters. Columns read
                // with ToString().Trim() become an empty string when NULL, because
                // DBNull.ToString() returns an empty string.
                omodel.HYear = ClsPub.isLong(oRds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oRds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oRds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oRds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oRds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oRds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oRds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HSupID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HSupID"]);
                omodel.HRemark = oRds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oRds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oRds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oRds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oRds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oRds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oRds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oRds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oRds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oRds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oRds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oRds.Tables[0].Rows[0]["HCloseType"]);

                omodel.HDeleteDate = oRds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oRds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HEmpID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HUse = ClsPub.isStrNull(oRds.Tables[0].Rows[0]["HUse"]);
                omodel.HExplanation = ClsPub.isStrNull(oRds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oRds.Tables[0].Rows[0]["HInnerBillNo"]);

                omodel.HReason = ClsPub.isStrNull(oRds.Tables[0].Rows[0]["HReason"]);//申请原因


                // The DataSet variable is reused for the detail query; the header values have
                // already been copied out, so the first result is no longer needed.
                oRds = oCn.RunProcReturn("Select * from Cg_PORequestPriceBillSub Where HInterID=" + lngBillKey.ToString() + "", "Cg_PORequestPriceBillSub");
                // Cleared first so repeated calls do not append the previous bill's lines. A bill
                // with no detail rows leaves it empty but still returns true.
                DetailColl.Clear();
                for (int j = 0; j < oRds.Tables[0].Rows.Count; j++)
                {
                    Model.ClsCg_PORequestPriceBillSub oModel_Temp = new Model.ClsCg_PORequestPriceBillSub();
                    oModel_Temp.HInterID = ClsPub.isLong(oRds.Tables[0].Rows[j]["HInterID"]);
                    oModel_Temp.HEntryID = ClsPub.isLong(oRds.Tables[0].Rows[j]["HEntryID"]);
                    oModel_Temp.HSourceInterID = ClsPub.isLong(oRds.Tables[0].Rows[j]["HSourceInterID"]);
                    oModel_Temp.HSourceEntryID = ClsPub.isLong(oRds.Tables[0].Rows[j]["HSourceEntryID"]);
                    oModel_Temp.HSourceBillType = oRds.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    oModel_Temp.HSourceBillNo = oRds.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    oModel_Temp.HRelationQty = ClsPub.isDoule(oRds.Tables[0].Rows[j]["HRelationQty"]);
                    oModel_Temp.HCloseMan = ClsPub.isStrNull(oRds.Tables[0].Rows[j]["HCloseMan"]);
                    oModel_Temp.HCloseType = ClsPub.isBool(oRds.Tables[0].Rows[j]["HCloseType"]);
                    oModel_Temp.HRemark = oRds.Tables[0].Rows[j]["HRemark"].ToString().Trim();

                    oModel_Temp.HMaterID = ClsPub.isLong(oRds.Tables[0].Rows[j]["HMaterID"]);
                    oModel_Temp.HUnitID = ClsPub.isLong(oRds.Tables[0].Rows[j]["HUnitID"]);
                    oModel_Temp.HQty = ClsPub.isDoule(oRds.Tables[0].Rows[j]["HQty"]);
                    oModel_Temp.HOldPrice = ClsPub.isDoule(oRds.Tables[0].Rows[j]["HOldPrice"]);
                    oModel_Temp.HPrice = ClsPub.isDoule(oRds.Tables[0].Rows[j]["HPrice"]);
                    oModel_Temp.HBeginDate = ClsPub.isDate(oRds.Tables[0].Rows[j]["HBeginDate"]);
                    oModel_Temp.HEndDate = ClsPub.isDate(oRds.Tables[0].Rows[j]["HEndDate"]);

                    DetailColl.Add(oModel_Temp);
                    oModel_Temp = null;
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // sReturn is filled before rethrowing, so a caller that catches the exception can
                // still read the message through its ref argument.
                throw ex;
            }
        }

         ///   <summary>
         ///   采购部单价变更 获取新单价
         ///   </summary>
         ///   <param   name="HSupID">供应商ID</param>
         ///   <param   name="HMaterID">物料ID</param>
         ///   <returns></returns>
        public  double GetNewPrice(long HSupID, long HMaterID)
        {
            DataSet oRds;
            // Passes the supplier ID and then the material ID to h_p_K3_POPriceNew; for example,
            // supplier 12 and material 345 run "exec h_p_K3_POPriceNew 12,345". Only the HPrice
            // column of the first returned row is used.
            oRds = oCn.RunProcReturn("exec h_p_K3_POPriceNew " + HSupID.ToString() + "," + HMaterID.ToString() + "", "gy_czygl");
            // An empty result returns 0, so a caller cannot tell a missing price from a stored
            // price of 0.
            if (oRds.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            return ClsPub.isDoule(oRds.Tables[0].Rows[0]["HPrice"]);
        }
        #region 采购部单价变更申请单审核回写K3
        /// <summary>
        /// Approves bill lngBillKey by passing the escaped current user name and the key to a
        /// stored procedure. All the approval work happens inside that procedure, and true is
        /// returned whenever it finishes without an exception.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                
                string HUser = ClsPub.CurUserName;//当前用户名
                string HDate = ClsPub.GetServerDate(-1);//服务器日期
                oCn.RunProc("exec h_p_K3_Cg_PORequestPriceBill_WriteInK3 '" + SqlText(HUser) + "'," + lngBillKey.ToString() + "");
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
           
        }
        #endregion
        //单据行关闭
        public bool EntryClose(long HInterID, long HEntryID, ref string sReturn)
        {
            try
            {
                string HUser = ClsPub.CurUserName;//当前用户名
                // Marks one detail line, selected by both HInterID and HEntryID, as closed by the
                // current user. If no row matches, nothing changes and the method still returns
                // true.
                oCn.RunProc("update Cg_PORequestPriceBillSub set HCloseMan='" + SqlText(HUser) + "',HCloseType=1 where HInterID=" + HInterID.ToString() + " and HEntryID=" + HEntryID.ToString() + "");
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        //单据行取消关闭
        public bool CancelEntryClose(long HInterID, long HEntryID, ref string sReturn)
        {
            try
            {
                // Reverses EntryClose for one line by clearing HCloseMan and setting HCloseType
                // back to 0.
                oCn.RunProc("update Cg_PORequestPriceBillSub set HCloseMan='',HCloseType=0 where HInterID=" + HInterID.ToString() + " and HEntryID=" + HEntryID.ToString() + "");
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #region 采购部单价变更申请单反审核
        public bool BackBill(long HInterID,  ref string sReturn)
        {
            try
            {
                string HUser = ClsPub.CurUserName;//当前用户名
                string HDate= ClsPub.GetServerDate(-1);//服务器日期
                // The stored procedure receives the escaped user name, the bill key and an empty
                // string as its third argument. As with CheckBill, success only means no exception
                // was raised.
                oCn.RunProc("exec h_p_Cg_PORequestPriceBill_Back '" + SqlText(ClsPub.CurUserName) + "'," + HInterID.ToString() + ",''");
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion

        private static string SqlText(string sValue)
        {
            // Prepares a value for a single-quoted SQL literal by doubling each quote, so a'b
            // becomes a''b. A null value becomes an empty string, which writes ''.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
}
