/*
 * Stores and reads standard packing rows (one table, Gy_StdPack), each tying a material, aux
 * property, pack type, minimum pack quantity, warehouse and HSPID to a date range. Callers fill
 * DetailColl and call AddNew or ModifyByID to write it; ShowBill works the other way and refills
 * DetailColl from the rows stored under one HItemID. CheckBill and AbandonCheck only set or clear
 * the HChecker/HCheckDate stamp on those rows. Every statement goes through the one ClsCN held in
 * oCn, and the multi-row writes are wrapped in its BeginTran/Commit/RollBack.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class ;
using SQLHelper ;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsGy_StdPack_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// One connection object shared by every method here; AddNew and ModifyByID open and close
        /// their transactions on it, so calls on one instance must not overlap.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// 旧单据代码
        /// </summary>
        public string HOldNumber;

        /// <summary>
        /// Working set of rows: AddNew and ModifyByID insert each entry in order, and ShowBill
        /// clears it and refills it from the database.
        /// </summary>
        public List <ClsGy_StdPack_Model> DetailColl = new List < ClsGy_StdPack_Model>();
        public ClsGy_StdPack_Ctl()
        {
            // Table name handed to the base class as the item key.
            MvarItemKey = "Gy_StdPack";
            MvarReportTitle = "标准装箱表资料";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example a'b becomes a''b.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 3.放弃核准

        /// <summary>
        /// Returns true with an empty sReturn when the update runs, or false with the exception
        /// message; it never throws. Every row with that HItemID is affected.
        /// </summary>
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            string sSql;
            try
            {
                sSql = " Update Gy_StdPack set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString();
                oCn.RunProc(sSql);
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }

        }
        #endregion

        #region 5.审核单据
        /// <summary>
        /// Stamps every row of the bill with the current user name (quote-escaped) and the date
        /// from ClsPub.GetServerDate. Like AbandonCheck it reports failure through sReturn and a
        /// false result instead of throwing.
        /// </summary>
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            string sSql;
            try
            {
                 sSql = " Update Gy_StdPack set HChecker='" + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) +"' Where HItemID=" + lngBillKey.ToString();
                oCn.RunProc(sSql);
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        #endregion
        #region 2.新增单据
        /// <summary>
        /// Inserts every entry of DetailColl inside one transaction. Either all rows land or, on
        /// the first failing insert, the transaction rolls back and the exception is rethrown to
        /// the caller. An empty DetailColl commits an empty transaction and returns true.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                foreach (ClsGy_StdPack_Model VarModel in DetailColl)
                {
                    // Dates go out through ToShortDateString, so their text follows the current
                    // culture's short date format and drops the time part. HUsed is written as 1
                    // or 0, and the string fields go through SqlStr.
                    oCn.RunProc("Insert into Gy_StdPack " +
                         " (HInterID,HEntryID,HBeginDate,HEndDate,HRemark,HMaker,HMakeDate,HUsed,HMaterID,HAuxPropID,HPackType,HMinPack,HWHID,HSPID) values(" 
                         + VarModel.HInterID.ToString() + "," + VarModel.HEntryID.ToString() + ",'" 
                         + VarModel.HBeginDate.ToShortDateString() + "','" + VarModel.HEndDate.ToShortDateString() + "','" + SqlStr(VarModel.HRemark) + "','" + SqlStr(VarModel.HMaker) + "','" + SqlStr(VarModel.HMakeDate) + "'," + Convert.ToString(VarModel.HUsed ? 1 : 0) 
                         + ", " + VarModel.HMaterID.ToString() + "," + VarModel.HAuxPropID.ToString() + ",'" + SqlStr(VarModel.HPackType) + "', " + VarModel.HMinPack.ToString() + "," + VarModel.HWHID.ToString() + "," + VarModel.HSPID.ToString() + ") "); 
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Unlike CheckBill, a failure here is rethrown and does not become a false result.
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion
        #region 3.修改单据
        /// <summary>
        /// Calls the base DeleteByID for the key and then reinserts DetailColl with the same
        /// statement AddNew uses. There is no empty-list check, so an empty DetailColl means
        /// DeleteByID runs and nothing is inserted after it.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                base.DeleteByID(sItemID);
                foreach (ClsGy_StdPack_Model VarModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_StdPack " +
                         " (HInterID,HEntryID,HBeginDate,HEndDate,HRemark,HMaker,HMakeDate,HUsed,HMaterID,HAuxPropID,HPackType,HMinPack,HWHID,HSPID) values(" 
                         + VarModel.HInterID.ToString() + "," + VarModel.HEntryID.ToString() + ",'" 
                         + VarModel.HBeginDate.ToShortDateString() + "','" + VarModel.HEndDate.ToShortDateString() + "','" + SqlStr(VarModel.HRemark) + "','" + SqlStr(VarModel.HMaker) + "','" + SqlStr(VarModel.HMakeDate) + "'," + Convert.ToString(VarModel.HUsed ? 1 : 0) 
                         + ", " + VarModel.HMaterID.ToString() + "," + VarModel.HAuxPropID.ToString() + ",'" + SqlStr(VarModel.HPackType) + "', " + VarModel.HMinPack.ToString() + "," + VarModel.HWHID.ToString() + "," + VarModel.HSPID.ToString() + ") "); 
                }
                oCn.Commit();
                return true;
            }

            catch (Exception ex)
            {
                oCn.RollBack();
                // The rollback runs first, then the caller gets the exception.
                throw ex;
            }
        }
        #endregion

        #region 5.显示单据
        /// <summary>
        /// Loads every row whose HItemID matches into DetailColl, one model per row, using the
        /// ClsPub converters for typed fields. A key that matches nothing still returns true, with
        /// an empty DetailColl.
        /// </summary>
        public bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oD = new DataSet();
                oD = oCn.RunProcReturn("Select * from Gy_StdPack Where HitemID=" + lngBillKey.ToString()
                    + "", "Gy_StdPack");


                // Cleared before the loop so that rows from an earlier load or edit do not mix
                // with the rows just read.
                DetailColl.Clear();
                for (int i = 0; i < oD.Tables[0].Rows.Count; i++)
                {
                    ClsGy_StdPack_Model ooModel = new ClsGy_StdPack_Model();

                    ooModel.HInterID = ClsPub.isLong(oD.Tables[0].Rows[i]["HInterID"]);
                    ooModel.HEntryID = ClsPub.isLong(oD.Tables[0].Rows[i]["HEntryID"]);
                    ooModel.HBeginDate = ClsPub.isDate(oD.Tables[0].Rows[i]["HBeginDate"]);
                    ooModel.HEndDate = ClsPub.isDate(oD.Tables[0].Rows[i]["HEndDate"]);
                    ooModel.HRemark = ClsPub.isStrNull(oD.Tables[0].Rows[i]["HRemark"]);
                    ooModel.HMaker = ClsPub.isStrNull(oD.Tables[0].Rows[i]["HMaker"]);
                    ooModel.HMakeDate = ClsPub.isStrNull(oD.Tables[0].Rows[i]["HMakeDate"]);
                    ooModel.HChecker = ClsPub.isStrNull(oD.Tables[0].Rows[i]["HChecker"]);
                    ooModel.HCheckDate = ClsPub.isStrNull(oD.Tables[0].Rows[i]["HCheckDate"]);
                    ooModel.HUsed = ClsPub.isBool(oD.Tables[0].Rows[i]["HUsed"]);
                    ooModel.HMaterID = ClsPub.isLong(oD.Tables[0].Rows[i]["HMaterID"]);
                    ooModel.HAuxPropID = ClsPub.isLong(oD.Tables[0].Rows[i]["HAuxPropID"]);
                    ooModel.HPackType = ClsPub.isStrNull(oD.Tables[0].Rows[i]["HPackType"]);
                    ooModel.HMinPack = ClsPub.isDoule(oD.Tables[0].Rows[i]["HMinPack"]);
                    ooModel.HWHID = ClsPub.isLong(oD.Tables[0].Rows[i]["HWHID"]);
                    ooModel.HSPID = ClsPub.isLong(oD.Tables[0].Rows[i]["HSPID"]);

                    DetailColl.Add(ooModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }

        }
        #endregion

      } 
}
