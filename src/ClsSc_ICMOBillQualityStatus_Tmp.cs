/*
 * Stores and loads rows of the Sc_ICMOBillQualityStatus_Tmp table through the inherited oCn
 * connection, with the omodel field as the buffer all three operations share. AddBill gets a new
 * key from ClsPub.CreateBillID, then inserts omodel's fields together with the current user name
 * and the server date. ModifyBill updates the row with the given key and then calls DeleteRelation
 * inside the same transaction. ShowBill reads the row with the given key back into omodel. Values
 * are pasted into the SQL text, and text fields go through SqlText first.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_ICMOBillQualityStatus_Tmp : ClsXt_BaseBill
    {
        /// <summary>
        /// All three operations share this state. Set its fields before AddBill or ModifyBill, and
        /// read them after ShowBill. AddBill also writes the new HInterID back here, so the caller
        /// can find the new row's key afterwards.
        /// </summary>
        public Model.ClsSc_ICMOBillQualityStatus_Tmp omodel = new Model.ClsSc_ICMOBillQualityStatus_Tmp();

        /// <summary>
        /// MvarItemKey matches the table that every SQL statement in this class uses. AddBill
        /// passes BillType to ClsPub.CreateBillID and also stores it in the HBillType column.
        /// </summary>
        public ClsSc_ICMOBillQualityStatus_Tmp()
        {
            //构造函数
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ICMOBillQualityStatus_Tmp";
            MvarReportTitle = "生产质量状态临时表";
            BillType = "3723";
        }

        ~ClsSc_ICMOBillQualityStatus_Tmp()
        {
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal; for example,
        /// a'b becomes a''b. Null stays null, and C# string concatenation treats null as empty, so
        /// a null field is written as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 更改单据
        /// </summary>
        /// <param name="lngBillKey">修改单据的主键</param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // Updates the row whose HInterID equals lngBillKey, taking the new values from omodel.
            // The key comes from the parameter, not from omodel.HInterID. HBillType, HMaker and
            // HMakeDate are not in the SET list, so they keep the values AddBill stored. Numeric
            // fields are pasted in without quotes.
            try
            {
                oCn.BeginTran();
                //修改单据文件
                oCn.RunProc("UpDate Sc_ICMOBillQualityStatus_Tmp set  HReportEntryID=" + omodel.HReportEntryID + ",HSourceID=" + omodel.HSourceID + ",HReportType=" + omodel.HReportType + ",HBadReasonID=" + omodel.HBadReasonID + ",HWasterReasonID=" + omodel.HWasterReasonID + ",HBarCode='" + SqlText(omodel.HBarCode) + "',HAddr='" + SqlText(omodel.HAddr) + "',HSourceInterID=" + omodel.HSourceInterID + ",HSourceEntryID=" + omodel.HSourceEntryID + ",HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + "',HSourceBillType='" + SqlText(omodel.HSourceBillType) + "',HSplitNO='" + SqlText(omodel.HSplitNO) + "',HRelationInterID=" + omodel.HRelationInterID + ",HRelationEntryID=" + omodel.HRelationEntryID + ",HRelationBillNo='" + SqlText(omodel.HRelationBillNo) + "' where HInterID=" + lngBillKey);


                // Runs after the UPDATE and before Commit, in the same transaction. If it throws,
                // the catch block rolls back the update as well.
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                // The error text goes into sReturn, the transaction is rolled back, and the
                // exception is thrown again. The caller therefore gets both the exception and the
                // message.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }

        }

        public override bool AddBill(ref string sReturn)//增加单据
        {
            try
            {
                // The new key is fetched before BeginTran. A rollback further down therefore
                // covers only the INSERT statement, and omodel.HInterID keeps the new key either
                // way.
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);//new temp bill 
                // HMaker comes from ClsPub.CurUserName and HMakeDate from
                // ClsPub.GetServerDate(-1), not from omodel. BillType is written as a quoted
                // string.
                oCn.BeginTran();
                //增加单据文件
                oCn.RunProc("Insert Into Sc_ICMOBillQualityStatus_Tmp   (HInterID,HReportEntryID,HBillType,HSourceID,HReportType,HBadReasonID,HWasterReasonID,HBarCode,HAddr,HMaker,HMakeDate,HSourceInterID,HSourceEntryID,HSourceBillNo,HSplitNO,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo)  values(" + omodel.HInterID + "," + omodel.HReportEntryID + ",'" + this.BillType + "'," +
                                            omodel.HSourceID + "," + omodel.HReportType + "," + omodel.HBadReasonID + "," + omodel.HWasterReasonID + ",'" + SqlText(omodel.HBarCode) + "','" +
                                            SqlText(omodel.HAddr) + "','" + SqlText(ClsPub.CurUserName) + "','" +
                                            ClsPub.GetServerDate(-1) + "'," + omodel.HSourceInterID + "," + omodel.HSourceEntryID + ",'" +
                                            SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSplitNO) + "','" + SqlText(omodel.HSourceBillType) + "'," +
                                            omodel.HRelationInterID + "," + omodel.HRelationEntryID + ",'" +
                                            SqlText(omodel.HRelationBillNo) + "') ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)//显示单据
        {
            try
            {
                // The empty DataSet is replaced by the one that RunProcReturn returns. Only
                // Tables[0].Rows[0] is read, so if several rows share the key, the first one wins.
                DataSet oDataSet = new DataSet();
                oDataSet = oCn.RunProcReturn("Select * from " + "Sc_ICMOBillQualityStatus_Tmp Where HInterID=" + lngBillKey, "Sc_ICMOBillQualityStatus_Tmp");
                // When no row is found, the method returns false with a message and leaves omodel
                // unchanged. On an exception it sets sReturn and throws again; nothing is rolled
                // back because this method opens no transaction.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Each column goes through the ClsPub helper that matches the model field's
                    // type (isLong, isStrNull or isDate). This includes HMaker and HMakeDate,
                    // which only AddBill writes.
                    omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                    omodel.HReportEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HReportEntryID"]);
                    omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                    omodel.HSourceID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSourceID"]);
                    omodel.HReportType = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HReportType"]);
                    omodel.HBadReasonID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HBadReasonID"]);
                    omodel.HWasterReasonID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HWasterReasonID"]);
                    omodel.HBarCode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBarCode"]);
                    omodel.HAddr = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAddr"]);
                    omodel.HMaker = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HMaker"]);
                    omodel.HMakeDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HMakeDate"]);
                    omodel.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSourceEntryID"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSourceBillType"]);
                    omodel.HSplitNO = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSplitNO"]);
                    omodel.HRelationInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HRelationInterID"]);
                    omodel.HRelationEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HRelationEntryID"]);
                    omodel.HRelationBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRelationBillNo"]);

                    sReturn = "显示单据成功！";
                }
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }



    }
}
