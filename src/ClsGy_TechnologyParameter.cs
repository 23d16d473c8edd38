/*
 * Reads and writes rows of the Gy_TechnologyParameter table, a tree of records linked by HParentID
 * that carry level, end (leaf) and stop flags. The _Ctl class saves the fields that callers put in
 * oModel: AddNew and ModifyByID each run all their statements in one transaction on oCn, and after
 * saving they clear the end flag of the parent row. HavParentCode looks for another active row
 * with the same code. The _View class reads rows into omodel through GetInfoByID or
 * GetInfoByNumber, which both hand the result to GetInfo. RefreshViewByWh shows a pick-list dialog
 * and copies the chosen row into oModel. All text values go into the SQL through SqlText.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Callers fill oModel, and also HOldNumber before ModifyByID, and then call a save method.
    /// Every statement takes its table name from MvarItemKey.
    /// </summary>
    public class ClsGy_TechnologyParameter_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_TechnologyParameter_Model oModel = new Model.ClsGy_TechnologyParameter_Model();
        /// <summary>
        /// Holds the code the record had before editing. ModifyByID passes it with the new code to
        /// h_p_Gy_UpdateNumber, so it has to be set before that call.
        /// </summary>
        public string HOldNumber;

        public ClsGy_TechnologyParameter_Ctl()
        {
		    MvarItemKey = "Gy_TechnologyParameter";
		    MvarReportTitle = "工艺参数设置";
            oModel = new Model.ClsGy_TechnologyParameter_Model();
        }

        /// <summary>
        /// Doubles each single quote so that a value can sit inside a SQL string literal, and turns
        /// null into an empty string. For example, it's becomes it''s.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0, and HParentID and HLevel are written unquoted as
                // numbers. HMakeTime comes from the server's getdate().
                oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime,HMakeEmp)  Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+System.Convert.ToString(oModel.HEndFlag?1:0)+","+System.Convert.ToString(oModel.HStopflag?1:0)+",'"+SqlText(oModel.HRemark)+"',getdate(),'"+SqlText(oModel.HMakeEmp)+"')", ref ClsPub.sExeReturnInfo);
                // Once a child row exists, the parent can no longer be an end node, so its
                // HEndflag is set to 0. If HParentID matches no row, this update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoes both statements before the exception is rethrown, so a failed insert also
                // leaves the parent's flag as it was.
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Rewrites every editable column of the row whose HItemID is sItemID, and
                // refreshes HMakeTime and HMakeEmp.
                oCn.RunProc("Update "+MvarItemKey+" set  "+"HNumber='"+SqlText(oModel.HNumber)+"'"+",HName='"+SqlText(oModel.HName)+"'"
                    + ",HShortNumber='"+SqlText(oModel.HShortNumber)+"'"
                    + ",HHelpCode='"+SqlText(oModel.HHelpCode)+"'"
                    + ",HLevel="+oModel.HLevel.ToString()
                    + ",HParentID="+oModel.HParentID.ToString()
                    + ",HMakeTime=getdate(),HMakeEmp =" + "'"+SqlText(oModel.HMakeEmp)+"'"
                    + ",HEndflag="+System.Convert.ToString(oModel.HEndFlag?1:0)+"" 
                    + ",HStopflag="+System.Convert.ToString(oModel.HStopflag?1:0)+""  
                    + ",HRemark= '"+SqlText(oModel.HRemark)+"'"
                    + " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
         
                // Passes the table name, then the new code, then the old code, each code with a
                // trailing dot. New 0102 and old 0103 are sent as '0102.' and '0103.'; a null
                // HOldNumber is sent as just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "'," + "'" + SqlText(oModel.HNumber) + ".'" + ",'" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the update, so the end flag is cleared on the parent that HParentID
                // now names. The previous parent's flag is not touched here.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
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
        /// Returns true when an active row (HStopflag=0) other than sItemID already uses code
        /// sCode, and then overwrites oModel.HItemID with that row's ID. Otherwise it returns false
        /// and leaves oModel unchanged.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count==0) return false;
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }


    public class ClsGy_TechnologyParameter_View: ClsGy_Base_View
    {
	    public Model.ClsGy_TechnologyParameter_Model omodel = new Model.ClsGy_TechnologyParameter_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public  ClsGy_TechnologyParameter_View ()
        {
		    MvarReportTitle = "工艺参数设置";
            MvarItemKey = "Gy_TechnologyParameter";
            // SQLName lists ID, code and name in that order. RefreshViewByWh depends on this order
            // because it reads the grid cells by position.
            SQLName = "Select HItemID,HNumber 工艺参数代码,HName 工艺参数 from Gy_TechnologyParameter where HStopflag=0 ";
            SQLList = "Select * from " + MvarItemKey + " ";
            SQLWhere = " ";
            SQLOrder = " order by hnumber ";
        }

        private static string SqlText(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization; it releases nothing itself.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID (long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='"+sItemID.ToString()+"'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                // If no row matches, the method returns false and the previous omodel is kept.
                if (Ds.Tables[0].Rows.Count==0) return false;
                return GetInfo(Ds);

            }
            catch (Exception ex)
            {
                throw ex;
            }
             
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='"+SqlText(sNumber)+"'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count==0) return false;
                return GetInfo(Ds);
            }

            catch (Exception ex)
            {
                throw ex;
            }
             

        }

        /// <summary>
        /// Copies the first row of the first table into a new omodel through the ClsPub converters.
        /// It does not check for an empty table, so callers check the row count first, as
        /// GetInfoByID and GetInfoByNumber do.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
			    omodel = new Model.ClsGy_TechnologyParameter_Model();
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
			    omodel.HMakeTime = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
			    omodel.HMakeEmp = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeEmp"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
             

        }



        /// <summary>
        /// Returns true only when the user confirms the dialog with a current row selected. It
        /// returns false when the query gives no rows, when the dialog is cancelled, or when no row
        /// is current.
        /// </summary>
        public  bool RefreshViewByWh(long HWhID)
        {
            try
            {
                Pub_Control.frmHlpInfo_View oFrm = new Pub_Control.frmHlpInfo_View();
                // Replaces SQLWhere on the object, so this filter stays set after the call. The
                // leading "and" extends the "where HStopflag=0" already in SQLName.
                SQLWhere = " and HWhID=" + HWhID.ToString();
                string sSql = SQLName + SQLWhere + SQLOrder;
                oFrm.sTitle = MvarReportTitle;
                oFrm.sBill = MvarItemKey;
                oFrm.txtFindInfo.Text = WherePart;
                DataSet Ds;
                ClsSqlHelper oC = new ClsSqlHelper();
                Ds = oC.RunProcReturn(sSql,MvarItemKey);
                if (Ds == null || Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                oFrm.grdShow.DataSource = Ds.Tables[0].DefaultView;
                // Disposing the DataSet does not clear its tables, so the grid still shows the
                // rows bound just above.
                Ds.Dispose();
                Ds = null;
                oFrm.grdShow.SuspendLayout();
                // Column 0 is HItemID. It is hidden from the user but still read back after the
                // dialog closes.
                oFrm.grdShow.Columns[0].Visible = false;
                oFrm.ShowDialog();
                int intHItemID = 0;
                int intNumber = 1;
                int intName = 2;
                if (oFrm.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    if (oFrm.grdShow.CurrentRow == null)
                    {
                        return false;
                    }
                    // The pick is stored in oModel, not in the omodel that GetInfo fills. Only the
                    // ID, code and name are set, taken from cells 0, 1 and 2.
                    oModel  = new Model.ClsGy_TechnologyParameter_Model();
                    oModel.HItemID  = ClsPub.isLong(oFrm.grdShow.Rows[oFrm.grdShow.CurrentRow.Index].Cells[intHItemID].Value);
                    oModel.HNumber = ClsPub.isStrNull(oFrm.grdShow.Rows[oFrm.grdShow.CurrentRow.Index].Cells[intNumber].Value);
                    oModel.HName = ClsPub.isStrNull(oFrm.grdShow.Rows[oFrm.grdShow.CurrentRow.Index].Cells[intName].Value);
                }
                else return false;
                oFrm.Dispose();
                oFrm = null;
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



	 }
}
