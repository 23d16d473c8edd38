/*
 * Keeps material-to-storage-place assignments in the Gy_MaterStockPlace table, with each row
 * linking a material to a place, a place group and a department, together with a quantity. Callers
 * fill DetailColl and call AddNew or ModifyByID, which write every entry inside one transaction,
 * or call ShowBill to refill DetailColl from the rows of one item key. CheckBill and AbandonCheck
 * set or clear the checker fields, and BatchModifyBill overwrites the quantity. Every statement is
 * assembled as SQL text and run through the instance's single ClsCN object.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using System.Collections.Generic;

namespace DAL
{
    public class ClsGy_MaterStockPlace_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Shared by all methods, so the BeginTran, Commit and RollBack calls of a method act on
        /// the object its inserts and updates go through.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Entries to insert on save, or the rows loaded by ShowBill.
        /// </summary>
        public List<Model.ClsGy_MaterStockPlace_Model> DetailColl = new List<ClsGy_MaterStockPlace_Model>();
        public string HOldNumber;

        public ClsGy_MaterStockPlace_Ctl()
            : base()
        {
            MvarItemKey = "Gy_MaterStockPlace";
            MvarReportTitle = "物料对应仓位设置";
        }

        /// <summary>
        /// Clears HChecker and HCheckDate for the given HItemID without a transaction. A database
        /// error becomes a false result plus its message.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            //弃审单据

            try
            {
                oCn.RunProc(" Update Gy_MaterStockPlace set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey);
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
        /// Stamps the current user, with quotes doubled, and the server date as checker, and clears
        /// HStopflag in the same statement, so checking a record also sets its stop flag back to 0.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            //审核单据

            try
            {
                oCn.RunProc(" Update Gy_MaterStockPlace set HStopflag=0,HChecker='" + (ClsPub.CurUserName ?? "").Replace("'", "''") + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey);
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
        /// Inserts every DetailColl entry in one transaction. The first failing insert rolls back
        /// all earlier inserts of this call, and the exception is rethrown.
        /// </summary>
        public override bool AddNew()
        {
            //增加信息

            try
            {
                oCn.BeginTran();
                //------------
                foreach (Model.ClsGy_MaterStockPlace_Model oModel in DetailColl)
                {
                    // HMakeDate is a string here and goes through the same quote doubling as
                    // HRemark and HMaker, while HStopflag is written as 1 or 0.
                    oCn.RunProc("Insert into " + "Gy_MaterStockPlace" + " " +
                        " (HMaterID,HSPID,HSPGroupID,HDeptID,HQty,HStopflag,HRemark,HMaker,HMakeDate)" +
                        " values(" + oModel.HMaterID + "," + oModel.HSPID + "," + oModel.HSPGroupID + "," + oModel.HDeptID + "," +
                        oModel.HQty + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "','" + (oModel.HMaker ?? "").Replace("'", "''") + "','" + (oModel.HMakeDate ?? "").Replace("'", "''") + "') ");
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
        /// Replaces the record by running the base DeleteByID for sItemID and then the DetailColl
        /// inserts, all between BeginTran and Commit. On error it rolls back and rethrows.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            //按内码保存信息


            try
            {
                oCn.BeginTran();
                base.DeleteByID(sItemID);//先删除先前记录
                //------------
                foreach (Model.ClsGy_MaterStockPlace_Model oModel in DetailColl)
                {
                    oCn.RunProc("Insert into " + "Gy_MaterStockPlace" + " " +
                        " (HMaterID,HSPID,HSPGroupID,HDeptID,HQty,HStopflag,HRemark,HMaker,HMakeDate)" +
                        " values(" + oModel.HMaterID + "," + oModel.HSPID + "," + oModel.HSPGroupID + "," + oModel.HDeptID + "," +
                        oModel.HQty + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "','" + (oModel.HMaker ?? "").Replace("'", "''") + "','" + (oModel.HMakeDate ?? "").Replace("'", "''") + "') ");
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
        /// Rebuilds DetailColl from the rows whose HItemID is lngBillKey, passing the raw column
        /// values to the ClsPub helpers. The date columns are kept as strings through isStrNull. No
        /// matching rows leaves the list empty and still returns true.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            //显示一张单据

            try
            {
                DataSet MyData = new DataSet();
                MyData = oCn.RunProcReturn("Select * from Gy_MaterStockPlace Where HitemID=" + lngBillKey, "Gy_MaterStockPlace");

                // Emptied first so that a second call does not keep the rows of the first.
                DetailColl.Clear();

                for (int i = 0; i < MyData.Tables[0].Rows.Count; i++)
                {

                    Model.ClsGy_MaterStockPlace_Model oModel = new Model.ClsGy_MaterStockPlace_Model();

                    oModel.HMaterID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HMaterID"]);
                    oModel.HSPID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HSPID"]);
                    oModel.HSPGroupID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HSPGroupID"]);
                    oModel.HDeptID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HDeptID"]);
                    oModel.HRemark = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HRemark"]);
                    oModel.HQty = ClsPub.isDoule(MyData.Tables[0].Rows[i]["HQty"]);
                    oModel.HMaker = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HMaker"]);
                    oModel.HMakeDate = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HMakeDate"]);
                    oModel.HChecker = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HChecker"]);
                    oModel.HCheckDate = ClsPub.isStrNull(MyData.Tables[0].Rows[i]["HCheckDate"]);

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
        /// Writes one quantity into HQty on every row with the given HItemID inside a transaction;
        /// for example, sQty 3 gives HQty=3. Errors roll back and return false with the message.
        /// </summary>
        public bool BatchModifyBill(long lngBillKey, double sQty, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_MaterStockPlace set HQty=" + sQty + "  Where HItemID=" + lngBillKey);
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

    }
}
