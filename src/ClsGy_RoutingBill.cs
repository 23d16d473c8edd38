/*
 * Loads and manages routing bills made of one Gy_RoutingBillMain header and its Gy_RoutingBillSub
 * lines. ShowBill reads the header with the given HInterID into omodel, then rebuilds DetailColl
 * from the lines in HEntryID order, and reports the outcome in sReturn. The other methods pass
 * work to stored procedures or single statements: checking and enabling a routing under the
 * current user's name, reversing that, testing whether a material has a routing, and deleting by
 * material. Header and lines come from separate queries, so ShowBill fills omodel and DetailColl
 * one after the other.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using System.Collections.Generic;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsGy_RoutingBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last read by ShowBill; its fields are overwritten in place rather
        /// than replaced by a new instance.
        /// </summary>
        public ClsGy_RoutingBillMain omodel = new Model.ClsGy_RoutingBillMain();
        /// <summary>
        /// Lines of that bill, cleared and refilled by each ShowBill that finds its header.
        /// </summary>
        public List<ClsGy_RoutingBillSub> DetailColl = new List<ClsGy_RoutingBillSub>();

        #region ==构造函数和析构函数==
        /// <summary>
        /// Sets the table names for the header and the single detail table and leaves the other
        /// three detail keys empty; it also sets the report title and the bill type.
        /// </summary>
        public ClsGy_RoutingBill()
        {
            //从表1关键字
            this.MvarItemKeySub = "Gy_RoutingBillSub";
            //从表2关键字
            this.MvarItemKeySub2 = "";
            //从表3关键字
            this.MvarItemKeySub3 = "";
            //从表4关键字
            this.MvarItemKeySub4 = "";
            //主表关键字
            this.MvarItemKey = "Gy_RoutingBillMain";
            //报表标题
            MvarReportTitle = "工艺路线";
            //单据类型
            this.BillType = "3301";

        }
        /// <summary>
        /// Only drops the reference to the line list; nothing else is released.
        /// </summary>
        ~ClsGy_RoutingBill()
        {
            this.DetailColl = null;
        }
        #endregion

        /// <summary>
        /// Doubles each single quote (a'b becomes a''b) and maps null to an empty string, so a
        /// value can sit inside a quoted SQL literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 显示单据

        /// <summary>
        /// 提供了显示单据功能的虚函数，用于显示单据内容
        /// </summary>
        /// <param name="lngBillKey">单据的ID值</param>
        /// <param name="sReturn">该方法执行的返回信息</param>
        /// <returns>若成功返回True,不成功返回False</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The header is queried first and the lines second; a missing header returns false
            // with a message in sReturn and leaves omodel and DetailColl untouched.
            try
            {
                //显示主表信息
                System.Data.DataSet DsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Each column is assigned one by one, so a new header column needs its own line
                // here; text read with ToString().Trim() turns DBNull into an empty string.
                omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = DsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HName = DsTemp.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Convert.ToDateTime parses the trimmed text, so an empty or unparsable HDate
                // throws and goes to the catch, after the earlier fields were already overwritten.
                omodel.HDate = Convert.ToDateTime(DsTemp.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = DsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HUseFlag = ClsPub.GridToBool(DsTemp.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HStandard = ClsPub.GridToBool(DsTemp.Tables[0].Rows[0]["HStandard"]);
                omodel.HMaterNumber = DsTemp.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitNumber = DsTemp.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HMaterTypeID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMaterTypeID"].ToString());
                omodel.HMaterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMaterID"].ToString());
                omodel.HUnitID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HUnitID"].ToString());
                omodel.HRoutingGroupID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HRoutingGroupID"].ToString());
                omodel.HMainGroupID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMainGroupID"].ToString());
                omodel.HMaker = DsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates such as HMakeDate, HCheckDate and HDeleteDate stay trimmed strings;
                // only HUseDate goes through ClsPub.isDate.
                omodel.HMakeDate = DsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HBackDate = DsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HUpDateDate = DsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = DsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = DsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = DsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HUseDate = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HUseDate"]);
                omodel.HUseMan = DsTemp.Tables[0].Rows[0]["HUseMan"].ToString().Trim();
                omodel.HMainProcID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMainProcID"].ToString());
                omodel.HMainCenterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMainCenterID"].ToString());
                omodel.HMainTimeUnit = DsTemp.Tables[0].Rows[0]["HMainTimeUnit"].ToString().Trim();
                omodel.HMainUnitTime = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMainUnitTime"].ToString());
                omodel.HMainWorkQty = ClsPub.isSingle(DsTemp.Tables[0].Rows[0]["HMainWorkQty"].ToString());
                omodel.HMainPrice = ClsPub.isSingle(DsTemp.Tables[0].Rows[0]["HMainPrice"].ToString());
                omodel.HStdSourceQty = ClsPub.isSingle(DsTemp.Tables[0].Rows[0]["HStdSourceQty"].ToString());
                omodel.HAddSourceRate = ClsPub.isSingle(DsTemp.Tables[0].Rows[0]["HAddSourceRate"].ToString());
                omodel.HDelSourceRate = ClsPub.isSingle(DsTemp.Tables[0].Rows[0]["HDelSourceRate"].ToString());
                //显示从表数组
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from Gy_RoutingBillSub Where HInterID=" + lngBillKey.ToString() + " Order by HEntryID ", "Gy_RoutingBillSub");
                // Runs only after the line query returns, so if that query throws, DetailColl
                // still holds the previous bill's lines while omodel already shows the new header.
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    // Each row becomes a new ClsGy_RoutingBillSub; a bill without lines still
                    // succeeds with an empty DetailColl.
                    ClsGy_RoutingBillSub Mf = new ClsGy_RoutingBillSub();
                    Mf.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HInterID"]);
                    Mf.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HEntryID"]);
                    Mf.HProcID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HProcID"]);
                    Mf.HCenterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HCenterID"]);
                    Mf.HProcNo = ClsPub.isInt(Ds.Tables[0].Rows[i]["HProcNo"]);
                    Mf.HUnitTime = ClsPub.isInt(Ds.Tables[0].Rows[i]["HUnitTime"]);
                    Mf.HWorkQty = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HWorkQty"]);
                    Mf.HRemark = Ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    Mf.HTimeUnit = Ds.Tables[0].Rows[i]["HTimeUnit"].ToString().Trim();
                    Mf.HReadyTime = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HReadyTime"]);
                    Mf.HQueueTime = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HQueueTime"]);
                    Mf.HMoveTime = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HMoveTime"]);
                    Mf.HProcID_S = ClsPub.isLong(Ds.Tables[0].Rows[i]["HProcID_S"]);
                    Mf.HCenterID_S = ClsPub.isLong(Ds.Tables[0].Rows[i]["HCenterID_S"]);
                    Mf.HMouldNo = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HMouldNo"]);
                    Mf.HPackStd = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HPackStd"]);
                    Mf.HPack = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HPack"]);
                    Mf.HPutArea = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HPutArea"]);
                    Mf.HWorkQty_S = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HWorkQty_S"]);
                    Mf.HSubStdEmpQty_S = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HSubStdEmpQty_S"]);
                    Mf.HChangeMould = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HChangeMould"]);
                    Mf.HMyWorkDays = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HMyWorkDays"]);
                    Mf.HMyFixWorkDays = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HMyFixWorkDays"]);

                    // Read with ToString().Trim() rather than ClsPub.isStrNull like the text
                    // columns around it; a DBNull here becomes an empty string.
                    Mf.HCloseMan = Ds.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    Mf.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[i]["HCloseType"]);
                    Mf.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSourceInterID"]);
                    Mf.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    Mf.HSourceBillType = Ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    Mf.HSourceBillNo = Ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    Mf.HRelationQty = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HRelationQty"]);
                    Mf.HRelationMoney = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HRelationMoney"]);
                    Mf.HFixPrice = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HFixPrice"]);
                    Mf.HProcPrice = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HProcPrice"]);
                    Mf.HBadPrice = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HBadPrice"]);
                    Mf.HWasterPrice = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HWasterPrice"]);
                    Mf.HStdFlag = ClsPub.isBool(Ds.Tables[0].Rows[i]["HStdFlag"]);
                    Mf.HBeginDayQty = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HBeginDayQty"]);
                    Mf.HBeginFixQty = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HBeginFixQty"]);
                    Mf.HAutoTrunFlag = ClsPub.isBool(Ds.Tables[0].Rows[i]["HAutoTrunFlag"]);
                    Mf.HFixWorkDays = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HFixWorkDays"]);
                    Mf.HTrunWorkDays = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HTrunWorkDays"]);
                    Mf.HReadyTimes = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HReadyTimes"]);
                    Mf.HICMOReadyTimes = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HICMOReadyTimes"]);
                    Mf.HSubStdEmpQty = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HSubStdEmpQty"]);
                    Mf.HSubCanUseSourceQty = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HSubCanUseSourceQty"]);
                    Mf.HProcType = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HProcType"]);
                    Mf.HPassRate = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HPassRate"]);
                    Mf.HSumPassRate = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HSumPassRate"]);
                    Mf.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSupID"]);
                    Mf.HSupFlag = ClsPub.isBool(Ds.Tables[0].Rows[i]["HSupFlag"]);
                    Mf.HNextProcFlag = ClsPub.isBool(Ds.Tables[0].Rows[i]["HNextProcFlag"]);
                    Mf.HFlowProc = ClsPub.isBool(Ds.Tables[0].Rows[i]["HFlowProc"]);
                    Mf.HTechnologyParameter = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HTechnologyParameter"]);
                    Mf.HPicNum = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HPicNum"]);
                    Mf.HProcCheckNote = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HProcCheckNote"]);
                    Mf.HOverRate = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HOverRate"]);
                    DetailColl.Add(Mf);
                }
                // Reached only after the header and every line were read; any exception instead
                // puts its message in sReturn and is rethrown, so false means only a missing
                // header.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ep) { sReturn = ep.Message; throw ep; }
        }
        #endregion

        #region 工艺路线审核和启用

        /// <summary>
        /// Passes the bill's HInterID and the current user's name, quotes doubled, to
        /// h_p_Gy_RoutingCheckAndUsed; it returns true whenever the call doesn't throw, and errors
        /// propagate.
        /// </summary>
        public bool Sub_RoutingCheckAndUsed(long HInterID)
        {
            try
            {
                string st = ClsPub.CurUserName;
                oCn.RunProc("EXEC h_p_Gy_RoutingCheckAndUsed " + HInterID.ToString() + ",'" + SqlText(st) + "'");
                return true;
            }
            catch (Exception ep) { throw ep; }
        }

        /// <summary>
        /// Passes only HInterID to h_p_Gy_RoutingUsed_Back, with no user name; like the check
        /// method, it returns true or throws.
        /// </summary>
        public bool Sub_RoutingUsed_Back(long HInterID)
        {
            try
            {
                oCn.RunProc("EXEC h_p_Gy_RoutingUsed_Back " + HInterID.ToString());
                return true;
            }
            catch (Exception ep) { throw ep; }
        }

        #endregion

        /// <summary>
        /// True when at least one header row has this HMaterID, with no filter on use or check
        /// flags; the lines aren't queried, and query errors propagate because there is no try.
        /// </summary>
        public bool IsExistRouting(long HMaterID)
        {
            DataSet ds = new DataSet();
            ds = oCn.RunProcReturn("select * from Gy_RoutingBillMain where hmaterid=" + HMaterID.ToString(), "Gy_RoutingBillMain");
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Deletes every header row for the material in one statement, without a transaction;
        /// unlike the other methods, an error is caught and reported as false.
        /// </summary>
        public bool DeleteByMaterID(long HMaterID)
        {
            try
            {
                oCn.RunProc("Delete from Gy_RoutingBillMain where HMaterID=" + HMaterID.ToString());
                return true;
            }
            catch (Exception) { return false; }
        
        }

    }
}
