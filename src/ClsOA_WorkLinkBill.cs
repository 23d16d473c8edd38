/*
 * Loads a work contact bill from OA_WorkLinkBillMain and its detail rows from OA_WorkLinkBillSub
 * into the public omodel and DetailColl fields. After a successful load it records that the
 * current user has read the bill. The constructor fills the table names, title and bill type codes
 * held in fields inherited from ClsXt_BaseBill, naming two detail tables, and DetailColl2 is
 * declared for the second. ShowBill calls isRead only after both tables are loaded. Failures set
 * sReturn where the method has one and are rethrown.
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
    /// 工作联系单
    /// </summary>
    public class ClsOA_WorkLinkBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 单据主表实体
        /// </summary>
        public ClsOA_WorkLinkBillMain omodel = new ClsOA_WorkLinkBillMain();
        /// <summary>
        /// 单据子表实体集合
        /// </summary>
        public List<ClsOA_WorkLinkBillSub> DetailColl = new List<ClsOA_WorkLinkBillSub>();
        /// <summary>
        /// 发送情况 库名称:OA_WorkLinkBillSub2
        /// </summary>
        public List<ClsOA_WorkLinkBillSub2> DetailColl2 = new List<ClsOA_WorkLinkBillSub2>();

        public ClsOA_WorkLinkBill()
        {
            //库的字段名称
            MvarItemKeySub = "OA_WorkLinkBillSub";
            // A second detail table is named for this bill, matching the DetailColl2 field.
            MvarItemKeySub2 = "OA_WorkLinkBillSub2";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //***以上为使用公共类时必须加载的参数***//
            MvarItemKey = "OA_WorkLinkBillMain";  //单据的数据库的名称
            MvarReportTitle = "工作联系单";   //用户中心显示的单据名称
            // BillType and HBillSubType carry the same code here.
            BillType = "4501";
            HBillSubType = "4501";       //单据类型
            //***以上为公共页面必须要加的参数，如果不添加公共页面的参数就不会显示数据***//
        }
        ~ClsOA_WorkLinkBill()
        {
            // Only DetailColl is released here; DetailColl2 keeps its reference.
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
                DataSet oDataSet = oCn.RunProcReturn("Select * from OA_WorkLinkBillMain Where HInterID=" + lngBillKey.ToString(), "OA_WorkLinkBillMain");

                // On a missing header the method returns false before any field is set, and the
                // read mark is not written.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Every header value comes from the first row of the result, read by HInterID.
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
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
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //主表自定义字段信息
                omodel.HDescription = oDataSet.Tables[0].Rows[0]["HDescription"].ToString().Trim();
                omodel.HContext = oDataSet.Tables[0].Rows[0]["HContext"].ToString().Trim();
                // HDeptID is converted from the column's string form, unlike the other ID columns,
                // which pass the raw value to isLong.
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"].ToString());
                // Sender, receiver, copy and forward recipients are read as plain trimmed strings,
                // not as IDs.
                omodel.HSendMan = oDataSet.Tables[0].Rows[0]["HSendMan"].ToString().Trim();
                omodel.HReceiveMan = oDataSet.Tables[0].Rows[0]["HReceiveMan"].ToString().Trim();
                omodel.HCopyMan = oDataSet.Tables[0].Rows[0]["HCopyMan"].ToString().Trim();
                omodel.HHasten = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HHasten"]);
                omodel.HLevel = oDataSet.Tables[0].Rows[0]["HLevel"].ToString().Trim();
                omodel.HReTransmitMan = oDataSet.Tables[0].Rows[0]["HReTransmitMan"].ToString().Trim();
                omodel.HSendType = oDataSet.Tables[0].Rows[0]["HSendType"].ToString().Trim();
                omodel.HEvaluateStatusID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEvaluateStatusID"]);
                // HCommDate goes through isDate, while the common date columns above are kept as
                // trimmed strings.
                omodel.HCommDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HCommDate"]);
                //子表数据
                DataSet oDataSetDetail = oCn.RunProcReturn("Select * from OA_WorkLinkBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OA_WorkLinkBillSub");

                // Clearing first keeps rows from an earlier ShowBill on the same object from
                // piling up with the new ones.
                DetailColl.Clear();
                for (int i = 0; i < oDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    ClsOA_WorkLinkBillSub oModelDetail = new ClsOA_WorkLinkBillSub();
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
                    oModelDetail.HSendStatus = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSendStatus"]);
                    oModelDetail.HSendMan = ClsPub.isStrNull(oDataSetDetail.Tables[0].Rows[i]["HSendMan"]);
                    oModelDetail.HDescription = ClsPub.isStrNull(oDataSetDetail.Tables[0].Rows[i]["HDescription"]);
                    oModelDetail.HDate = ClsPub.isDate(oDataSetDetail.Tables[0].Rows[i]["HDate"]);

                    DetailColl.Add(oModelDetail);
                }

                //更新读取状态
                isRead(lngBillKey);
                // A failure in isRead is caught below, so ShowBill rethrows even though omodel and
                // DetailColl are already filled.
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
        /// Public, so it can also be called without a full ShowBill load.
        /// </summary>
        public void isRead(long lngBillKey)
        {
            try
            {
                // Passes the bill key and the current user name to the read procedure; the
                // returned DataSet is not kept, and single quotes in the name are doubled to keep
                // it inside its SQL literal.
                oCn.RunProcReturn("exec h_p_OA_WorkLinkBill_Read " + lngBillKey.ToString() + ",'" + (ClsPub.CurUserName ?? "").Replace("'", "''") + "'", "gy_czygl");
            }
            catch (Exception error)
            {
                // No sReturn exists here, so the exception alone carries the error to ShowBill or
                // any other caller.
                throw error;
            }
        }

    }
}
