/*
 * Keeps the Xt_UserRelationSupplier rows that share one HItemID and changes their check state and
 * price. Each row holds a price, a date range, a cost flag and user and supplier IDs. ShowBill
 * fills DetailColl from the table, and AddNew and ModifyByID write DetailColl back inside a
 * transaction. CheckBill, AbandonCheck and BatchModifyBill update the rows for an HItemID in
 * place. LoadProcPrice returns a price only from rows that are not stopped, not expired and
 * checked. On errors, the check, show and price methods return false or zero, while AddNew and
 * ModifyByID roll back and rethrow.
 */
using System;
using System.Data;

using System.Collections.Generic;
using Pub_Class;
using Model;



namespace DAL
{
    public class ClsXt_UserRelationSupplier_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        
        /// <summary>
        /// Every statement in this class runs on this connection, cast to ClsSqlHelper at each
        /// call. The transactions begun in AddNew, ModifyByID and BatchModifyBill use it too.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Holds the models that AddNew and ModifyByID insert, one per table row, and receives the
        /// rows loaded by ShowBill.
        /// </summary>
        public List<ClsXt_UserRelationSupplier_Model> DetailColl = new List<ClsXt_UserRelationSupplier_Model>();
        public string HOldNumber;
        public ClsXt_UserRelationSupplier_Ctl()
        {
            //构造函数
            MvarItemKey = "Xt_UserRelationSupplier";
            MvarReportTitle = "金蝶用户供应商";
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal. A null becomes an empty string and
        /// each single quote is doubled, so a'b becomes a''b.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Sets the checker to an empty string and the check date to NULL on every row with this
        /// HItemID. LoadProcPrice requires HChecker&lt;&gt;'', so these rows stop supplying prices.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            //弃审
            try
            {
                ((ClsSqlHelper)oCn).RunProc(" Update Xt_UserRelationSupplier set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }


        }

        /// <summary>
        /// Checking also resets HStopflag to 0, then runs h_p_Xt_UserRelationSupplierStopflag for
        /// the same key, with no transaction begun here. Together, the checker and HStopflag=0 are
        /// what let LoadProcPrice find these rows.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            //审核
            try
            {


                ((ClsSqlHelper)oCn).RunProc(" Update Xt_UserRelationSupplier set HStopflag=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
              ((ClsSqlHelper)oCn).RunProc(" exec h_p_Xt_UserRelationSupplierStopflag   "+lngBillKey.ToString());
                sReturn = "";

                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }


        }

        public override bool AddNew()
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                // One insert runs per model. HItemID is not in the column list, so this insert
                // does not write it. Dates are written with ToShortDateString and booleans as 1 or
                // 0. An empty DetailColl commits an empty transaction and returns true.
                foreach (ClsXt_UserRelationSupplier_Model omodel in DetailColl) //添加新行
                {
                    ((ClsSqlHelper)oCn).RunProc(" " +
                                          "Insert into Xt_UserRelationSupplier  (HMaterID,HProcID,HBeginDate,HEndDate,HCostFlag,HDeptID,HPrice,HStopflag,HRemark,HMaker,HMakeDate,HUserID,HSupID) values(" +
                                            omodel.HMaterID.ToString() + "," +
                                            omodel.HProcID.ToString() + "," +
                                            "'" + omodel.HBeginDate.ToShortDateString() + "'," +
                                            "'" + omodel.HEndDate.ToShortDateString() + "'," +
                                            Convert.ToString(omodel.HCostFlag ? 1 : 0) + "," +
                                            omodel.HDeptID.ToString() + "," +
                                            omodel.HPrice.ToString() + "," +
                                            Convert.ToString(omodel.HStopflag ? 1 : 0) + "," +
                                            "'" + SqlText(omodel.HRemark) + "'," +
                                            "'" + SqlText(omodel.HMaker) + "'," +
                                            "'" + SqlText(omodel.HMakeDate) + "'," +
                                            omodel.HUserID.ToString() + "," +
                                            omodel.HSupID.ToString() +
                                            ") ");


                }
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {

                ((ClsSqlHelper)oCn).RollBack();
                throw ex;

            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // An empty DetailColl returns false before the transaction begins, so DeleteByID
                // is not called when there is nothing to insert. Otherwise DeleteByID runs for
                // sItemID and the models are then inserted. The insert column list does not
                // include sItemID.
                if (DetailColl.Count == 0) return false;
                ((ClsSqlHelper)oCn).BeginTran();
                //先删除
                DeleteByID(sItemID);
                //再新增

                foreach (ClsXt_UserRelationSupplier_Model omodel in DetailColl) //添加新行
                {
                    ((ClsSqlHelper)oCn).RunProc(" " +
                                          "Insert into Xt_UserRelationSupplier  (HMaterID,HProcID,HBeginDate,HEndDate,HCostFlag,HDeptID,HPrice,HStopflag,HRemark,HMaker,HMakeDate,HUserID,HSupID) values(" +
                                            omodel.HMaterID.ToString() + "," +
                                            omodel.HProcID.ToString() + "," +
                                            "'" + omodel.HBeginDate.ToShortDateString() + "'," +
                                            "'" + omodel.HEndDate.ToShortDateString() + "'," +
                                            Convert.ToString(omodel.HCostFlag ? 1 : 0) + "," +
                                            omodel.HDeptID.ToString() + "," +
                                            omodel.HPrice.ToString() + "," +
                                            Convert.ToString(omodel.HStopflag ? 1 : 0) + "," +
                                            "'" + SqlText(omodel.HRemark) + "'," +
                                            "'" + SqlText(omodel.HMaker) + "'," +
                                            "'" + SqlText(omodel.HMakeDate) + "'," +
                                            omodel.HUserID.ToString() + "," +
                                            omodel.HSupID.ToString() +

                                            ") ");


                }
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }
        }

        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = new DataSet();

                // No matching rows is not an error here: DetailColl ends up empty and the method
                // still returns true.
                ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xt_UserRelationSupplier Where HitemID=" + lngBillKey.ToString(), "Xt_UserRelationSupplier");

                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsXt_UserRelationSupplier_Model omodel = new ClsXt_UserRelationSupplier_Model();
                    omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    // HCostFlag is cast directly rather than through ClsPub, so a NULL in that
                    // column throws here. The catch then returns false, leaving DetailColl with
                    // only the rows read before it.
                    omodel.HCostFlag = (bool)ds.Tables[0].Rows[i]["HCostFlag"];
                    omodel.HBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEndDate"]);
                    omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HRemark"]);
                    omodel.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    omodel.HMaker = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HMaker"]);
                    omodel.HMakeDate = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HMakeDate"]);
                    omodel.HChecker = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HChecker"]);
                    omodel.HCheckDate = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCheckDate"]);
                    omodel.HUserID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUserID"]);
                    omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSupID"]);
                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }


        }

        /// <summary>
        /// Sets the same price on every row with this HItemID inside a transaction. On error it
        /// rolls back and returns false.
        /// </summary>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc(" Update Xt_UserRelationSupplier set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());




                sReturn = "修改单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                ((ClsSqlHelper)oCn).RollBack();
                return false;
            }


        }

        public double LoadProcPrice(long sMaterID, long sProcID)
        {
            // Stays 0 when no row qualifies.
            double dDiscount = 0;
            try
            {
                DataSet ds = new DataSet();
                //主表
                ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xt_UserRelationSupplier Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Xt_UserRelationSupplier");
                if (ds == null)
                {
                    return 0;
                }
                // HEndDate is compared with today's date in style 120 (yyyy-mm-dd), so a row
                // ending today still qualifies, and HChecker<>'' also drops rows whose checker is
                // NULL. Each pass overwrites dDiscount, so the last row returned wins. For rows
                // returned with prices 5 and then 7 the result is 7, and the query has no ORDER
                // BY.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    dDiscount = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                }
                return dDiscount;
            }
            catch (Exception)
            {
                // Any exception, such as a result set with no table, also gives 0. That is the
                // same value as having no matching row.
                return 0;
            }
        }



    }



}
