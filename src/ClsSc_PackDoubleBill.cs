/*
 * Loads and saves a bill stored as one master row plus detail rows that share an HInterID, using
 * the oCn connection inherited from ClsXt_BaseBill. The constructor fixes the two table names and
 * the bill type codes that the other methods splice into SQL text. ShowBill fills the public
 * omodel and DetailColl fields from the database. AddBill_PDA takes a master object as a parameter
 * and, in one transaction, flags the existing detail rows and then inserts the master row.
 * GetInfoByID_View and IsBarCode are read-only lookups on the detail data, returning a DataSet or
 * a yes/no answer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// Each instance holds one loaded bill at a time; a second ShowBill call overwrites the omodel
    /// fields and replaces the contents of DetailColl.
    /// </summary>
    public class ClsSc_PackDoubleBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header filled by ShowBill; AddBill_PDA never reads this field, because its parameter of
        /// the same name hides it.
        /// </summary>
        public ClsSc_PackDoubleBillMain omodel = new ClsSc_PackDoubleBillMain();
        /// <summary>
        /// Holds the detail lines in HEntryID order after a successful ShowBill, and is left as it
        /// was when the master row is not found.
        /// </summary>
        public List<ClsSc_PackDoubleBillSub> DetailColl = new List<ClsSc_PackDoubleBillSub>();
        public ClsSc_PackDoubleBill()
        {
            // MvarItemKeySub and MvarItemKey are concatenated directly into the SELECT and INSERT
            // text below, so they have to stay plain table names.
            MvarItemKeySub = "Sc_PackDoubleBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_PackDoubleBillMain";
            MvarReportTitle = "生产分包单";

            // These two codes are written literally into the HBillType and HBillSubType columns by
            // AddBill_PDA; the values on the model are not used there.
            BillType = "3785";//单据类型
            HBillSubType = "3785";		//单据子类型ID
        }
        ~ClsSc_PackDoubleBill()
        {
            // Only drops the reference to the detail list; nothing here touches the connection.
            DetailColl = null;
        }

        //SQL 文本转义
        private static string SqlText(string sValue)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
            // a'b becomes a''b; a null value is written as an empty string, not as NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //根据单据编号读取单据数据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //Read Master

                DataSet oDataSet = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // Only the first master row is used. With no row the method returns false before
                // the detail query runs, so omodel and DetailColl keep whatever bill was loaded
                // before.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {

                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    //Binding Bill Data
                    omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                    omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                    omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                    omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                    omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                    omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                    // The audit dates from HBackDate onward are kept as trimmed strings, so a NULL
                    // column gives an empty string (DBNull.ToString() is empty) rather than a
                    // date; HDate alone goes through ClsPub.isDate.
                    omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                    omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                    omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                    omodel.HICMOInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HICMOInterID"]);
                   
                    omodel.HICMOBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HICMOBillNo"]);
                    omodel.HBarCode_Pack = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBarCode_Pack"]);
                    omodel.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HUnitID"]);
                    omodel.HBarCode_PackNew = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBarCode_PackNew"]);
                    omodel.HUseFlag = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HUseFlag"]);

                
                }

                // Detail rows are fetched in a second query with the same key, and the HEntryID
                // sort sets the order of DetailColl.
                DataSet oDataSet1 = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", MvarItemKeySub);


                // Clearing only after the master row is found means a failed lookup never empties
                // the list, while a found bill with no detail rows leaves it empty.
                DetailColl.Clear();
                for (int i = 0; i < oDataSet1.Tables[0].Rows.Count; i++)
                {

                    ClsSc_PackDoubleBillSub omodelSub = new ClsSc_PackDoubleBillSub();
                    omodelSub.HInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = oDataSet1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = oDataSet1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(oDataSet1.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(oDataSet1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(oDataSet1.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[i]["HEntryCloseDate"]);
                   
                    omodelSub.HRemark = oDataSet1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HUnitID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HUnitID"]);
            
                    omodelSub.HQty = ClsPub.isDoule(oDataSet1.Tables[0].Rows[i]["HQty"]);
              
                    omodelSub.HSourceID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HSourceID"]);
                    omodelSub.HEquipID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HEquipID"]);
                    omodelSub.HGroupID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HGroupID"]);
                    omodelSub.HWorkerID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HWorkerID"]);
                    omodelSub.HScanDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[i]["HScanDate"]);

                    omodelSub.HBarCode = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HBarCode"]);
                    omodelSub.HBarCode_Pack = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HBarCode_Pack"]);
                    // For this bill type HBarCode_PackNew is carried both on the master and on
                    // each detail line.
                    omodelSub.HBarCode_PackNew = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HBarCode_PackNew"]);


                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored before the rethrow, so a caller that catches the exception
                // can still read sReturn; this path never returns false.
                sReturn = e.Message;
                throw e;
            }
        }


    
        //新增单据,保存对象
        public bool AddBill_PDA(ClsSc_PackDoubleBillMain omodel, ref string sReturn)
        {
            try
            {
                // Both statements share one transaction, so if the insert fails the HStatus update
                // is rolled back with it.
                oCn.BeginTran();

                // This method writes no detail rows. It only flags rows already stored under this
                // HInterID, and zero matching rows is not an error.
                oCn.RunProc("update Sc_PackDoubleBillSub set HStatus=1 where HInterID=" + omodel.HInterID.ToString() );
                string sSql = "";
                sSql = sSql + "Insert Into " + MvarItemKey + "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HICMOInterID,HICMOBillNo,HBarCode_Pack,HBarCode_PackNew,HMaterID,HUnitID) ";
                // HDate and HMakeDate both take the server's getdate() and ignore any date on the
                // model. Numbers go in unquoted through ToString and text goes through SqlText.
                // For example, HInterID 1001 and HBillNo x'1 produce ...,1001,'x''1',getdate(),...
                sSql = sSql + "  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate()," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',getdate()," + omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "','" + SqlText(omodel.HBarCode_Pack) + "','" + SqlText(omodel.HBarCode_PackNew) + "'," + omodel.HMaterID.ToString() + "," + omodel.HUnitID.ToString() + ") ";
                oCn.RunProc(sSql);




                // sReturn is set before Commit; if Commit throws, the catch replaces it with the
                // error text and rolls back.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        //根据单据编号读取单据数据,返回视图
        public DataSet GetInfoByID_View(long HInterID, string sWhere)
        {
            try
            {
                //Read Master

                DataSet oDataSet = oCn.RunProcReturn("Select * from h_v_Sc_PackDoubleBillSub Where HInterID=" + HInterID.ToString() + " " + sWhere, "h_v_Sc_PackDoubleBillSub", ref ClsPub.sExeReturnInfo);
                // When nothing matches this returns null, not an empty DataSet, so callers must
                // check for null before reading Tables[0].
                if (oDataSet.Tables[0].Rows.Count == 0)
                    return null;
                else
                    return oDataSet;

            }
            catch (Exception e)
            {
                throw e;
            }
        }


        //判断是否存在这个条码
        public bool IsBarCode(string sBarCode,long HInterID)
        {
            try
            {
                // The search covers only the detail rows of the given HInterID; the same barcode
                // on another bill is not found.
                DataSet oDataSet = oCn.RunProcReturn("Select * from Sc_PackDoubleBillSub Where HInterID=" + HInterID.ToString() + " and HBarCode='" + SqlText(sBarCode) + "'", "Sc_PackDoubleBillSub", ref ClsPub.sExeReturnInfo);
                // True means no detail row of this bill carries the barcode yet; false means one
                // or more do.
                if (oDataSet.Tables[0].Rows.Count == 0)
                    return true;
                else
                    return false;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

}
