/*
 * Loads, saves and posts virtual-warehouse outbound bills kept in Kf_VirtualStockBillMain and its
 * detail tables. ShowBill fills omodel from the main row and DetailColl from
 * Kf_VirtualStockBillSub. ShowBill_Scheme fills DetailSubColl from the WMS detail table, and both
 * match rows on HInterID. AddBill_PDA writes omodel back inside one transaction, and CheckKF
 * passes a bill key to a stored procedure for audit or reverse-audit posting and turns its one-row
 * answer into a bool and a message. Text values spliced into SQL go through SqlText first, while
 * numeric values are spliced in with ToString.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsKf_VirtualStockOutBill : DBUtility.ClsXt_BaseBill
    {        
        /// <summary>
        /// Header of the bill that is loaded or about to be saved. ShowBill overwrites its fields
        /// and AddBill_PDA reads them, so callers fill it before saving.
        /// </summary>
        public Model.ClsKf_VirtualStockOutBillMain omodel = new Model.ClsKf_VirtualStockOutBillMain();
        /// <summary>
        /// Detail lines from Kf_VirtualStockBillSub; ShowBill clears and refills this list only
        /// after the main row has been found.
        /// </summary>
        public List<Model.ClsKf_VirtualStockOutBillSub> DetailColl = new List<Model.ClsKf_VirtualStockOutBillSub>();
        /// <summary>
        /// WMS lines read by ShowBill_Scheme. They are kept apart from DetailColl and are not
        /// written back by this class.
        /// </summary>
        public List<Model.ClsKf_VirtualStockOutBillScheme> DetailSubColl = new List<Model.ClsKf_VirtualStockOutBillScheme>();

        public ClsKf_VirtualStockOutBill()
        {
            // Table names handed to the base bill class; only the first sub slot names a table
            // here, and the other three are set empty.
            MvarItemKeySub = "Kf_VirtualStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Kf_VirtualStockBillMain";
            MvarReportTitle = "虚仓出库单";
            //虚仓出库单
            BillType = "1236";
            // BillType above and HBillSubType here become the HBillType and HBillSubType values
            // that AddBill_PDA inserts. BillType also filters the rows ShowBill_Scheme reads, so
            // changing either value changes which rows are found and how new bills are stored.
            HBillSubType = "1236";
        }
        ~ClsKf_VirtualStockOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Reads the main row and then its detail rows by HInterID. If the main row is missing, it
        /// returns false with a message and leaves omodel and DetailColl as they were. Any
        /// exception copies its message into sReturn and is rethrown, so callers get both. Columns
        /// read with ToString().Trim() turn a database null into an empty string.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet objDs = oCn.RunProcReturn("Select * from Kf_VirtualStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_VirtualStockBillMain");
                if (objDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read, so any further rows with the same HInterID are ignored.
                omodel.HYear = ClsPub.isLong(objDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(objDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(objDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = objDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(objDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = objDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = objDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = objDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = objDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = objDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = objDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = objDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HUpDater = objDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseMan = objDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(objDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HDeleteDate"]);
                omodel.HDeleteMan = objDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HLinkBillNo = objDs.Tables[0].Rows[0]["HLinkBillNo"].ToString().Trim(); 
                omodel.HSupID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HSupID"]);
                omodel.HCusID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HCusID"]);
                omodel.HVirtualStockClassID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HVirtualStockClassID"]);
                omodel.HWHID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HDeptID"]);

                // Detail rows are matched on HInterID alone and there is no ORDER BY, so
                // DetailColl keeps whatever order the database returns.
                DataSet objDs2 = oCn.RunProcReturn("Select * from Kf_VirtualStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_VirtualStockBillSub");
                // Cleared before filling so that lines from a previously shown bill do not remain;
                // a bill with no detail rows leaves the list empty and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < objDs2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_VirtualStockOutBillSub p = new Model.ClsKf_VirtualStockOutBillSub();
                    p.HInterID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HInterID"]);
                    p.HEntryID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HEntryID"]);
                    p.HSourceInterID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HSourceInterID"]);
                    p.HSourceEntryID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HSourceEntryID"]);
                    p.HSourceBillType = objDs2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    p.HSourceBillNo = objDs2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    p.HRelationQty = ClsPub.isDoule(objDs2.Tables[0].Rows[i]["HRelationQty"]);
                    p.HRelationMoney = ClsPub.isDoule(objDs2.Tables[0].Rows[i]["HRelationMoney"]);
                    p.HCloseMan = ClsPub.isStrNull(objDs2.Tables[0].Rows[i]["HCloseMan"]);
                    p.HCloseType = ClsPub.isBool(objDs2.Tables[0].Rows[i]["HCloseType"]);
                    p.HEntryCloseDate = ClsPub.isDate(objDs2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    p.HRemark = objDs2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    p.HMaterID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HMaterID"]);
                    p.HUnitID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HUnitID"]);
                    p.HQtyMust = ClsPub.isDoule(objDs2.Tables[0].Rows[i]["HQtyMust"]);
                    p.HQty = ClsPub.isDoule(objDs2.Tables[0].Rows[i]["HQty"]);
                    p.HWHID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HWHID"]);
                    p.HSCWHID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HSCWHID"]);
                    p.HSPID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HSPID"]);
                    p.HSCSPID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HSCSPID"]);
                    p.HSPGroupID = ClsPub.isLong(objDs2.Tables[0].Rows[i]["HSPGroupID"]);
                    p.HBatchNo = ClsPub.isStrNull(objDs2.Tables[0].Rows[i]["HBatchNo"]);
                    p.HDate = ClsPub.isDate(objDs2.Tables[0].Rows[i]["HDate"]);
                    DetailColl.Add(p);
                }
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
        /// Fills DetailSubColl with WMS rows whose HInterID matches and whose HBillType equals this
        /// instance's BillType, so rows of other bill types that share the key are skipped. The
        /// main row is not checked, so no matching rows gives an empty list and true. Failures set
        /// sReturn and are rethrown.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The nolock hint reads without taking shared locks, so rows from transactions
                // that are not yet committed can appear.
                DataSet objDs = oCn.RunProcReturn("Select * from Kf_VirtualStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='"+this.BillType+"'", "Kf_VirtualStockBillSub_WMS");
                DetailSubColl.Clear();
                for (int i = 0; i < objDs.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_VirtualStockOutBillScheme p = new Model.ClsKf_VirtualStockOutBillScheme();
                    p.HInterID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HInterID"].ToString());
                    p.HEntryID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HEntryID"].ToString());
                    p.HItemID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HItemID"].ToString());
                    p.HBillType = objDs.Tables[0].Rows[i]["HBillType"].ToString();
                    p.HMaterID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HMaterID"].ToString());
                    p.HProcID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HProcID"].ToString());
                    p.HWhID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HWhID"].ToString());
                    p.HGroupID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HGroupID"].ToString());
                    p.HQty = Pub_Class.ClsPub.isDoule(objDs.Tables[0].Rows[i]["HQty"].ToString());
                    p.HBarCode = objDs.Tables[0].Rows[i]["HBarCode"].ToString();
                    p.HAddr = objDs.Tables[0].Rows[i]["HAddr"].ToString();
                    p.HMaker = objDs.Tables[0].Rows[i]["HMaker"].ToString();
                    p.HMakeDate = Pub_Class.ClsPub.isDate(objDs.Tables[0].Rows[i]["HMakeDate"].ToString());
                    p.HSourceInterID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    p.HSourceEntryID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    p.HSourceBillType = objDs.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    p.HSourceBillNo = objDs.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    p.HSourceItemID = ClsPub.isLong(objDs.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(p);
                }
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
        /// Saves omodel as a main row in one transaction. First the old main row with the same
        /// HInterID is deleted, then the stored procedure runs with the key and bill number, and
        /// then the new main row is inserted. The procedure therefore runs while no main row exists
        /// for that key. The commit happens only after all three statements succeed, and any
        /// exception rolls back and is rethrown with its message in sReturn.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Delete From Kf_VirtualStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                oCn.RunProc("EXEC h_p_Kf_VirtualStockOutBillSub_Insert " + omodel.HInterID.ToString()
                    + ",'" + SqlText(omodel.HBillNo) + "'");

                // Only the listed columns are written, so the rest take their table defaults.
                // HMaker comes from the current user name and HMakeDate from the server clock via
                // getdate(), not from omodel. omodel.HDate goes in as its ToString text.
                oCn.RunProc("Insert Into Kf_VirtualStockBillMain " +
                    "  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate" +
                          ",HSupID,HWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID)" +
                    "  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString()
                    + ",'" + SqlText(omodel.HBillNo)
                    + "','" + omodel.HDate.ToString()
                    + "', " + omodel.HYear.ToString()
                    + "," + omodel.HPeriod.ToString()
                    + ",'" + SqlText(omodel.HRemark)
                    + "','" + SqlText(ClsPub.CurUserName) + "',getdate()"
                    + ", " + omodel.HSupID.ToString()
                    + "," + omodel.HWHID.ToString()
                    + "," + omodel.HEmpID.ToString()
                    + "," + omodel.HManagerID.ToString()
                    + "," + omodel.HSecManagerID.ToString()
                    + ", " + omodel.HKeeperID.ToString()
                    + "," + omodel.HDeptID.ToString()
                    + ") ");
                // sReturn is set before Commit; if Commit throws, the catch overwrites it with the
                // exception message.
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

        //审核,反审核虚仓库存过账
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            // Runs the posting procedure with the bill key and iType, then reads the first result
            // row: column 0 is a flag and column 1 a message. A flag of "N" returns false with the
            // message, and any other flag returns true with the message. A null DataSet or an
            // empty first table returns false and leaves sReturn untouched. Exceptions, including
            // a result with no tables, set sReturn and are rethrown.
            try
            {
                //eg.exec h_p_Kf_VirtualStockBillSub_CheckKF 103,1
                DataSet objds = new DataSet();
                // gy_czygl only names the returned DataTable; the result is read from Tables[0]
                // whatever that name is.
                objds = oCn.RunProcReturn("exec  h_p_Kf_VirtualStockBillSub_CheckKF  "+ lngBillKey.ToString()
                +","+iType.ToString(), "gy_czygl");
                if (objds == null || objds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                if (ClsPub.isStrNull(objds.Tables[0].Rows[0][0]) == "N")
                {
                    //出错
                    sReturn = ClsPub.isStrNull(objds.Tables[0].Rows[0][1]);
                    return false;
                }
                else
                {
                    sReturn = ClsPub.isStrNull(objds.Tables[0].Rows[0][1]);
                    return true;
                }

            }
            catch (Exception ex1)
            {
                sReturn = ex1.Message;
                throw ex1;
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
