/*
 * Reads and checks one bill made of a header row in Gy_QCCheckProjectMain and its detail rows in
 * Gy_QCCheckProjectSub, both matched on HInterID. ShowBill copies the header into omodel and
 * replaces DetailColl with the detail rows, so callers read both fields only after it returns
 * true. CheckBill writes the current user and server date onto the header row in the table named
 * by MvarItemKey. The constructor sets the table keys and bill type codes in inherited fields
 * before any call.
 */
using System.Data;
using Pub_Class;
using System;
using Model;
using System.Collections.Generic;

namespace DAL
{
    public class ClsGy_QCCheckProjectMain : DBUtility.ClsXt_BaseBill
    {
       /// <summary>
       /// MvarItemKey set here is the table CheckBill updates, so changing it redirects that
       /// update; the three further detail keys are left empty.
       /// </summary>
       public ClsGy_QCCheckProjectMain()
        {
            MvarItemKeySub = "Gy_QCCheckProjectSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_QCCheckProjectMain";
            MvarReportTitle = "检验方案";
            BillType = "3320";
            HBillSubType = "3320";
        }
        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the object, and only drops the
        /// detail list reference.
        /// </summary>
        ~ClsGy_QCCheckProjectMain()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Header of the last bill ShowBill found; it keeps its earlier values when the bill is not
        /// found.
        /// </summary>
        public Model.ClsGy_QCCheckProjectMain omodel = new Model.ClsGy_QCCheckProjectMain();
        /// <summary>
        /// Detail lines of the last bill ShowBill found, cleared and refilled on each successful
        /// lookup.
        /// </summary>
        public List<Model.ClsGy_QCCheckProjectSub> DetailColl = new List<Model.ClsGy_QCCheckProjectSub>();

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example it's becomes it''s.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns false with a message when no header row exists, leaving omodel and DetailColl
        /// untouched. On an exception the message is put in sReturn and the exception is rethrown,
        /// so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = oCn.RunProcReturn("Select * from Gy_QCCheckProjectMain Where HInterID=" + lngBillKey.ToString(), "Gy_QCCheckProjectMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is copied; any further rows with the same HInterID are ignored.
                DataTable odt = ods.Tables[0];
                omodel.HInterID = ClsPub.isLong(odt.Rows[0]["HInterID"]);
                omodel.HBillNo = odt.Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(odt.Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(odt.Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odt.Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odt.Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odt.Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odt.Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odt.Rows[0]["HRemark"].ToString().Trim();

                omodel.HBillStatus = ClsPub.isInt(odt.Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(odt.Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odt.Rows[0]["HBillSubType"]);
                omodel.HMaker = odt.Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odt.Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odt.Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odt.Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = odt.Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odt.Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odt.Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odt.Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = odt.Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odt.Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = odt.Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odt.Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(odt.Rows[0]["HMaterID"]);
                omodel.HName = ClsPub.isStrNull(odt.Rows[0]["HName"]);
                omodel.HMaterNumber = ClsPub.isStrNull(odt.Rows[0]["HMaterNumber"]);
                omodel.HMaterTypeID = ClsPub.isLong(odt.Rows[0]["HMaterTypeID"]);
                omodel.HUnitID = ClsPub.isLong(odt.Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ClsPub.isStrNull(odt.Rows[0]["HUnitNumber"]);
                omodel.HStandard = ClsPub.isBool(odt.Rows[0]["HStandard"]);
                omodel.HProcID = ClsPub.isLong(odt.Rows[0]["HProcID"]);
                omodel.HDeptID = ClsPub.isLong(odt.Rows[0]["HDeptID"]);

                // Details are read only after the header was found, with the same key; zero detail
                // rows still count as success and leave DetailColl empty.
                DataSet orods = oCn.RunProcReturn("Select * from Gy_QCCheckProjectSub Where HInterID=" + lngBillKey.ToString(), "Gy_QCCheckProjectSub");
                DataTable odts = orods.Tables[0];
                // Clearing first keeps lines of a previously shown bill out of this one.
                DetailColl.Clear();
                for (int i = 0; i < odts.Rows.Count; i++)
                {
                   // This local omodel hides the header field of the same name inside the loop, so
                   // the assignments below fill a new detail object, not the header.
                   Model.ClsGy_QCCheckProjectSub omodel = new Model.ClsGy_QCCheckProjectSub();
                    omodel.HInterID = ClsPub.isLong(odts.Rows[i]["HInterID"]);

                    omodel.HEntryID = ClsPub.isLong(odts.Rows[i]["HEntryID"]);

                    omodel.HBillNo_bak = ClsPub.isStrNull(odts.Rows[i]["HBillNo_bak"]);

                    omodel.HCloseMan = ClsPub.isStrNull(odts.Rows[i]["HCloseMan"]);

                    omodel.HEntryCloseDate = ClsPub.isDate(odts.Rows[i]["HEntryCloseDate"]);

                    omodel.HCloseType = ClsPub.isBool(odts.Rows[i]["HCloseType"]);

                    omodel.HRemark = odts.Rows[i]["HRemark"].ToString().Trim();

                    omodel.HSourceInterID = ClsPub.isLong(odts.Rows[i]["HSourceInterID"]);

                    omodel.HSourceEntryID = ClsPub.isLong(odts.Rows[i]["HSourceEntryID"]);

                    omodel.HSourceBillType = odts.Rows[i]["HSourceBillType"].ToString().Trim();

                    omodel.HSourceBillNo = odts.Rows[i]["HSourceBillNo"].ToString().Trim();

                    omodel.HRelationQty = ClsPub.isDoule(odts.Rows[i]["HRelationQty"]);

                    omodel.HRelationMoney = ClsPub.isDoule(odts.Rows[i]["HRelationMoney"]);

                    omodel.HPrjNo = ClsPub.isLong(odts.Rows[i]["HPrjNo"]);

                    omodel.HQCCheckItemID = ClsPub.isLong(odts.Rows[i]["HQCCheckItemID"]);

                    omodel.HQCStd = ClsPub.isStrNull(odts.Rows[i]["HQCStd"]);

                    omodel.HQCStdMax = ClsPub.isStrNull(odts.Rows[i]["HQCStdMax"]);

                    omodel.HQCUnit = ClsPub.isStrNull(odts.Rows[i]["HQCUnit"]);


                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw (ex);
            }
        }
        /// <summary>
        /// The number of updated rows is not examined, so a key with no matching row still returns
        /// true with an empty sReturn; errors set sReturn and are rethrown.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUserName = ClsPub.CurUserName;
                string sDate = ClsPub.GetServerDate(-1);

                // Only the user name goes through SqlText; the server date string is inserted
                // between quotes as returned.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + SqlText(sUserName) + "',HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw (ex);
            }
        }

    }
}
