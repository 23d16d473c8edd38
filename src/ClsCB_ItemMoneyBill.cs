/*
 * Loads and works on an expense bill (费用单). The bill has one header row in CB_ItemMoneyBillMain
 * and detail rows in CB_ItemMoneyBillSub, and the class also runs lookups against complaint,
 * return-notice and inventory views. ShowBill fills omodel and DetailColl from the database.
 * DeleteRelation and AddNewRelation then branch on omodel.HMainSourceBillType, so they act on
 * whatever header was last loaded or set. Text values go into the concatenated SQL through SqlStr,
 * and each lookup method reads only the first row it gets back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility; 
using Pub_Class;
 
namespace DAL
{

     public class ClsCB_ItemMoneyBill : ClsXt_BaseBill
     {
        /// <summary>
        /// Header of the current bill. ShowBill overwrites its fields, and the two relation methods
        /// read HMainSourceBillType from it.
        /// </summary>
        public Model.ClsCB_ItemMoneyBillMain omodel = new Model.ClsCB_ItemMoneyBillMain();
        /// <summary>
        /// Detail lines of the current bill, rebuilt by ShowBill in HEntryID order.
        /// </summary>
        public  System.Collections.Generic.List<Model.ClsCB_ItemMoneyBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsCB_ItemMoneyBillSub>();

        public ClsCB_ItemMoneyBill()
        {
            // The detail table named here and the header table named in MvarItemKey below are the
            // two tables ShowBill queries; the three extra sub keys are left empty.
            MvarItemKeySub  = "CB_ItemMoneyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "CB_ItemMoneyBillMain";
            MvarReportTitle = "费用单";
            BillType =  "1205";
            HBillSubType = "1205";//用于明细单据中判断是哪张的明细单
       }

        ~ClsCB_ItemMoneyBill()
        {
            DetailColl =null; 
        }

        /// <summary>
        /// Prepares a text value for a quoted SQL literal by doubling each single quote, so O'K is
        /// sent as 'O''K'. A null value becomes an empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 删除单据源单关联关系
        /// <summary>
        /// 删除单据源单关联关系
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                // A delivery-notice source (发货通知单) and a return-notice source (退货通知单) each run
                // their own removal procedure with the bill key. Any other source type, including
                // an empty one, does nothing, and sReturn is never changed here.
                switch (omodel.HMainSourceBillType)
                {
                    case "发货通知单":
                        oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Del " + lngBillKey.ToString());
                        break;
                    case "退货通知单":
                        oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Back_Del " + lngBillKey.ToString());
                        break;
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion

        #region 新单修改关联关系
        /// <summary>
        /// 新单修改关联关系
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {

            try
            {
                // Same branching as DeleteRelation but with the _Add procedures: the same two
                // source types and the same key, with no action for other types.
                switch (omodel.HMainSourceBillType)
                {
                    case "发货通知单":
                        oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Add " + lngBillKey.ToString());
                        break;
                    case "退货通知单":
                        oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Back_Add " + lngBillKey.ToString());
                        break;
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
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
                // The header is looked up by HInterID. If no row comes back, the not-found message
                // is set and false is returned, leaving omodel and DetailColl as they were.
                oData = oCn.RunProcReturn("Select * from CB_ItemMoneyBillMain Where HInterID=" + lngBillKey.ToString(), "CB_ItemMoneyBillMain");
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is read. Audit, close, delete and update stamps are kept as
                // trimmed strings, while HDate, HBeginDate and HEndDate go through ClsPub.isDate.
                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillType"]);
                omodel.HInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(oData.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(oData.Tables[0].Rows[0]["HDeptID"]);
                omodel.HICMOInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HMaterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HMaterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBeginDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HEndDate"]);
                omodel.HFrom = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HFrom"]);
                // This value picks which procedures DeleteRelation and AddNewRelation run, so it
                // has to be loaded or set before either is called on this instance.
                omodel.HMainSourceBillType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMainSourceBillType"]);

                oData = oCn.RunProcReturn("Select * from CB_ItemMoneyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "CB_ItemMoneyBillSub");

                // Cleared first so that lines of a bill shown earlier on this instance are not
                // mixed in with the new ones.
                DetailColl.Clear();
                for (int i = 0; i < oData.Tables[0].Rows.Count; i++)
                {
                    // Each row gets a new model object. Its fields are source-link data (source
                    // IDs, type, number, related quantity and money), close data, and the cost
                    // line itself (material, cost item, department, quantity, price, money, date).
                    Model.ClsCB_ItemMoneyBillSub omodelsub = new Model.ClsCB_ItemMoneyBillSub();
                    
                    omodelsub.HInterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HInterID"]);
                    omodelsub.HEntryID = ClsPub.isLong(oData.Tables[0].Rows[i]["HEntryID"]);
                    omodelsub.HSourceInterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelsub.HSourceEntryID = ClsPub.isLong(oData.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelsub.HSourceBillType = oData.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelsub.HSourceBillNo = oData.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelsub.HRelationQty = ClsPub.isDoule(oData.Tables[0].Rows[i]["HRelationQty"]);
                    omodelsub.HRelationMoney = ClsPub.isDoule(oData.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelsub.HCloseMan = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HCloseMan"]);
                    omodelsub.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[i]["HCloseType"]);
                    omodelsub.HEntryCloseDate = ClsPub.isDate(oData.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelsub.HRemark = oData.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodelsub.HMaterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HMaterID"]);
                    omodelsub.HCostItemID = ClsPub.isLong(oData.Tables[0].Rows[i]["HCostItemID"]);
                    omodelsub.HDeptID = ClsPub.isLong(oData.Tables[0].Rows[i]["HDeptID"]);
                    omodelsub.HQty = ClsPub.isDoule(oData.Tables[0].Rows[i]["HQty"]);
                    omodelsub.HPrice = ClsPub.isDoule(oData.Tables[0].Rows[i]["HPrice"]);
                    omodelsub.HMoney = ClsPub.isDoule(oData.Tables[0].Rows[i]["HMoney"]);
                    omodelsub.HDate = ClsPub.isDate(oData.Tables[0].Rows[i]["HDate"]);

                    DetailColl.Add(omodelsub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // The message is stored in sReturn before rethrowing, so a caller that catches the
                // exception can still read it.
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion

        #region 是否保存
        /// <summary>
        /// Decides whether saving may go ahead for a material and batch by following a complaint
        /// line to its handling bill. It returns false only when the handling bill's HBackType is
        /// 订错退回, and true whenever either lookup finds nothing.
        /// </summary>
        public bool IsSave(long HMaterID, string sBatchNo, ref string sReturn)
        {
            try
            {
                DataSet oData;
                oData = oCn.RunProcReturn("Select * from Crm_CusAppealBillSub Where HMaterID=" + HMaterID.ToString() + " and HBatchNo='" + SqlStr(sBatchNo) + "'", "Crm_CusAppealBillSub");
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "投诉记录单据未找到！";
                    return true;
                }

                DataSet oData2;
                oData2 = oCn.RunProcReturn("Select HBackType from Crm_CusAppealDisposeBillMain Where HSourceInterID=" + ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]).ToString() + " and HSourceEntryID=" + ClsPub.isLong(oData.Tables[0].Rows[0]["HEntryID"]).ToString(), "Crm_CusAppealDisposeBillMain");
                if (oData2.Tables[0].Rows.Count == 0)
                {
                    sReturn = "投诉处理单据未找到！";
                    return true;
                }

                // Column 0 is HBackType, since it is the only column selected.
                if (ClsPub.isStrNull(oData2.Tables[0].Rows[0][0]) == "订错退回")
                {
                    sReturn = "投诉处理单 类型为 订错退回！";
                    return false;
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

        #region 得到客户信息
        /// <summary>
        /// Returns HCusID from the first row whose 单据号 equals sBatchNo, or 0 when nothing matches.
        /// </summary>
        public long Get_CusBySeOutStockBackBillNo(string sBatchNo)
        {
            try
            {
                DataSet oData;
                oData = oCn.RunProcReturn("Select * from h_v_Xs_SeOutStockBackBillList_K3 Where 单据号='" + SqlStr(sBatchNo) + "'", "h_v_Xs_SeOutStockBackBillList_K3");
                if (oData.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }

                long HCusID;
                HCusID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCusID"]);
                return HCusID;
            }
            catch (Exception err)
            {
                throw err;
            }
        } 
        #endregion

        #region 是否在库存中存在这个物料
        /// <summary>
        /// 是否在库存中存在这个物料
        /// </summary>
        public bool  CheckStockQty(long HMaterID, long HWhID,string sBatchNo)
        {
            try
            {
                DataSet oData;
                // Reads on-hand stock (即时库存) for the material, warehouse and batch. The result is
                // true only when a row exists and its value is above zero, so 0 or a negative
                // balance gives false and 2.5 gives true.
                oData = oCn.RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID=" + HMaterID.ToString()+" and HWHID="+HWhID.ToString()+" and 批次='"+SqlStr(sBatchNo)+"'", "h_v_KF_ICInventoryList");
                if (oData.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                if (ClsPub.isDoule(oData.Tables[0].Rows[0][0])<=0)
                {
                    return false ;
                }

                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        } 
        #endregion
        #region 调整数量
        /// <summary>
        /// Hands the split to the stored procedure h_p_CB_ItemMoneyBill_Split. It passes the main
        /// and sub IDs, the bill number, the split quantity, a newly created ID and the current
        /// user name, and returns true whenever the call does not throw.
        /// </summary>
        public bool SplitQty( long HMainID, long HSubID, string HBillNo, double HSplitQty)
        {
            try
            {
                long HItemID;
                // A new ID is requested from ClsPub.CreateBillID on every call, using the BillType
                // set in the constructor. Its message goes into ClsPub.sExeReturnInfo.
                HItemID =ClsPub.CreateBillID(this.BillType, ref  ClsPub.sExeReturnInfo);

                string susername = ClsPub.CurUserName;
                oCn.RunProc("exec h_p_CB_ItemMoneyBill_Split " + HMainID.ToString()+","+HSubID.ToString()+",'"+SqlStr(HBillNo)+"',"+HSplitQty.ToString()+","+HItemID.ToString()+",'"+SqlStr(susername)+"'");
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        } 
        #endregion
     } 
}
