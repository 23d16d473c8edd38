/*
 * Stores and reads quality-report detail rows of Sc_QualityReportBillSub_WMS through the bill base
 * class. The public omodel carries the data, and sReturn carries a message back to the caller.
 * AddBill gets a new HInterID first, then inserts inside a transaction. ModifyBill updates the row
 * with a given HInterID, calls DeleteRelation with that key, then commits. ShowBill reads one row
 * back into omodel. Failures set sReturn to the exception message and rethrow; the two write
 * methods also roll back first.
 */
using System;
using System.Data;

namespace DAL
{
    public class ClsSc_QualityReportBillSub_WMS : DBUtility.ClsXt_BaseBill
    {
         /// <summary>
         /// Input for AddBill and ModifyBill, and output of ShowBill; AddBill also stores the new
         /// HInterID here.
         /// </summary>
         public Model.ClsSc_QualityReportBillSub_WMS omodel = new Model.ClsSc_QualityReportBillSub_WMS();

        public ClsSc_QualityReportBillSub_WMS()
        {

            // All four sub-table keys are left empty; only MvarItemKey names a table for this
            // bill.
            this.MvarItemKeySub = "";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_QualityReportBillSub_WMS";
            this.MvarReportTitle = "生产质量汇报单明细表";
            // Passed to CreateBillID for the new key, and written as HBillType on insert.
            this.BillType = "3729";
        }

        /// <summary>
        /// An empty finalizer; it releases nothing.
        /// </summary>
        ~ClsSc_QualityReportBillSub_WMS()
        {
        }

        /// <summary>
        /// Doubles single quotes so a value such as D'4 goes in as D''4. A null becomes an empty
        /// string when concatenated.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                // Sets the report entry, reason, barcode, address, source and relation fields from
                // omodel. HBillType, HMaker and HMakeDate are not in the statement, so they keep
                // their insert-time values. Numeric IDs go in unquoted, text through SqlText.
                this.oCn.RunProc("UpDate Sc_QualityReportBillSub_WMS set  HQualityReportEntryID="+omodel.HQualityReportEntryID.ToString()+",HReportType="+omodel.HReportType.ToString()+",HBadReasonID="+omodel.HBadReasonID.ToString()+",HWasterReasonID="+omodel.HWasterReasonID.ToString()+",HBarCode='" + SqlText(omodel.HBarCode) + "',HAddr='" + SqlText(omodel.HAddr) + "',HSourceInterID=" + omodel.HSourceInterID.ToString() + ",HSourceEntryID=" + omodel.HSourceEntryID.ToString() + ",HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + "',HSourceBillType='" + SqlText(omodel.HSourceBillType) + "',HRelationInterID=" + omodel.HRelationInterID.ToString() + ",HRelationEntryID=" + omodel.HRelationEntryID.ToString() + ",HRelationBillNo='" + SqlText(omodel.HRelationBillNo) + "' where HInterID=" + lngBillKey.ToString());
                // Called with the same key after the update and before the commit. Any message it
                // leaves in sReturn is then replaced by the success text.
                this.DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the caller sees the exception's message in sReturn, and the exception
                // is still thrown after the rollback.
                sReturn = ex.Message;
                this.oCn.RollBack();
                throw ex;
            }
        }



        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key is fetched before BeginTran, so this call is not part of the
                // transaction that RollBack undoes.
                omodel.HInterID = Pub_Class.ClsPub.CreateBillID(this.BillType, ref Pub_Class.ClsPub.sExeReturnInfo);
                this.oCn.BeginTran();
                // HBillType comes from this.BillType, not omodel.HBillType. HMaker comes from the
                // current user name and HMakeDate from GetServerDate(-1). The other values come
                // from omodel, with text passed through SqlText.
                this.oCn.RunProc("Insert Into Sc_QualityReportBillSub_WMS   (HInterID,HQualityReportEntryID,HBillType,HReportType,HBadReasonID,HWasterReasonID,HBarCode,HAddr,HMaker,HMakeDate,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo)  values(" + omodel.HInterID.ToString() + "," + omodel.HQualityReportEntryID.ToString() + ",'" + this.BillType + "'," + omodel.HReportType.ToString() + "," + omodel.HBadReasonID.ToString() + "," + omodel.HWasterReasonID.ToString() + ",'" + SqlText(omodel.HBarCode) + "','" + SqlText(omodel.HAddr) + "','" + SqlText(Pub_Class.ClsPub.CurUserName) + "','" + Pub_Class.ClsPub.GetServerDate(-1) + "'," + omodel.HSourceInterID.ToString() + "," + omodel.HSourceEntryID.ToString() + ",'" + SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSourceBillType) + "'," + omodel.HRelationInterID.ToString() + "," + omodel.HRelationEntryID.ToString() + ",'" + SqlText(omodel.HRelationBillNo) + "') ");
                // This message is set just before the commit. If the commit throws, the catch
                // replaces it with the exception's message.
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rolls back the insert; the HInterID already written into omodel stays there.
                this.oCn.RollBack();
                throw ex;
            }
        }


        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs = new DataSet();
                // Selects by HInterID and needs no transaction, since it only reads.
                oDs = this.oCn.RunProcReturn("Select * from Sc_QualityReportBillSub_WMS Where HInterID=" + lngBillKey.ToString(), "Sc_QualityReportBillSub_WMS");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    // omodel is left as it was when no row matches.
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Reads only the first row and assigns each field onto the existing omodel
                    // instance; HMaker and HMakeDate are loaded even though ModifyBill never
                    // writes them.
                    omodel.HInterID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                    omodel.HQualityReportEntryID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HQualityReportEntryID"]);
                    omodel.HBillType = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                    omodel.HReportType = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HReportType"]);
                    omodel.HBadReasonID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HBadReasonID"]);
                    omodel.HWasterReasonID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HWasterReasonID"]);
                    omodel.HBarCode = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBarCode"]);
                    omodel.HAddr = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HAddr"]);
                    omodel.HMaker = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HMaker"]);
                    omodel.HMakeDate = Pub_Class.ClsPub.isDate(oDs.Tables[0].Rows[0]["HMakeDate"]);
                    omodel.HSourceInterID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HSourceInterID"]);
                    omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HSourceEntryID"]);
                    omodel.HSourceBillNo = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HSourceBillNo"]);
                    omodel.HSourceBillType = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HSourceBillType"]);
                    omodel.HRelationInterID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HRelationInterID"]);
                    omodel.HRelationEntryID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["HRelationEntryID"]);
                    omodel.HRelationBillNo = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HRelationBillNo"]);
                    sReturn = "显示单据成功！"; return true;
                }

            }
            catch (Exception ex)
            {
                // No rollback here, because ShowBill opens no transaction.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
