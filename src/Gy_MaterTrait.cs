/*
 * Maintains material trait records in Gy_MaterTrait, which form a coded parent/child tree.
 * ClsGy_MaterTrait_Ctl writes changes inside a transaction, sets the parent's HEndflag to 0 after
 * each insert or edit, and reports code clashes through HavParentCode. ClsGy_MaterTrait_View loads
 * one record by ID or code into omodel via GetInfo and defines the list query. The two classes
 * share no state; each keeps its own model and connection helper.
 */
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
    public class ClsGy_MaterTrait_Ctl : ClsGy_Base_Ctl
    {
        #region 变量
        SQLHelper.ClsCN oCn = new ClsCN();
        /// <summary>
        /// Nothing in this class sets this field, so the caller fills it before ModifyByID, which
        /// passes it to the renumbering procedure.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Supplies every value that AddNew and ModifyByID write, and receives the ID found by
        /// HavParentCode.
        /// </summary>
        public Model.ClsGy_MaterTrait_Model oModel = new Model.ClsGy_MaterTrait_Model();
        #endregion

        public ClsGy_MaterTrait_Ctl()
        {
            MvarItemKey = "Gy_MaterTrait";
            MvarReportTitle = "物料特性设置";
            oModel = new ClsGy_MaterTrait_Model();
        }

        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update share this transaction; on any failure the
                // catch rolls both back before rethrowing.
                oCn.BeginTran();
                //增加资料
              oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()  + "," + oModel.HLevel.ToString()  + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0)  + ","+ Convert.ToString(oModel.HStopflag ? 1 : 0)  + ",'" +  ClsSqlText.Esc(oModel.HRemark)  + "')", ref ClsPub.sExeReturnInfo);

                //修改上级代码
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
              // Commits only after the parent row is set to HEndflag 0, so a new child and its
              // parent's flag change land together. A parent ID that matches no row changes
              // nothing.
              oCn.Commit(); 
               
                return true;
            }
            catch (Exception sce) 
            { oCn.RollBack();
                throw sce; }
            }

        /// <summary>
        /// Overwrites the nine editable columns of row sItemID, calls h_p_Gy_UpdateNumber, and
        /// flags the parent, all in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                //修改名称缩写
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()  + ",HParentID=" + oModel.HParentID.ToString()    + ",HEndflag="  + Convert.ToString(oModel.HEndFlag ? 1 : 0)  + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)  + ",HRemark= '"  + ClsSqlText.Esc(oModel.HRemark)  + "' Where HItemID=" + sItemID.ToString() , ref ClsPub.sExeReturnInfo);
                
                //修改上级代码
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The procedure call above appends a dot to both codes, for example 01.02 and
                // 01.03 go in as '01.02.' and '01.03.'.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();          
                
                return true;
            }
            catch (Exception sce) 
            { oCn.RollBack();
                throw sce; }
        }

        /// <summary>
        /// Returns true when an active record other than sItemID already uses sCode, and stores
        /// that record's HItemID in oModel.HItemID. Passing the edited record's own ID keeps it
        /// from clashing with itself.
        /// </summary>
        public override bool HavParentCode(String sCode, long sItemID)
        {
            try
            {
                DataSet dsp;
                dsp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsp.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(dsp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception sce)
            { throw sce; }
               
        }
 
    }

    public class ClsGy_MaterTrait_View : ClsGy_Base_View
    {
        #region 变量

        SQLHelper.ClsCN oCn = new ClsCN();
        public Model.ClsGy_MaterTrait_Model omodel = new ClsGy_MaterTrait_Model();
        #endregion
        #region 初始化
        public ClsGy_MaterTrait_View()
        {
            MvarReportTitle = "物料特性设置";
            MvarItemKey = "Gy_MaterTrait";
            // Unlike the material list, this query does not filter on HEndFlag, so parent traits
            // appear too.
            SQLName = "Select HItemID,HNumber 物料特性代码,HName 物料特性 from Gy_MaterTrait where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet dsp;
                // No matching row gives false and leaves omodel untouched.
                dsp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsp.Tables[0].Rows.Count == 0) return false;
                return GetInfo(dsp);

            }
            catch (Exception sce)
            { throw sce; }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet dsp;
                dsp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsp.Tables[0].Rows.Count == 0) return false;
                return GetInfo(dsp);
            }
            catch (Exception sce)
            { throw sce; }
        }

        /// <summary>
        /// Reads the ten tree and naming columns of the first row into a new omodel. Both callers
        /// check the row count first, because an empty table makes Rows[0] throw.
        /// </summary>
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {


                omodel = new ClsGy_MaterTrait_Model();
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


                return true;
            }
            catch (Exception sce) { throw sce; }
        }


    }

   
}
