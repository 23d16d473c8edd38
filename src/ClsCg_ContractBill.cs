/*
 * Loads one purchase contract bill from the database into memory: one header row from
 * Cg_ContractBillMain goes into omodel, and the rows sharing its HInterID from Cg_ContractBillSub
 * and Cg_ContractBillScheme go into DetailColl and DetailEmpColl. The constructor fills table keys
 * and bill codes on fields inherited from ClsXt_BaseBill, and ShowBill reads through the inherited
 * oCn connection. Callers must run ShowBill and check its result before reading omodel or either
 * list. Each successful call rebuilds both lists and overwrites omodel field by field on the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    /// <summary>
    /// 采购合同
    /// </summary>
    public class ClsCg_ContractBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 构造函数 程序中一直使用变量
        /// </summary>
        public ClsCg_ContractBill():base()
        {
            // The first and second child keys name the two detail tables read in ShowBill; the
            // third and fourth are left empty.
            MvarItemKeySub = "Cg_ContractBillSub";
            MvarItemKeySub2 = "Cg_ContractBillScheme";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The main key names the same table that ShowBill queries for the header row.
            MvarItemKey = "Cg_ContractBillMain";
            MvarReportTitle = "采购合同";
            // Bill type and bill sub-type get the same code.
            BillType ="1100";
            HBillSubType="1100";
        }
        /// <summary>
        /// 单据主表
        /// </summary>
        public ClsCg_ContractBillMain omodel = new ClsCg_ContractBillMain();
        /// <summary>
        /// 单据明细
        /// </summary>
        public List<ClsCg_ContractBillSub> DetailColl = new List<ClsCg_ContractBillSub>() ;
        /// <summary>
        /// 单据明细2
        /// </summary>
        public List<ClsCg_ContractBillScheme> DetailEmpColl = new List<ClsCg_ContractBillScheme>();

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsCg_ContractBill()
        {

            // Runs only when the garbage collector finalizes the object, and clears only the
            // reference to the first detail list.
            DetailColl = null;
        }

        /// <summary>
        /// 调出单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回调出信息</param>
        /// <returns>成功否</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // On any exception the message is stored in sReturn and the exception is rethrown, so
            // the caller sees both.
            try
            {
                // The header is looked up by HInterID. lngBillKey is a long, so the formatted SQL
                // always holds plain digits.
                DataSet Rs = oCn.RunProcReturn(string.Format("Select * from Cg_ContractBillMain Where HInterID={0}", lngBillKey), "Cg_ContractBillMain");
                // With no header row the method returns false before any assignment, so omodel and
                // both lists keep whatever an earlier call loaded.
                if (Rs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 一般信息
                // Only row 0 is read; any further matching rows are ignored.
                omodel.HYear = Rs.Tables[0].Rows[0]["HYear"].isLong();
                omodel.HPeriod = Rs.Tables[0].Rows[0]["HPeriod"].isLong();
                omodel.HBillType = Rs.Tables[0].Rows[0]["HBillType"].isStrNull();
                omodel.HBillSubType = Rs.Tables[0].Rows[0]["HBillSubType"].isStrNull();
                omodel.HInterID = Rs.Tables[0].Rows[0]["HInterID"].isLong();
                omodel.HDate = Rs.Tables[0].Rows[0]["HDate"].isDate();
                // Some text columns use ToString().Trim(), which turns DBNull into an empty
                // string; others go through isStrNull.
                omodel.HBillNo = Rs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Rs.Tables[0].Rows[0]["HBillStatus"].isInt();
                omodel.HCheckItemNowID = Rs.Tables[0].Rows[0]["HCheckItemNowID"].isLong();
                omodel.HCheckItemNextID = Rs.Tables[0].Rows[0]["HCheckItemNextID"].isLong();
                omodel.HCheckFlowID = Rs.Tables[0].Rows[0]["HCheckFlowID"].isLong();
                omodel.HRemark = Rs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates such as the back, check, make, update, close and delete dates are
                // kept as trimmed text. HDate and HContractDate are converted with isDate.
                omodel.HBackDate = Rs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Rs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Rs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Rs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Rs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Rs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Rs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Rs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Rs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Rs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Rs.Tables[0].Rows[0]["HCloseType"].isBool();
                omodel.HDeleteDate = Rs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Rs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HContractDate = Rs.Tables[0].Rows[0]["HContractDate"].isDate();
                omodel.HContractName = Rs.Tables[0].Rows[0]["HContractName"].isStrNull();
                omodel.HAddress = Rs.Tables[0].Rows[0]["HAddress"].isStrNull();
                omodel.HSSID = Rs.Tables[0].Rows[0]["HSSID"].isLong();
                omodel.HSupID = Rs.Tables[0].Rows[0]["HSupID"].isLong();
                omodel.HCurID = Rs.Tables[0].Rows[0]["HCurID"].isLong();
                omodel.HExRate = Rs.Tables[0].Rows[0]["HExRate"].isDoule();
                omodel.HEmpID = Rs.Tables[0].Rows[0]["HEmpID"].isLong();
                omodel.HDeptID = Rs.Tables[0].Rows[0]["HDeptID"].isLong();
                omodel.HExplanation = Rs.Tables[0].Rows[0]["HExplanation"].isStrNull();
                omodel.HInnerBillNo = Rs.Tables[0].Rows[0]["HInnerBillNo"].isStrNull();
                #endregion
                // Rs is reused for the first detail query. There is no ORDER BY, so DetailColl
                // follows the order in which the database returns rows.
                Rs = oCn.RunProcReturn(string.Format("Select * from Cg_ContractBillSub Where HInterID={0}", lngBillKey), "Cg_ContractBillSub");
                // Clearing first stops rows from an earlier ShowBill call from piling up in the
                // list.
                DetailColl.Clear();
                // The loop runs from 0 to Count - 1, so a bill with no detail rows leaves
                // DetailColl empty but still succeeds.
                for (int i = 0; i <= Rs.Tables[0].Rows.Count - 1; i++)
                {
                    // A new object is built for each row, so every list entry is a separate
                    // instance.
                    ClsCg_ContractBillSub dt = new ClsCg_ContractBillSub() ;
                    #region 一般信息
                    dt.HInterID = Rs.Tables[0].Rows[i]["HInterID"].isLong();
                    dt.HEntryID = Rs.Tables[0].Rows[i]["HEntryID"].isLong();
                    dt.HSourceInterID = Rs.Tables[0].Rows[i]["HSourceInterID"].isLong();
                    dt.HSourceEntryID = Rs.Tables[0].Rows[i]["HSourceEntryID"].isLong();
                    dt.HSourceBillType = Rs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    dt.HSourceBillNo = Rs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    dt.HRelationQty = Rs.Tables[0].Rows[i]["HRelationQty"].isDoule();
                    dt.HRelationMoney = Rs.Tables[0].Rows[i]["HRelationMoney"].isDoule();
                    dt.HCloseMan = Rs.Tables[0].Rows[i]["HCloseMan"].isStrNull();
                    dt.HCloseType = Rs.Tables[0].Rows[i]["HCloseType"].isBool();
                    dt.HEntryCloseDate = Rs.Tables[0].Rows[i]["HEntryCloseDate"].isDate();
                    dt.HRemark = Rs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    dt.HMaterID = Rs.Tables[0].Rows[i]["HMaterID"].isLong();
                    dt.HUnitID = Rs.Tables[0].Rows[i]["HUnitID"].isLong();
                    dt.HQty = Rs.Tables[0].Rows[i]["HQty"].isDoule();
                    dt.HPrice = Rs.Tables[0].Rows[i]["HPrice"].isDoule();
                    dt.HMoney = Rs.Tables[0].Rows[i]["HMoney"].isDoule();
                    dt.HTaxRate = Rs.Tables[0].Rows[i]["HTaxRate"].isDoule();
                    dt.HTaxMoney = Rs.Tables[0].Rows[i]["HTaxMoney"].isDoule();
                    // The line total, tax and money values are taken as stored. Nothing here
                    // recomputes them from HQty, HPrice or HTaxRate.
                    dt.HlineTotal = Rs.Tables[0].Rows[i]["HlineTotal"].isDoule();
                    #endregion
                    DetailColl.Add(dt);
                }
                Rs = new DataSet();
                Rs = oCn.RunProcReturn(string.Format("Select * from Cg_ContractBillScheme Where HInterID={0}", lngBillKey), "Cg_ContractBillMain");
                // The second list is cleared for the same reason as DetailColl: so repeated loads
                // do not add to earlier rows.
                DetailEmpColl.Clear();
                for (int i = 0; i <= Rs.Tables[0].Rows.Count - 1; i++)
                {
                    ClsCg_ContractBillScheme dt = new ClsCg_ContractBillScheme();
                    #region 一般信息
                    dt.HInterID = Rs.Tables[0].Rows[i]["HInterID"].isLong();
                    dt.HEntryID = Rs.Tables[0].Rows[i]["HEntryID"].isLong();
                    dt.HSourceInterID = Rs.Tables[0].Rows[i]["HSourceInterID"].isLong();
                    dt.HSourceEntryID = Rs.Tables[0].Rows[i]["HSourceEntryID"].isLong();
                    dt.HSourceBillType = Rs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    dt.HSourceBillNo = Rs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    dt.HRelationQty = Rs.Tables[0].Rows[i]["HRelationQty"].isDoule();
                    dt.HRelationMoney = Rs.Tables[0].Rows[i]["HRelationMoney"].isDoule();
                    dt.HCloseMan = Rs.Tables[0].Rows[i]["HCloseMan"].isStrNull();
                    dt.HCloseType = Rs.Tables[0].Rows[i]["HCloseType"].isBool();
                    dt.HEntryCloseDate = Rs.Tables[0].Rows[i]["HEntryCloseDate"].isDate();
                    dt.HRemark = Rs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Scheme rows carry their own date, money, currency and exchange rate instead
                    // of material and quantity columns.
                    dt.HDate = Rs.Tables[0].Rows[i]["HDate"].isDate();
                    dt.HMoney = Rs.Tables[0].Rows[i]["HMoney"].isDoule();
                    dt.HCurID = Rs.Tables[0].Rows[i]["HCurID"].isLong();
                    dt.HExRate = Rs.Tables[0].Rows[i]["HExRate"].isDoule();
                    #endregion
                    DetailEmpColl.Add(dt);
                }
                // The success message is set only after the header and both lists are loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                throw E;
            }
        }

    }
}
