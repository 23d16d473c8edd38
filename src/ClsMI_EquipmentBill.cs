/*
 * Loads an equipment-list bill from the database. ShowBill reads one header row from
 * MI_EquipmentBillMain into omodel, then reads the matching MI_EquipmentBillSub rows, in HEntryID
 * order, into DetailColl. The constructor sets the table keys, title and bill type held by the
 * base class ClsXt_BaseBill. DeleteRelation and AddNewRelation each pass the bill key to a stored
 * procedure through the inherited oCn. One instance holds one bill at a time, so callers should
 * read omodel and DetailColl only after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;
using System.Data;

namespace DAL
{
    #region MI设备模块---设备清单-
    /// <summary>
    /// Equipment-list bill class that inherits oCn and the key fields from ClsXt_BaseBill. It
    /// overrides the two relation hooks and ShowBill.
    /// </summary>
    public class ClsMI_EquipmentBill:DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently loaded bill. ShowBill writes its fields in place rather than
        /// replacing the object, so a reference a caller holds sees the new values.
        /// </summary>
        public ClsMI_EquipmentBillMain omodel = new ClsMI_EquipmentBillMain();
        /// <summary>
        /// Detail rows of the loaded bill, one ClsMI_EquipmentBillSub per MI_EquipmentBillSub row.
        /// The list is cleared and refilled each time ShowBill finds a header.
        /// </summary>
        public List<ClsMI_EquipmentBillSub> DetailColl = new List<ClsMI_EquipmentBillSub>();
        /// <summary>
        /// MvarItemKey and MvarItemKeySub name the main and detail tables, and the three extra sub
        /// keys are left empty. BillType and HBillSubType get the same code.
        /// </summary>
        public ClsMI_EquipmentBill()
        {
            //单据从表关键字
            this.MvarItemKeySub = "MI_EquipmentBillSub";
            //单据副表关键字2
            this.MvarItemKeySub2 = ""; ;
            //单据副表关键字3
            this.MvarItemKeySub3 = ""; ;
            //单据副表关键字4
            this.MvarItemKeySub4 = ""; ;
            //单据主表关键字
            this.MvarItemKey = "MI_EquipmentBillMain";
            //标题
            this.MvarReportTitle = "设备清单";
            //单据类型
            this.BillType = "3613";
            //单据子类型
            this.HBillSubType = "3613";
        }

        /// <summary>
        /// Finalizer that drops the reference to the detail list; omodel is left alone.
        /// </summary>
        ~ClsMI_EquipmentBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 删除单据关联关系
        /// </summary>
        public override void DeleteRelation(ref string sReturn, Int64 lngBillKey)
        {
            try
            {
                // The bill key is appended as text to the exec statement, so the procedure
                // receives the numeric ID as its only argument. sReturn is not written here.
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Del " + lngBillKey.ToString());
            }
            catch (Exception e)
            {
                // Rethrows to the caller and leaves sReturn unchanged.
                throw e;
            }
        }

        /// <summary>
        /// 插入单据后新增单据关系
        /// </summary>
        public override void AddNewRelation(ref string sReturn, Int64 lngBillKey)
        {
            try
            {
                // Runs the _Add counterpart of the procedure used in DeleteRelation, with the same
                // single key argument and the same error handling.
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Add " + lngBillKey.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                #region 读取主表信息

                // Reads every column of the header row for the key. The second argument names the
                // result table, but the code reads it as Tables[0].
                DataSet ds = this.oCn.RunProcReturn("Select * from MI_EquipmentBillMain Where HInterID=" + lngBillKey.ToString(), "MI_EquipmentBillMain");
                // When no header matches, the method returns false with a message and leaves
                // omodel and DetailColl as they were, so data from an earlier call stays in
                // memory.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Each column goes through a ClsPub converter (isLong, isInt, isDate, isBool,
                // isStrNull) that matches the type of the omodel property it fills.
                omodel.HYear=ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod=ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);

                #region 单据头


                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text fields read with ToString().Trim() turn a DBNull column into an empty
                // string and drop surrounding spaces.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // The back, check, make, update, close and delete audit fields are kept as trimmed
                // strings, so an unset value reads as an empty string.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                //设备字段
                this.omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterNumber"]);
                this.omodel.HMaterTypeID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterTypeID"]);
                this.omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                this.omodel.HUnitNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUnitNumber"]);

                this.omodel.HMaterNumberByCus = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterNumberByCus"]);
                this.omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                this.omodel.HName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HName"]);
                // HStandard goes through isBool, while the nearby HUse* fields, HUseDate included,
                // go through isStrNull.
                this.omodel.HStandard = ClsPub.isBool(ds.Tables[0].Rows[0]["HStandard"]);
                this.omodel.HUseFlag = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUseFlag"]);
                this.omodel.HUseMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUseMan"]);
                this.omodel.HUseDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUseDate"]);

                #endregion

                #endregion

                #region 读取明细信息到datatable

                // Detail rows are fetched with the same HInterID and sorted by HEntryID, so
                // DetailColl keeps entry order.
                DataSet dsSub = this.oCn.RunProcReturn("Select * from MI_EquipmentBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "MI_EquipmentBillSub");

                // Clearing before the loop keeps rows from an earlier bill out of the list. It
                // happens only after the header was found.
                DetailColl.Clear();
                for (int row = 0; row < dsSub.Tables[0].Rows.Count; row++)
                {
                    ClsMI_EquipmentBillSub fsub = new ClsMI_EquipmentBillSub();

                    #region 单据行
                                        
                        fsub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HInterID"]);
                        fsub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HEntryID"]);
                        fsub.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HSourceInterID"]);
                        fsub.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HSourceEntryID"]);
                        fsub.HSourceBillType = dsSub.Tables[0].Rows[row]["HSourceBillType"].ToString().Trim();
                        fsub.HSourceBillNo = dsSub.Tables[0].Rows[row]["HSourceBillNo"].ToString().Trim();
                        // HRelationQty and HRelationMoney go through isDoule, while the source
                        // bill type and number are trimmed text.
                        fsub.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[row]["HRelationQty"]);
                        fsub.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[row]["HRelationMoney"]);
                        fsub.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[row]["HCloseType"]);
                        fsub.HRemark = dsSub.Tables[0].Rows[row]["HRemark"].ToString().Trim();

                    #endregion

                    #region 设备部分

                        fsub.HEquipmentNumber = ClsPub.isStrNull(dsSub.Tables[0].Rows[row]["HEquipmentNumber"]);
                        fsub.HEquipmentName = ClsPub.isStrNull(dsSub.Tables[0].Rows[row]["HEquipmentName"]);
                        fsub.HProcID = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HProcID"]);
                        fsub.HProcID_S = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HProcID_S"]);
                        fsub.HEquipmentModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[row]["HEquipmentModel"]);
                        fsub.HWorkToolID = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HWorkToolID"]);
                        fsub.HWorkProceID = ClsPub.isLong(dsSub.Tables[0].Rows[row]["HWorkProceID"]);

                    #endregion

                    // Each object is added once all its fields are set, one per detail row. With
                    // no detail rows the list stays empty and ShowBill still returns true.
                    DetailColl.Add(fsub);
                }

                #endregion

                // The success message is set only after both queries and the detail loop have
                // finished.
                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception e)
            {
                // On any failure the message goes into sReturn before the rethrow, so a caller
                // that catches the exception can still read it. omodel may be partly filled at
                // that point.
                sReturn = e.Message;
                throw e;
            }
        }

    }
    #endregion

}
