/*
 * Loads a temporary room check-out bill from the database into memory. The header comes from
 * OF_EmpTempRoomQuitBillMain and the detail rows from OF_EmpTempRoomQuitBillSub, joined by
 * HInterID. The constructor sets the inherited main and sub table keys, report title and bill type
 * codes. ShowBill then fills the public omodel and DetailColl that callers read afterwards. Each
 * call replaces the header values and the list contents, so the object represents only the last
 * bill loaded.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;

using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 临时入住申请表
    /// </summary>
    public class ClsOF_EmpTempRoomRequestBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model for the loaded request. This one instance is reused, and each ShowBill call
        /// overwrites its fields.
        /// </summary>
        public Model.ClsOF_EmpTempRoomRequestBillMain omodel = new Model.ClsOF_EmpTempRoomRequestBillMain();

        /// <summary>
        /// Detail lines of the loaded request, sorted by HEntryID and rebuilt on every ShowBill
        /// call.
        /// </summary>
        public List<Model.ClsOF_EmpTempRoomRequestBillSub> DetailColl = new List<Model.ClsOF_EmpTempRoomRequestBillSub>();

        public ClsOF_EmpTempRoomRequestBill()
        {

            // This bill has a single detail table, so the three additional sub-table keys stay
            // empty.
            MvarItemKeySub = "OF_EmpTempRoomRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OF_EmpTempRoomRequestBillMain";
            MvarReportTitle = "临时入住申请表";

            // The same code, 7815, is used for both BillType and HBillSubType.
            BillType = "7815";
            HBillSubType = "7815";
        }

        ~ClsOF_EmpTempRoomRequestBill()
        {
            // Releases the detail list reference when the object is finalized.
            DetailColl = null;
        }

        /// <summary>
        /// Looks up the request whose HInterID equals lngBillKey. It returns false with a not-found
        /// message when the header query yields no rows, and true after loading. Exceptions set
        /// sReturn to their message and are then rethrown to the caller.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //显示主表内容
                DataSet MyDataSet = oCn.RunProcReturn("Select * from OF_EmpTempRoomRequestBillMain Where HInterID=" + lngBillKey.ToString(), "OF_EmpTempRoomRequestBillMain");
                // Only row zero is read. A missing header returns before the detail query, so the
                // models still hold data from any earlier load.
                if (MyDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // ClsPub helpers convert the numeric, date and boolean columns. Plain text and the
                // audit date columns such as HCheckDate and HUpDateDate are stored as trimmed
                // strings.
                omodel.HYear = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MyDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MyDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MyDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MyDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MyDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MyDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MyDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MyDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MyDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HManagerID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HKeepID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HKeepID"]);
                // The request header carries HDeptID and HEmpID, which the check-out header does
                // not read.
                omodel.HDeptID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HRequestNote = MyDataSet.Tables[0].Rows[0]["HRequestNote"].ToString().Trim();
                omodel.HMainSourceBillType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HMainSourceBillNo"]);

                //显示子表内容
                DataSet sDataSet = oCn.RunProcReturn("Select * from OF_EmpTempRoomRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_EmpTempRoomRequestBillSub");
                // Emptying the list before the loop prevents lines of a previous bill from mixing
                // in. With no detail rows the list stays empty, and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < sDataSet.Tables[0].Rows.Count; i++)
                {
                    // A new model object per detail row keeps list entries independent of one
                    // another.
                    Model.ClsOF_EmpTempRoomRequestBillSub m = new Model.ClsOF_EmpTempRoomRequestBillSub();
                    m.HInterID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HInterID"]);
                    m.HEntryID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HEntryID"]);
                    m.HSourceInterID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HSourceInterID"]);
                    m.HSourceEntryID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    m.HSourceBillType = sDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    m.HSourceBillNo = sDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    m.HRelationQty = ClsPub.isDoule(sDataSet.Tables[0].Rows[i]["HRelationQty"]);
                    m.HRelationMoney = ClsPub.isDoule(sDataSet.Tables[0].Rows[i]["HRelationMoney"]);
                    m.HCloseMan = ClsPub.isStrNull(sDataSet.Tables[0].Rows[i]["HCloseMan"]);
                    m.HCloseType = ClsPub.isBool(sDataSet.Tables[0].Rows[i]["HCloseType"]);
                    m.HEntryCloseDate = ClsPub.isDate(sDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    m.HRemark = sDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Each detail line carries its own building, dorm and house type IDs, but no
                    // department ID.
                    m.HBuildingID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HBuildingID"]);
                    m.HDormID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HDormID"]);
                    m.HHouseTypeID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HHouseTypeID"]);
                    m.HEmpName = sDataSet.Tables[0].Rows[i]["HEmpName"].ToString().Trim();
                    m.HCompName = sDataSet.Tables[0].Rows[i]["HCompName"].ToString().Trim();
                    m.HLinkPhone = sDataSet.Tables[0].Rows[i]["HLinkPhone"].ToString().Trim();
                    DetailColl.Add(m);
                }

                // Success is reported once the header is loaded, regardless of how many detail
                // lines were found.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is set before the rethrow, so the message is available to a caller that
                // handles the exception.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
