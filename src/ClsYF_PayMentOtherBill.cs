/*
 * Reads, inserts and updates one bill held as a header row in YF_PayMentOtherBillMain and detail
 * rows in YF_PayMentOtherBillSub, both keyed by HInterID. Callers fill omodel and DetailColl
 * before AddBill or ModifyBill, and ShowBill fills both from the database. AddBill and ModifyBill
 * build SQL text by concatenating field values, passing string fields through SqlStr. They run
 * every statement on the inherited connection oCn inside one transaction, which is committed at
 * the end or rolled back on any exception. The keys set in the constructor name the tables and the
 * bill type code used by these statements.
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
    /// YF_PayMentOtherBill 的摘要说明
    /// </summary>
    public class ClsYF_PayMentOtherBill : ClsXt_BaseBill
    {
        #region 明细对象实例
        /// <summary>
        /// Header values for the bill. ShowBill writes them, AddBill and ModifyBill read them, and
        /// the same instance is reused across calls on this object.
        /// </summary>
        public ClsYF_PayMentOtherBillMain omodel = new ClsYF_PayMentOtherBillMain();
        //明细对象实例
        public List<ClsYF_PayMentOtherBillSub> DetailColl = new List<ClsYF_PayMentOtherBillSub>();
        #endregion
        #region 构造函数
        /// <summary>
        /// Sets the table keys and bill type code for this bill. The three extra detail keys are
        /// blanked because only one detail table, MvarItemKeySub, is used.
        /// </summary>
        public ClsYF_PayMentOtherBill()
            : base()//调用基类的初始化方法
        {
            //下列参数必须赋值
            MvarItemKeySub = "YF_PayMentOtherBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            //下列参数必须赋值
            MvarItemKey = "YF_PayMentOtherBillMain";
            MvarReportTitle = "其他应付单";

            // BillType is passed to ClsPub.CreateBillID in AddBill and written to HBillType.
            // HBillSubType copies it on the next line, so both columns get the same code on
            // insert.
            BillType = "2102";
            HBillSubType = BillType;
        }

        /// <summary>
        /// Only drops the reference to the detail list when the object is finalized; no database
        /// work happens here.
        /// </summary>
        ~ClsYF_PayMentOtherBill()
        {
            DetailColl = null;
        }
        #endregion
        #region 修改单据
        /// <summary>
        /// Rewrites the header row for lngBillKey, then calls DeleteRelation and DeleteBillSub, all
        /// in one transaction. It returns true after Commit and never returns false, so a failure
        /// reaches the caller only as the rethrown exception, with its message also left in
        /// sReturn. HMaker and HMakeDate are not in the SET list, so the creator stays as written
        /// by AddBill; HUpDater and HUpDateDate take the current user and the server's getdate().
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string strSQL;
                // The transaction opens before the first statement so the header update,
                // DeleteRelation and DeleteBillSub are committed or rolled back together.
                oCn.BeginTran();
                #region 更新主表
                // HDate uses DateTime.ToString (date and time) and HAccDate uses ToShortDateString
                // (date only). Both follow the current culture's format, and that text is placed
                // in quotes for the server to convert. Ids and amounts go in without quotes.
                strSQL = "UpDate YF_PayMentOtherBillMain set " +
                    "   HBillNo='" + SqlStr(omodel.HBillNo) + "'" +
                    ",HDate='" + omodel.HDate.ToString() + "'" +
                    ",HYear='" + omodel.HYear.ToString() + "'" +
                    ",HPeriod='" + omodel.HPeriod.ToString() + "'" +
                    ",HRemark='" + SqlStr(omodel.HRemark) + "'" +
                    ",HUpDater='" + SqlStr(ClsPub.CurUserName) + "'" +
                    ",HUpDateDate=getdate()" +
                    ",HAccDate='" + omodel.HAccDate.ToShortDateString() + "'" +
                    ",HSupID=" + omodel.HSupID.ToString() +
                    ",HCurID=" + omodel.HCurID.ToString() +
                    ",HExRate=" + omodel.HExRate.ToString() +
                    ",HDeptID=" + omodel.HDeptID.ToString() +
                    ",HEmpID=" + omodel.HEmpID.ToString() +
                    ",HSumMoney=" + omodel.HSumMoney.ToString() +
                    ",HExplanation='" + SqlStr(omodel.HExplanation) + "'" +
                    ",HInnerBillNo='" + SqlStr(omodel.HInnerBillNo) + "'" +
                    " where HInterID=" + lngBillKey.ToString();
                oCn.RunProc(strSQL);
                //删除部分表并写相关表
                DeleteRelation(ref sReturn, lngBillKey);
                #endregion
                #region 删除从表
                //删除从表
                this.DeleteBillSub(lngBillKey);
                #endregion

                #region 更新从表
                //更新从表
                omodel.HInterID = lngBillKey;
                foreach (ClsYF_PayMentOtherBillSub o in DetailColl)
                {
                }
                #endregion
                // The message is set before Commit; if Commit throws, the catch replaces it with
                // the exception message.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return (true);
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // RollBack comes before the rethrow so that none of this method's statements stay
                // applied when the caller sees the exception.
                oCn.RollBack();
                throw e;
            }
        }
        #endregion
        #region 增加单据
        /// <summary>
        /// Inserts a new header row under a newly created HInterID and returns true after Commit.
        /// Like ModifyBill, it never returns false and reports failure by rethrowing.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                string strSQL;
                // The id is requested with BillType before BeginTran, so this call lies outside
                // the transaction block. Storing it in omodel.HInterID leaves the new key readable
                // by the caller afterwards.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                #region 更新主表
                //更新主表
                strSQL = "Insert Into YF_PayMentOtherBillMain " +
                "   (HBillType" +
                ",HBillSubType" +
                ",HInterID" +
                ",HBillNo" +
                ",HDate" +
                ",HYear" +
                ",HPeriod" +
                ",HRemark" +
                ",HMaker" +
                ",HMakeDate" +
                ",HAccDate" +
                ",HSupID" +
                ",HCurID" +
                ",HExRate" +
                ",HDeptID" +
                ",HEmpID" +
                ",HSumMoney" +
                ",HExplanation" +
                ",HInnerBillNo)" +
                "  values(" +
                   "'" + BillType + "'" +
                    ",'" + HBillSubType + "'" +
                    "," + omodel.HInterID.ToString() +
                    ",'" + SqlStr(omodel.HBillNo) + "'" +
                    ",'" + omodel.HDate.ToString() + "'" +
                    ", " + omodel.HYear.ToString() +
                    "," + omodel.HPeriod.ToString() +
                    ",'" + SqlStr(omodel.HRemark) + "'" +
                    ",'" + SqlStr(ClsPub.CurUserName) + "'" +
                    ",getdate()" +
                    ",'" + omodel.HAccDate.ToShortDateString() + "'" +
                    "," + omodel.HSupID.ToString() +
                    "," + omodel.HCurID.ToString() +
                    "," + omodel.HExRate.ToString() +
                    ", " + omodel.HDeptID.ToString() +
                    "," + omodel.HEmpID.ToString() +
                    "," + omodel.HSumMoney.ToString() +
                    ",'" + SqlStr(omodel.HExplanation) + "'" +
                    ",'" + SqlStr(omodel.HInnerBillNo) + "'" +
            ") ";
                // The 19 column names and 19 values built above pair up by position, so adding a
                // field means adding it to both lists at the same place. HMaker takes the current
                // user and HMakeDate the server's getdate().
                oCn.RunProc(strSQL);
                #endregion
                #region 更新从表
                foreach (ClsYF_PayMentOtherBillSub o in DetailColl)
                {
                }
                #endregion
                // As in ModifyBill, a throwing Commit replaces this message in the catch.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return (true);
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        #endregion
       
        #region 显示单据
        /// <summary>
        /// Reads the header row for lngBillKey into omodel and its detail rows into DetailColl. It
        /// returns false with a not-found message when no header row exists, and true otherwise. No
        /// transaction is opened, so the catch only records the message and rethrows.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                #region 显示主表结构
                DataSet ds;
                // MvarItemKey, set in the constructor, names the returned table.
                ds = oCn.RunProcReturn("Select * from YF_PayMentOtherBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // When nothing matches, the method returns before touching omodel or DetailColl,
                // so they keep whatever an earlier call loaded.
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
                // Columns read with ToString().Trim() become an empty string when the database
                // value is NULL, since DBNull.ToString() returns an empty string. Typed columns go
                // through the ClsPub helpers instead.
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
                omodel.HAccDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HAccDate"]);
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSumMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion
                #endregion
                #region 显示从表
                #region 获取记录集
                DataSet ds1;
                // Sorting by HEntryID makes DetailColl follow entry order.
                ds1 = oCn.RunProcReturn("Select * from YF_PayMentOtherBillSub Where HInterID=" + lngBillKey.ToString()
                    + " order by HEntryID ", "YF_PayMentOtherBillSub");
                #endregion
                #region 更新从表结构
                // Clearing first stops rows from an earlier ShowBill call on this object from
                // mixing with this bill's rows. A bill with no detail rows ends with an empty list
                // and still succeeds.
                DetailColl.Clear();                
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    ClsYF_PayMentOtherBillSub o = new ClsYF_PayMentOtherBillSub();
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
                    DetailColl.Add(o);
                }
                #endregion
                #endregion
                    sReturn = "显示单据成功！";
                return (true);
            }
            catch (Exception e)
            {
                // The message is stored for the caller and the same exception is rethrown, so
                // ShowBill never returns false for a failed query.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion
        /*****************以下为自定义函数区域*********************/
        //转义SQL字符串中的单引号
        private static string SqlStr(string sValue)
        {
            // Doubles every single quote so the value stays inside its quoted SQL literal; for
            // example, it's becomes it''s. A null stays null, and concatenating null between the
            // quotes yields '' (an empty literal), not SQL NULL.
            return sValue == null ? null : sValue.Replace("'", "''");
        }
    }
}
