/*
 * Reads and writes rows of the Gy_Process table and supplies ClsSqlText.Esc, the quote-doubling
 * helper that every class here uses for text values. The Ctl class inserts or updates a row from
 * oModel, with pricing, department, barcode and flag columns. Each change also clears HEndflag on
 * the parent row, all between BeginTran and Commit, with RollBack and rethrow on failure. The View
 * class loads rows by id, number, name or department into a fresh omodel through GetInfo. It also
 * defines a full list query and a top-30 query split into select, where and order parts.
 */
using System;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using SQLHelper;
using Model;

namespace DAL
{
    internal static partial class ClsSqlText
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal: It's becomes
        /// It''s. Null becomes an empty string, so a null field is stored as ''.
        /// </summary>
        internal static string Esc(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }

    /// <summary>
    /// Write side for Gy_Process. MvarItemKey is the table name spliced into every statement.
    /// </summary>
    public class ClsGy_Process_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// ModifyByID passes this number, with a dot appended, as the old-number argument of
        /// h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// The caller fills this before AddNew or ModifyByID. HavParentCode writes a matched
        /// HItemID back into it.
        /// </summary>
        public ClsGy_Process_Model oModel = new ClsGy_Process_Model();
        public ClsGy_Process_Ctl()
        {
            MvarItemKey = "Gy_Process";
            MvarReportTitle = "工序设置";
            oModel = new ClsGy_Process_Model();
        }

        /// <summary>
        /// Inserts 22 columns. The values follow the column list position by position, so adding a
        /// column means adding it at the same place in both lists. oModel.HBarCode goes into
        /// HBarCodeForBase, and the five booleans are written as 1 or 0. The parent row then gets
        /// HEndflag=0. Returns true, or rolls back and rethrows.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent-flag update run inside this one transaction.
                oCn.BeginTran();
                //--插入当前记录
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,"
                    + "HTypeFlow,HTypeCount,HDeptNumber,HSNo,HLevel,HEndFlag,HStopflag,HRemark,HDeptID,HBarCodeForBase,HProcessID_K3,HBillSubType,HAutoTrunFlag,HFixPrice,HOverFixPrice,HProcMulID,HProcCheckNote) "

                    + " Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
                            Convert.ToString((oModel.HTypeFlow ? 1 : 0)) + "," + Convert.ToString((oModel.HTypeCount ? 1 : 0)) + ",'" + ClsSqlText.Esc(oModel.HDeptNumber) + "'," + oModel.HSNo.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag ? 1 : 0)) + "," +
                             Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "'," + oModel.HDeptID.ToString() + ",'" + ClsSqlText.Esc(oModel.HBarCode) + "'," + oModel.HProcessID_K3.ToString() + ",'" + ClsSqlText.Esc(oModel.HBillSubType) + "'," + Convert.ToString((oModel.HAutoTrunFlag ? 1 : 0)) + "," + oModel.HFixPrice.ToString() + "," + oModel.HOverFixPrice.ToString()+"," + oModel.HProcMulID.ToString() +",'"+ClsSqlText.Esc(oModel.HProcCheckNote.ToString())+"')"
                    ,ref ClsPub.sExeReturnInfo);

                //--修改父级的末级标识
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e){

                oCn.RollBack();
                throw e;    }
        }
        /// <summary>
        /// Overwrites every editable column of row sItemID, including prices, department,
        /// HProcMulID, HProcCheckNote and all five flags. It then calls h_p_Gy_UpdateNumber and
        /// clears HEndflag on the new parent, all in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                //--修改记录
                oCn.RunProc("Update " + MvarItemKey + " set  " +
                                " HNumber='" + ClsSqlText.Esc(oModel.HNumber) +
                                "',HName='" + ClsSqlText.Esc(oModel.HName) +
                                "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) +
                                "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) +
                                "',HLevel=" + oModel.HLevel.ToString() +
                                ",HParentID=" + oModel.HParentID.ToString() +
                                ",HSNo=" + oModel.HSNo.ToString() +
                                ",HDeptID=" + oModel.HDeptID.ToString() +
                                ",HProcessID_K3=" + oModel.HProcessID_K3.ToString() +
                                ",HBillSubType='" + ClsSqlText.Esc(oModel.HBillSubType) +
                                "',HDeptNumber='" + ClsSqlText.Esc(oModel.HDeptNumber) +
                                "',HBarCodeForBase='" + ClsSqlText.Esc(oModel.HBarCode) + 
                                "',HProcMulID=" + oModel.HProcMulID.ToString() +
                                ",HProcCheckNote='" + ClsSqlText.Esc(oModel.HProcCheckNote) +
                                "',HFixPrice=" + oModel.HFixPrice.ToString() +
                                ",HOverFixPrice=" + oModel.HOverFixPrice.ToString() +
                                ",HEndflag=" + Convert.ToString((oModel.HEndFlag ? 1 : 0)) +
                                ",HStopflag=" + Convert.ToString((oModel.HStopflag ? 1 : 0)) +
                                ",HTypeFlow=" + Convert.ToString((oModel.HTypeFlow ? 1 : 0)) +
                                ",HTypeCount=" + Convert.ToString((oModel.HTypeCount ? 1 : 0)) +
                                ",HAutoTrunFlag=" + Convert.ToString((oModel.HAutoTrunFlag ? 1 : 0)) +
                                ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) +
                                "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // New and old numbers both get a trailing dot: 05.01 and 05 are passed as '05.01.'
                // and '05.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                
                //--修改父级的末级标识
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                
                oCn.Commit();
                return true;
            }
            catch (Exception e){

                oCn.RollBack();
                throw e;    }
        }

        /// <summary>
        /// True when another non-stopped row already uses sCode as HNumber. Row sItemID itself is
        /// excluded. On a match, oModel.HItemID is replaced with that row's id.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(DSInfo.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }
    }

    /// <summary>
    /// Read side for Gy_Process. Every lookup routes its result through GetInfo, which replaces
    /// omodel.
    /// </summary>
    public class ClsGy_Process_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_Process_Model omodel = new ClsGy_Process_Model();

        public ClsGy_Process_View()
        {
            MvarReportTitle = "工序设置";
            long sOrg=ClsPub.HOrgID ;
            MvarItemKey = "Gy_Process";
            // Full list: rows with HStopflag 0, by HItemID, with number, name and HProcCheckNote
            // under display headings.
            SQLName = "Select HItemID,HNumber 工序代码,HName 工序,HProcCheckNote 本工序确认记录 from Gy_Process where HStopflag=0 Order by HItemID ";
            // These three parts are kept as separate strings. Together they give at most 30
            // non-stopped rows, ordered by HNumber.
            SQLNameForDown = " Select top 30 HItemID,HNumber 工序代码,HName 工序 from Gy_Process ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0 ";
        }
        /// <summary>
        /// Suppresses finalization only.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Returns false when no row has this id. Otherwise it returns GetInfo's result for the
        /// first row.
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DSInfo);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Exact match on the escaped HNumber; only the first row returned is loaded.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DSInfo);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Compares the argument with HName; if names repeat, the first row returned wins.
        /// </summary>
        public override bool GetInfoByName(string sNumber)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DSInfo);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Creates a new omodel from row 0 of table 0, so an empty table throws on Rows[0]. Text
        /// columns use ToString().Trim(), which gives an empty string for DBNull. The
        /// Convert.ToInt64 calls and the bool casts throw on DBNull, and the catch rethrows.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_Process_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (System.Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (System.Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = DS.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HSNo = Convert.ToInt64(DS.Tables[0].Rows[0]["HSNo"]);
                // Column HBarCodeForBase feeds the model's HBarCode, mirroring how AddNew and
                // ModifyByID write it.
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCodeForBase"].ToString().Trim();
                omodel.HTypeFlow = (System.Boolean)DS.Tables[0].Rows[0]["HTypeFlow"];
                omodel.HTypeCount = (System.Boolean)DS.Tables[0].Rows[0]["HTypeCount"];
                omodel.HProcessID_K3 = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcessID_K3"]);
                omodel.HBillSubType = DS.Tables[0].Rows[0]["HBillSubType"].ToString().Trim();
                omodel.HAutoTrunFlag = (System.Boolean)DS.Tables[0].Rows[0]["HAutoTrunFlag"];
                // The price columns and HProcMulID go through ClsPub helpers, unlike the direct
                // conversions above.
                omodel.HFixPrice =ClsPub.isDoule(DS.Tables[0].Rows[0]["HFixPrice"]);
                omodel.HOverFixPrice =ClsPub.isDoule(DS.Tables[0].Rows[0]["HOverFixPrice"]);
                omodel.HProcMulID =ClsPub.isLong(DS.Tables[0].Rows[0]["HProcMulID"]);
                omodel.HProcCheckNote =DS.Tables[0].Rows[0]["HProcCheckNote"].ToString().Trim();

                return true;
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Loads one process belonging to department HDeptID. Returns false when the department has
        /// none.
        /// </summary>
        public bool GetInfoByDept(long HDeptID)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                // ORDER BY newid() sorts by a fresh random GUID, so when a department has several
                // processes, each call can return a different one.
                DSInfo = oCn.RunProcReturn("Select top 1 * from " + MvarItemKey + " Where HDeptID=" + HDeptID.ToString() + " order by newid() ", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DSInfo);
            }
            catch (Exception e) { throw e; }
        }
    }
}
