/*
 * Stores and reads mould-to-product rows of table Gy_MateMouldInfo through oCn, using DetailColl
 * as the in-memory set of rows for one record. ShowBill clears DetailColl and refills it with
 * every column of the rows whose HItemID matches the key. AddNew inserts each entry inside one
 * transaction. ModifyByID calls the base class's DeleteByID and then inserts the same way.
 * CheckBill and AbandonCheck set or clear the checker fields of a record. Callers fill DetailColl
 * before calling AddNew or ModifyByID.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using System.Data;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsGy_MateMouldInfo_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Shared connection helper; the transaction started in AddNew or ModifyByID is opened,
        /// committed and rolled back on this instance.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Rows of the current record. ShowBill fills it, and the write methods insert one table
        /// row per entry.
        /// </summary>
        public List<ClsGy_MateMouldInfo_Model> DetailColl = new List<ClsGy_MateMouldInfo_Model>();
        public string HOldNumber;
        public ClsGy_MateMouldInfo_Ctl()
            : base()
        {
            // Table name given to the base class.
            this.MvarItemKey = "Gy_MateMouldInfo";
            this.MvarReportTitle = "模具产品对应表";
        }
        /// <summary>
        /// Doubles single quotes so text can go inside a '...' literal, for example a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        //放弃审核
        public Boolean AbandonCheck(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                // Clears the checker and check date of all rows with this HItemID. Failures are
                // returned as false with the message in sReturn.
                oCn.RunProc(" Update Gy_MateMouldInfo set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        //审核单据
        public Boolean CheckBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                // Stamps the current user and the server date as checker and check date. Unlike
                // the cost-item version, it runs no follow-up procedure.
                oCn.RunProc(" Update Gy_MateMouldInfo set HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        //新增
        public override Boolean AddNew()
        {
            try
            {
                oCn.BeginTran();
                foreach (ClsGy_MateMouldInfo_Model detail in DetailColl)
                {
                    // Dates are sent as quoted short-date strings, HUsed as 1 or 0, and numeric
                    // fields unquoted. HMaker is always the current user, and HMakeDate is the
                    // database's getdate(), not the entry's own values.
                    oCn.RunProc("Insert into Gy_MateMouldInfo  (HInterID,HEntryID,HBeginDate,HEndDate,HUsed,HMaterID,HRelationID,HUnitID,HType,HMouldQty,HRemark,HMaker,HMakeDate) values(" + detail.HInterID + "," + detail.HEntryID + ",'" + detail.HBeginDate.ToShortDateString() + "','" + detail.HEndDate.ToShortDateString() + "'," + Convert.ToString(detail.HUsed ? 1 : 0) + "," + detail.HMaterID + "," + detail.HRelationID + "," + detail.HUnitID + ",'" + SqlText(detail.HType) + "'," + detail.HMouldQty + ",'" + SqlText(detail.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()) ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Rolls back all inserts from this call and rethrows, so an error never returns
                // false.
                oCn.RollBack();
                throw Err;
            }
        }
        //修改
        public override Boolean ModifyByID(Int64 sItemID)
        {
            try
            {
                // There is no empty-list check here, so an empty DetailColl deletes the record and
                // inserts nothing.
                oCn.BeginTran();
                // The existing rows are removed before the list is re-inserted. Maker and make
                // date are re-stamped on every modify.
                base.DeleteByID(sItemID);
                foreach (ClsGy_MateMouldInfo_Model detail in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_MateMouldInfo  (HInterID,HEntryID,HBeginDate,HEndDate,HUsed,HMaterID,HRelationID,HUnitID,HType,HMouldQty,HRemark,HMaker,HMakeDate) values(" + detail.HInterID + "," + detail.HEntryID + ",'" + detail.HBeginDate.ToShortDateString() + "','" + detail.HEndDate.ToShortDateString() + "'," + Convert.ToString(detail.HUsed ? 1 : 0) + "," + detail.HMaterID + "," + detail.HRelationID + "," + detail.HUnitID + ",'" + SqlText(detail.HType) + "'," + detail.HMouldQty + ",'" + SqlText(detail.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()) ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }
        //显示单据
        public Boolean ShowBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                DataSet Ds = new DataSet();
                Ds = oCn.RunProcReturn("Select * from Gy_MateMouldInfo Where HitemID=" + lngBillKey.ToString(), "Gy_MateMouldInfo");
                // Cleared first so only rows of the requested record remain.
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MateMouldInfo_Model omodel = new ClsGy_MateMouldInfo_Model();
                    omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HInterID"]);
                    omodel.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HEntryID"]);
                    omodel.HBeginDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HEndDate"]);
                    omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HRemark"]);
                    omodel.HMaker = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HMaker"]);
                    omodel.HMakeDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HMakeDate"]);
                    omodel.HChecker = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HChecker"]);
                    omodel.HCheckDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HCheckDate"]);
                    // A direct cast, so a DBNull or non-bit HUsed throws. The catch then reports
                    // the message and returns false.
                    omodel.HUsed = (bool)Ds.Tables[0].Rows[i]["HUsed"];
                    omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HRelationID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HRelationID"]);
                    omodel.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HType = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HType"]);
                    // HMouldQty goes through isLong, so it is read back as a whole number.
                    omodel.HMouldQty = ClsPub.isLong(Ds.Tables[0].Rows[i]["HMouldQty"]);
                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
    }
}
