/*
 * Loads one sample requirement bill into memory for display. ShowBill reads the header row of
 * Xs_SeSampleBillMain by internal ID into omodel and every matching Xs_SeSampleBillSub row into
 * DetailColl. Both fields are reused across calls and reflect the last bill loaded successfully.
 * Unlike the quotation bill, the header holds both numeric IDs and code strings for customer,
 * employee and department, plus delivery details. Database errors put their message in sReturn and
 * are rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using DBUtility;


namespace DAL
{
    //样品需求单 
    public class ClsXs_SeSampleBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded. It is refilled in place and never replaced.
        /// </summary>
        public Model.ClsXs_SeSampleBillMain omodel = new Model.ClsXs_SeSampleBillMain();
        /// <summary>
        /// Entry lines of the last bill loaded. They are cleared and refilled only after the header
        /// row is found.
        /// </summary>
        public List<Model.ClsXs_SeSampleBillSub> DetailColl = new List<Model.ClsXs_SeSampleBillSub>();

        public ClsXs_SeSampleBill()
            : base()
        {
            // MvarItemKey and MvarItemKeySub are passed to RunProcReturn with the header and line
            // queries. The other sub keys stay empty because only one line table is read.
            MvarItemKeySub = "Xs_SeSampleBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SeSampleBillMain";
            MvarReportTitle = "样品需求单";
            BillType = "1411";
        }
        ~ClsXs_SeSampleBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// When no header matches, returns false and leaves omodel and DetailColl as they were. For
        /// lngBillKey 42, both queries filter on HInterID=42: the header first, then the lines.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsMain = oCn.RunProcReturn("Select * from Xs_SeSampleBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);

                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HRemark"]);
                // Customer, employee and department each come as a numeric ID through isLong and a
                // separate code string through isStrNull.
                omodel.HCusID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HDeptNumber"]);
				
                omodel.HReceDept = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HReceDept"]);
                omodel.HReceDeptNumber = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HReceDeptNumber"]);
                // Request and consign dates are parsed with isDate, unlike the audit dates below,
                // which stay as trimmed text.
                omodel.HRequstDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HRequstDate"]);
                omodel.HConsignDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HConsignDate"]);
                omodel.HPackNeed = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HPackNeed"]);
                omodel.HLogo = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HLogo"]);
                omodel.HAddress = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HAddress"]);
                omodel.HCarryWay = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HCarryWay"]);
                omodel.HLinkManID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HLinkPhone = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HLinkPhone"]);
				
                // Audit columns use ToString and Trim, so DBNull becomes an empty string rather
                // than a default date or null.
                omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                DataSet dsSub = oCn.RunProcReturn("Select * from Xs_SeSampleBillSub Where HInterID=" + lngBillKey.ToString(), MvarItemKeySub);

                // Clearing first keeps lines of a previously shown bill out of the list. A bill
                // without lines leaves it empty.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_SeSampleBillSub oNewModelEntry = new Model.ClsXs_SeSampleBillSub();

                    oNewModelEntry.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"].ToString());
                    oNewModelEntry.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"].ToString());
                    oNewModelEntry.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);	
                    oNewModelEntry.HMaterNumber = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HMaterNumber"]);	
                    oNewModelEntry.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);	
                    oNewModelEntry.HUnitNumber = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HUnitNumber"]);	
                    oNewModelEntry.HColor = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HColor"]);	
                    oNewModelEntry.HDispose = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HDispose"]);	
                    // Quantities and the secondary unit rate go through isDoule and keep
                    // fractions, while unit and material IDs go through isLong.
                    oNewModelEntry.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);	
                    oNewModelEntry.HSecUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSecUnitID"]);	
                    oNewModelEntry.HSecUnitNumber = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSecUnitNumber"]);	
                    oNewModelEntry.HSecUnitRate = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HSecUnitRate"]);	
                    oNewModelEntry.HSecQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HSecQty"]);	
                    oNewModelEntry.HOtherQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HOtherQty"]);	
                    oNewModelEntry.HRemark = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HRemark"]);
				

                    // Source and relation fields are read as in the quotation bill: IDs through
                    // isLong, type and number as trimmed text, and relation quantity and money
                    // through isDoule.
                    oNewModelEntry.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oNewModelEntry.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oNewModelEntry.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oNewModelEntry.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oNewModelEntry.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"].ToString());
                    oNewModelEntry.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"].ToString());
                    DetailColl.Add(oNewModelEntry);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn carries the message, but the exception is rethrown, so callers see the
                // error as an exception rather than a false result.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
