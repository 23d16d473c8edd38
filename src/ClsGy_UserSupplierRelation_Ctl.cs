/*
 * Maintains the rows that link users to suppliers (HSupID with a HUserID string) in
 * Gy_UserSupplierRelation, with the same layout as the user–warehouse relation. DetailColl is the
 * working set: AddNew and ModifyByID insert it inside a transaction on oCn, and ShowBill refills
 * it for one HItemID. CheckBill stamps the checker and then runs
 * h_p_Gy_UserSupplierRelationStopflag with the key; AbandonCheck removes the stamp.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_UserSupplierRelation_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection shared by all methods; the transactional writes depend on this one instance.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// 旧单据代码
        /// </summary>
        public string HOldNumber;

        /// <summary>
        /// One entry per supplier–user pair to be written or just loaded.
        /// </summary>
        public List <ClsGy_UserSupplierRelation_Model> DetailColl = new List < ClsGy_UserSupplierRelation_Model>();
        public ClsGy_UserSupplierRelation_Ctl()
        {
            MvarItemKey = "Gy_UserSupplierRelation";
            MvarReportTitle = "用户供应商权限表";
        }

        /// <summary>
        /// Doubles single quotes and turns null into an empty string before the value is placed in
        /// a quoted literal.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 9. 放弃核准

        /// <summary>
        /// Clears HChecker and HCheckDate on every row of the key. Errors come back as false plus
        /// the message in sReturn.
        /// </summary>
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            string sSql;
            try
            {
                sSql = " Update Gy_UserSupplierRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString();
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

        #region 10.审核单据
        /// <summary>
        /// Clears HStopflag, records the current user and server date, then runs the stored
        /// procedure for the key. The two statements are not in a transaction, so a failure in the
        /// second leaves the first applied.
        /// </summary>
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {

            try
            {

                string sSql = " Update Gy_UserSupplierRelation set HStopflag=0,HChecker='" + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString();
                oCn.RunProc(sSql);
                //更新列表
                 sSql = " exec h_p_Gy_UserSupplierRelationStopflag   " + lngBillKey.ToString();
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


        #region 11.新增单据
        /// <summary>
        /// All inserts share one transaction: one failure rolls back every row written so far and
        /// rethrows.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                foreach (ClsGy_UserSupplierRelation_Model VarModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_UserSupplierRelation "
                        + " (HSupID,HUserID) values("
                        + VarModel.HSupID.ToString() + "," + "'" + SqlStr(VarModel.HUserID) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }

        }
        #endregion
        #region 12.修改单据
        /// <summary>
        /// An empty DetailColl returns false before anything is deleted. Otherwise the base
        /// DeleteByID runs for the key and then each entry is inserted.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                if (DetailColl.Count == 0) return false;
                oCn.BeginTran();

                base.DeleteByID(sItemID);
                foreach (ClsGy_UserSupplierRelation_Model VarModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_UserSupplierRelation "
                        + " (HSupID,HUserID) values("
                            + VarModel.HSupID.ToString() + ",'" + SqlStr(VarModel.HUserID) + "') ");
                }
                oCn.Commit();
                return true;
            }

            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        #region 13.显示单据
        /// <summary>
        /// Replaces DetailColl with the stored pairs for the key. Zero matches still reports
        /// success.
        /// </summary>
        public bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oD = new DataSet();
                oD = oCn.RunProcReturn("Select * from Gy_UserSupplierRelation Where HitemID=" + lngBillKey.ToString()
                    + "", "Gy_UserSupplierRelation");


                DetailColl.Clear();
                for (int i = 0; i < oD.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserSupplierRelation_Model ooModel = new ClsGy_UserSupplierRelation_Model();

                    ooModel.HSupID = ClsPub.isLong(oD.Tables[0].Rows[i]["HSupID"]);
                    ooModel.HUserID = ClsPub.isStrNull(oD.Tables[0].Rows[i]["HUserID"]);

                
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
