/*
 * Looks up material master records for display and selection. GetInfoByID and GetInfoByNumber
 * query the Gy_Material table and pass the result to GetInfo, which copies the first row into
 * omodel. RefreshViewMul shows a help dialog and turns each selected grid row into a new model in
 * omodelList. When it does, omodel is left on the last model built. GetStockQty runs a stock
 * procedure and returns a text column from its first row. The constructor fills the inherited
 * title, key and SQL texts, and its list queries keep only rows with HStopflag 0 and a nonzero
 * HEndFlag.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;
using Pub_Control;
 
namespace DAL
{ 
  public class ClsGy_Material_View : ClsGy_Base_View
  {
      #region 变量

      /// <summary>
      /// Connection helper used by every query in this class; each instance creates its own.
      /// </summary>
      SQLHelper.ClsCN oCn = new ClsCN();
      /// <summary>
      /// GetInfo and RefreshViewMul both replace this reference with a new object rather than
      /// filling the old one, so a reference taken earlier keeps its old values.
      /// </summary>
      public Model.ClsGy_Material_Model omodel = new ClsGy_Material_Model();
      /// <summary>
      /// Only RefreshViewMul fills this list, and it clears it only after an OK, so a cancelled
      /// dialog leaves the previous selection in place.
      /// </summary>
      public List<Model.ClsGy_Material_Model> omodelList = new List<Model.ClsGy_Material_Model>();
      #endregion
      #region 初始化
      public ClsGy_Material_View()
      {
          ViewNameForWeb = "h_v_Gy_Material_ForWeb";
          MvarReportTitle = "物料设置";
          MvarItemKey = "Gy_Material";
          // Full list query: active rows with a nonzero HEndFlag, ordered by HItemID, with columns
          // aliased to display captions.
          SQLName = "Select HItemID,HNumber 物料代码,HName 物料名称,HModel 规格型号,HSubjoin 图号1,HSubjoin2 图号2,HColor 颜色,HUnitNumber 单位代码,HUnitName  计量单位 from h_v_Gy_Material where HStopflag=0 and HEndFlag<>0 Order by HItemID ";


          // The drop-down query is kept as separate select, filter and order pieces; joined, it
          // returns at most 30 of the same active, end-flagged materials, ordered by HNumber.
          SQLNameForDown = " Select top 30 HItemID,HNumber 物料代码,HName 物料名称,HModel 规格型号,HUnitNumber 单位代码,HUnitName  计量单位 from h_v_Gy_Material  ";
          SQLOrderForDown = "  Order by HNumber ";
          SQLWhereForDown = "  where   HStopflag=0 and HEndFlag<>0 ";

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
              // MvarItemKey serves as both the table name and the DataSet table name, so this
              // reads the Gy_Material table rather than the h_v_Gy_Material view used by the list
              // queries.
              dsp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
              // An unknown ID returns false and leaves omodel untouched; GetInfo itself would fail
              // on Rows[0] of an empty table.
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
              // The code is escaped with ClsSqlText.Esc before it goes into the quoted literal,
              // and it must match HNumber exactly.
              dsp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
              if (dsp.Tables[0].Rows.Count == 0) return false;
              return GetInfo(dsp);
          }
          catch (Exception sce)
          { throw sce; }
      }

      public bool RefreshViewMul()
      {
          try
          {
              frmHlpInfo HlpInfo = new frmHlpInfo();
              string sql = SQLName;

              HlpInfo.sTitle = MvarReportTitle;
              HlpInfo.sBill = "h_v_Gy_Material";
              HlpInfo.txtFindInfo.Text = WherePart;
                  HlpInfo.sOtherItem = "";
                HlpInfo.grdShow.RowTemplate.Height = 20;

                // Blocks until the dialog closes; OKTag then tells whether the selection was
                // confirmed.
                HlpInfo.ShowDialog();
              if (HlpInfo.OKTag == Pub_Class.ClsPub.Enum_OKTag.OK)
              {
                  if (HlpInfo.grdShow.SelectedRows == null)
                  {
                      return false;
                  }
                  omodelList.Clear();
                  // Cells are read by position, not by caption, so reordering the dialog's columns
                  // changes which value lands in each field.
                  for (int i = 0; i < HlpInfo.grdShow.SelectedRows.Count; i++)
                  {


                      // A new model for each row keeps the list entries distinct. If no rows are
                      // selected, the list ends empty and the method still returns true.
                      omodel = new ClsGy_Material_Model();
                      omodel.HItemID = ClsPub.isLong(HlpInfo.grdShow.Rows[HlpInfo.grdShow.SelectedRows[i].Index].Cells[0].Value);
                      omodel.HNumber = ClsPub.isStrNull(HlpInfo.grdShow.Rows[HlpInfo.grdShow.SelectedRows[i].Index].Cells[1].Value);
                      omodel.HName = ClsPub.isStrNull(HlpInfo.grdShow.Rows[HlpInfo.grdShow.SelectedRows[i].Index].Cells[2].Value);
                      omodel.HModel = ClsPub.isStrNull(HlpInfo.grdShow.Rows[HlpInfo.grdShow.SelectedRows[i].Index].Cells[3].Value);
                      

                      omodel.HUnitID = ClsPub.isLong(HlpInfo.grdShow.Rows[HlpInfo.grdShow.SelectedRows[i].Index].Cells[6].Value.ToString());
                      omodel.HUnitNumber = ClsPub.isStrNull(HlpInfo.grdShow.Rows[HlpInfo.grdShow.SelectedRows[i].Index].Cells[4].Value);
                      omodel.HUnitName = ClsPub.isStrNull(HlpInfo.grdShow.Rows[HlpInfo.grdShow.SelectedRows[i].Index].Cells[5].Value);

                      omodelList.Add(omodel);
                  }
              }
              else
              {
                  return false;
              }
              HlpInfo.Dispose();
              HlpInfo = null;

              return true;
          }
          catch (Exception sce)
          { throw sce; }
      }

      /// <summary>
      /// Runs h_p_Kf_GetMaterStockQty with the material ID and 0, then copies the sSQL column of
      /// the first result row into s. An empty result or any exception returns false and leaves s
      /// unchanged, whereas the lookup methods rethrow.
      /// </summary>
      public bool GetStockQty(long HMaterID,ref string s)
      { 
            try
            {
                DataSet dsp;
              
                dsp = oCn.RunProcReturn("exec h_p_Kf_GetMaterStockQty  " + HMaterID.ToString() + ",0", "h_p_Kf_GetMaterStockQty");
               
                if (dsp.Tables[0].Rows.Count == 0) return false;
                s = ClsPub.isStrNull(dsp.Tables[0].Rows[0]["sSQL"]);
                return true;
            }
            catch (Exception)
            { return false; }
      }

    /// <summary>
    /// Copies the first row of the first table into a new omodel through the ClsPub converters. A
    /// column missing from the DataSet makes the row indexer throw, and that exception is rethrown.
    /// </summary>
    public override bool  GetInfo(System.Data.DataSet Ds)
    {
        try
        {

            omodel = new ClsGy_Material_Model();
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
            omodel.HModel =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HModel"]);
            omodel.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitID"]);
            omodel.HMaterClsID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterClsID"]);
            omodel.HMaterTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterTypeID"]);
            omodel.HUnitGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitGroupID"]);
            omodel.HWhID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWhID"]);
            omodel.HRoutingID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HRoutingID"]);
            omodel.HBomID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HBomID"]);
            omodel.HSecUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSecUnitID"]);
            omodel.HSecUnitRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSecUnitRate"]);
            omodel.HHighStock = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HHighStock"]);
            omodel.HLowStock = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HLowStock"]);
            omodel.HSafeStock = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSafeStock"]);
            omodel.HOrderPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HOrderPrice"]);
            omodel.HSalePrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSalePrice"]);
            omodel.HKeepDays = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HKeepDays"]);
            omodel.HPlanPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPlanPrice"]);
            omodel.HstdPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HstdPrice"]);
            omodel.HQtyMin = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQtyMin"]);
            omodel.HQtyMax = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQtyMax"]);
            omodel.HVersion = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HVersion"]);
            omodel.HEngName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEngName"]);
            omodel.HEngModel = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEngModel"]);
            omodel.HPropertyTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPropertyTypeID"]);
            omodel.HSPGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPGroupID"]);
            omodel.HSPID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPID"]);
            omodel.HSubjoin = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSubjoin"]);
            omodel.HSubjoin2 = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSubjoin2"]);
            omodel.HColor = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HColor"]);
            
            return true;
        }
        catch (Exception sce) { throw sce; }
    }

  }

}
