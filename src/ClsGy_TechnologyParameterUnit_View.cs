/*
 * Read-only lookup for the Gy_TechnologyParameterUnit table, built the same way as the technology
 * parameter view. GetInfoByID and GetInfoByNumber fetch matching rows into a DataSet and return
 * false when it is empty. Otherwise GetInfo copies the first row into a fresh omodel.
 * RefreshViewByWh lists active rows filtered by HWhID in a modal pick-list and, on confirmation,
 * copies the selected ID, code and name into oModel.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_TechnologyParameterUnit_View: ClsGy_Base_View
    {
	    public Model.ClsGy_TechnologyParameterUnit_Model omodel = new Model.ClsGy_TechnologyParameterUnit_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public  ClsGy_TechnologyParameterUnit_View ()
        {
		    MvarReportTitle = "工艺参数单位设置";
            MvarItemKey = "Gy_TechnologyParameterUnit";
		    // RefreshViewByWh depends on the column order ID, code, name: it reads cells 0 to 2
		    // and hides column 0. The trailing space lets SQLWhere be appended directly.
		    SQLName = "Select HItemID,HNumber 工艺参数单位代码,HName 工艺参数单位 from Gy_TechnologyParameterUnit where HStopflag=0 ";
            SQLList = "Select * from " + MvarItemKey + " ";
		    SQLWhere = " ";
		    SQLOrder = " order by hnumber ";
        }

        /// <summary>
        /// Turns null into an empty string and doubles single quotes before a value goes inside a
        /// SQL literal. In this class only GetInfoByNumber uses it.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID (long sItemID)
        {
            try
            {
                // When no row has this ID, the method returns false and keeps the previous omodel.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='"+sItemID.ToString()+"'",MvarItemKey, ref ClsPub.sExeReturnInfo);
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
        /// Always builds a new omodel, so fields from an earlier lookup never carry over. An empty
        /// first table makes Rows[0] throw, which is why both fetch methods check the count first.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
			    omodel = new Model.ClsGy_TechnologyParameterUnit_Model();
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



        public  bool RefreshViewByWh(long HWhID)
        {
            try
            {
                Pub_Control.frmHlpInfo_View oFrm = new Pub_Control.frmHlpInfo_View();
                // Overwrites SQLWhere with the HWhID filter, and the filter stays on the object
                // after the call.
                SQLWhere = " and HWhID=" + HWhID.ToString();
                string sSql = SQLName + SQLWhere + SQLOrder;
                oFrm.sTitle = this.MvarReportTitle;
                oFrm.sBill = MvarItemKey;
                oFrm.txtFindInfo.Text = WherePart;
                DataSet Ds;
                ClsSqlHelper oC = new ClsSqlHelper();
                Ds = oC.RunProcReturn(sSql,MvarItemKey);
                // A null DataSet or an empty result ends the call before the dialog is shown.
                if (Ds == null || Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                oFrm.grdShow.DataSource = Ds.Tables[0].DefaultView;
                Ds.Dispose();
                Ds = null;
                oFrm.grdShow.SuspendLayout();
                oFrm.grdShow.Columns[0].Visible = false;
                // Blocks until the dialog closes. OKTag then tells whether the user confirmed.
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
                    // The selection is written to oModel, which is separate from omodel.
                    oModel  = new Model.ClsGy_TechnologyParameterUnit_Model();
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
