/*
 * Loads one bill whose header sits in YF_PayMentShouldBillMain and whose detail rows sit in
 * YF_PayMentShouldBillSub, both keyed by HInterID. The constructor sets the table keys, report
 * title and bill type code. ShowBill queries the header by HInterID and stops with a not-found
 * message if there is none. Otherwise it maps each column into omodel and rebuilds DetailColl from
 * the detail rows in HEntryID order. No insert or update statements appear in this class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using DBUtility;
using Model;
namespace DAL
{
    /// <summary>
    /// YF_PayMentShouldBill 的摘要说明
    /// </summary>
    public class ClsYF_PayMentShouldBill : ClsXt_BaseBill
    {
        #region 明细对象实例
        /// <summary>
        /// Header values filled by ShowBill; the same instance is overwritten on each successful
        /// call.
        /// </summary>
        public ClsYF_PayMentShouldBillMain omodel = new ClsYF_PayMentShouldBillMain();
        //明细对象实例
        public List<ClsYF_PayMentShouldBillSub> DetailColl = new List<ClsYF_PayMentShouldBillSub>();
        #endregion
        #region 构造函数
        /// <summary>
        /// The unused extra detail keys are blanked, leaving MvarItemKeySub as the only detail
        /// table key. MvarItemKey names the header result table in ShowBill.
        /// </summary>
        public ClsYF_PayMentShouldBill()
            : base()//调用基类的初始化方法
        {
            //下列参数必须赋值
            MvarItemKeySub = "YF_PayMentShouldBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            //下列参数必须赋值
            MvarItemKey = "YF_PayMentShouldBillMain";
            MvarReportTitle = "应付票据";

            // HBillSubType copies BillType on the next line, so both hold the same code.
            BillType = "2101";
            HBillSubType = BillType;
        }

        /// <summary>
        /// Only drops the reference to the detail list at finalization; no database work happens
        /// here.
        /// </summary>
        ~ClsYF_PayMentShouldBill()
        {
            DetailColl = null;
        }
        #endregion
        #region 显示单据
        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey, and true
        /// after loading the header and all detail rows. Nothing is written to the database and no
        /// transaction is opened. Errors leave their message in sReturn and are rethrown.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                #region 显示主表结构
                DataSet ds;
                ds = oCn.RunProcReturn("Select * from YF_PayMentShouldBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // On this early return, omodel and DetailColl are left as an earlier call set
                // them.
                if(ds.Tables[0].Rows.Count ==0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 更新基类结构
                //注意：记录集的顺序要与数据结构的顺序一致
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // String columns read with ToString().Trim() become an empty string for a database
                // NULL, because DBNull.ToString() returns an empty string.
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
                omodel.HBillStyle = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillStyle"]);
                omodel.HSignDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HSignDate"]);
                omodel.HAccDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HAccDate"]);
                omodel.HMatureDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HMatureDate"]);
                omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                // HExType is not read from the row; it is set to 0 on every load whatever the
                // stored data holds.
                omodel.HExType = 0;
                omodel.HPayDays = ClsPub.isLong(ds.Tables[0].Rows[0]["HPayDays"]);
                // Header money and rate fields pass through ClsPub.isSingle, while the detail
                // amounts below use ClsPub.isDoule.
                omodel.HBillMoney = ClsPub.isSingle(ds.Tables[0].Rows[0]["HBillMoney"]);
                omodel.HBillMoneyStd = ClsPub.isSingle(ds.Tables[0].Rows[0]["HBillMoneyStd"]);
                omodel.HBillRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HBillRate"]);
                omodel.HFinishMoney = ClsPub.isSingle(ds.Tables[0].Rows[0]["HFinishMoney"]);
                omodel.HFinishMoneyStd = ClsPub.isSingle(ds.Tables[0].Rows[0]["HFinishMoneyStd"]);
                omodel.HFinishRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HFinishRate"]);
                omodel.HAcceptor = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAcceptor"]);
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HPayer = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPayer"]);
                omodel.HPayAddr = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPayAddr"]);
                omodel.HContractNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HContractNo"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HBankID = ClsPub.isLong(ds.Tables[0].Rows[0]["HBankID"]);
                omodel.HBankNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBankNo"]);
                omodel.HQuashFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HQuashFlag"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HMadeBillAddr = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMadeBillAddr"]);
                omodel.HMadeBillMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMadeBillMan"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion
                #endregion
                #region 显示从表
                #region 获取记录集
                DataSet ds1;
                // Ordering by HEntryID makes DetailColl follow entry order.
                ds1 = oCn.RunProcReturn("Select * from YF_PayMentShouldBillSub Where HInterID=" + lngBillKey.ToString()
                    + " order by HEntryID ", "YF_PayMentShouldBillSub");
                #endregion
                #region 更新从表结构
                // Clearing first keeps detail rows from a previous ShowBill call out of this bill.
                // Zero detail rows leaves an empty list and still counts as success.
                DetailColl.Clear();                
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    ClsYF_PayMentShouldBillSub o = new ClsYF_PayMentShouldBillSub();
                    //滤掉基类从表的结构并继续
                    o.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    o.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    o.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    o.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    o.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    o.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    o.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    o.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    o.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    o.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    o.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    o.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();                    
                    // HEndorseDate and HEndorser are the two detail fields this bill reads beyond
                    // the shared set above.
                    o.HEndorseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEndorseDate"]);
                    o.HEndorser = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HEndorser"]);                    
                    DetailColl.Add(o);
                }
                #endregion
                #endregion
                    // Reached only after both queries; an empty detail result does not change this
                    // outcome.
                    sReturn = "显示单据成功！";
                return (true);
            }
            catch (Exception e)
            {
                // The message is kept for the caller and the exception is rethrown, so failures
                // never surface as a false return.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion
        /*****************以下为自定义函数区域*********************/
    }
}
