/*
 * Maintains Gy_TechParamByProc rows, each holding HTechParamID, HProcID, HTechParamUnitID,
 * HDeptID, a numeric HStd, a date range and a stop flag. Unlike the other controllers in this
 * document, every lookup, update and delete here is keyed by HEntryID rather than HItemID.
 * DetailColl holds the rows to save or the rows last read: AddNew inserts them, ModifyByID deletes
 * a key's rows and inserts them again in one transaction, and ShowBill reloads them.
 */
using System.Data;
using Pub_Class;
using System;
using SQLHelper;
using System.Collections.Generic;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_TechParamByProc_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection shared by every statement and transaction in this class.
        /// </summary>
        ClsCN oCn = new ClsCN();
        public string HOldNumber;
        public ClsGy_TechParamByProc_Model omodel = new ClsGy_TechParamByProc_Model();
        public List<ClsGy_TechParamByProc_Model> DetailColl = new List<ClsGy_TechParamByProc_Model>();
        public ClsGy_TechParamByProc_Ctl()
        {
            MvarItemKey = "Gy_TechParamByProc";
            MvarReportTitle = "工艺参数对应表资料";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Deletes the rows with this HEntryID, whatever DetailColl holds.
        /// </summary>
        public bool DeleteByID1(long sItemID)
        {
            try
            {
                // The delete runs in its own transaction and is rolled back and rethrown on
                // failure; a key with no rows deletes nothing and still returns true.
                oCn.BeginTran();
                oCn.RunProc("delete from  " + MvarItemKey + " where HEntryID=" + sItemID.ToString());
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// Clears HChecker and HCheckDate on rows with this HEntryID; errors return false with the
        /// message in sReturn.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update " + "Gy_TechParamByProc" + " set HChecker='',HCheckDate=null Where HEntryID=" + lngBillKey.ToString());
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
        /// Stamps the current user and server date on rows with this HEntryID and also sets
        /// HStopflag to 0.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update " + "Gy_TechParamByProc" + " set HStopflag=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HEntryID=" + lngBillKey.ToString());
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
        /// Inserts each DetailColl entry in one transaction; if any insert throws, the earlier ones
        /// are rolled back and the exception is rethrown.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                for (int i = 0; i < DetailColl.Count; i++)
                {
                    // HStd is written without quotes, as a number, and HStopflag as 1 or 0;
                    // HMakeDate comes from the server's getdate() while HMaker comes from the
                    // model. HEntryID and HInterID are not in the column list, although ShowBill
                    // reads them back.
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HTechParamID,HProcID,HTechParamUnitID,HBeginDate,HEndDate,HDeptID,HStd,HStopflag,HRemark,HMaker,HMakeDate) values(" + DetailColl[i].HTechParamID.ToString() + "," + DetailColl[i].HProcID.ToString() + "," + DetailColl[i].HTechParamUnitID.ToString() + ",'" + DetailColl[i].HBeginDate.ToString() + "','" + DetailColl[i].HEndDate.ToString() + "'," + DetailColl[i].HDeptID.ToString() + "," + DetailColl[i].HStd.ToString() + "," + Convert.ToString(DetailColl[i].HStopflag ? 1 : 0) + ",'" + SqlText(DetailColl[i].HRemark) + "','" + SqlText(DetailColl[i].HMaker) + "',getdate()) ");

                }

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// Unlike DeleteByID1, this delete runs inside the method's own transaction, so a failing
        /// insert also restores the deleted rows. The old rows go first so the new set is not added
        /// beside them; an empty DetailColl leaves no rows for this key.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("delete from  " + MvarItemKey + " where HEntryID=" + sItemID.ToString());
                for (int i = 0; i < DetailColl.Count; i++)
                {
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HTechParamID,HProcID,HTechParamUnitID,HBeginDate,HEndDate,HDeptID,HStd,HStopflag,HRemark,HMaker,HMakeDate) values(" + DetailColl[i].HTechParamID.ToString() + "," + DetailColl[i].HProcID.ToString() + "," + DetailColl[i].HTechParamUnitID.ToString() + ",'" + DetailColl[i].HBeginDate.ToString() + "','" + DetailColl[i].HEndDate.ToString() + "'," + DetailColl[i].HDeptID.ToString() + "," + DetailColl[i].HStd.ToString() + "," + Convert.ToString(DetailColl[i].HStopflag ? 1 : 0) + ",'" + SqlText(DetailColl[i].HRemark) + "','" + SqlText(DetailColl[i].HMaker) + "',getdate()) ");

                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = new DataSet();
                // Every row with this HEntryID is read; no match leaves DetailColl empty and still
                // returns true, and errors return false instead of throwing.
                ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HEntryID=" + lngBillKey.ToString(), MvarItemKey);
                DetailColl.Clear();
                for (int n = 0; n < ods.Tables[0].Rows.Count; n++)
                {
                    // A new local model per row; it hides the omodel field, which this method does
                    // not change.
                    ClsGy_TechParamByProc_Model omodel = new ClsGy_TechParamByProc_Model();
                    omodel.HTechParamID = ClsPub.isLong(ods.Tables[0].Rows[n]["HTechParamID"]);
                    omodel.HProcID = ClsPub.isLong(ods.Tables[0].Rows[n]["HProcID"]);
                    omodel.HTechParamUnitID = ClsPub.isLong(ods.Tables[0].Rows[n]["HTechParamUnitID"]);
                    omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[n]["HDeptID"]);
                    omodel.HBeginDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HEndDate"]);
                    omodel.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[n]["HRemark"]);
                    omodel.HStd = ClsPub.isLong(ods.Tables[0].Rows[n]["HStd"]);
                    omodel.HMaker = ClsPub.isStrNull(ods.Tables[0].Rows[n]["HMaker"]);
                    omodel.HMakeDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HMakeDate"]);
                    omodel.HChecker = ClsPub.isStrNull(ods.Tables[0].Rows[n]["HChecker"]);
                    omodel.HCheckDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HCheckDate"]);
                    omodel.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[n]["HEntryID"]);
                    omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[n]["HInterID"]);     
                    DetailColl.Add(omodel);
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
    }
}
