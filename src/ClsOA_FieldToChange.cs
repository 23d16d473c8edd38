/*
 * Loads one field mapping record and its detail rows from the database into memory for the base
 * bill class. The constructor fixes the main and detail table names and the bill type codes.
 * ShowBill then fills omodel from the main row and DetailColl from the detail rows, in that order.
 * A failed lookup of the main row returns before the detail list is touched, so DetailColl may
 * still hold an earlier record's rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    //1.子类继承DBUtility.ClsXt_BaseBill
    //2.继承时带入公共的主表和子表

    public class ClsOA_FieldToChange : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        ///字段对应关系---主表
        /// </summary>
        public ClsOA_FieldToChangeMain omodel = new ClsOA_FieldToChangeMain();


        /// <summary>
        ///字段对应关系---子表
        /// </summary>
        public List<ClsOA_FieldToChangeSub> DetailColl = new List<ClsOA_FieldToChangeSub>();

        /// <summary>
        /// MvarItemKey and MvarItemKeySub must match the tables queried in ShowBill. The unused
        /// extra detail slots are set to empty strings.
        /// </summary>
        public ClsOA_FieldToChange()
        {
            //单据名称
            this.MvarItemKeySub = "OA_FieldToChangeSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "OA_FieldToChangeMain";
            this.MvarReportTitle = "字段对应表";
            BillType = "4527";
            this.HBillSubType = "4527";
        }
        ~ClsOA_FieldToChange()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns true and a success message after loading, or false and a not-found message when
        /// the key has no main row. Exceptions are rethrown with their message already written to
        /// sReturn.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet;
                // For lngBillKey 7 this runs Select * from OA_FieldToChangeMain Where HItemID=7.
                // Any matching rows beyond the first are ignored.
                oDataSet = this.oCn.RunProcReturn("Select * from OA_FieldToChangeMain Where HItemID=" + lngBillKey.ToString(), "OA_FieldToChangeMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HItemID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HItemID"]);
                omodel.HStopflag = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillName"]);
                // HText through HShowFieldName are copied as strings straight from the row, with
                // no further validation.
                omodel.HText = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HText"]);
                omodel.HTableName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HTableName"]);
                omodel.HType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HType"]);
                omodel.HFieldName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HFieldName"]);
                omodel.HBaseTable = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBaseTable"]);
                omodel.HShowFieldName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HShowFieldName"]);
                DataSet oDataSet2;
                // The detail query matches HInterID against the same key used for the main
                // HItemID, so both tables are read for one record.
                oDataSet2 = this.oCn.RunProcReturn("Select * from OA_FieldToChangeSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OA_FieldToChangeSub");
                DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    ClsOA_FieldToChangeSub oSub = new ClsOA_FieldToChangeSub();
                    oSub.HInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                    // ToString().Trim() turns a database null into an empty string and strips
                    // surrounding spaces.
                    oSub.HSourceBillType = oDataSet2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = oDataSet2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = oDataSet2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailColl.Add(oSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
