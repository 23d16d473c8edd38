/*
 * Loads and check-marks first-piece inspection bills on top of the shared bill base class, using
 * the connection oCn and the table-name fields it inherits. The constructor sets the header table
 * name, detail table name, report title and bill type codes. ShowBill reads one header row into
 * omodel and that bill's detail rows into DetailColl. CheckBill stamps the current user and server
 * date as the checker of a header row. Both methods build their SQL by string concatenation
 * against the tables named here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;
namespace DAL
{
	/// <summary>
	/// 公用一些方法
	/// </summary>
    public class ClsQC_FirstPieceCheckBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model reused across ShowBill calls: each load overwrites the listed properties in
        /// place rather than creating a new object.
        /// </summary>
        public ClsQC_FirstPieceCheckBillMain omodel = new ClsQC_FirstPieceCheckBillMain();
        /// <summary>
        /// Detail lines of the last successfully shown bill, kept in HEntryID order; ShowBill
        /// clears and refills it.
        /// </summary>
        public List<ClsQC_FirstPieceCheckBillSub> DetailColl = new List<ClsQC_FirstPieceCheckBillSub>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsQC_FirstPieceCheckBill()
        {
            //部分表基本信息
            MvarItemKeySub = "QC_FirstPieceCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // CheckBill builds its UPDATE against MvarItemKey, so this name decides which table
            // gets the checker stamp.
            MvarItemKey = "QC_FirstPieceCheckBillMain";  //单据主表名称（必须设置，常量，用于固定查询sql）
            MvarReportTitle = "首件检验单";

            BillType = "7505";
            HBillSubType = "7505";
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsQC_FirstPieceCheckBill()
        {
            DetailColl = null;
        }
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long turned into text, so the WHERE clause only ever receives
                // digits and an optional minus sign.
                DataSet ds = oCn.RunProcReturn("Select * from QC_FirstPieceCheckBillMain Where HInterID=" + lngBillKey.ToString(), "QC_FirstPieceCheckBillMain");

                // Returning here skips the detail query, so omodel and DetailColl keep whatever an
                // earlier load left in them.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first returned row is read; any further rows with the same HInterID are
                // ignored.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                

                //单据头
                omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceID"]);
                omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HICMOQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOQty"]);
                omodel.HProcExchInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProcExchBillNo"]);
                omodel.HProcExchQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HProcExchQty"]);
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(ds.Tables[0].Rows[0]["HFirstCheckEmp"]);
                omodel.HLastResult = ClsPub.isBool(ds.Tables[0].Rows[0]["HLastResult"]);


                //单据体
                DataSet ds2 = oCn.RunProcReturn("Select * from QC_FirstPieceCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "QC_FirstPieceCheckBillSub");

                // Without this clear, showing a second bill on the same instance would append its
                // lines after those of the first.
                DetailColl.Clear();//先清除原明细

                // With no detail rows the loop does not run, leaving DetailColl empty while the
                // method still reports success.
                for (int i = 0; i <= ds2.Tables[0].Rows.Count - 1; i++)
                {
                    ClsQC_FirstPieceCheckBillSub oSub = new ClsQC_FirstPieceCheckBillSub();
                    oSub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);//内码
                    oSub.HBillNo_bak = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);//行内码
                    oSub.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);//行关闭人
                    oSub.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);//行关闭日期
                    oSub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);//行关闭标志                   
                    oSub.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();//备注
                    oSub.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);//源单id
                    oSub.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);//源单明细ID
                    oSub.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();//源单类型
                    oSub.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();//源单单号
                    oSub.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HQCCheckItemID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HQCCheckItemID"]);
                    oSub.HQCStd = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HQCStd"]);
                    oSub.HUnit = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HUnit"]);
                    oSub.HQCNote = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HQCNote"]);
                    oSub.HResult = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HResult"]);
                    oSub.HMax = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HMax"]);
                    oSub.HMin = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HMin"]);
                    oSub.HAvg = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HAvg"]);
                    DetailColl.Add(oSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ep)
            {
                // Because sReturn is a ref parameter, the message set here stays visible to a
                // caller that catches the rethrown exception.
                sReturn = ep.Message;
                throw ep;
            }
        }
        /// <summary>
        /// Marks a bill as checked by writing the current user name and the server date into the
        /// header row whose HInterID is lngBillKey, then returns true with an empty message;
        /// exceptions fill sReturn and are rethrown.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                string sUser = ClsPub.CurUserName;
                string sDate = ClsPub.GetServerDate(-1);
                // Single quotes in the user name are doubled so it fits inside the SQL literal,
                // e.g. a'b becomes a''b; a null user is written as an empty string.
                this.oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + (sUser == null ? "" : sUser.Replace("'", "''")) + "'," +
                      "HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());
               
                sReturn = "";
                return true;
            }
            catch (Exception ep)
            {
                sReturn = ep.Message;
                throw ep;
            }
        }
    }
}
