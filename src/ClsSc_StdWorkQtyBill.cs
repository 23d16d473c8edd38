/*
 * Stores and reads mold capacity bills, each held in a single Sc_StdWorkQtyBillMain row in omodel.
 * AddBill creates a new key with ClsPub.CreateBillID and inserts the row. ModifyBill updates the
 * row for a given key and then calls DeleteRelation, and ShowBill reads the row back into omodel.
 * AddBill_PDA inserts a row using a key the caller has already set and runs
 * h_p_Sc_StdWorkQtyBill_Check in the same transaction. Two lookup methods return the view row with
 * the largest hmainid for a material or an ICMO key, or null when nothing matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using System.Collections.Generic;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 模具产能配置
    /// </summary>
    public class ClsSc_StdWorkQtyBill : ClsXt_BaseBill
    {

        /// <summary>
        /// The bill's fields. AddBill, AddBill_PDA and ModifyBill read them, and ShowBill writes
        /// them. The DetailColl list below is not used by any method in this class.
        /// </summary>
        public ClsSc_StdWorkQtyBillMain omodel = new ClsSc_StdWorkQtyBillMain();
        public List<ClsSc_StdWorkQtyBillSub> DetailColl = new List<ClsSc_StdWorkQtyBillSub>();

        public ClsSc_StdWorkQtyBill()
            : base()
        {
            // Table keys and report title used by the base class.
            MvarItemKeySub = "Sc_StdWorkQtyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_StdWorkQtyBillMain";
            MvarReportTitle = "模具产能表";

            // AddBill passes this code to CreateBillID and writes it into HBillType. AddBill_PDA
            // also writes it into HBillType.
            BillType = "3736";
        }

        ~ClsSc_StdWorkQtyBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Text values are placed inside single-quoted SQL literals. Doubling each quote keeps a
        /// value like O'Neil as O''Neil, one literal, and null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Updates the header row for lngBillKey inside a transaction and then calls
        /// DeleteRelation. It commits only if both steps finish; otherwise it rolls back and
        /// rethrows.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Text fields go through SqlText, numeric fields are added with ToString(),
                // HUpDater is the current user, and HUpDateDate comes from the server clock.
                oCn.RunProc("UpDate Sc_StdWorkQtyBillMain set " +
                    "   HBillNo='" + SqlText(omodel.HBillNo) + "',HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() + "',HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "'," +
                    "HUpDateDate=getdate(),HICMOInterID=" + omodel.HICMOInterID.ToString() + ",HICMOBillNo='" + SqlText(omodel.HICMOBillNo) + "',HCycle=" + omodel.HCycle.ToString() + ",HOutput=" + omodel.HOutput.ToString() + ",HStdQty=" + omodel.HStdQty.ToString() + ",HSourceID=" + omodel.HSourceID.ToString() + ",HGroupID=" + omodel.HGroupID.ToString() + ",HMaterID=" + omodel.HMaterID.ToString() +
                    " where HInterID=" + lngBillKey.ToString() + ""); 

                // DeleteRelation runs inside the same transaction as the update, and the success
                // message then replaces whatever it put in sReturn.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rolling back undoes the header update if either step threw.
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key is stored in omodel.HInterID so the caller can read it after a
                // successful insert.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // HMaker is the current user and HMakeDate is the server time. HDate, HYear and
                // HPeriod come from omodel.
                oCn.RunProc("Insert Into Sc_StdWorkQtyBillMain " +
                    "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMaker,HMakeDate,HYear,HPeriod,HRemark,HICMOInterID,HICMOBillNo,HCycle,HOutput,HStdQty,HSourceID,HGroupID,HMaterID) " +
                    "values" +
                    "('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString() +
                    "','" + SqlText(ClsPub.CurUserName) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "'," +
                    omodel.HICMOInterID.ToString()  + ",'" + SqlText(omodel.HICMOBillNo) + "', " + omodel.HCycle.ToString() + "," + omodel.HOutput.ToString() + "," + omodel.HStdQty.ToString()+ ","
                    + omodel.HSourceID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HMaterID.ToString() + ") "); 
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Reads only the header row into omodel. Zero rows returns false with a not-found message;
        /// other errors are rethrown after setting sReturn.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from Sc_StdWorkQtyBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_StdWorkQtyBillMain");
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate is parsed with isDate, while the audit dates below are kept as trimmed
                // text.
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                //:制单过账审核

                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HICMOInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HICMOBillNo"]);
                // Cycle, output and standard quantity are read with isSingle, matching how they
                // are written unquoted by the insert and update.
                omodel.HCycle = ClsPub.isSingle(DS.Tables[0].Rows[0]["HCycle"]);
                omodel.HOutput = ClsPub.isSingle(DS.Tables[0].Rows[0]["HOutput"]);
                omodel.HStdQty = ClsPub.isSingle(DS.Tables[0].Rows[0]["HStdQty"]);
                omodel.HSourceID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSourceID"]);
                omodel.HGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HMaterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMaterID"]); 

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// /:PDA新增生产设定（无主子体之分）
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            { 

                // Unlike AddBill, this does not create a key; omodel.HInterID must already be set.
                // HMaker comes from omodel, and HDate is the server time even though omodel.HDate
                // is passed to the procedure below.
                oCn.BeginTran();
                oCn.RunProc("Insert Into Sc_StdWorkQtyBillMain " +
                    "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMaker,HMakeDate,HYear,HPeriod,HRemark,HICMOInterID,HICMOBillNo,HCycle,HOutput,HStdQty,HSourceID,HGroupID,HMaterID) " +
                    "values" +
                    "('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate(),'" + SqlText(omodel.HMaker) +
                    "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "'," +
                    omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "', " + omodel.HCycle.ToString() + "," + omodel.HOutput.ToString() + "," + omodel.HStdQty.ToString() + ","
                    + omodel.HSourceID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HMaterID.ToString() + ") "); 
                // The check procedure runs in the same transaction as the insert, so if it throws,
                // RollBack also removes the inserted row.
                oCn.RunProc(" EXEC h_p_Sc_StdWorkQtyBill_Check " + omodel.HInterID.ToString()
                    +",'"+SqlText(omodel.HMaker)+"','"+SqlText(omodel.HICMOBillNo)+"'," + omodel.HSourceID.ToString() + "," + omodel.HGroupID.ToString()
                    + ",'" + omodel.HDate.ToString()+"' "); 
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public DataSet GetInfoByHMaterID(long HMaterID, string sWhere)
        {
            try
            {
                // sWhere is appended after the HMaterID test, so it must be empty or start with a
                // connector. For example, HMaterID 12 and " and HSourceID=5" give "Where
                // HMaterID=12   and HSourceID=5 order by hmainid desc".
                DataSet DS =
                oCn.RunProcReturn("Select top 1 * from h_v_Sc_StdWorkQtyBill Where HMaterID=" + HMaterID.ToString() +
                "  " + sWhere + " " +
                "order by hmainid desc", "h_v_Sc_StdWorkQtyBill", ref ClsPub.sExeReturnInfo);
                // Returns null rather than an empty DataSet when nothing matches, so callers must
                // check for null before reading Tables[0].
                if (DS.Tables[0].Rows.Count == 0) return null;
                else return DS;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 生产工单查询产能
        /// </summary>
        /// <param name="HICMOInterID"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByHICMOInterID(long HICMOInterID, string sWhere)
        {
            try
            {
                // Same lookup as GetInfoByHMaterID but keyed on HICMOInterID. It takes the row
                // with the largest hmainid among the matches, and sWhere follows the same
                // placement rule.
                DataSet DS =
                oCn.RunProcReturn("Select top 1 * from h_v_Sc_StdWorkQtyBill Where HICMOInterID=" + HICMOInterID.ToString() +
                "  " + sWhere + " " +
                "order by hmainid desc", "h_v_Sc_StdWorkQtyBill", ref ClsPub.sExeReturnInfo);
                // No match gives null, not an empty DataSet.
                if (DS.Tables[0].Rows.Count == 0) return null;
                else return DS;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
