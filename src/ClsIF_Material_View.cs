/*
 * Looks up material rows in the h_v_IF_Material view and copies one of them into omodel. The
 * lookup methods differ only in what they match: ID, number, short number, picture number, or an
 * active picture number that must match exactly one row. Each runs a query and, if rows come back,
 * calls GetInfo, which reads the first row. RefreshView instead opens a modal help dialog and
 * fills omodel from the grid row the user picked. GetStockQty asks a stored procedure for a text
 * value, and AllowNumber rejects import codes that contain a dot.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;

namespace DAL
{
    public class ClsIF_Material_View : ClsGy_Base_View
    {
        public Model.ClsGy_Material_Model omodel = new Model.ClsGy_Material_Model();
        public List<Model.ClsGy_Material_Model> omodelList = new List<Model.ClsGy_Material_Model>();
        private ClsCN oCn = new ClsCN(); 

        public ClsIF_Material_View()  //构造函数
        {
            //报表标题
            MvarReportTitle = "物料设置";
            //单据用
            MvarItemKey = "h_v_IF_Material";
            //引用时用，返回记录集，需要时扩展内容(后面不能有分组和排序)
            SQLName = "Select HItemID,Hnumber 物料代码,Hname 物料名称,HModel 规格型号,HPicNo 图号,HUnitNumber 单位代码,Hunitname 计量单位,HUnitID from h_v_IF_Material where HStopflag=0 Order by HItemID ";
            //维护时用
            SQLList = "Select top 50  * from " + MvarItemKey + " ";
            //下拉网格中用
            SQLNameForDown = " Select top 30 HItemID,HNumber 物料代码,HName 物料名称,HModel 规格型号,HUnitNumber 单位代码,HUnitName  计量单位 from h_v_IF_Material  ";
            SQLOrderForDown = "  Order by HNumber ";
            // Unlike the other views, the drop-down also requires HEndFlag<>0, so only rows with
            // that flag set appear.
            SQLWhereForDown = "  where   HStopflag=0 and HEndFlag<>0 ";
            // These sBill fields name the code and name column aliases, the shown columns and the
            // list view h_v_IF_MaterialList, sorted descending by the 物料代码 alias.
            sBillColName = "物料名称";
            sBillColNumber = "物料代码";
            sBillShowItem = " * ";
            sBillView = "h_v_IF_MaterialList";
            sBillOrder = " order by 物料代码 desc ";

        }
        //析购
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 用ID查看明细
        /// </summary>
        /// <param name="sItemID">ID</param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // No match returns false before GetInfo runs, so omodel keeps its previous values.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 用номер查看明细
        /// </summary>
        /// <param name="sNumber">номер</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number becomes an empty string, and quotes are doubled, so A'1 is sent as
                // 'A''1'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //返回多个
        public bool GetInfoByShortNum(string sShortNum)
        {
            try
            {
                // Every row sharing the short number is fetched, but GetInfo reads only the first,
                // and the query has no ORDER BY to decide which row that is.
                DataSet DS = oCn.RunProcReturn("Select * from h_v_IF_Material Where HShortNumber='" + (sShortNum ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool GetInfoByPicNo(string sPicNo)
        {
            try
            {
                // Matches HPicNo without the HStopflag filter that GetInfoByChartNum applies, and
                // takes the first row when several share the picture number.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HPicNo='" + (sPicNo ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public bool GetStockQty(Int64 HMaterID, ref string s)
        {
            try
            {
                // The material ID is appended unquoted and followed by a second argument of 0. The
                // method returns true only when a first row exists, and then copies its sSQL
                // column into s. Zero rows or any exception yields false and leaves s as passed
                // in.
                DataSet DS = oCn.RunProcReturn("exec h_p_IF_GetMaterStockQty  " + HMaterID.ToString() + ",0","h_p_IF_GetMaterStockQty");
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                s = ClsPub.isStrNull(DS.Tables[0].Rows[0]["sSQL"]);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Copies the first row only. HItemID uses Convert.ToInt64, so a null ID throws to the
        /// caller. HModel, HUnitNumber, HUnitName and HBarCode use ToString().Trim(), which turns
        /// DBNull into an empty string.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel  = new Model.ClsGy_Material_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HModel = DS.Tables[0].Rows[0]["HModel"].ToString().Trim();
                omodel.HUnitID =ClsPub.isLong( DS.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber =DS.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HUnitName =  DS.Tables[0].Rows[0]["HUnitName"].ToString().Trim();
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HPicNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPicNo"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                // HQtyMin is filled from the HMinPickQty column through ClsPub.isLong.
                omodel.HQtyMin = ClsPub.isLong(DS.Tables[0].Rows[0]["HMinPickQty"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        /// <returns></returns>
        public override bool RefreshView()
        {
            try
            {
                // ShowDialog blocks until the user closes the dialog, and only an OK result with a
                // current grid row fills omodel.
                Pub_Control.frmHlpInfo f2 = new Pub_Control.frmHlpInfo();
                string sTmpSql = SQLName;
                f2.sTitle = MvarReportTitle;
                f2.sBill = "h_v_IF_Material";
                // WherePart is placed in the dialog's search box before it opens.
                f2.txtFindInfo.Text = WherePart;
                f2.grdShow.RowTemplate.Height=20;
                f2.ShowDialog();
                if (f2.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    if (f2.grdShow.CurrentRow == null)
                    {
                        return false;
                    }
                    else
                    {
                        // Grid cells are read by position: 0 ID, 1 number, 2 name, 3 model, 4 unit
                        // number, 5 unit name and 6 unit ID, so the help grid's column order must
                        // match this mapping. Unlike GetInfo, this updates omodel in place, so
                        // fields not set here keep their earlier values.
                        omodel.HItemID = ClsPub.isLong(f2.grdShow.Rows[f2.grdShow.CurrentRow.Index].Cells[0].Value);
                        omodel.HNumber = ClsPub.isStrNull(f2.grdShow.Rows[f2.grdShow.CurrentRow.Index].Cells[1].Value);
                        omodel.HName = ClsPub.isStrNull(f2.grdShow.Rows[f2.grdShow.CurrentRow.Index].Cells[2].Value);
                        omodel.HModel = ClsPub.isStrNull(f2.grdShow.Rows[f2.grdShow.CurrentRow.Index].Cells[3].Value);
                        omodel.HUnitID = ClsPub.isLong(f2.grdShow.Rows[f2.grdShow.CurrentRow.Index].Cells[6].Value.ToString());
                        omodel.HUnitNumber = ClsPub.isStrNull(f2.grdShow.Rows[f2.grdShow.CurrentRow.Index].Cells[4].Value);
                        omodel.HUnitName  = ClsPub.isStrNull(f2.grdShow.Rows[f2.grdShow.CurrentRow.Index].Cells[5].Value);
                    }
                }
                else
                { 
                    return false; 
                }
                f2.Dispose();
                f2 = null;
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The code is trimmed first. A blank code is allowed, and any code containing a dot, such
        /// as 1.02, is rejected.
        /// </summary>
        public bool AllowNumber(string sCode)//导入时判断物料代码，小数点为非法
        {
            sCode = sCode.Trim();
            if (sCode == "")
                return true;
            else if (sCode.Contains("."))
                return false;
            else
                return true;
        }
        public bool GetInfoByChartNum(string sShortNum)
        {
            try
            {
                // Dots are changed to the full-width 。 before matching, so a picture number typed
                // with '.' matches one stored with '。'; a null argument throws here, unlike the
                // other lookups.
                sShortNum = sShortNum.Replace(System.Convert.ToChar("."), System.Convert.ToChar("。"));
                // The selected columns include every field that GetInfo reads.
                DataSet DS = oCn.RunProcReturn("Select HItemID,HNumber,Hname,HModel,HUnitID,HUnitNumber,HUnitName,HErpclsID,HParentID,HPicNo,HShortNumber,HUnitGroupID,HRemark,HLevel,HEndFlag,HStopflag,HBarCode,HMinPickQty from h_v_IF_Material Where HStopflag=0 and HPicNo='" + sShortNum.Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Both zero matches and two or more matches return false, so the lookup succeeds
                // only when exactly one active material has this picture number.
                if (DS.Tables[0].Rows.Count == 0 || DS.Tables[0].Rows.Count >=2 )
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
