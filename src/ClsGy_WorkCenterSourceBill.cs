/*
 * Saves and loads the resource list of a work center in the Gy_WorkCenterSub table, built on the
 * bill-style base class ClsXt_BaseBill. DetailColl holds one entry per resource, with its center
 * id, source id, sequence number and union flag. ModifyBill deletes the rows for a key and inserts
 * the list again, AddBill only inserts, DeleteBill only deletes, and ShowBill refills the list.
 * The three write methods run inside a transaction on oCn and, on error, roll back, put the
 * message in sReturn and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    ///   单据数据库操作 
    /// </summary>
    public class ClsGy_WorkCenterSourceBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header model; in this class only ShowBill touches it, setting HInterID to the loaded
        /// key.
        /// </summary>
        public ClsSc_ProcProdMoveBillMain omodel = new ClsSc_ProcProdMoveBillMain();
        /// <summary>
        /// Resource rows to write on save, or the rows loaded by ShowBill.
        /// </summary>
        public List<Model.ClsGy_WorkCenterSourceBillSub> DetailColl = new List<ClsGy_WorkCenterSourceBillSub>();

        public ClsGy_WorkCenterSourceBill()
            : base()
        {
            // MvarItemKeySub names the table that the inserts below write into; the other sub keys
            // are left empty.
            MvarItemKeySub = "Gy_WorkCenterSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_ProcProdMoveBillMain";
            MvarReportTitle = "工作中心下属资源";
            BillType = "0";
        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsGy_WorkCenterSourceBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Replaces a center's resources by deleting every Gy_WorkCenterSub row with this Hitemid
        /// and inserting each DetailColl entry, all in one transaction. Because the delete runs
        /// inside that same transaction, a failed insert rolls back the delete as well.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            //修改工作中心下属资源
            /**********************************************************
             * 操作表：
             * Gy_WorkCenterSub
             ***********************************************************/

            try
            {
                oCn.BeginTran();
                oCn.RunProc("delete from  Gy_WorkCenterSub where Hitemid=" + lngBillKey);

                foreach (Model.ClsGy_WorkCenterSourceBillSub oModel in DetailColl)
                {
                    // HUnionFlag is written as 1 or 0; the ids and HSNo are concatenated as plain
                    // numbers.
                    oCn.RunProc("Insert into " + MvarItemKeySub + " " +
                        " (HCenterID,HSourceID,HSno,HUnionFlag)" +
                        " values(" + oModel.HCenterID + "," + oModel.HSourceID + "," + oModel.HSNo + "," + Convert.ToString(oModel.HUnionFlag ? 1 : 0) + ") ");
                }
                sReturn = "修改成功！";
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
        /// Inserts the DetailColl entries in one transaction without deleting any existing rows
        /// first. On error it rolls back, sets sReturn and rethrows.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            //增加新的单据
            /*******************************************
             * 操作表：
             * Gy_WorkCenterSub
             * 
             ********************************************/

            try
            {

                oCn.BeginTran();

                //插入子表
                foreach (Model.ClsGy_WorkCenterSourceBillSub oModel in DetailColl)
                {
                    oCn.RunProc("Insert into " + MvarItemKeySub + " " +
                        " (HCenterID,HSourceID,HSno,HUnionFlag)" +
                        " values(" + oModel.HCenterID + "," + oModel.HSourceID + "," + oModel.HSNo + "," + Convert.ToString(oModel.HUnionFlag ? 1 : 0) + ") ");

                }
                sReturn = "新增成功！";
                oCn.Commit();  //事务提交

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();//事务回滚
                throw ex;
            }
        }


        /// <summary>
        /// Records the key in omodel and reads the rows for lngBillKey into DetailColl, converting
        /// each column through the ClsPub helpers. It opens no transaction, and on error it sets
        /// sReturn and rethrows instead of returning false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            //按单据内码显示下属资源


            try
            {
                omodel.HInterID = lngBillKey;

                DataSet MyData = oCn.RunProcReturn("Select * from Gy_WorkCenterSub Where HItemID=" + lngBillKey, "Gy_WorkCenterSub");

                DetailColl.Clear();
                for (int i = 0; i < MyData.Tables[0].Rows.Count; i++)
                {
                    ClsGy_WorkCenterSourceBillSub oModel = new ClsGy_WorkCenterSourceBillSub();
                    
                    
                    oModel.HCenterID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HCenterID"]);
                    oModel.HSourceID = ClsPub.isLong(MyData.Tables[0].Rows[i]["HSourceID"]);
                    oModel.HSNo = ClsPub.isLong(MyData.Tables[0].Rows[i]["HSNo"]);
                    oModel.HUnionFlag = ClsPub.isBool(MyData.Tables[0].Rows[i]["HUnionFlag"]);
                    DetailColl.Add(oModel);
                }
                sReturn = "显示成功！";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Removes every resource row for the key inside a transaction. On error it rolls back and
        /// rethrows after setting sReturn.
        /// </summary>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            //按单据内码删除单据





            try
            {
                oCn.BeginTran();
                oCn.RunProc("delete from  Gy_WorkCenterSub where Hitemid=" + lngBillKey);

                sReturn = "删除成功！";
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

        public bool GetNextProcessPlan(Int64 HMainID, Int64 HSubID, ref string sReturn)
        {
            return true;
        }


    }
}
