/*
 * Saves and loads one module parameter bill: a header row in Xt_ModuleParameterMain and per-cell
 * rows in Xt_ModuleParameterSub, linked by HInterID. AddBill takes omodel and DetailColl as input
 * and writes them inside one transaction. ShowBill reads them back into the same two fields.
 * SqlText escapes every text value placed in AddBill's SQL strings.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using System.Collections.Generic;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// DAL_Xt_ModuleParameter 的摘要说明
    /// </summary> XT_ModuleParameter
    public class ClsXt_ModuleParameter : ClsXt_BaseBill
    {
        /// <summary>
        /// Header being saved by AddBill or loaded by ShowBill. AddBill overwrites its HInterID
        /// with a newly created id.
        /// </summary>
        public ClsXt_ModuleParameterMain omodel = new ClsXt_ModuleParameterMain();
        /// <summary>
        /// Cell rows. AddBill inserts one Sub row per item, and ShowBill clears and refills the
        /// list in HEntryID order.
        /// </summary>
        public List<ClsXt_ModuleParameterSub> DetailColl = new List<ClsXt_ModuleParameterSub>();
        public ClsXt_ModuleParameter()
        {
            // Only one line table is used, so the three extra sub keys are empty.
            MvarItemKeySub = "Xt_ModuleParameterSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xt_ModuleParameterMain"; //主表用于保存单据
            MvarReportTitle = "模块参数设置";
            BillType = "8002";   //--单据类型
            HBillSubType = "8002";
        }

        /// <summary>
        /// Finalizer that drops the reference to the line list.
        /// </summary>
        ~ClsXt_ModuleParameter()
        {
            DetailColl = null;

        }

        /// <summary>
        /// Turns null into an empty string and doubles each single quote so the value fits inside a
        /// quoted SQL literal. For example, a'b becomes a''b.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new id is created before BeginTran, and both the header and the line inserts
                // reuse it.
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
               

                // Text fields are quoted and escaped, numeric fields are written bare, and HUserID
                // is written inside quotes.
                oCn.RunProc("Insert Into Xt_ModuleParameterMain   (HInterID,HBillType,HUserID,HModuleName,HFreezeCol,HFontSize,HHeadHeight,HContextHeight,HSortFlag,HSelTotal)  values( " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillType) + "','" + omodel.HUserID.ToString() + "','" + SqlText(omodel.HModuleName) + "'," + omodel.HFreezeCol.ToString() + ", " + omodel.HFontSize.ToString() + "," + omodel.HHeadHeight.ToString() + "," + omodel.HContextHeight.ToString() + ",'" + SqlText(omodel.HSortFlag) + "','" + SqlText(omodel.HSelTotal) + "')");

                // Each line takes HInterID from the header rather than from the line, and keeps
                // its own HEntryID. An empty DetailColl saves the header alone.
                foreach (ClsXt_ModuleParameterSub SubModel in DetailColl)
                {
                    // HHideFlag is stored as 1 when true and 0 otherwise.
                    oCn.RunProc("Insert into Xt_ModuleParameterSub  (HInterID,HEntryID,HCellName,HHideFlag,HDuiQi,HDecimal,HEditFlag) values(" + omodel.HInterID.ToString() + "," + SubModel.HEntryID.ToString() + ",'" + SqlText(SubModel.HCellName) + "'," + Convert.ToString(SubModel.HHideFlag == true ? 1 : 0) + ",'" + SqlText(SubModel.HDuiQi.ToString()) + "'," + SubModel.HDecimal.ToString() + ",'" + SqlText(SubModel.HEditFlag) + "') ");
                }
                // sReturn is set before Commit. If Commit throws, the catch block replaces it with
                // the exception message.
                sReturn = "新增单据成功！";

                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Rolls back the inserts made so far, then rethrows so the caller also sees the
                // exception.
                oCn.RollBack();
                throw (e);
            }
        }

      

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                DataSet dsFrom = oCn.RunProcReturn("Select * from Xt_ModuleParameterMain Where HInterID=" + lngBillKey.ToString(), "Xt_ModuleParameterMain");
                // On a missing header, returns false before changing omodel or DetailColl.
                if (dsFrom.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the ten listed header columns are copied from the first row. Other omodel
                // fields keep their prior values.
                omodel.HInterID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillType = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HBillType"]);
                omodel.HUserID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HUserID"]);
                omodel.HModuleName = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HModuleName"]);
                omodel.HFreezeCol = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HFreezeCol"]);
                omodel.HFontSize = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HFontSize"]);
                omodel.HHeadHeight = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HHeadHeight"]);
                omodel.HContextHeight = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HContextHeight"]);
                omodel.HSortFlag = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HSortFlag"]);
                omodel.HSelTotal = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HSelTotal"]);

                DataSet dsFromEntry = oCn.RunProcReturn("Select * from Xt_ModuleParameterSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Xt_ModuleParameterSub");
                // Clearing before the loop keeps one bill's lines from piling onto another's. Zero
                // rows give an empty list and still return true.
                DetailColl.Clear();
                for (int i = 0; i < dsFromEntry.Tables[0].Rows.Count; i++)
                {
                  
                    ClsXt_ModuleParameterSub ItemClass = new ClsXt_ModuleParameterSub();   //--单据行对象
                   ItemClass.HInterID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HInterID"]);
                   ItemClass.HEntryID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HEntryID"]);
                   ItemClass.HCellName = ClsPub.isStrNull(dsFromEntry.Tables[0].Rows[i]["HCellName"]);
                   ItemClass.HHideFlag = ClsPub.isBool(dsFromEntry.Tables[0].Rows[i]["HHideFlag"]);
                   ItemClass.HDuiQi = ClsPub.isStrNull(dsFromEntry.Tables[0].Rows[i]["HDuiQi"]);
                   ItemClass.HEditFlag = ClsPub.isStrNull(dsFromEntry.Tables[0].Rows[i]["HEditFlag"]);
                   ItemClass.HDecimal = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HDecimal"]);
                    DetailColl.Add(ItemClass);
                 
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Stores the message and rethrows. omodel may already be partly updated.
                sReturn = e.Message;
                throw (e);
            }
        }
    }
}
