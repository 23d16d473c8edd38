/*
 * Loads one bill from CB_WIPChangeMoneyBillMain, found by HInterID, into the public omodel. It
 * then fills DetailColl with the matching CB_WIPChangeMoneyBillSub rows in HEntryID order. The
 * constructor names both tables and sets the bill type codes held by the base bill class. ShowBill
 * is the only bill operation defined in this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;


namespace DAL
{
    public class ClsCB_WIPChangeMoneyBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header state. A successful ShowBill overwrites each field it maps.
        /// </summary>
        public ClsCB_WIPChangeMoneyBillMain omodel = new ClsCB_WIPChangeMoneyBillMain();
        /// <summary>
        /// Entry rows, replaced as a whole by each successful ShowBill.
        /// </summary>
        public List<ClsCB_WIPChangeMoneyBillSub> DetailColl = new List<ClsCB_WIPChangeMoneyBillSub>();
        #region 构造函数
        public ClsCB_WIPChangeMoneyBill()
        {
            MvarItemKeySub = "CB_WIPChangeMoneyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "CB_WIPChangeMoneyBillMain";
            MvarReportTitle = "CB_WIPChangeMoneyBill";
            BillType = "1824";
            HBillSubType = "1824";
        }
        #region 析构函数
        ~ClsCB_WIPChangeMoneyBill()
        {
            DetailColl = null;
        }
        #endregion
        #endregion


        #region 显示单据-被外部程序调用
        /// <summary>
        /// Returns false with a not-found message when no header row matches, leaving omodel and
        /// DetailColl as they were. Database errors put their message into sReturn and are
        /// rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet sd = oCn.RunProcReturn(@"Select * from CB_WIPChangeMoneyBillMain Where HInterID=" + lngBillKey.ToString() + "", "CB_WIPChangeMoneyBillMain");
                if (sd.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(sd.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = sd.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate must be parseable by Convert.ToDateTime. An empty or null column makes it
                // throw, which the catch below rethrows.
                omodel.HDate = Convert.ToDateTime(sd.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(sd.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(sd.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = sd.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(sd.Tables[0].Rows[0]["HDeptID"].ToString());
                omodel.HCostCenterID = ClsPub.isLong(sd.Tables[0].Rows[0]["HCostCenterID"].ToString());
                omodel.HExplanation = sd.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = sd.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Audit fields stay as trimmed text, so an empty database column yields an empty
                // string rather than a date.
                omodel.HMaker = sd.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = sd.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = sd.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = sd.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = sd.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = sd.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = sd.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = sd.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = sd.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = sd.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                DataSet sd1 = new DataSet();
                sd1 = oCn.RunProcReturn(@"Select * from CB_WIPChangeMoneyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "CB_WIPChangeMoneyBillSub");
                // Cleared before filling so entries of a previously shown bill are dropped. If the
                // bill has no entry rows, DetailColl ends empty and the call still succeeds.
                DetailColl.Clear();
                for (int i = 0; i < sd1.Tables[0].Rows.Count; i++)
                {
                    ClsCB_WIPChangeMoneyBillSub oDet = new ClsCB_WIPChangeMoneyBillSub();
                    oDet.HInterID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HInterID"].ToString());
                    oDet.HEntryID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HEntryID"].ToString());
                    oDet.HCostObjID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HCostObjID"].ToString());
                    oDet.HMaterID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HMaterID"].ToString());
                    oDet.HUnitID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HUnitID"].ToString());
                    oDet.HQty = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HQty"].ToString());
                    oDet.HPrice = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HPrice"].ToString());
                    oDet.HMoney = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HMoney"].ToString());
                    oDet.HBatchNo = sd1.Tables[0].Rows[i]["HBatchNo"].ToString().Trim();
                    oDet.HRemark = sd1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oDet.HCloseMan = sd1.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    // HCloseType goes through ClsPub.isBool rather than a direct cast from the
                    // column.
                    oDet.HCloseType = ClsPub.isBool(sd1.Tables[0].Rows[i]["HCloseType"]);
                    oDet.HSourceInterID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oDet.HSourceEntryID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oDet.HSourceBillType = sd1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDet.HSourceBillNo = sd1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDet.HRelationQty = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HRelationQty"].ToString());
                    oDet.HRelationMoney = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HRelationMoney"].ToString());
                    // Rows arrive sorted by HEntryID, so the list keeps entry order.
                    DetailColl.Add(oDet);
                }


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
