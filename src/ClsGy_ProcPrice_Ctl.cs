/*
 * Manages process price rows in the Gy_ProcPrice table. Each row is keyed by material, process and
 * source, and carries a price, a begin and end date, and cost, flow and pay flags. DetailColl is
 * the exchange list: AddNew and ModifyByID insert its entries inside one transaction, and ShowBill
 * refills it from the rows of one item key. CheckBill stamps the checker and then calls a stored
 * procedure with the same key. LoadProcPrice reads back a single price, considering only checked
 * rows with HStopflag 0 whose end date is not before today. All SQL is built as text and run
 * through the instance's ClsCN object.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using System.Collections.Generic;

namespace DAL
{
    public class ClsGy_ProcPrice_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Single connection object used by every method, so the transaction opened in a method is
        /// closed on the same object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public List<Model.ClsGy_ProcPrice_Model> DetailColl = new List<ClsGy_ProcPrice_Model>();
        public string HOldNumber;

        public ClsGy_ProcPrice_Ctl()
            : base()
        {
            MvarItemKey = "Gy_ProcPrice";
            MvarReportTitle = "工序工价资料";
        }

        /// <summary>
        /// Clears the checker name and date for the given HItemID without a transaction. Errors
        /// return false with the message.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            //弃审单据

            try
            {
                oCn.RunProc(" Update Gy_ProcPrice set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey);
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
        /// Clears HStopflag and stamps the checker name and server date. Only after that does it
        /// run h_p_Gy_ProcPriceStopflag with the same key. The two calls run one after the other
        /// without BeginTran, and an error from either is returned in sReturn with false.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            //审核单据

            try
            {
                oCn.RunProc(" Update Gy_ProcPrice set HStopflag=0,HChecker='" + (ClsPub.CurUserName ?? "").Replace("'", "''") + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey);
                oCn.RunProc(" exec h_p_Gy_ProcPriceStopflag   "+lngBillKey);
                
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
        /// Inserts each DetailColl entry in one transaction, rolling back and rethrowing on the
        /// first error.
        /// </summary>
        public override bool AddNew()
        {
            //增加信息

            try
            {
                oCn.BeginTran();
                //------------
                foreach (Model.ClsGy_ProcPrice_Model oModel in DetailColl)
                {
                    // The begin and end dates are written with ToShortDateString, whose pattern
                    // follows the current culture, so only the date part is sent. The cost, flow
                    // and pay flags and HStopflag each become 1 or 0, and the text fields have
                    // their quotes doubled.
                    oCn.RunProc("Insert into " + "Gy_ProcPrice" + " " +
                        " (HMaterID,HProcID,HSourceID,HBeginDate,HEndDate,HCostFlag,HFlowFlag,HPayFlag,HDeptID,HPrice,HStopflag,HRemark,HMaker,HMakeDate)" +
                        " values(" + oModel.HMaterID + "," + oModel.HProcID + "," + oModel.HSourceID + ",'" + oModel.HBeginDate.ToShortDateString() + "','" + oModel.HEndDate.ToShortDateString() + "'," + Convert.ToString(oModel.HCostFlag ? 1 : 0) + "," + Convert.ToString(oModel.HFlowFlag ? 1 : 0) + "," + Convert.ToString(oModel.HPayFlag ? 1 : 0) + "," + oModel.HDeptID + "," +
                        oModel.HPrice + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "','" + (oModel.HMaker ?? "").Replace("'", "''") + "','" + (oModel.HMakeDate ?? "").Replace("'", "''") + "') ");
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
        /// Replaces the record by deleting sItemID through the base DeleteByID and then inserting
        /// DetailColl again, all inside one transaction. On error it rolls back and rethrows.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            //按内码保存信息


            try
            {
                oCn.BeginTran();
                base.DeleteByID(sItemID);//先删除先前记录
                //------------
                foreach (Model.ClsGy_ProcPrice_Model oModel in DetailColl)
                {
                    oCn.RunProc("Insert into " + "Gy_ProcPrice" + " " +
                        " (HMaterID,HProcID,HSourceID,HBeginDate,HEndDate,HCostFlag,HFlowFlag,HPayFlag,HDeptID,HPrice,HStopflag,HRemark,HMaker,HMakeDate)" +
                        " values(" + oModel.HMaterID + "," + oModel.HProcID + "," + oModel.HSourceID + ",'" + oModel.HBeginDate.ToShortDateString() + "','" + oModel.HEndDate.ToShortDateString() + "'," + Convert.ToString(oModel.HCostFlag ? 1 : 0) + "," + Convert.ToString(oModel.HFlowFlag ? 1 : 0) + "," + Convert.ToString(oModel.HPayFlag ? 1 : 0) + "," + oModel.HDeptID + "," +
                        oModel.HPrice + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "','" + (oModel.HMaker ?? "").Replace("'", "''") + "','" + (oModel.HMakeDate ?? "").Replace("'", "''") + "') ");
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
        /// Refills DetailColl from the rows for lngBillKey, also reading the HFixPrice, HBadPrice
        /// and HWasterPrice columns. The cost, flow and pay flags are cast straight to bool, so a
        /// NULL in any of them throws, and the catch turns that into a false return with the
        /// message.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            //显示一张单据

            try
            {
                DataSet MyData = new DataSet();
                MyData = oCn.RunProcReturn("Select * from Gy_ProcPrice Where HitemID=" + lngBillKey, "Gy_ProcPrice");

                // Cleared first so the list holds only this key's rows.
                DetailColl.Clear();

                for (int i = 0; i < MyData.Tables[0].Rows.Count; i++)
                {

                    Model.ClsGy_ProcPrice_Model oModel = new Model.ClsGy_ProcPrice_Model();

                    oModel.HMaterID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HMaterID"]);
                    oModel.HProcID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HProcID"]);
                    oModel.HSourceID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HSourceID"]);
                    oModel.HDeptID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HDeptID"]);
                    oModel.HCostFlag = (bool)(MyData.Tables[0].Rows[i]["HCostFlag"]);
                    oModel.HFlowFlag = (bool)(MyData.Tables[0].Rows[i]["HFlowFlag"]);
                    oModel.HPayFlag = (bool)(MyData.Tables[0].Rows[i]["HPayFlag"]);
                    oModel.HBeginDate = ClsPub.isDate(MyData.Tables[0].Rows[i]["HBeginDate"]);
                    oModel.HEndDate = ClsPub.isDate(MyData.Tables[0].Rows[i]["HEndDate"]);
                    oModel.HRemark = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HRemark"]);
                    oModel.HPrice = ClsPub.isDoule(MyData.Tables[0].Rows[i]["HPrice"]);
                    oModel.HMaker = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HMaker"]);
                    oModel.HMakeDate = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HMakeDate"]);
                    oModel.HChecker = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HChecker"]);
                    oModel.HCheckDate = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HCheckDate"]);
                    oModel.HSourceID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HSourceID"]);
                    oModel.HFixPrice = ClsPub.isSingle(MyData.Tables[0].Rows[i]["HFixPrice"]);
                    oModel.HBadPrice = ClsPub.isSingle(MyData.Tables[0].Rows[i]["HBadPrice"]);
                    oModel.HWasterPrice = ClsPub.isSingle(MyData.Tables[0].Rows[i]["HWasterPrice"]);
                    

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
        /// Sets HPrice to sPrice on every row with the given HItemID inside a transaction. On
        /// failure it rolls back and returns false with the message.
        /// </summary>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_ProcPrice set HPrice=" + sPrice + "  Where HItemID=" + lngBillKey);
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
        /// Finds one price for the given material, process and source. A qualifying row needs
        /// HStopflag 0, a non-empty HChecker, and an HEndDate on or after today, where today is
        /// compared as the yyyy-mm-dd text that convert style 120 produces. When b is true HPrice
        /// is returned; otherwise HFixPrice is returned.
        /// </summary>
        public double LoadProcPrice(long sMaterID, long sProcID, long sSourceID ,bool b)
        {
            double sPrice = 0;
            try
            {
                DataSet oDataSetn = new DataSet();
                oDataSetn = oCn.RunProcReturn("Select top 1 * from Gy_ProcPrice Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>'' "+
                    " and HMaterID=" + sMaterID + " and HProcID=" + sProcID + " and HSourceID=" + sSourceID + "", "Gy_ProcPrice");
                // A null DataSet gives 0. A DataSet with no rows makes Rows[0] throw, and the
                // catch below also returns 0, so a result of 0 covers both no matching price and a
                // stored zero.
                if (oDataSetn == null)
                {
                    return 0;
                }
                if (b)
                {
                    sPrice = ClsPub.isDoule(oDataSetn.Tables[0].Rows[0]["HPrice"]);
                }
                else {
                    sPrice = ClsPub.isDoule(oDataSetn.Tables[0].Rows[0]["HFixPrice"]);
                }

                return sPrice;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
