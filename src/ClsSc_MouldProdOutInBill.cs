/*
 * Loads and saves one kind of stock bill, stored as a header row in Sc_MouldStockBillMain and
 * detail rows in Sc_MouldStockBillSub, through the database connection oCn inherited from the base
 * bill class. ShowBill reads a header by HInterID into the public omodel and rebuilds the public
 * DetailColl from that bill's detail rows. AddBill_PDA works the other way: it writes a header
 * built from omodel inside one transaction, after handing the detail insert to a stored procedure.
 * get_MouldProdInInfoByBarCode and Add1 are standalone lookups that touch neither shared field.
 * Callers must fill omodel before AddBill_PDA, because that method reads its ids and bill number
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Model;
using DBUtility;
using Pub_Class;
using Pub_Control;
namespace DAL
{
    /// <summary>
    /// Inherits the connection oCn, the table-key fields and BillType from ClsXt_BaseBill, and
    /// overrides its ShowBill.
    /// </summary>
    public class ClsSc_MouldProdOutInBill : DBUtility.ClsXt_BaseBill
    {   /// 主表model 定义成Public方便访问
        /// <summary>
        /// ShowBill overwrites this header field by field. AddBill_PDA reads its HInterID, HBillNo,
        /// HDeptID, HKeeperID, HManagerID and HBillerID when building the insert.
        /// </summary>
        public Model.ClsSc_MouldStockBillMain omodel = new Model.ClsSc_MouldStockBillMain();

        /// 分录Coll 定义成Public方便访问
        public List<Model.ClsSc_MouldStockBillSub> DetailColl = new List<Model.ClsSc_MouldStockBillSub>();
        /// <summary>
        /// 初始化报表单据，定义明细表、主表、报表title
        /// </summary>
        public ClsSc_MouldProdOutInBill()
        {
            // Only the first detail key names a table; the second to fourth detail keys are left
            // empty, so this bill has a single detail table.
            this.MvarItemKeySub = "Sc_MouldStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_MouldStockBillMain";
            this.MvarReportTitle = "模具改制领用单";
            //单据类型
            this.BillType = "3896";
            // BillType and HBillSubType hold the same code. AddBill_PDA also writes BillType into
            // the type column of the header row it inserts.
            this.HBillSubType = "3896";
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_MouldProdOutInBill()
        {
            // Drops the reference to the detail list. Nothing in this class checks DetailColl for
            // null afterwards.
            this.DetailColl = null;
        }
        /// <summary>
        /// 获取模具累计使用寿命
        ///<params> HMould 模具Id</params>
        /// </summary>
        /// <returns></returns>
        public long Add1(long HMould)
        {
            // Sums HUseLIfe over every detail row whose HMaterID equals HMould, across all bills.
            // For example, rows for material 7 with values 100, 250 and 50 return 400. Any
            // exception returns -1 rather than throwing.
            try
            {
                // HMould is a long, so only a number can be spliced into this SQL text.
                DataSet mostkdsMain = this.oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (mostkdsMain.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// 显示单据函数，可以显示主表和明细表
        /// </summary>
        /// <param name="lngBillKey">传入参数：单据内码</param>
        /// <param name="sReturn">返回参数：执行情况描述</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // If the header is not found, the method returns false with a message and leaves
            // omodel and DetailColl untouched. Other errors set sReturn and are rethrown.
            try
            {
                //查询主表
                DataSet mostkdsMain = this.oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                if (mostkdsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is used, so HInterID is expected to identify a
                // single header.
                omodel.HYear = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(mostkdsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(mostkdsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(mostkdsMain.Tables[0].Rows[0]["HDate"]);
                // Text columns use ToString().Trim(), which turns DBNull into an empty string.
                // Date-like fields such as HBackDate are kept as text here, while HDate goes
                // through ClsPub.isDate.
                omodel.HBillNo = mostkdsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(mostkdsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = mostkdsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = mostkdsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = mostkdsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = mostkdsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = mostkdsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = mostkdsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = mostkdsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = mostkdsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = mostkdsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = mostkdsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = mostkdsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(mostkdsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = mostkdsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = mostkdsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // HBillerID, which AddBill_PDA writes out, is not read here. After ShowBill it
                // keeps whatever value omodel already held.
                omodel.HSupID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(mostkdsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(mostkdsMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(mostkdsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(mostkdsMain.Tables[0].Rows[0]["HRedBlueFlag"]);

                //查询明细表
                DataSet mostkdsSub = this.oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
                // The list is cleared before refilling, so it holds only this bill's rows, in
                // HEntryID order. A bill with no detail rows leaves it empty and still reports
                // success.
                DetailColl.Clear();
                for (int iRow = 0; iRow < mostkdsSub.Tables[0].Rows.Count; iRow++)
                {
                    // A fresh model is created for each row so that list entries never share an
                    // instance.
                    Model.ClsSc_MouldStockBillSub oMoSc_MouldStockBillSubdel = new Model.ClsSc_MouldStockBillSub();
                    //表头记录
                    oMoSc_MouldStockBillSubdel.HInterID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HInterID"]);
                    oMoSc_MouldStockBillSubdel.HEntryID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HEntryID"]);
                    oMoSc_MouldStockBillSubdel.HSourceInterID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HSourceInterID"]);
                    oMoSc_MouldStockBillSubdel.HSourceEntryID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HSourceEntryID"]);
                    oMoSc_MouldStockBillSubdel.HSourceBillType = mostkdsSub.Tables[0].Rows[iRow]["HSourceBillType"].ToString().Trim();
                    oMoSc_MouldStockBillSubdel.HSourceBillNo = mostkdsSub.Tables[0].Rows[iRow]["HSourceBillNo"].ToString().Trim();
                    oMoSc_MouldStockBillSubdel.HRelationQty = ClsPub.isDoule(mostkdsSub.Tables[0].Rows[iRow]["HRelationQty"]);
                    oMoSc_MouldStockBillSubdel.HRelationMoney = ClsPub.isDoule(mostkdsSub.Tables[0].Rows[iRow]["HRelationMoney"]);
                    oMoSc_MouldStockBillSubdel.HCloseMan = ClsPub.isStrNull(mostkdsSub.Tables[0].Rows[iRow]["HCloseMan"]);
                    oMoSc_MouldStockBillSubdel.HCloseType = ClsPub.isBool(mostkdsSub.Tables[0].Rows[iRow]["HCloseType"]);
                    oMoSc_MouldStockBillSubdel.HEntryCloseDate = ClsPub.isDate(mostkdsSub.Tables[0].Rows[iRow]["HEntryCloseDate"]);
                    oMoSc_MouldStockBillSubdel.HRemark = mostkdsSub.Tables[0].Rows[iRow]["HRemark"].ToString().Trim();
                    //分录记录
                    oMoSc_MouldStockBillSubdel.HMaterID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HMaterID"]);
                    oMoSc_MouldStockBillSubdel.HPropertyID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HPropertyID"]);
                    oMoSc_MouldStockBillSubdel.HSecUnitID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HSecUnitID"]);
                    // The rate, price, money and life fields are converted as single precision,
                    // while the quantity fields use ClsPub.isDoule.
                    oMoSc_MouldStockBillSubdel.HSecUnitRate = ClsPub.isSingle(mostkdsSub.Tables[0].Rows[iRow]["HSecUnitRate"]);
                    oMoSc_MouldStockBillSubdel.HUnitID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HUnitID"]);
                    oMoSc_MouldStockBillSubdel.HQtyMust = ClsPub.isDoule(mostkdsSub.Tables[0].Rows[iRow]["HQtyMust"]);
                    oMoSc_MouldStockBillSubdel.HQty = ClsPub.isDoule(mostkdsSub.Tables[0].Rows[iRow]["HQty"]);
                    oMoSc_MouldStockBillSubdel.HPrice = ClsPub.isSingle(mostkdsSub.Tables[0].Rows[iRow]["HPrice"]);
                    oMoSc_MouldStockBillSubdel.HMoney = ClsPub.isSingle(mostkdsSub.Tables[0].Rows[iRow]["HMoney"]);
                    oMoSc_MouldStockBillSubdel.HWHID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HWHID"]);
                    oMoSc_MouldStockBillSubdel.HSCWHID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HSCWHID"]);
                    oMoSc_MouldStockBillSubdel.HSPID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HSPID"]);
                    oMoSc_MouldStockBillSubdel.HSCSPID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HSCSPID"]);
                    oMoSc_MouldStockBillSubdel.HSPGroupID = ClsPub.isLong(mostkdsSub.Tables[0].Rows[iRow]["HSPGroupID"]);
                    oMoSc_MouldStockBillSubdel.HBatchNo = ClsPub.isStrNull(mostkdsSub.Tables[0].Rows[iRow]["HBatchNo"]);
                    oMoSc_MouldStockBillSubdel.HDesignLife = ClsPub.isSingle(mostkdsSub.Tables[0].Rows[iRow]["HDesignLife"]);
                    oMoSc_MouldStockBillSubdel.HLeaveLife = ClsPub.isSingle(mostkdsSub.Tables[0].Rows[iRow]["HLeaveLife"]);
                    oMoSc_MouldStockBillSubdel.HUseLife = ClsPub.isSingle(mostkdsSub.Tables[0].Rows[iRow]["HUseLife"]);
                    oMoSc_MouldStockBillSubdel.HNewModel = ClsPub.isStrNull(mostkdsSub.Tables[0].Rows[iRow]["HNewModel"]);
                    oMoSc_MouldStockBillSubdel.HLastProdModel = ClsPub.isStrNull(mostkdsSub.Tables[0].Rows[iRow]["HLastProdModel"]);
                    oMoSc_MouldStockBillSubdel.HWallThickness = ClsPub.isStrNull(mostkdsSub.Tables[0].Rows[iRow]["HWallThickness"]);
                    oMoSc_MouldStockBillSubdel.HHardness = ClsPub.isStrNull(mostkdsSub.Tables[0].Rows[iRow]["HHardness"]);
                    oMoSc_MouldStockBillSubdel.HDiameter = ClsPub.isStrNull(mostkdsSub.Tables[0].Rows[iRow]["HDiameter"]);
                    oMoSc_MouldStockBillSubdel.HQtyRel = ClsPub.isDoule(mostkdsSub.Tables[0].Rows[iRow]["HQtyRel"]);
                    DetailColl.Add(oMoSc_MouldStockBillSubdel);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                // The caller receives the message in sReturn and also gets the exception, because
                // it is rethrown.
                sReturn = error.Message;
                throw error;
            }
        }
        /// <summary>
        ///  新增单据（PDA），写入主表和明细表
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // Single quotes are doubled so the bill number fits inside the SQL string literals
                // below; a null bill number becomes an empty string.
                string sBillNo = (omodel.HBillNo ?? "").Replace("'", "''");
                // The delete, the stored-procedure call and the header insert run in one
                // transaction. Deleting any header with the same HInterID first means the insert
                // that follows does not leave two headers for one id. The procedure receives the
                // HInterID and the escaped bill number.
                base.oCn.BeginTran();
                //删除主表
                base.oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                //写入到单据明细表
                base.oCn.RunProc("EXEC h_p_Sc_MouldStockBillSub_Insert " + omodel.HInterID.ToString() + ",'" + sBillNo + "'");
                //写入到单据主表
                base.oCn.RunProc("INSERT INTO "
                                 + " Sc_MouldStockBillMain (FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                                 + ",FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate "
                                 + ",FDeptID,FCheckDate "
                                 + ",FFManagerID,FSManagerID,FBillerID "
                                 + ",FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 "
                                 + ",FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 "
                                 + ",FVchInterID,FSelTranType,FManageType,FPrintCount "
                                 + ") VALUES "
                                 + "("
                                 + omodel.HInterID.ToString() + ",'" + sBillNo + "','0','" + BillType + "',0,"
                                 + "0,0,1,0,"
                                 + "convert(varchar(10),getdate(),120),"
                                 + omodel.HDeptID.ToString() + ",Null ,"
                                 + omodel.HKeeperID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HBillerID.ToString() + ","
                                 + "null,null,null,"
                                 + "null,null,null,"
                                 + "0,85,0,0)");
                // sReturn is set before Commit. If Commit throws, the catch block replaces it with
                // the error message.
                sReturn = "新增单据成功！";
                base.oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                // The rollback undoes the delete and both writes together. The exception is then
                // rethrown, so this method either returns true or throws; it never returns false.
                sReturn = error.Message;
                base.oCn.RollBack();
                throw error;
            }
        }
        /// <summary>
        /// 根据条码返回相应信息 返回 批号、产品ID
        /// </summary>
        /// 
        public Model.ClsSc_MouldStockBillSub get_MouldProdInInfoByBarCode(string sBarCode)
        {
            try
            {
                // The model is created before the query and is simply discarded when null is
                // returned.
                Model.ClsSc_MouldStockBillSub oModelReturn = new Model.ClsSc_MouldStockBillSub();
                // The barcode is quote-escaped the same way as the bill number.
                // ClsPub.sExeReturnInfo is a shared static string passed by reference, so the call
                // can write its execution information there.
                DataSet oDataSet = this.oCn.RunProcReturn("exec h_p_Sc_MouldProdInInfoByBarCode '" + (sBarCode ?? "").Replace("'", "''") + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);

                // Returns null when there is no dataset or no row. Tables[0] is assumed to exist
                // whenever the dataset does.
                if (oDataSet == null || oDataSet.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // The HAmount column fills HMoney. Only five fields are set; every other field
                // keeps the default from the model's constructor.
                oModelReturn.HMoney = ClsPub.isSingle(oDataSet.Tables[0].Rows[0]["HAmount"]);
                oModelReturn.HPrice = ClsPub.isSingle(oDataSet.Tables[0].Rows[0]["HPrice"]);
                oModelReturn.HQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HQty"]);
                oModelReturn.HBatchNo = oDataSet.Tables[0].Rows[0]["HBatchNo"].ToString();
                oModelReturn.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HMaterID"]);
                return oModelReturn;
            }
            catch (Exception error)
            {
                // The failure text is appended to the shared ClsPub.sExeReturnInfo rather than
                // replacing it, and null is returned. A not-found barcode and a failed call
                // therefore look the same to the caller unless it inspects that string.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + error.Message;
                return null;
            }
        }
    }
}
