/*
 * Maintains the rows that link users to warehouses (HWHID with a HUserID string) in
 * Gy_UserStockRelation. AddNew and ModifyByID write whatever DetailColl holds inside a transaction
 * on oCn, and ShowBill reloads DetailColl for one HItemID. CheckBill stamps the checker and then
 * runs the stored procedure h_p_Gy_UserStockRelationStopflag with the key; AbandonCheck clears the
 * stamp. BatchModifyBill and LoadProcPrice issue their own single statements against the same
 * table.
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
    public class ClsGy_UserStockRelation_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Shared connection; the transactional methods rely on BeginTran/Commit/RollBack on this
        /// one object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// 旧单据代码
        /// </summary>
        public string HOldNumber;

        /// <summary>
        /// Each entry becomes one inserted row with just HWHID and HUserID.
        /// </summary>
        public List <ClsGy_UserStockRelation_Model> DetailColl = new List < ClsGy_UserStockRelation_Model>();
        public ClsGy_UserStockRelation_Ctl()
        {
            MvarItemKey = "Gy_UserStockRelation";
            MvarReportTitle = "用户仓库权限表";
        }

        /// <summary>
        /// Escapes single quotes by doubling them and maps null to an empty string, so a'b is sent
        /// as a''b.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 9. 放弃核准

        /// <summary>
        /// Clears the checker name and check date for every row with the key. It reports errors
        /// through sReturn and never throws.
        /// </summary>
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            string sSql;
            try
            {
                sSql = " Update Gy_UserStockRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString();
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
        /// Sets HStopflag to 0 and records the current user and server date, then calls the stored
        /// procedure with the same key. No transaction is opened here, so if the procedure fails
        /// the first update stays in place and the method returns false with the message.
        /// </summary>
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {

            try
            {

                string sSql = " Update Gy_UserStockRelation set HStopflag=0,HChecker='" + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString();
                oCn.RunProc(sSql);
                //更新列表
                 sSql = " exec h_p_Gy_UserStockRelationStopflag   " + lngBillKey.ToString();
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
        /// Writes every DetailColl entry in one transaction. Any failing insert rolls everything
        /// back and rethrows.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                foreach (ClsGy_UserStockRelation_Model VarModel in DetailColl)
                {
                    // HUserID is a quoted string value, while HWHID is written as a bare number.
                    oCn.RunProc("Insert into Gy_UserStockRelation "
                        + " (HWHID,HUserID) values("
                        + VarModel.HWHID.ToString() + "," + "'" + SqlStr(VarModel.HUserID) + "') ");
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
        /// Returns false at once when DetailColl is empty, before any transaction or delete.
        /// Otherwise it calls the base DeleteByID for the key and inserts each entry.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                if (DetailColl.Count == 0) return false;
                oCn.BeginTran();

                base.DeleteByID(sItemID);
                foreach (ClsGy_UserStockRelation_Model VarModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_UserStockRelation "
                        + " (HWHID,HUserID) values("
                            + VarModel.HWHID.ToString() + ",'" + SqlStr(VarModel.HUserID) + "') ");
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
        /// Fills DetailColl with one model per matching row, reading only HWHID and HUserID. No
        /// match still returns true with an empty list.
        /// </summary>
        public bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oD = new DataSet();
                oD = oCn.RunProcReturn("Select * from Gy_UserStockRelation Where HitemID=" + lngBillKey.ToString()
                    + "", "Gy_UserStockRelation");


                DetailColl.Clear();
                for (int i = 0; i < oD.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserStockRelation_Model ooModel = new ClsGy_UserStockRelation_Model();

                    ooModel.HWHID = ClsPub.isLong(oD.Tables[0].Rows[i]["HWHID"]);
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
        #region 14.批量修改单据
        /// <summary>
        /// Writes one price into every row with the key inside a transaction. The result is true
        /// with a success message, or false with the exception text after a rollback.
        /// </summary>
        public bool BatchModifyBill(Int64 lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_UserStockRelation set HPrice=" + sPrice.ToString()
                    + "  Where HItemID=" + lngBillKey.ToString());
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

        #endregion

        /// <summary>
        /// Reads the checked, non-stopped rows whose HEndDate is not before today (GETDATE cut to
        /// yyyy-mm-dd by style 120) for the given material and process. The loop keeps overwriting
        /// lbcprice, so with several matches the last row's HPrice wins. No rows, a null result or
        /// any exception all give 0.
        /// </summary>
        public double LoadProcPrice(Int64 sMaterID, Int64 sProcID)
        {
            double lbcprice = 0;
            try
            {
                DataSet oD = new DataSet();
                oD = oCn.RunProcReturn("Select * from Gy_UserStockRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120) "
                    + " and HChecker<>'' "
                    + " and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserStockRelation");
                if (oD == null)
                {
                    return 0;
                }
                for (int i = 0; i < oD.Tables[0].Rows.Count; i++)
                {
                    lbcprice = ClsPub.isDoule(oD.Tables[0].Rows[i]["HPrice"]);
                }
                return lbcprice;
            }
            catch (Exception)
            {
                return 0;
            }
        }

      } 
}
