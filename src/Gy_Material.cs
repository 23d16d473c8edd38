using System;
using System.Data.SqlClient ;
using System.Data ;
using SQLHelper ;
using Pub_Class ;
using DBUtility ;
using Model ;
using Pub_Control ;
using System.Windows.Forms ;
 

namespace DAL
{
    /// <summary>
    /// Persists the material master record and keeps its parent/child tree consistent: a parent
    /// that gains a child stops being an end (leaf) node.
    /// </summary>
    public class ClsGy_Material_Ctl : ClsGy_Base_Ctl
    {
        #region 变量
        SQLHelper.ClsCN oCn = new ClsCN();
        public string HOldNumber;
        public Model.ClsGy_Material_Model oModel = new Model.ClsGy_Material_Model();
        #endregion

        public ClsGy_Material_Ctl()
        {
            MvarItemKey = "Gy_Material";
            MvarReportTitle = "物料设置";
            oModel = new ClsGy_Material_Model();
        }

        /// <summary>
        /// Inserts the material and demotes its parent to a non-leaf node in one transaction, so a
        /// failure in either statement leaves neither applied.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                //增加资料
              oCn.RunProc("Insert into Gy_Material (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HModel,HUnitID,HMaterClsID,HMaterTypeID,HUnitGroupID,HWhID,HRoutingID,HBomID,HSecUnitID,HSecUnitRate,HHighStock,HLowStock,HSafeStock,HOrderPrice,HSalePrice,HKeepDays,HPlanPrice,HstdPrice,HQtyMin,HQtyMax,HSubjoin,HSubjoin2,HColor,HVersion,HEngName,HEngModel,HPropertyTypeID,HSPGroupID,HSPID)  Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()   +", " + oModel.HLevel .ToString()  + "," + Convert.ToString(oModel.HEndFlag  ? 1 : 0)   + ","  + Convert.ToString(oModel.HStopflag  ? 1 : 0) + ",'"   +  ClsSqlText.Esc(oModel.HRemark) + "','" + ClsSqlText.Esc(oModel.HModel) + "'," + oModel.HUnitID.ToString()  + "," + oModel.HMaterClsID.ToString()  + "," + oModel.HMaterTypeID.ToString()  + "," + oModel.HUnitGroupID.ToString()  + ", " + oModel.HWhID.ToString()  + "," + oModel.HRoutingID.ToString()  + "," + oModel.HBomID.ToString()  + "," + oModel.HSecUnitID.ToString()  + "," + oModel.HSecUnitRate.ToString()  + ", " + oModel.HHighStock.ToString()  + "," + oModel.HLowStock.ToString()  + "," + oModel.HSafeStock.ToString()  + "," + oModel.HOrderPrice.ToString()  + ",'" + oModel.HSalePrice.ToString()  +"', " + oModel.HKeepDays.ToString()  + "," + oModel.HPlanPrice.ToString()  + "," + oModel.HstdPrice.ToString()  + "," + oModel.HQtyMin.ToString()  + "," + oModel.HQtyMax.ToString()  + ",'" + ClsSqlText.Esc(oModel.HSubjoin)  + "','" + ClsSqlText.Esc(oModel.HSubjoin2)  + "','" + ClsSqlText.Esc(oModel.HColor) + "','" + ClsSqlText.Esc(oModel.HVersion) + "','" + ClsSqlText.Esc(oModel.HEngName) + "','" + ClsSqlText.Esc(oModel.HEngModel) + "'," + oModel.HPropertyTypeID.ToString()  + "," + oModel.HSPGroupID.ToString()  + "," + oModel.HSPID.ToString()  +")", ref ClsPub.sExeReturnInfo);
              
                //修改上级代码
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
              // Commit only after the parent update; the insert alone would leave the parent still
              // marked as an end node.
              oCn.Commit(); 
               
                return true;
            }
            catch (Exception sce) 
            { oCn.RollBack();
                // Rolls back both statements before rethrowing, so callers never see a half-added
                // material.
                throw sce; }
            }

        /// <summary>
        /// Rewrites every column of the record with this ID, then renames descendant codes and
        /// marks the new parent as non-leaf, all in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                //修改名称缩写
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HParentID=" + oModel.HParentID.ToString()  + ",HLevel=" + oModel.HLevel.ToString()  + ",HEndflag="  + Convert.ToString(oModel.HEndFlag  ? 1 : 0)  + ",HStopflag=" + Convert.ToString(oModel.HStopflag  ? 1 : 0)   + ",HRemark= '"  + ClsSqlText.Esc(oModel.HRemark)   + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode)  + "',HModel='" + ClsSqlText.Esc(oModel.HModel) + "',HUnitID=" + oModel.HUnitID.ToString()  + ",HMaterClsID=" + oModel.HMaterClsID.ToString()  + ",HMaterTypeID=" + oModel.HMaterTypeID.ToString()  + ",HUnitGroupID=" + oModel.HUnitGroupID.ToString()  + ",HWhID=" + oModel.HWhID.ToString()  + ",HRoutingID=" + oModel.HRoutingID.ToString()  + ",HBomID=" + oModel.HBomID.ToString()  + ",HSecUnitID=" + oModel.HSecUnitID.ToString()  + ",HSecUnitRate=" + oModel.HSecUnitRate.ToString()  + ",HHighStock=" + oModel.HHighStock.ToString()  + ",HLowStock=" + oModel.HLowStock.ToString()  + ",HSafeStock=" + oModel.HSafeStock.ToString()  + ",HOrderPrice=" + oModel.HOrderPrice.ToString()  + ",HSalePrice=" + oModel.HSalePrice.ToString()  + ",HKeepDays=" + oModel.HKeepDays.ToString()  + ",HPlanPrice=" + oModel.HPlanPrice.ToString()  + ",HstdPrice=" + oModel.HstdPrice.ToString()  + ",HQtyMin=" + oModel.HQtyMin.ToString()  + ",HQtyMax=" + oModel.HQtyMax.ToString()  + ",HVersion='" + ClsSqlText.Esc(oModel.HVersion)  + "',HEngName='" + ClsSqlText.Esc(oModel.HEngName)  + "',HEngModel='" + ClsSqlText.Esc(oModel.HEngModel)  + "',HSubjoin='" + ClsSqlText.Esc(oModel.HSubjoin)  + "',HSubjoin2='" + ClsSqlText.Esc(oModel.HSubjoin2)  + "',HColor='" + ClsSqlText.Esc(oModel.HColor)  + "',HSPGroupID=" + oModel.HSPGroupID.ToString()  + ",HSPID=" + oModel.HSPID.ToString()  + ",HPropertyTypeID=" + oModel.HPropertyTypeID.ToString()  + "Where HItemID=" + sItemID.ToString() , ref ClsPub.sExeReturnInfo);
                //修改上级代码
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the code rename so the parent flag reflects the final HParentID; a
                // top-level record has no parent row, so this then updates nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // The row update, descendant renumbering and parent flag change succeed or fail
                // together.
                oCn.Commit();          
                
                return true;
            }
            catch (Exception sce) 
            { oCn.RollBack();
                throw sce; }
        }


    
     


        /// <summary>
        /// Returns true when another active record (not sItemID) already uses sCode, and stores
        /// that record's HItemID in oModel.HItemID. Stopped records are ignored, so a stopped
        /// duplicate returns false.
        /// </summary>
        public override bool HavParentCode(String sCode, long sItemID)
        {
            try
            {
                DataSet dsp;
                dsp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsp.Tables[0].Rows.Count == 0) return false;
                // Only the first match is kept; if several active rows share the code, which one
                // comes back depends on the database's row order.
                oModel.HItemID = Convert.ToInt64(dsp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception sce)
            { throw sce; }
               
        }


    }

#if false // a repeat of ClsSqlText.Esc (ClsGy_Process_Ctl.cs), kept out of the build
    /// <summary>
    /// Doubles single quotes so a value can sit inside a '...' SQL literal, for example O'Brien
    /// becomes O''Brien. Null stays null, which concatenates as an empty literal.
    /// </summary>
    internal static class ClsSqlText
    {
        public static string Esc(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
    }
#endif

   
}
