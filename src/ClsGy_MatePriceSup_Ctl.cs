/*
 * Stores and reads supplier purchase-price rows in the Gy_MatePriceSup table by building SQL text
 * and running it through the instance's single ClsCN object. Callers fill the public DetailColl
 * list and then call AddNew or ModifyByID, which insert every entry of that list inside one
 * transaction. ShowBill works the other way, clearing DetailColl and refilling it from the rows
 * that match an item key. CheckBill and AbandonCheck set or clear the checker fields,
 * BatchModifyBill overwrites the price, and GetMatePriceBySup asks a stored procedure for a single
 * unit price. Text values go into quoted literals with single quotes doubled, while numbers and
 * dates are concatenated in their default string form.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using System.Collections.Generic;

namespace DAL
{
    public class ClsGy_MatePriceSup_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Every method here runs its SQL through this one object, so the transaction a method
        /// opens with BeginTran is committed or rolled back on the same object its RunProc calls
        /// used.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Working set of price rows: AddNew and ModifyByID read it, and ShowBill replaces its
        /// contents.
        /// </summary>
        public List<Model.ClsGy_MatePriceSup_Model> DetailColl = new List<ClsGy_MatePriceSup_Model>();
        public string HOldNumber;

        public ClsGy_MatePriceSup_Ctl()
            : base()
        {
            MvarItemKey = "Gy_MatePriceSup";
            MvarReportTitle = "采购价格资料设置";
        }

        /// <summary>
        /// Undoes a check by blanking HChecker and nulling HCheckDate on the rows with the given
        /// HItemID. No transaction is opened, and a database error is handed back as its message in
        /// sReturn with a false result instead of being thrown.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            //弃审单据

            try
            {
                oCn.RunProc(" Update Gy_MatePriceSup set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Marks rows as checked by writing the current user name and the server date into the
        /// checker fields, and also resets HUsed to 0. A null user name is written as empty, and
        /// any quote in it is doubled. Errors come back through sReturn and a false result, not as
        /// exceptions.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            //审核单据

            try
            {
                oCn.RunProc(" Update Gy_MatePriceSup set HUsed=0,HChecker='" + (ClsPub.CurUserName ?? "").Replace("'", "''") + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Inserts one row per DetailColl entry, all inside one transaction. If any insert fails,
        /// the transaction is rolled back and the exception is rethrown to the caller. An empty
        /// DetailColl commits an empty transaction and returns true.
        /// </summary>
        public override bool AddNew()
        {
            //增加信息

            try
            {
                oCn.BeginTran();
                //------------
                foreach (Model.ClsGy_MatePriceSup_Model oModel in DetailColl)
                {
                    // HType, HRemark and HMaker each have their single quotes doubled, so a remark
                    // such as it's becomes it''s inside the literal. The three date fields are
                    // quoted in their default string form, and HUsed becomes 1 or 0.
                    oCn.RunProc("Insert into " + "Gy_MatePriceSup" + " " +
                        " (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate)" +
                        " values(" + oModel.HInterID + "," + oModel.HEntryID + "," + oModel.HMaterID + "," + oModel.HRelationID + "," + oModel.HUnitID + "," +
                        oModel.HBeginQty + "," + oModel.HEndQty + "," + oModel.HCurID + ",'" + (oModel.HType ?? "").Replace("'", "''") + "'," + oModel.HPrice + ",'" + oModel.HBeginDate + "','" + oModel.HEndDate + "'," + Convert.ToString(oModel.HUsed ? 1 : 0) + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "','" + (oModel.HMaker ?? "").Replace("'", "''") + "','" + oModel.HMakeDate + "') ");
                }

                //-----------
                oCn.Commit();

                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Saves an edit by replacing rows. Inside one transaction, the base DeleteByID removes the
        /// existing record for sItemID, and then every DetailColl entry is inserted again. On
        /// failure it rolls back and rethrows, the same as AddNew.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            //按内码保存信息


            try
            {
                oCn.BeginTran();
                base.DeleteByID(sItemID);//先删除先前记录
                //------------
                foreach (Model.ClsGy_MatePriceSup_Model oModel in DetailColl)
                {
                    oCn.RunProc("Insert into " + "Gy_MatePriceSup" + " " +
                        " (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate)" +
                        " values(" + oModel.HInterID + "," + oModel.HEntryID + "," + oModel.HMaterID + "," + oModel.HRelationID + "," + oModel.HUnitID + "," +
                        oModel.HBeginQty + "," + oModel.HEndQty + "," + oModel.HCurID + ",'" + (oModel.HType ?? "").Replace("'", "''") + "'," + oModel.HPrice + ",'" + oModel.HBeginDate + "','" + oModel.HEndDate + "'," + Convert.ToString(oModel.HUsed ? 1 : 0) + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "','" + (oModel.HMaker ?? "").Replace("'", "''") + "','" + oModel.HMakeDate + "') ");
                }

                //-----------
                oCn.Commit();

                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// Loads the rows whose HItemID equals lngBillKey into DetailColl, one model per row in
        /// query order. When no rows match, DetailColl is left empty and the method still returns
        /// true. Any error, including a failed conversion, returns false with the message.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            //显示一张单据

            try
            {
                DataSet MyData = new DataSet();
                MyData = oCn.RunProcReturn("Select * from Gy_MatePriceSup Where HitemID=" + lngBillKey, "Gy_MatePriceSup");

                // Cleared first so that repeated calls do not append to the previous result.
                DetailColl.Clear();

                for (int i = 0; i < MyData.Tables[0].Rows.Count; i++)
                {

                    Model.ClsGy_MatePriceSup_Model oModel = new Model.ClsGy_MatePriceSup_Model();

                    // Numeric columns are passed to the ClsPub converters through their string
                    // form, while the date columns are handed over as raw values.
                    oModel.HInterID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HInterID"].ToString());
                    oModel.HEntryID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HEntryID"].ToString());
                    oModel.HMaterID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HMaterID"].ToString());
                    oModel.HRelationID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HRelationID"].ToString());
                    // HRemark and HChecker are trimmed; HType and HMaker are kept exactly as read.
                    oModel.HRemark = MyData.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModel.HBeginQty = ClsPub.isSingle(MyData.Tables[0].Rows[i]["HBeginQty"].ToString());
                    oModel.HEndQty = ClsPub.isSingle(MyData.Tables[0].Rows[i]["HEndQty"].ToString());
                    oModel.HUnitID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HUnitID"].ToString());
                    oModel.HPrice = ClsPub.isDoule(MyData.Tables[0].Rows[i]["HPrice"].ToString());
                    oModel.HCurID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HCurID"].ToString());
                    oModel.HType = MyData.Tables[0].Rows[i]["HType"].ToString();
                    oModel.HMaker = MyData.Tables[0].Rows[i]["HMaker"].ToString();
                    oModel.HMakeDate = ClsPub.isDate(MyData.Tables[0].Rows[i]["HMakeDate"]);
                    oModel.HBeginDate = ClsPub.isDate(MyData.Tables[0].Rows[i]["HBeginDate"]);
                    oModel.HEndDate = ClsPub.isDate(MyData.Tables[0].Rows[i]["HEndDate"]);
                    oModel.HChecker = MyData.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    oModel.HCheckDate = ClsPub.isDate(MyData.Tables[0].Rows[i]["HCheckDate"]);

                    DetailColl.Add(oModel);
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

        /// <summary>
        /// Sets one price on every row with the given HItemID inside a transaction. The double is
        /// concatenated in its default string form, so 12.5 gives HPrice=12.5. On failure the
        /// transaction is rolled back and false is returned with the message.
        /// </summary>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_MatePriceSup set HPrice=" + sPrice + "  Where HItemID=" + lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Runs the h_p_Gy_GetMatePrice_Sup procedure with the material and supplier ids and
        /// returns the 单价 column of its first result row. Any failure is swallowed and yields 0,
        /// including a result with no rows, where Rows[0] throws. A return of 0 therefore cannot be
        /// told apart from a stored zero price.
        /// </summary>
        public double GetMatePriceBySup(long HMaterID, long HSupID)
        {
            try
            {
                DataSet oDataSetn = new DataSet();
                oDataSetn = oCn.RunProcReturn("exec  h_p_Gy_GetMatePrice_Sup " + HMaterID + "," + HSupID, "gy_czygl");
                double sPrice = ClsPub.isDoule(oDataSetn.Tables[0].Rows[0]["单价"]);

                return sPrice;
            }
            catch (Exception)
            {
                return 0;
            }
        }

    }
}
