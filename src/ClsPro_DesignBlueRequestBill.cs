/*
 * Reads and writes design-drawing request bills (设计图纸申请单) in the Pro_DesignBlueRequestBillMain
 * table through the base bill class's connection oCn. The omodel header is the shared state:
 * callers fill it before AddBill or ModifyBill, which build SQL text from its fields, and ShowBill
 * overwrites it from the stored row. AddBill and ModifyBill run their statements in a transaction
 * on oCn. The transaction is committed on success; on any exception it is rolled back, the message
 * goes into sReturn, and the exception is rethrown.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;
using System.Collections.Generic;

namespace DAL
{
    /// <summary>
    /// 设计图纸申请单
    /// </summary>
    public class ClsPro_DesignBlueRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill being edited or shown. AddBill and ModifyBill take every value they
        /// write from here, and ShowBill copies the stored row back into it, so one instance
        /// carries one bill at a time.
        /// </summary>
        public Model.ClsPro_DesignBlueRequestBillMain omodel = new Model.ClsPro_DesignBlueRequestBillMain();
        /// <summary>
        /// Holds detail rows typed to ClsPro_DesignBlueRequestBillSub, alongside the header kept in
        /// omodel.
        /// </summary>
        public List<Model.ClsPro_DesignBlueRequestBillSub> DetailColl = new List<Model.ClsPro_DesignBlueRequestBillSub>();


        public ClsPro_DesignBlueRequestBill()
        {
            // Table names are handed to the base class: MvarItemKey is the header table that the
            // methods here query, and MvarItemKeySub is the detail table. The three further detail
            // keys stay empty.
            MvarItemKeySub = "Pro_DesignBlueRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pro_DesignBlueRequestBillMain";

            MvarReportTitle = "设计图纸申请单";

            // The bill type code is written to the HBillType column by AddBill and is passed to
            // ClsPub.CreateBillID when a new internal ID is made.
            BillType = "4730";//单据类型

        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list. It runs when the garbage
        /// collector finalizes the object, not at any point the bill methods control.
        /// </summary>
        ~ClsPro_DesignBlueRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Turns a value into SQL string-literal text by doubling each single quote, so it's
        /// becomes it''s inside the quotes the callers add. A null value yields an empty string,
        /// which the callers then write as ''.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 单据修改
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回执行信息</param>
        /// <returns>失败/成功</returns>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The header update and the DeleteRelation call share this transaction, so a
                // failure in either one rolls back both through the catch block.
                oCn.BeginTran();


                // Rewrites the editable header columns of the row whose HInterID equals
                // lngBillKey. HBillNo, HMaker and HMakeDate are not in the SET list and keep their
                // stored values. Dates are sent as ToShortDateString text, which follows the
                // current culture, while the ID, year and period fields go in unquoted as numbers.
                oCn.RunProc("UpDate Pro_DesignBlueRequestBillMain set "
                                 + "   HDate = '" + omodel.HDate.ToShortDateString() + "'"
                                 + ",HDeptID =" + omodel.HDeptID.ToString()
                                 + ",HDeptNumber ='" + SqlText(omodel.HDeptNumber) + "'"
                                 + ",HTestDate = '" + omodel.HTestDate.ToShortDateString() + "'"
                                 + ",HCusID =" + omodel.HCusID.ToString()
                                 + ",HCusNumber ='" + SqlText(omodel.HCusNumber) + "'"
                                 + ",HLinkManID =" + omodel.HLinkManID.ToString()
                                 + ",HLinkPhone ='" + SqlText(omodel.HLinkPhone) + "'"
                                 + ",HAddress = '" + SqlText(omodel.HAddress) + "'"
                                 + ",HEmpID =" + omodel.HEmpID.ToString()
                                 + ",HEmpNumber ='" + SqlText(omodel.HEmpNumber) + "'"
                                 + ",HDesignNote = '" + SqlText(omodel.HDesignNote) + "'"
                                 + ",HRemark='" + SqlText(omodel.HRemark) + "'"
                                 + ",HYear=" + omodel.HYear.ToString()
                                 + ",HPeriod=" + omodel.HPeriod.ToString()
                                 + ",HUpDater='" + SqlText(omodel.HUpDater) + "'"
                                 + ",HUpDateDate='" + SqlText(omodel.HUpDateDate) + "'"
                                 + " where HInterID=" + lngBillKey.ToString());

                // Called with the same key after the update and before Commit. If it returns
                // normally, whatever it put in sReturn is replaced by the success message below.
                DeleteRelation(ref sReturn, lngBillKey);
                

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception error)
            {
                // On failure sReturn gets the exception text and the transaction is rolled back.
                // The exception is still rethrown, so callers see an exception rather than a false
                // return.
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }
        }

        /// <summary>
        /// 单据新增，ID需要外部生成
        /// </summary>
        /// <param name="sReturn">返回执行信息</param>
        /// <returns>失败/成功</returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // A new HInterID is obtained from ClsPub.CreateBillID for this bill type before
                // BeginTran, so that call lies outside the transaction the catch block rolls back.
                // Any HInterID already in omodel is overwritten.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // Inserts one header row. HBillType comes from BillType, HMaker from
                // ClsPub.CurUserName and HMakeDate from the server's getdate(); all other columns
                // come from omodel. HBillNo is used as given, and text fields pass through SqlText
                // before being quoted.
                oCn.RunProc("Insert Into Pro_DesignBlueRequestBillMain "
                            + "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HDeptID,HDeptNumber,HTestDate,HCusID,HCusNumber,HLinkManID,HLinkPhone,HAddress,HEmpID,HEmpNumber,HDesignNote,HExplanation,HInnerBillNo"
                            + ",HRemark)"
                            + "  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo)
                             + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'"
                             + SqlText(ClsPub.CurUserName) + "',getdate(),"
                            + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HDeptNumber) + "','" + omodel.HTestDate.ToShortDateString() + "'," + omodel.HCusID.ToString() + ",'" + SqlText(omodel.HCusNumber) + "',"
                            + omodel.HLinkManID.ToString() + ",'" + SqlText(omodel.HLinkPhone) + "','" + SqlText(omodel.HAddress) + "'," + omodel.HEmpID.ToString() + ",'" + SqlText(omodel.HEmpNumber) + "','"
                            + SqlText(omodel.HDesignNote) + "','" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo)
                            + "','" + SqlText(omodel.HRemark) + "') ");

                
                sReturn = "新增单据成功！";

                oCn.Commit();
                return true;
            }
            catch (System.Exception error)
            {
                // Failure handling is the same as in ModifyBill: the message goes into sReturn,
                // the transaction is rolled back, and the exception is rethrown.
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回执行信息</param>
        /// <returns>失败/成功</returns>
        public override  bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // Only the first table of the returned DataSet is read, and only its first row, so
                // HInterID is relied on to match at most one header.
                DataSet DS = oCn.RunProcReturn("Select * from Pro_DesignBlueRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Pro_DesignBlueRequestBillMain");
                // When no row matches, the method returns false before touching omodel, so omodel
                // keeps whatever an earlier call left in it.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Fields are copied one by one into the existing omodel object rather than into a
                // new instance.
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HTestDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HTestDate"]);
                omodel.HCusID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HLinkManID = ClsPub.isLong(DS.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HLinkPhone = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HAddress = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HAddress"]);
                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HDesignNote = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDesignNote"]);
                // From here on the audit columns use ToString().Trim() instead of the ClsPub
                // converters. A database NULL becomes an empty string, because DBNull.ToString()
                // returns one.
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                sReturn = "显示单据成功！";

                return true;

            }
            catch (System.Exception error)
            {
                // No transaction is opened here, so failure handling only records the message and
                // rethrows. omodel may be left partly overwritten if a later column read fails.
                sReturn = error.Message;
                throw error;

            }

        }
    }


}
