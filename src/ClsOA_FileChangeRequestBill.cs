/*
 * Loads a file change request from OA_FileChangeRequestBillMain and its detail rows from
 * OA_FileChangeRequestBillSub into the public omodel and DetailColl fields, and records a check on
 * a bill. The constructor fills the table names, report title and bill type codes held in fields
 * inherited from ClsXt_BaseBill. ShowBill overwrites omodel and rebuilds DetailColl, so callers
 * read those fields only after it returns true. CheckBill stamps the current user and server date
 * as checker, then hands the linked file's ID to a stored procedure. In both methods a failure
 * puts the exception message in sReturn and rethrows, so the caller gets the text and the
 * exception.
 */
using System;
using System.Collections.Generic;
using DBUtility; //加载帮助类
using System.Data;
using Pub_Class;
using Model; //调用实体类


namespace DAL
{
    /// <summary>
    /// 文件变更申请单
    /// </summary>
    public class ClsOA_FileChangeRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 单据主表实体
        /// </summary>
        public ClsOA_FileChangeRequestBillMain omodel = new ClsOA_FileChangeRequestBillMain();
        /// <summary>
        /// 单据子表实体集合
        /// </summary>
        public List<ClsOA_FileChangeRequestBillSub> DetailColl = new List<ClsOA_FileChangeRequestBillSub>();

        public ClsOA_FileChangeRequestBill()
        {
            //库的字段名称
            MvarItemKeySub = "OA_FileChangeRequestBillSub";
            // Only the first detail table is named; the second to fourth detail table names are
            // left blank for this bill.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //***以上为使用公共类时必须加载的参数***//
            MvarItemKey = "OA_FileChangeRequestBillMain";  //单据的数据库的名称
            MvarReportTitle = "文件变更申请单";   //用户中心显示的单据名称
            // BillType and HBillSubType carry the same code here.
            BillType = "4520";
            HBillSubType = "4520";       //单据类型
            //***以上为公共页面必须要加的参数，如果不添加公共页面的参数就不会显示数据***//
        }
        ~ClsOA_FileChangeRequestBill()
        {
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
        }

        #region 重写ShowBill方法
        /// <summary>
        /// 重写显示方法
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //主表数据
                DataSet oDataSet = oCn.RunProcReturn("Select * from OA_FileChangeRequestBillMain Where HInterID=" + lngBillKey.ToString(), "OA_FileChangeRequestBillMain");

                // On a missing header the method returns false before touching omodel or
                // DetailColl, so both keep whatever an earlier call left in them.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Every header value comes from the first row of the result, read by HInterID.
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                // Text columns are read with ToString().Trim(), so padding stored by the database
                // is stripped before it reaches the model.
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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
                // HCloseType is the one boolean on the header and goes through isBool rather than
                // a string read.
                omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //主表自定义字段信息
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HUse = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HUse"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                // HFileInterID links the request to a file record; CheckBill receives this ID as a
                // separate argument rather than reading it from omodel.
                omodel.HFileInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HFileInterID"]);
                omodel.HChangeType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HChangeType"]);
                //子表数据
                DataSet oDataSetDetail = oCn.RunProcReturn("Select * from OA_FileChangeRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OA_FileChangeRequestBillSub");

                // Clearing first keeps rows from an earlier ShowBill on the same object from
                // piling up with the new ones.
                DetailColl.Clear();
                for (int i = 0; i < oDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    ClsOA_FileChangeRequestBillSub oModelDetail = new ClsOA_FileChangeRequestBillSub();
                    oModelDetail.HInterID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HInterID"]);
                    oModelDetail.HEntryID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HEntryID"]);
                    oModelDetail.HSourceInterID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelDetail.HSourceEntryID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelDetail.HSourceBillType = oDataSetDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelDetail.HSourceBillNo = oDataSetDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelDetail.HRelationQty = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HRelationQty"]);
                    oModelDetail.HRelationMoney = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelDetail.HCloseMan = ClsPub.isStrNull(oDataSetDetail.Tables[0].Rows[i]["HCloseMan"]);
                    oModelDetail.HCloseType = ClsPub.isBool(oDataSetDetail.Tables[0].Rows[i]["HCloseType"]);
                    oModelDetail.HEntryCloseDate = ClsPub.isDate(oDataSetDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelDetail.HRemark = oDataSetDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //子表自定义字段
                    oModelDetail.HMaterID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HMaterID"]);
                    oModelDetail.HUnitID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HUnitID"]);
                    oModelDetail.HQty = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HQty"]);                    
                    oModelDetail.HDate = ClsPub.isDate(oDataSetDetail.Tables[0].Rows[i]["HDate"]); 
                    // Each detail row carries its own sales order reference: interior ID, entry ID
                    // and bill number.
                    oModelDetail.HSeOrderInterID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oModelDetail.HSeOrderEntryID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oModelDetail.HSeOrderBillNo = ClsPub.isStrNull(oDataSetDetail.Tables[0].Rows[i]["HSeOrderBillNo"]);
                 
                    DetailColl.Add(oModelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                // The message is kept in sReturn and the same exception is thrown on, so callers
                // see both.
                throw error;
            }
        }
        #endregion

        /// <summary>
        /// Needs both the bill key and the file's interior ID, because the header update and the
        /// procedure call each use one of them.
        /// </summary>
        public bool CheckBill(long lngBillKey, long HFileInterID, ref string sReturn)
        {
            try
            {
                string strUserName = ClsPub.CurUserName;
                // The date comes from ClsPub.GetServerDate rather than the local clock, so every
                // client stamps the same source's date.
                string dtpDate = ClsPub.GetServerDate(-1);
                // Single quotes in the user name and date are doubled and null becomes an empty
                // string, so the values stay inside their SQL string literals.
                oCn.RunProc(" Update OA_FileChangeRequestBillMain set HChecker='" + (strUserName ?? "").Replace("'", "''") + "',HCheckDate='" + (dtpDate ?? "").Replace("'", "''") + "' Where HInterID=" + lngBillKey.ToString());
                // Runs only after the header update has gone through; the file ID is passed as a
                // bare numeric argument.
                oCn.RunProc("exec h_p_OA_FileBill_Del " + HFileInterID.ToString()+"");
                sReturn = "";

                // Success leaves sReturn empty, so callers get no message text on this path.
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }
        }

    }
}
