/*
 * Keeps the Gy_WorkEquipment table, a tree of records joined by HParentID in which HMakeTime is
 * held as text. The controller puts its public oModel into INSERT or UPDATE text. In the same
 * transaction on its connection, it also sets HEndflag=0 on the parent. ModifyByID also needs
 * HOldNumber set to the number from before the edit. The view loads a single row into omodel by id
 * or by number and sets the SQL for the full list and for a drop-down of up to 30 rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;


namespace DAL
{
    #region 加工设备设置
    /// <summary>
    /// Write side: fill oModel, and HOldNumber for edits, before calling AddNew or ModifyByID.
    /// </summary>
    public class ClsGy_WorkEquipment_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection shared by this instance's methods; the statements run between BeginTran and
        /// Commit or RollBack on it are grouped.
        /// </summary>
        private ClsCN   oCn  = new ClsCN();
        public ClsGy_WorkEquipment_Model oModel = new ClsGy_WorkEquipment_Model();
        public string HOldNumber;

        public ClsGy_WorkEquipment_Ctl()
        {

            MvarItemKey = "Gy_WorkEquipment";
            MvarReportTitle = "加工设备设置";
            oModel = new ClsGy_WorkEquipment_Model();
        }
        #region AddNew   
        /// <summary>
        /// Inserts oModel, with HMakeTime passed through Quote and written as quoted text, and then
        /// flags the parent as non-leaf. Both statements commit or roll back together, and on
        /// failure the exception is rethrown.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime)  Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "','" + ClsSqlText.Quote(oModel.HMakeTime) + "')", ref ClsPub.sExeReturnInfo);
                // With HParentID=7, the row whose HItemID is 7 gets HEndflag=0; an HParentID that
                // matches no row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
        #endregion

        #region Modify 
        /// <summary>
        /// In one transaction it updates every editable column of row sItemID, including HMakeTime,
        /// then renumbers and flags the new parent. The HEndflag of the previous parent is not
        /// touched.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HMakeTime='" + ClsSqlText.Quote(oModel.HMakeTime) + "',HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Numbers carry a trailing dot, so a new 03.02 and an old 03.01 are sent as
                // '03.02.' and '03.01.'. A null HOldNumber becomes '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Undoes the update, the renumbering and the parent flag together, then rethrows.
                oCn.RollBack();
                throw err;
            }
        }
        #endregion

        #region HavParentCode
        /// <summary>
        /// Returns true when a non-stopped row other than sItemID has the number sCode. As a side
        /// effect it copies the first match's HItemID into oModel.HItemID.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet olDataCn;
                olDataCn = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (olDataCn.Tables[0].Rows.Count == 0) return false; else
                {
                    oModel.HItemID = Convert.ToInt64(olDataCn.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
    #endregion

    #region 加工设备设置
    /// <summary>
    /// Read side: it fills omodel from a query and sets the SQL fragments for the list and the
    /// drop-down.
    /// </summary>
    public class ClsGy_WorkEquipment_View : ClsGy_Base_View
    {
        public ClsGy_WorkEquipment_Model omodel = new ClsGy_WorkEquipment_Model();
        private ClsCN oCn = new ClsCN();
        public ClsGy_WorkEquipment_View()
        {
            MvarReportTitle = "加工设备设置";
            MvarItemKey = "Gy_WorkEquipment";
            SQLName = "Select HItemID,HNumber 加工设备代码,HName 加工设备 from Gy_WorkEquipment where HStopflag=0 Order by HItemID ";
            // The drop-down query has three parts; joined in order they give the top 30
            // non-stopped rows sorted by number.
            SQLNameForDown = " Select top 30 HItemID,HNumber 加工设备代码,HName 加工设备 from Gy_WorkEquipment ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
           
        }
        /// <summary>
        /// Only suppresses finalization; it releases no connection or other resource itself.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Returns false and leaves omodel unchanged when no row has this id; otherwise GetInfo
        /// fills omodel.
        /// </summary>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {

                DataSet olDataCn;
                olDataCn = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (olDataCn.Tables[0].Rows.Count == 0) return false; else
                {
                    return GetInfo(olDataCn);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Matches HNumber exactly; when the number is duplicated, the first row in the result is
        /// used.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                DataSet olDataCn;
                olDataCn = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (olDataCn.Tables[0].Rows.Count == 0) return false; else
                {
                    return GetInfo(olDataCn);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Builds a new omodel from the first row through the ClsPub converters. HMakeTime stays
        /// text, which matches how the controller writes it.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_WorkEquipment_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }


    }
    #endregion
}
