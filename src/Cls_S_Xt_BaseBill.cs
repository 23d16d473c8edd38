/*
 * Drives a modal picker dialog that lets the user choose source bills or materials from a database
 * view, and turns the selected grid rows into selection records. Subclass constructors only assign
 * the view name, title, item key, filter, order clause and key column. Each Refresh variant copies
 * one set of these into the shared frmHlpBillList, shows it and reads back the selected rows. The
 * first set feeds Refresh, Refresh3 and DisSourceBillList; the second set feeds Refresh2,
 * Refresh_A3 and DisSourceBillList2.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Xt_BaseBill
    {
        /// <summary>
        /// The title is shown on the dialog and stamped into each selection, and the item key
        /// becomes each selection's BillType. The fields ending in 2 play the same roles for the
        /// second set.
        /// </summary>
        public string mvarReportTitle;
        public string mvarItemKey;
        public string mvarReportTitle2;
        public string mvarItemKey2;

        #region      选单据翻单
        /// <summary>
        ///  选单据翻单
        /// </summary>
        public string ViewName = "";
        /// <summary>
        /// Appended right after the caller's where text. Most subclasses start this value with and,
        /// so the caller's text must already end in a condition.
        /// </summary>
        public string sCondtion = "";
        public string sOrderSql = "";
        public string sKeyCol = "";
        /// <summary>
        /// Column list placed between select and from by DisSourceBillList. It must be set before
        /// that method is called.
        /// </summary>
        public string sShowItemSql = "";

        public string ViewName2 = "";
        public string sCondtion2 = "";
        public string sOrderSql2 = "";
        public string sKeyCol2 = "";
        public string sShowItemSql2 = "";


        /// <summary>
        /// A single dialog instance is reused by every Refresh call, so each call sets all the
        /// dialog properties it relies on.
        /// </summary>
        public frmHlpBillList oFrm = new frmHlpBillList();
        public List<BillSelect> oBillSelectColl = new List<BillSelect>();
        /// <summary>
        /// Holds only Refresh_A3 results. Every other pick method writes to oBillSelectColl.
        /// </summary>
        public List<BillSelect_A3> oBillSelectColl2 = new List<BillSelect_A3>();


        public Cls_S_Xt_BaseBill()
        {

        }

        public virtual bool Refresh(string sWhere)
        {
            string s = "";

            ClsCN oCn = new ClsCN();
            string sSql = "";
            // The three parts are joined with nothing in between. For example, " where 1=1" plus "
            // and isnull(审核人,'')<>''" plus " order by 单据号 desc,hsubid" gives one complete clause,
            // which is passed to the dialog as tSQL.
            sSql = sWhere + sCondtion + sOrderSql;

            try
            {
                oFrm.sPrimaryCol = sKeyCol;
                oFrm.Text = mvarReportTitle;
                oFrm.lblCaption.Text = mvarReportTitle;
                oFrm.tSQL = sSql;
                oFrm.ViewName = ViewName;
                oFrm.ShowDialog();
                // The list is cleared after the dialog closes, so a cancelled pick also discards
                // the previous selection.
                oBillSelectColl.Clear();
                if (oFrm.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    // Column positions are looked up by name on every call, so each view used here
                    // is expected to expose hmainid, hsubid and 单据号 columns.
                    int iMainID = oFrm.Fun_GetCol("hmainid");
                    int iSubID = oFrm.Fun_GetCol("hsubid");
                    int iBillNoID = oFrm.Fun_GetCol("单据号");

                    // Creates one BillSelect per selected grid row, in SelectedRows order. Each is
                    // tagged with this picker's title and item key so the caller can tell which
                    // bill type it came from.
                    for (int i = 0; i < oFrm.grdMain.SelectedRows.Count; i++)
                    {
                        BillSelect oModel = new BillSelect();
                        oModel.BillNo = ClsPub.isStrNull(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iBillNoID].Value);
                        oModel.BillMainID = ClsPub.isLong(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iMainID].Value);
                        oModel.BillSubID = ClsPub.isLong(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iSubID].Value);
                        oModel.BillTitle = mvarReportTitle;
                        oModel.BillType = mvarItemKey;
                        oBillSelectColl.Add(oModel);
                    }
                }

                // Returns true only when at least one row was picked. An exception above is
                // caught, its message kept only in the local s, and false is returned.
                if (oBillSelectColl.Count > 0)
                    return true;
                else
                    return false;

            }

            catch (System.Exception ex)
            {
                s = ex.Message;

            }
            return false;
        }



        /// <summary>
        /// Follows the same flow as Refresh but uses the second set. Its results still go into
        /// oBillSelectColl as BillSelect, replacing any earlier first-set selection.
        /// </summary>
        public virtual bool Refresh2(string sWhere)
        {
            string s = "";

            ClsCN oCn = new ClsCN();
            string sSql = "";
            sSql = sWhere + sCondtion2 + sOrderSql2;

            try
            {
                oFrm.sPrimaryCol = sKeyCol2;
                oFrm.Text = mvarReportTitle2;
                oFrm.lblCaption.Text = mvarReportTitle2;
                oFrm.tSQL = sSql;
                oFrm.ViewName = ViewName2;
                oFrm.ShowDialog();
                oBillSelectColl.Clear();
                if (oFrm.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    int iMainID = oFrm.Fun_GetCol("hmainid");
                    int iSubID = oFrm.Fun_GetCol("hsubid");
                    int iBillNoID = oFrm.Fun_GetCol("单据号");

                    for (int i = 0; i < oFrm.grdMain.SelectedRows.Count; i++)
                    {
                        BillSelect oModel = new BillSelect();
                        oModel.BillNo = ClsPub.isStrNull(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iBillNoID].Value);
                        oModel.BillMainID = ClsPub.isLong(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iMainID].Value);

                        oModel.BillSubID = ClsPub.isLong(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iSubID].Value);
                        oModel.BillTitle = mvarReportTitle2;
                        oModel.BillType = mvarItemKey2;
                        oBillSelectColl.Add(oModel);
                    }
                }

                if (oBillSelectColl.Count > 0)
                    return true;
                else
                    return false;

            }

            catch (System.Exception ex)
            {
                s = ex.Message;

            }
            return false;
        }

        /// <summary>
        /// Picks with the second set and fills oBillSelectColl2 with BillSelect_A3 records. Their
        /// main and sub IDs are kept as strings through isStrNull instead of being converted to
        /// longs.
        /// </summary>
        public virtual bool Refresh_A3(string sWhere)
        {
            string s = "";

            ClsCN oCn = new ClsCN();
            string sSql = "";
            sSql = sWhere + sCondtion2 + sOrderSql2;

            try
            {
                oFrm.sPrimaryCol = sKeyCol2;
                oFrm.Text = mvarReportTitle2;
                oFrm.lblCaption.Text = mvarReportTitle2;
                oFrm.tSQL = sSql;
                oFrm.ViewName = ViewName2;
                oFrm.ShowDialog();
                oBillSelectColl2.Clear();
                if (oFrm.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    int iMainID = oFrm.Fun_GetCol("hmainid");
                    int iSubID = oFrm.Fun_GetCol("hsubid");
                    int iBillNoID = oFrm.Fun_GetCol("单据号");

                    for (int i = 0; i < oFrm.grdMain.SelectedRows.Count; i++)
                    {
                        BillSelect_A3 oModel = new BillSelect_A3();
                        oModel.BillNo = ClsPub.isStrNull(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iBillNoID].Value);
                        oModel.BillMainID = ClsPub.isStrNull(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iMainID].Value);

                        oModel.BillSubID = ClsPub.isStrNull(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iSubID].Value);
                        oModel.BillTitle = mvarReportTitle2;
                        oModel.BillType = mvarItemKey2;
                        oBillSelectColl2.Add(oModel);
                    }
                }

                if (oBillSelectColl2.Count > 0)
                    return true;
                else
                    return false;

            }

            catch (System.Exception ex)
            {
                s = ex.Message;

            }
            return false;
        }


        /// <summary>
        /// 显示满足条可选择单据列表
        /// </summary>
        public System.Data.DataSet DisSourceBillList(string sWhere)
        {
            try
            {
                // Runs the query directly without showing a dialog: select, then sShowItemSql,
                // then from ViewName, then the caller's filter, sCondtion and sOrderSql.
                ClsCN oCn = new ClsCN();
                return oCn.RunProcReturn("select " + sShowItemSql + " from " + ViewName + "  " + sWhere + sCondtion + sOrderSql, ViewName, ref ClsPub.sExeReturnInfo);
            }
            catch (System.Exception ex)
            {

                // On failure the message is appended to the shared ClsPub.sExeReturnInfo rather
                // than replacing it, and null is returned, so callers must check for null.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "返回单据列表失败！" + ex.Message;
                return null;
            }

        }


        public System.Data.DataSet DisSourceBillList2(string sWhere)
        {
            try
            {
                ClsCN oCn = new ClsCN();
                // Second-set counterpart that uses sShowItemSql2, ViewName2, sCondtion2 and
                // sOrderSql2.
                return oCn.RunProcReturn("select " + sShowItemSql2 + " from " + ViewName2 + "  " + sWhere + sCondtion2 + sOrderSql2, ViewName2, ref ClsPub.sExeReturnInfo);
            }
            catch (System.Exception ex)
            {

                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "返回单据列表失败！" + ex.Message;
                return null;
            }

        }


        /// <summary>
        /// 选材料
        /// </summary>
        public virtual bool Refresh3(string sWhere)
        {
            string s = "";

            ClsCN oCn = new ClsCN();
            string sSql = "";
            // Builds the query and sets up the dialog exactly as Refresh does with the first set.
            // Only the columns read back afterwards differ.
            sSql = sWhere + sCondtion + sOrderSql;

            try
            {
                oFrm.sPrimaryCol = sKeyCol;
                oFrm.Text = mvarReportTitle;
                oFrm.lblCaption.Text = mvarReportTitle;
                oFrm.tSQL = sSql;
                oFrm.ViewName = ViewName;
                oFrm.ShowDialog();

                oBillSelectColl.Clear();
                if (oFrm.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    // Only the HMaterID column is read. Its value goes into BillMainID, while
                    // BillNo and BillSubID keep their defaults.
                    int iMaterID = oFrm.Fun_GetCol("HMaterID");

                    for (int i = 0; i < oFrm.grdMain.SelectedRows.Count; i++)
                    {
                        BillSelect oModel = new BillSelect();
                        oModel.BillMainID = ClsPub.isLong(oFrm.grdMain.Rows[oFrm.grdMain.SelectedRows[i].Index].Cells[iMaterID].Value);
                        oModel.BillTitle = mvarReportTitle;
                        oModel.BillType = mvarItemKey;
                        oBillSelectColl.Add(oModel);
                    }
                }

                if (oBillSelectColl.Count > 0)
                    return true;
                else
                    return false;

            }

            catch (System.Exception ex)
            {
                s = ex.Message;

            }
            return false;
        }
        #endregion
    }
}
