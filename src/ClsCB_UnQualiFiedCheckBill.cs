/*
 * Saves, rewrites and loads a two-level bill: one header row in CB_UnQualiFiedCheckBillMain and
 * its entry rows in CB_UnQualiFiedCheckBillSub, linked by HInterID. The public omodel and
 * DetailColl hold the shared state. Callers fill them before AddBill or ModifyBill, and ShowBill
 * overwrites them from the database. Each write runs in one transaction, so the header and all of
 * its entries commit or roll back together. GetPriceCostByHMaterID stands apart and only reads two
 * cost totals from a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;


namespace DAL
{
    public class ClsCB_UnQualiFiedCheckBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header values for the bill. AddBill also writes the newly created bill ID back into
        /// HInterID.
        /// </summary>
        public ClsCB_UnQualiFiedCheckBillMain omodel = new ClsCB_UnQualiFiedCheckBillMain();
        /// <summary>
        /// Entry rows. The list order is the insert order, and each row keeps the HEntryID it was
        /// given; nothing renumbers them.
        /// </summary>
        public List<ClsCB_UnQualiFiedCheckBillSub> DetailColl = new List<ClsCB_UnQualiFiedCheckBillSub>();
        #region 构造函数
        public ClsCB_UnQualiFiedCheckBill()
        {
            MvarItemKeySub = "CB_UnQualiFiedCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "CB_UnQualiFiedCheckBillMain";
            MvarReportTitle = "不合格审理单";
            BillType = "1823";
            HBillSubType = "1823";
        }
        #region 析构函数
        ~ClsCB_UnQualiFiedCheckBill()
        {
            DetailColl = null;
        }
        #endregion
        #endregion

        private static string SqlText(string sValue)
        {
            // Null gives an empty string, and single quotes are doubled so the text fits a quoted
            // SQL literal, e.g. 5'' stays balanced as 5''''.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 修改单据-被外部程序调用
        /// <summary>
        /// Rewrites bill lngBillKey. It updates the header in place, then clears its old entries
        /// and inserts DetailColl afresh. lngBillKey, not omodel.HInterID, selects the header row
        /// and keys every new entry.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran(); //启动事务

                // HYear and HPeriod are written as quoted text here, while AddBill writes them
                // unquoted. HUpdater and HUpdateDate are set from the current user and the server
                // date; HMaker and HMakeDate are not touched.
                oCn.RunProc("UpDate CB_UnQualiFiedCheckBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HMaterID=" + omodel.HMaterID.ToString() + ",HGroupID=" + omodel.HGroupID.ToString() + ",HEmpID=" + omodel.HEmpID.ToString() + ",HQty=" + omodel.HQty.ToString() + ",HUnQty=" + omodel.HUnQty.ToString() + ",HProcNo='" + SqlText(omodel.HProcNo) + "',HBatchNo='" + SqlText(omodel.HBatchNo) + "',HType='" + SqlText(omodel.HType) + "',HReason='" + SqlText(omodel.HReason) + "',HReason1='" + SqlText(omodel.HReason1) + "',HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() + "',HRemark='" + SqlText(omodel.HRemark) + "',HUpdater='" + SqlText(ClsPub.CurUserName) + "',HUpdateDate='" + ClsPub.GetServerDate() + "' where HInterID=" + lngBillKey.ToString() + "");
                // Clearing happens after the header update and before any entry insert, so old
                // rows are gone before new ones with possibly the same HEntryID arrive. All of it
                // shares the transaction.
                DeleteRelation(ref sReturn, lngBillKey);  //删除单据相关（订单关系，装配关系，序列号关系)
                DeleteBillSub(lngBillKey);  //删除单据分录

                // An empty DetailColl leaves the bill with an updated header and no entries.
                foreach (ClsCB_UnQualiFiedCheckBillSub od in DetailColl)
                {
                    // The booleans HHSType and HCloseType are stored as 1 or 0, and the entry is
                    // keyed by lngBillKey.
                    oCn.RunProc("Insert into CB_UnQualiFiedCheckBillSub  (HInterID,HEntryID,HMaterID,HProcMoney,HQty,HUnQty,HHSMoney,HCJMoney,HSunHao,HUnRate,HCheckItemRemark,HUnQualiFied,HHSType,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationQty,HRelationMoney) values(" + lngBillKey.ToString() + "," + od.HEntryID.ToString() + "," + od.HMaterID.ToString() + "," + od.HProcMoney.ToString() + "," + od.HQty.ToString() + "," + od.HUnQty.ToString() + "," + od.HHSMoney.ToString() + "," + od.HCJMoney.ToString() + "," + od.HSunHao.ToString() + "," + od.HUnRate.ToString() + ",'" + SqlText(od.HCheckItemRemark) + "','" + SqlText(od.HUnQualiFied) + "'," + Convert.ToString((od.HHSType ? 1 : 0)) + ",'" + SqlText(od.HCloseMan) + "'," + Convert.ToString((od.HCloseType ? 1 : 0)) + ",'" + SqlText(od.HRemark) + "'," + od.HSourceInterID.ToString() + "," + od.HSourceEntryID.ToString() + ",'" + SqlText(od.HSourceBillNo) + "','" + SqlText(od.HSourceBillType) + "'," + od.HRelationQty.ToString() + "," + od.HRelationMoney.ToString() + ") ");


                }



                sReturn = "修改单据成功！";
                oCn.Commit(); //提交事务
                return true;

            }
            catch (Exception err)
            {
                // The message is kept in sReturn for the caller before the rollback, even though
                // the exception is still rethrown.
                sReturn = err.Message;
                oCn.RollBack(); //回滚事务
                throw err;

            }
        }
        #endregion

        #region 新建单据-被外部程序调用
        /// <summary>
        /// Creates a new bill from omodel and DetailColl, giving the header and every entry one
        /// freshly created HInterID.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is obtained from ClsPub.CreateBillID using BillType before the
                // transaction opens. omodel.HInterID therefore already holds it even if the
                // inserts later roll back.
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran(); //启动事务

                // The HBillType column receives MvarItemKey, the header table name, rather than
                // BillType. HMaker is the current user and HMakeDate is ClsPub.GetServerDate().
                oCn.RunProc("Insert Into CB_UnQualiFiedCheckBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HMaterID,HGroupID,HEmpID,HProcNo,HQty,HUnQty,HBatchNo,HType,HReason,HReason1)  values('" + MvarItemKey + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "','" + ClsPub.GetServerDate() + "'," + omodel.HMaterID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HEmpID.ToString() + ",'" + SqlText(omodel.HProcNo) + "'," + omodel.HQty.ToString() + "," + omodel.HUnQty.ToString() + ",'" + SqlText(omodel.HBatchNo) + "','" + SqlText(omodel.HType) + "','" + SqlText(omodel.HReason) + "','" + SqlText(omodel.HReason1) + "') ");

                foreach (ClsCB_UnQualiFiedCheckBillSub od in DetailColl)
                {
                    // Every entry reuses omodel.HInterID, tying it to the header inserted just
                    // above. Booleans become 1 or 0.
                    oCn.RunProc("Insert into CB_UnQualiFiedCheckBillSub  (HInterID,HEntryID,HMaterID,HProcMoney,HQty,HUnQty,HHSMoney,HCJMoney,HSunHao,HUnRate,HCheckItemRemark,HUnQualiFied,HHSType,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationQty,HRelationMoney) values(" + omodel.HInterID.ToString() + "," + od.HEntryID.ToString() + "," + od.HMaterID.ToString() + "," + od.HProcMoney.ToString() + "," + od.HQty.ToString() + "," + od.HUnQty.ToString() + "," + od.HHSMoney.ToString() + "," + od.HCJMoney.ToString() + "," + od.HSunHao.ToString() + "," + od.HUnRate.ToString() + ",'" + SqlText(od.HCheckItemRemark) + "','" + SqlText(od.HUnQualiFied) + "'," + Convert.ToString((od.HHSType ? 1 : 0)) + ",'" + SqlText(od.HCloseMan) + "'," + Convert.ToString((od.HCloseType ? 1 : 0)) + ",'" + SqlText(od.HRemark) + "'," + od.HSourceInterID.ToString() + "," + od.HSourceEntryID.ToString() + ",'" + SqlText(od.HSourceBillNo) + "','" + SqlText(od.HSourceBillType) + "'," + od.HRelationQty.ToString() + "," + od.HRelationMoney.ToString() + ") ");

                }

                sReturn = "新增单据成功！";
                oCn.Commit(); //提交事务
                return true;

            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack(); //回滚事务
                throw err;
            }
        }
        #endregion
        #region 显示单据-被外部程序调用
        /// <summary>
        /// Loads bill lngBillKey into omodel and DetailColl. It returns false with a not-found
        /// message when no header matches, and true after mapping the header and all entries.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet sd = oCn.RunProcReturn(@"Select * from CB_UnQualiFiedCheckBillMain Where HInterID=" + lngBillKey.ToString() + "", "CB_UnQualiFiedCheckBillMain");
                // A missing header returns before omodel or DetailColl are changed.
                if (sd.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(sd.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = sd.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate must hold text that Convert.ToDateTime can parse. An empty or null column
                // throws here, and the catch rethrows it.
                omodel.HDate = Convert.ToDateTime(sd.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(sd.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(sd.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = sd.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(sd.Tables[0].Rows[0]["HMaterID"].ToString());
                omodel.HGroupID = ClsPub.isLong(sd.Tables[0].Rows[0]["HGroupID"].ToString());
                omodel.HEmpID = ClsPub.isLong(sd.Tables[0].Rows[0]["HEmpID"].ToString());
                omodel.HProcNo = sd.Tables[0].Rows[0]["HProcNo"].ToString().Trim();
                omodel.HQty = ClsPub.isDoule(sd.Tables[0].Rows[0]["HQty"].ToString());
                omodel.HUnQty = ClsPub.isDoule(sd.Tables[0].Rows[0]["HUnQty"].ToString());
                omodel.HBatchNo = ClsPub.isStrNull((sd.Tables[0].Rows[0]["HBatchNo"].ToString()));
                omodel.HType = ClsPub.isStrNull((sd.Tables[0].Rows[0]["HType"].ToString()));
                omodel.HReason = ClsPub.isStrNull((sd.Tables[0].Rows[0]["HReason"].ToString()));
                omodel.HReason1 = ClsPub.isStrNull((sd.Tables[0].Rows[0]["HReason1"].ToString()));

                // Audit fields are kept as trimmed text, not parsed dates, so an empty column
                // simply gives an empty string.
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
                sd1 = oCn.RunProcReturn(@"Select * from CB_UnQualiFiedCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "CB_UnQualiFiedCheckBillSub");
                // Cleared first so rows from a previously shown bill don't linger. With no entry
                // rows, DetailColl ends empty and the call still returns true.
                DetailColl.Clear();
                for (int i = 0; i < sd1.Tables[0].Rows.Count; i++)
                {
                    ClsCB_UnQualiFiedCheckBillSub oDet = new ClsCB_UnQualiFiedCheckBillSub();
                    oDet.HInterID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HInterID"].ToString());
                    oDet.HEntryID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HEntryID"].ToString());
                    oDet.HMaterID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HMaterID"].ToString());
                    oDet.HProcMoney = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HProcMoney"].ToString());
                    oDet.HCheckItemRemark = sd1.Tables[0].Rows[i]["HCheckItemRemark"].ToString().Trim();
                    oDet.HUnQualiFied = sd1.Tables[0].Rows[i]["HUnQualiFied"].ToString().Trim();
                    // HHSType is cast straight from the column, so it must be a non-null boolean.
                    // HCloseType below goes through ClsPub.isBool instead.
                    oDet.HHSType = (bool)sd1.Tables[0].Rows[i]["HHSType"];
                    oDet.HRemark = sd1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oDet.HQty = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HQty"].ToString());
                    oDet.HUnQty = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HUnQty"].ToString());
                    oDet.HHSMoney = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HHSMoney"].ToString());
                    oDet.HCJMoney = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HCJMoney"].ToString());
                    oDet.HSunHao = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HSunHao"].ToString());
                    oDet.HUnRate = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HUnRate"].ToString());
                    oDet.HCloseMan = sd1.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    oDet.HCloseType = ClsPub.isBool(sd1.Tables[0].Rows[i]["HCloseType"]);
                    oDet.HSourceInterID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oDet.HSourceEntryID = ClsPub.isLong(sd1.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oDet.HSourceBillType = sd1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDet.HSourceBillNo = sd1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDet.HRelationQty = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HRelationQty"].ToString());
                    oDet.HRelationMoney = ClsPub.isDoule(sd1.Tables[0].Rows[i]["HRelationMoney"].ToString());
                    // Rows were fetched ordered by HEntryID, so DetailColl comes out in entry
                    // order.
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

        #region
        /// <summary>
        /// 调用材料成本-料工费成本
        /// </summary>
        /// <param name="HMaterID">产成品主键ID</param>
        /// <param name="CLMoney">材料成本-合计金额</param>
        /// <param name="SumMoney">料工费-合计金额</param>
        /// <returns></returns>
        public bool GetPriceCostByHMaterID(long HMaterID,ref double CLMoney,ref double SumMoney)
        {
            // Passes the material ID to h_p_CB_GetMaterPriceCost and reads only the first result
            // row. There is no try/catch here, so database errors reach the caller directly.
            DataSet sd = oCn.RunProcReturn(@"exec h_p_CB_GetMaterPriceCost " + HMaterID.ToString() + "", "h_p_CB_GetMaterPriceCost");
            // A null result or an empty first table sets both outputs to 0 and returns false, so
            // no earlier value survives in CLMoney or SumMoney.
            if (sd == null || sd.Tables[0].Rows.Count == 0) 
            { CLMoney = 0;SumMoney = 0; 
                return false; 
            }
            else {
                // The columns are read by their Chinese names, so the procedure's result must keep
                // exactly those column headers.
                CLMoney = ClsPub.isDoule(sd.Tables[0].Rows[0]["材料成本"]);
                SumMoney = ClsPub.isDoule(sd.Tables[0].Rows[0]["料工费"]);
                return true;
             }
            
           
        }
        #endregion
    }
}
