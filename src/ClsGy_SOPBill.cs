/*
 * Loads one bill of type 3305 into memory: ShowBill reads the Gy_SOPBillMain header for an
 * HInterID into omodel and its Gy_SOPBillSub entries into DetailColl. The class is partial, and
 * the routing helpers in its other part use the same oCn connection.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using Pub_Class;
namespace DAL
{
    public partial class ClsGy_SOPBill:DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// One header object is reused across ShowBill calls, so each successful load overwrites
        /// its fields instead of creating a new model.
        /// </summary>
        public ClsGy_SOPBillMain omodel = new ClsGy_SOPBillMain();

        public List<ClsGy_SOPBillSub> DetailColl = new List<ClsGy_SOPBillSub>();
        public ClsGy_SOPBill()
        {
            // The detail table name goes in MvarItemKeySub, and the second to fourth detail keys
            // are left empty because only one detail table is used.
            MvarItemKeySub ="Gy_SOPBillSub";
            MvarItemKeySub2 ="";
            MvarItemKeySub3 ="";
            MvarItemKeySub4 ="";
            MvarItemKey = "Gy_SOPBillMain";
            MvarReportTitle = "作业指导书";
            BillType = "3305";
            
        }
        ~ClsGy_SOPBill()
        {
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
        }
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs = oCn.RunProcReturn("Select * from Gy_SOPBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_SOPBillMain");
                // On a missing bill, omodel and DetailColl keep whatever an earlier call loaded.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Audit columns below are kept as trimmed text; a DBNull value's ToString gives an
                // empty string.
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HName = oDs.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Convert.ToDateTime throws a FormatException on empty text, so a null HDate sends
                // control to the catch block, whereas HUseDate below goes through ClsPub.isDate.
                omodel.HDate = Convert.ToDateTime(oDs.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The two flag columns are read with ClsPub.GridToBool rather than isBool.
                omodel.HUseFlag = ClsPub.GridToBool(oDs.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HStandard = ClsPub.GridToBool(oDs.Tables[0].Rows[0]["HStandard"]);
                omodel.HMaterNumber = oDs.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitNumber = oDs.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HMaterTypeID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HMaterTypeID"].ToString());
                omodel.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HMaterID"].ToString());
                omodel.HUnitID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HUnitID"].ToString());
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate  = oDs.Tables[0].Rows[0]["HCheckDate" ].ToString().Trim();
                omodel.HChecker  = oDs.Tables[0].Rows[0]["HChecker" ].ToString().Trim();
                omodel.HCloseDate  = oDs.Tables[0].Rows[0]["HCloseDate" ].ToString().Trim();
                omodel.HCloseMan  = oDs.Tables[0].Rows[0]["HCloseMan" ].ToString().Trim();
                omodel.HDeleteDate  = oDs.Tables[0].Rows[0]["HDeleteDate" ].ToString().Trim();
                omodel.HDeleteMan  = oDs.Tables[0].Rows[0]["HDeleteMan" ].ToString().Trim();
                omodel.HUseDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HUseDate"]);
                omodel.HUseMan = oDs.Tables[0].Rows[0]["HUseMan"].ToString().Trim();

                DataSet oDs1 = new DataSet();
                // Ordering by HEntryID makes the list index order follow the entry numbers.
                oDs1 = oCn.RunProcReturn("Select * from Gy_SOPBillSub Where HInterID=" + lngBillKey.ToString() + " Order by HEntryID ", "Gy_SOPBillSub");
                DetailColl.Clear();
                for (int i = 0; i < oDs1.Tables[0].Rows.Count; i++)
                {
                    ClsGy_SOPBillSub omodel1 = new ClsGy_SOPBillSub();
                    omodel1.HInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HInterID"]);
                    omodel1.HEntryID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HEntryID"]);
                    omodel1.HProcID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HProcID"]);
                    omodel1.HCenterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HCenterID"]);
                    omodel1.HProcNo = ClsPub.isInt(oDs1.Tables[0].Rows[i]["HProcNo"]);
                    omodel1.HWorkStationID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HWorkStationID"]);
                    omodel1.HRemark   = oDs1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                  
                    DetailColl.Add(omodel1);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Because sReturn is passed by ref, the caller's variable already holds the
                // message when the rethrown exception reaches it.
                sReturn = ex.Message;
                throw ex;

            }
        }
    }
}
