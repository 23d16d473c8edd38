/*
 * Loads one bill: ShowBill reads the main row from OF_MateMoveEmpBillMain into omodel. It then
 * reads every detail row with the same HInterID from OF_MateMoveEmpBillSub into DetailColl, one
 * ClsOF_MateMoveEmpBillSub per row in HEntryID order. The constructor points the inherited bill
 * keys at these two tables and sets the bill type and title. ShowBill is the only method this
 * class overrides. It opens no transaction, returns false when the main row is missing, and
 * rethrows other exceptions after storing their message in sReturn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using Model;

namespace DAL
{
    /// <summary>
    /// Works through the inherited oCn connection and bill keys; only the display path is defined
    /// here.
    /// </summary>
    public class ClsOF_MateMoveEmpBill : DBUtility.ClsXt_BaseBill
    {
        //单据主表类
        public ClsOF_MateMoveEmpBillMain omodel = new ClsOF_MateMoveEmpBillMain();
        /// <summary>
        /// Detail rows of the last bill shown, in HEntryID order; ShowBill clears and refills it.
        /// </summary>
        public List<ClsOF_MateMoveEmpBillSub> DetailColl = new List<ClsOF_MateMoveEmpBillSub>();

        /// <summary>
        /// Sets the detail and main table names, leaves the second to fourth detail keys empty, and
        /// gives the bill its title, type and sub-type.
        /// </summary>
        public ClsOF_MateMoveEmpBill()
        {
            MvarItemKeySub = "OF_MateMoveEmpBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OF_MateMoveEmpBillMain";
            MvarReportTitle = "物品移交单";
            BillType = "7805";
            HBillSubType = "7805";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsOF_MateMoveEmpBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Fills omodel from the main row and DetailColl from the detail rows of the bill whose
        /// HInterID equals lngBillKey.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                #region 显示主表资料
                DataSet ds = oCn.RunProcReturn("Select * from OF_MateMoveEmpBillMain Where HInterID=" + lngBillKey.ToString(), "OF_MateMoveEmpBillMain");
                // For an unknown key the method returns before the detail query, so omodel and
                // DetailColl still hold the previously shown bill.
                if (ds.Tables[0].Rows.Count == 0) //没有找到单据
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //初始化值
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Columns specific to this bill type; HRedBlueFlag is read as a boolean through
                // ClsPub.isBool.
                omodel.HOldDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOldDeptID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                #endregion

                #region 显示单据明细表
                // Sorting by HEntryID keeps DetailColl in entry order; a bill with no detail rows
                // ends with DetailColl empty.
                DataSet ds2 = oCn.RunProcReturn("Select * from OF_MateMoveEmpBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_MateMoveEmpBillSub");

                // Cleared before the loop so showing a second bill does not append its rows to the
                // first bill's rows.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsOF_MateMoveEmpBillSub odetail = new ClsOF_MateMoveEmpBillSub();
                    //初始化值
                    odetail.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    odetail.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    odetail.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    odetail.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);

                    // Source type, source bill number and remark use ToString().Trim(), which
                    // gives an empty string for a database null; the other detail columns go
                    // through the ClsPub converters.
                    odetail.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    odetail.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    odetail.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    odetail.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    odetail.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    odetail.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    odetail.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    odetail.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    odetail.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    odetail.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    odetail.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    odetail.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    odetail.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    odetail.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    // Each row gets its own detail object, so entries in DetailColl never share
                    // state.
                    DetailColl.Add(odetail);
                }//end for2
                #endregion

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored and the exception rethrown; a failure during the detail
                // loop leaves DetailColl partly filled.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
