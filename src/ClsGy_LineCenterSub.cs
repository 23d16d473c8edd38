/*
 * Keeps the line-center link rows for one key in DetailColl and moves them between that list and
 * the Gy_LineCenterSub table. ShowBill fills DetailColl from the rows whose HItemID matches the
 * key, and AddBill inserts every entry of the list. ModifyBill deletes the key's rows and then
 * inserts the list, while DeleteBill only deletes. Writes run inside one transaction on oCn, so a
 * failed insert also rolls back the earlier delete. Each method puts a status message or the
 * exception text in sReturn before returning or rethrowing, and callers fill DetailColl, or call
 * ShowBill, before AddBill or ModifyBill.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_LineCenterSub:ClsXt_BaseBill
    {
        /// <summary>
        /// Only HInterID is set on this model, by ShowBill.
        /// </summary>
        public ClsSc_ProcProdMoveBillMain omodel=new ClsSc_ProcProdMoveBillMain();
        /// <summary>
        /// Shared by the bill methods: ShowBill refills it, and AddBill and ModifyBill write
        /// exactly its entries.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsGy_LineCenterSub> DetailColl = new System.Collections.Generic.List<Model.ClsGy_LineCenterSub>();

        public ClsGy_LineCenterSub() //构造
        {
           MvarItemKeySub = "Gy_LineCenterSub";
           MvarItemKeySub2 = "";
           MvarItemKeySub3 = "";
           MvarItemKeySub4 = "";
           MvarItemKey = "Sc_ProcProdMoveBillMain";
           MvarReportTitle="产线中心关联表";
           BillType = "0";
        }

        ~ClsGy_LineCenterSub()//析构
        {
            // Drops the reference to the list when the object is finalized.
            DetailColl = null;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Doubles single quotes, so a'b goes into the literal as a''b; null becomes an empty
            // string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改产线中心关联资料
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The delete and all the inserts share this transaction; without it, a failure
                // midway would leave the key with its old rows removed and only some of the new
                // ones written.
                oCn.BeginTran();

                //step1 = 删除旧数据
                oCn.RunProc("delete from  Gy_LineCenterSub where Hitemid=" + lngBillKey.ToString());

                //Step2 = 插入产线中心关联资料
                foreach (Model.ClsGy_LineCenterSub MyDetail in DetailColl)
                {
                    // HUnionFlag is written as 1 or 0, the two text columns are quoted after
                    // escaping, and the numeric columns go in as their ToString form.
                    oCn.RunProc("Insert into Gy_LineCenterSub "
                        + " (HLineCenterID,HSourceID,HSno,HUnionFlag,HFstSource,HKeySource) values"
                        +"(" + MyDetail.HLineCenterID.ToString() + ","
                        + "" + MyDetail.HSourceID.ToString() + ","
                        + "" + MyDetail.HSNo.ToString() + ","
                        + Convert.ToString(MyDetail.HUnionFlag == true ? 1 : 0) + ","
                        + "'" + SqlStr(MyDetail.HFstSource) + "',"
                        + "'" + SqlStr(MyDetail.HKeySource) + "') ");                   
                }
                
                // With an empty DetailColl the method still succeeds and leaves the key with no
                // rows.
                sReturn = "修改成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // sReturn is set before the rollback and rethrow, so a caller that catches the
                // exception can still read the message.
                sReturn = e.Message;
                oCn.RollBack();
                throw (e);
            }
        }

        /// <summary>
        /// 新增产线中心关联资料
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Each detail becomes one INSERT, so three entries give three statements in the
                // same transaction.
                foreach (Model.ClsGy_LineCenterSub MyDetail in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_LineCenterSub "
                        + " (HLineCenterID,HSourceID,HSno,HUnionFlag,HFstSource,HKeySource) values"
                        + "(" + MyDetail.HLineCenterID.ToString() + ","
                        + "" + MyDetail.HSourceID.ToString() + ","
                        + "" + MyDetail.HSNo.ToString() + ","
                        + Convert.ToString(MyDetail.HUnionFlag == true ? 1 : 0) + ","
                        + "'" + SqlStr(MyDetail.HFstSource) + "',"
                        + "'" + SqlStr(MyDetail.HKeySource) + "') ");
                }

                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw (e);
            }
        }

        /// <summary>
        /// 查看产线中心关联资料
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is stored on omodel before the read, so it is kept even when no rows
                // match.
                omodel.HInterID = lngBillKey;
                DataSet MyDs = oCn.RunProcReturn("Select * from Gy_LineCenterSub Where HItemID=" + lngBillKey.ToString(), "Gy_LineCenterSub");

                // Cleared first so rows from an earlier call do not stay in the list; zero
                // matching rows still return true with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < MyDs.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_LineCenterSub oModel = new Model.ClsGy_LineCenterSub();
                    oModel.HLineCenterID = ClsPub.isLong(MyDs.Tables[0].Rows[i]["HLineCenterID"]);
                    oModel.HSourceID = ClsPub.isLong(MyDs.Tables[0].Rows[i]["HSourceID"]);
                    oModel.HKeySource = ClsPub.isStrNull(MyDs.Tables[0].Rows[i]["HKeySource"]);
                    oModel.HSNo = ClsPub.isLong(MyDs.Tables[0].Rows[i]["HSNo"]);
                    oModel.HFstSource = ClsPub.isStrNull(MyDs.Tables[0].Rows[i]["HFstSource"]);
                    oModel.HUnionFlag = ClsPub.isBool(MyDs.Tables[0].Rows[i]["HUnionFlag"]);

                    DetailColl.Add(oModel);
                }

                sReturn = "显示成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw (e);
            }
        }

        /// <summary>
        /// 删除产线中心关联资料
        /// </summary>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Removes every row for the key in one statement, and the transaction lets a
                // failure roll it back.
                oCn.BeginTran();

                //step1 = 删除产线中心关联资料
                oCn.RunProc("delete from  Gy_LineCenterSub where Hitemid=" + lngBillKey.ToString());

                sReturn = "删除成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw (e);
            }
        }

        public bool GetNextProcessPlan(long HMainID, long HSubID, ref string sReturn)
        {
            return true;
        }

    }
}
