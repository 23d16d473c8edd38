/*
 * Loads one production BOM bill, header and entry rows, from Gy_ICBomBillMain and Gy_ICBomBillSub
 * into the public omodel and DetailColl, keyed by the internal ID HInterID. The constructor fills
 * the inherited table keys, report title and bill type that the base class works with. ShowBill
 * reads the header first and returns false if it is absent, then replaces DetailColl with the
 * entries in HEntryID order. GetICBomBillNo runs the same header query but refreshes only
 * omodel.HBillNo. Both write into the same omodel instance, so anything a call does not assign
 * keeps the value left by an earlier call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;


namespace DAL
{
    /// <summary>
    /// 生产BOM制单操作对象；
    /// </summary>
    public  class ClsGy_ICBomBill:ClsXt_BaseBill
    {
         /// <summary>
         /// One header object lives for the life of this instance; ShowBill and GetICBomBillNo
         /// assign into it in place instead of replacing it, so callers holding this reference see
         /// each reload.
         /// </summary>
         public ClsGy_ICBomBillMain omodel = new ClsGy_ICBomBillMain();
         /// <summary>
         /// Entry rows of the bill last shown, in HEntryID order; ShowBill clears and refills it,
         /// and GetICBomBillNo does not touch it.
         /// </summary>
         public List<ClsGy_ICBomBillSub> DetailColl = new List<ClsGy_ICBomBillSub>();
        /// <summary>
        /// 生产BOM构造函数；
        /// </summary>
        public ClsGy_ICBomBill()
        {
            // These table names match the tables ShowBill queries; they and the other settings
            // below are inherited fields read by base-class code.
            this.MvarItemKeySub = "Gy_ICBomBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Gy_ICBomBillMain";
            this.MvarReportTitle = "生产BOM";
            this.BillType = "3302";
        }
        
        /// <summary>
        /// The finalizer only drops the list reference and releases nothing else.
        /// </summary>
        ~ClsGy_ICBomBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// 通过生产BOM的内码显示单据；
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool  ShowBill  (long lngBillKey, ref string sReturn  )
        {
            // A missing header gives false with a message and leaves omodel and DetailColl as they
            // were; any exception first copies its message into sReturn and is then rethrown, so
            // the caller gets both.
            try
            {
                // Only row 0 of the first returned table is read, so a key matching more than one
                // header row would use the first.
                DataSet oData = oCn.RunProcReturn("Select * from Gy_ICBomBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_ICBomBillMain");
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false ;
                }
                omodel.HInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate is converted from its trimmed text with Convert.ToDateTime; a null column
                // yields an empty string, which throws FormatException and ends up in the catch
                // below.
                omodel.HDate = Convert.ToDateTime(oData.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = oData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HMaker = oData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit stamps are stored as trimmed text, not parsed, so a null column becomes an
                // empty string instead of an error.
                omodel.HMakeDate = oData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                /*===========所有业务信息======================================*/
                omodel.HParentID =ClsPub.isLong(oData.Tables[0].Rows[0]["HParentID"]);//父项物料；
                omodel.HVersion = oData.Tables[0].Rows[0]["HVersion"].ToString();//BOM编号；
                omodel.HMaterTypeID = ClsPub.isLong(oData.Tables[0].Rows[0]["HMaterTypeID"]);//BOM类别；
                omodel.HStatus = oData.Tables[0].Rows[0]["HStatus"].ToString();//BOM状态；
                omodel.HMaterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HMaterID"]);//物料；
                omodel.HPicNo = oData.Tables[0].Rows[0]["HPicNo"].ToString();//图纸编号；
                omodel.HParentID = ClsPub.isLong(oData.Tables[0].Rows[0]["HParentID"]);//父项产品；
                omodel.HUnitID = ClsPub.isLong(oData.Tables[0].Rows[0]["HUnitID"]);//计量单位；
                omodel.HQty = ClsPub.isDoule(oData.Tables[0].Rows[0]["HQty"]);//基本用量；
                omodel.HProdRate = ClsPub.isSingle(oData.Tables[0].Rows[0]["HProdRate"]);//产品折算率；
                omodel.HJump = oData.Tables[0].Rows[0]["HJump"].ToString();//跳步比例；


                // The entry query runs before DetailColl is cleared, so if it throws, the list
                // still holds the previous bill's rows while omodel already carries the new
                // header.
                DataSet oData2 = oCn.RunProcReturn("Select * from Gy_ICBomBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Gy_ICBomBillSub");
                DetailColl.Clear();
                for (int i = 0; i < oData2.Tables[0].Rows.Count; i++)
                {
                    // A fresh object per row keeps the list elements independent of each other.
                    Model.ClsGy_ICBomBillSub  odetail = new ClsGy_ICBomBillSub();
                    odetail.HInterID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HInterID"].ToString());
                    odetail.HEntryID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HEntryID"].ToString());
                    odetail.HWhID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HWhID"].ToString());//领料仓库；
                    odetail.HRemark4 = oData2.Tables[0].Rows[i]["HRemark4"].ToString().Trim();//油号；
                    odetail.HWasteRate = ClsPub.isLong(oData2.Tables[0].Rows[i]["HWasteRate"].ToString());//分配权值；
                    odetail.HMaterID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HMaterID"].ToString());//材料编码；
                    odetail.HRemark2 = oData2.Tables[0].Rows[i]["HRemark2"].ToString().Trim();//备注2；
                    odetail.HUnitID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HUnitID"].ToString());//计量单位；
                    odetail.HRemark3 = oData2.Tables[0].Rows[i]["HRemark3"].ToString().Trim();//备注3；
                    odetail.HRelQty = ClsPub.isSingle(oData2.Tables[0].Rows[i]["HRelQty"].ToString());//变动损耗率；
                    odetail.HRemark = oData2.Tables[0].Rows[i]["HRemark"].ToString().Trim();//BOM分录备注；
                    odetail.HQty = ClsPub.isDoule(oData2.Tables[0].Rows[i]["HQty"].ToString());//用量分子；
                    odetail.HProcID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HProcID"].ToString());//工序编码；
                    odetail.HCloseMan = oData2.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    odetail.HCloseType = ClsPub.isBool(oData2.Tables[0].Rows[i]["HCloseType"]);
                    odetail.HChildType = ClsPub.isStrNull(oData2.Tables[0].Rows[i]["HChildType"]);
                    odetail.HSourceInterID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    odetail.HSourceEntryID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    odetail.HSourceBillType = oData2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    odetail.HSourceBillNo = oData2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    odetail.HRelationQty = ClsPub.isDoule(oData2.Tables[0].Rows[i]["HRelationQty"].ToString());
                    odetail.HRelationMoney = ClsPub.isDoule(oData2.Tables[0].Rows[i]["HRelationMoney"].ToString());
                    DetailColl.Add(odetail);
                }
                // This is reached even when the bill has no entries; DetailColl is then empty and
                // the result is still true.
                sReturn = "显示单据成功！";
                return true;
            }
            catch(Exception  ex)
            {
                sReturn = ex.Message;
                throw ex ;
            }
        }

        //获取生产BOM单号；
        /// <summary>
        /// 获取生产BOM单号
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public bool   GetICBomBillNo  (long lngBillKey  )
        {
            // Returns false when no header row matches and true otherwise, changing nothing but
            // omodel.HBillNo; exceptions are rethrown without any message output.
            try
            {
                DataSet oData = oCn.RunProcReturn("Select * from Gy_ICBomBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_ICBomBillMain");
                if (oData.Tables[0].Rows.Count == 0)
                {                    
                    return false ;
                }
                omodel.HBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillNo"]);
                
                return true;
            }
            catch(Exception  ex)
            {
                throw ex ;
            }
        }


  }
}
