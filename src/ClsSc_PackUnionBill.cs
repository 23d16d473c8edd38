/*
 * Reads, inserts and approves a packaging bill, which is a header row in Sc_PackUnionBillMain with
 * detail rows in Sc_PackUnionBillSub, through the base bill's connection oCn cast to ClsSqlHelper.
 * ShowBill fills the public omodel and DetailColl fields, so later readers of those fields see the
 * last bill shown. AddBill_PDA and CheckBill each run their statements inside one BeginTran/Commit
 * pair and roll back on any exception. All SQL is built by string concatenation: text values go
 * through SqlStr, and numbers are inserted through ToString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_PackUnionBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header filled by ShowBill; fields are assigned one by one, so any field ShowBill does
        /// not read (such as HBillStatus) keeps whatever value it had before.
        /// </summary>
        public Model.ClsSc_PackUnionBillMain omodel = new Model.ClsSc_PackUnionBillMain();

        /// <summary>
        /// Detail rows of the last shown bill, in HEntryID order; ShowBill clears and refills this
        /// list.
        /// </summary>
        public List<Model.ClsSc_PackUnionBillSub> DetailColl = new List<Model.ClsSc_PackUnionBillSub>();

        /// <summary>
        /// MvarItemKey names the header table used by CheckBill's update, MvarItemKeySub names the
        /// detail table, and BillType is written into HBillType by AddBill_PDA.
        /// </summary>
        public ClsSc_PackUnionBill()
        {
            this.MvarItemKeySub = "Sc_PackUnionBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_PackUnionBillMain";

            this.MvarReportTitle = "生产包装单";

            this.BillType = "3783";

        }

        ~ClsSc_PackUnionBill()
        {
            this.DetailColl = null;

        }

        // SQL 字符串转义
        private static string SqlStr(string sValue)
        {
            // A null value becomes an empty string, so the SQL gets '' rather than failing; single
            // quotes are doubled, e.g. a'b becomes a''b.
            if (sValue == null)
                return "";
            return sValue.Replace("'", "''");
        }

        #region 单据查看

        /// <summary>
        /// Returns false with a message when no header row matches; otherwise loads the header and
        /// then all detail rows and returns true. On an exception the message is copied into
        /// sReturn before rethrowing, so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet DS = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_PackUnionBillMain Where HInterID=" + lngBillKey.ToString(), this.MvarItemKey);
                // Only the first row is read, so if several headers share an HInterID, the others
                // are ignored.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 查询主表绑定
                this.omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                // Convert.ToDateTime throws on a DBNull HDate, which sends control to the catch
                // block and rethrows.
                this.omodel.HDate = Convert.ToDateTime(DS.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillNo"]);
                this.omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HICMOInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HICMOInterID"]);
                this.omodel.HICMOBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HICMOBillNo"]);
                this.omodel.HBarCode_Pack = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBarCode_Pack"]);
                this.omodel.HMaterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HUnitID = ClsPub.isLong(DS.Tables[0].Rows[0]["HUnitID"]);
                this.omodel.HBacker = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBacker"]);
                // Back, check, make, update, close and delete dates are kept as strings through
                // isStrNull, not as DateTime.
                this.omodel.HBackDate = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBackDate"]);
                this.omodel.HChecker = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HChecker"]);
                this.omodel.HCheckDate = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCheckDate"]);
                this.omodel.HMaker = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HMaker"]);
                this.omodel.HMakeDate = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HMakeDate"]);
                this.omodel.HUpDateDate = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HUpDateDate"]);
                this.omodel.HUpDater = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HUpDater"]);
                this.omodel.HCloseDate = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCloseDate"]);
                this.omodel.HCloseMan = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCloseMan"]);
                this.omodel.HDeleteDate = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDeleteDate"]);
                this.omodel.HDeleteMan = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDeleteMan"]);
                #endregion

                #region 查询子表绑定
                // Ordering by HEntryID keeps DetailColl in entry order.
                DataSet DS2 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_PackUnionBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", this.MvarItemKeySub);
                // Clearing first keeps a second ShowBill call from appending onto the previous
                // bill's rows.
                this.DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_PackUnionBillSub model = new Model.ClsSc_PackUnionBillSub();

                    model.HInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
                    model.HMaterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HUnitID"]);
                    model.HQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HQty"]);
                    model.HSourceID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceID"]);
                    model.HEquipID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEquipID"]);
                    model.HGroupID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HGroupID"]);
                    model.HWorkerID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HWorkerID"]);
                    // Like HDate, a DBNull HScanDate on any row throws and aborts the whole load.
                    model.HScanDate = Convert.ToDateTime(DS2.Tables[0].Rows[i]["HScanDate"]);
                    model.HBarCode = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HBarCode"]);
                    model.HBarCode_Pack = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HBarCode_Pack"]);
                    model.HRemark = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HRemark"]);
                    model.HCloseMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
                    model.HSourceInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HSourceBillType"]);
                    model.HSourceBillNo = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HSourceBillNo"]);
                    model.HRelationQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
                    this.DetailColl.Add(model);
                }
                #endregion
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

        /// <summary>
        /// PDA新增保存
        /// </summary>
        /// <param name="omodel"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(Model.ClsSc_PackUnionBillMain omodel, ref string sReturn)
        {

            // The parameter omodel hides the field of the same name, so values come only from the
            // argument. Detail rows with this HInterID are first set to HStatus=1, and then the
            // header is inserted with HDate and HMakeDate taken from the server's getdate().
            // HBillNo, HICMOBillNo and HBarCode_Pack are dereferenced with ToString, so a null
            // there throws and rolls back, while a null HRemark or HMaker becomes ''.
            try
            {
                ((ClsSqlHelper)this.oCn).BeginTran();

                ((ClsSqlHelper)this.oCn).RunProc("update Sc_PackUnionBillSub set HStatus=1 where HInterID=" + omodel.HInterID.ToString());
                ((ClsSqlHelper)this.oCn).RunProc("Insert Into Sc_PackUnionBillMain   "
                    + "(HYear,HPeriod,HBillType,HInterID,HDate,HBillNo,HBillStatus,HRemark,HICMOInterID,HICMOBillNo,HBarCode_Pack,HMaterID,HUnitID,HMaker,HMakeDate)  values("
                    + omodel.HYear.ToString() + ","
                    + omodel.HPeriod.ToString() + ",'"
                    + SqlStr(this.BillType) + "',"
                    + omodel.HInterID.ToString() + ","
                    + "getdate(),'"
                    + SqlStr(omodel.HBillNo.ToString()) + "',"
                    + omodel.HBillStatus.ToString() + ",'"
                    + SqlStr(omodel.HRemark) + "',"
                    + omodel.HICMOInterID.ToString() + ",'"
                    + SqlStr(omodel.HICMOBillNo.ToString()) + "','"
                    + SqlStr(omodel.HBarCode_Pack.ToString()) + "',"
                    + omodel.HMaterID.ToString() + ","
                    + omodel.HUnitID.ToString() + ",'"
                    + SqlStr(omodel.HMaker) + "',"
                    + "getdate()) ");

                // The message is set before Commit; if Commit throws, the catch replaces it with
                // the error text.
                sReturn = "新增单据成功！";

                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                ((ClsSqlHelper)this.oCn).RollBack();
                throw err;
            }
        }

        #region 取单据View
        /// <summary>
        /// sWhere is appended raw after "HInterID=n ", so it must continue the clause, e.g. "and
        /// HEntryID=2". An empty result gives null, not an empty DataSet. Execution info is written
        /// into the shared static ClsPub.sExeReturnInfo.
        /// </summary>
        public DataSet GetInfoByID_View(long HInterID, string sWhere)
        {
            DataSet DS = null;
            try
            {
                DS = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from h_v_Sc_PackUnionBillSub Where HInterID=" + HInterID.ToString() + " " + sWhere, "h_v_Sc_PackUnionBillSub", ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return null;
                else
                    return DS;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Returns true when the barcode is not yet among this bill's detail rows, and false when
        /// it is, e.g. bill 5 already holding barcode X gives IsBarCode("X", 5) == false.
        /// </summary>
        public bool IsBarCode(string sBarCode, long HInterID)
        {
            DataSet DS = null;
            try
            {
                DS = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Sc_PackUnionBillSub Where HInterID="
                    + HInterID.ToString() + " and HBarCode='" + SqlStr(sBarCode) + "'"
                    , "Sc_PackUnionBillSub", ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return true;
                else
                    return false;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #endregion
        /// <summary>
        /// Stamps ClsPub.CurUserName and the server time as checker, then runs
        /// h_p_WMS_PackUnionToBarCode for the bill, both in one transaction, so a failing procedure
        /// also undoes the checker stamp.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                ((ClsSqlHelper)this.oCn).BeginTran();
                // 审核人
                string sUser = ClsPub.CurUserName;
                ((ClsSqlHelper)this.oCn).RunProc("Update " + this.MvarItemKey + " set HChecker='" + SqlStr(sUser) + "',HCheckDate=getdate() Where HInterID=" + lngBillKey.ToString());

                ((ClsSqlHelper)this.oCn).RunProc("exec h_p_WMS_PackUnionToBarCode   " + lngBillKey.ToString());
                
                // On success the message is left empty, unlike the other methods, which set a
                // success text.
                sReturn = "";
                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                ((ClsSqlHelper)this.oCn).RollBack();
                throw err;
            }
        }
    }
}
