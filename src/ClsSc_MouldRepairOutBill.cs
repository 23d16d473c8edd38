/*
 * Handles mould conversion out-bills stored in the general mould stock tables, using the
 * connection oCn from the shared bill base class. ShowBill fills omodel and DetailColl from one
 * header row and its detail rows. AddBill_PDA saves omodel's header in a single transaction: it
 * deletes any header row with the same HInterID, runs a stored procedure for the detail side, then
 * inserts the new header. Add1 totals the recorded use life of a mould across stock lines, and
 * get_MouldProdInInfoByBarCode builds a detail line from a barcode lookup. Every string value
 * placed in SQL literals here passes through SqlStr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;
namespace DAL
{
	/// <summary>
	/// 公用一些方法
	/// </summary>
    public class ClsSc_MouldRepairOutBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model filled by ShowBill and read by AddBill_PDA; a caller must set HInterID,
        /// HBillNo and the other header values before calling AddBill_PDA.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail lines of the last shown bill in HEntryID order; AddBill_PDA does not read this
        /// list.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_MouldRepairOutBill()
        {
            //部分表基本信息
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The header table is the general mould stock table, so this bill kind is told apart
            // by the bill type codes below, not by table.
            MvarItemKey = "Sc_MouldStockBillMain";  //单据主表名称（必须设置，常量，用于固定查询sql）
            MvarReportTitle = "模具改制出库单";

            // BillType and HBillSubType are written into HBillType and HBillSubType of every
            // header that AddBill_PDA inserts.
            BillType = "3825";
            HBillSubType = "3825";
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_MouldRepairOutBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Makes a string fit inside a single-quoted SQL literal by doubling each quote, e.g. a'b
        /// becomes a''b, and turns null into an empty string so the concatenation never receives
        /// null.
        /// </summary>
        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }
        /// <summary>
        /// Returns the summed HUseLife of every Sc_MouldStockBillSub line whose HMaterID equals
        /// HMould, across all bills and bill types, read from the first result row.
        /// </summary>
        public long Add1(long HMould)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                else
                {
                    return ClsPub.isLong(ds.Tables[0].Rows[0]["sHUseLife"]);
                }
            }
            catch (Exception)
            {
                // Any failure yields -1, which a caller can tell apart from a real total of zero
                // or more.
                return -1;

            }
        }
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long formatted as text, so only a number reaches the WHERE clause.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");

                // Returning here leaves omodel and DetailColl as an earlier load left them, and
                // the detail query does not run.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is read; HCloseType is loaded here as well, unlike the
                // first-piece bill.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]); 
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]); 
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //单据头

                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HRepairType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRepairType"]);


                //单据体
                DataSet ds2 = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");

                // Without this clear, a second ShowBill on the same instance would append its
                // lines after the earlier bill's.
                DetailColl.Clear();//先清除原明细

                // The loop does not run when the bill has no lines, so an empty DetailColl still
                // comes with a success message.
                for (int i = 0; i <= ds2.Tables[0].Rows.Count - 1; i++)
                {
                    ClsSc_MouldStockBillSub oSub = new ClsSc_MouldStockBillSub();
                    oSub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);//内码
                    oSub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);//行内码
                    oSub.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);//源单id
                    oSub.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);//源单明细ID
                    oSub.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();//源单类型
                    oSub.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();//源单单号
                    oSub.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);//行关闭日期
                    oSub.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);//行关闭人
                    oSub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);//行关闭标志      
                    oSub.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();//备注
                    oSub.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);//模具代码
                    oSub.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);//物料属性
                    oSub.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);//辅助计量单位
                    oSub.HSecUnitRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate"]);//辅助单位折算率
                    oSub.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);//计量单位ID
                    oSub.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);//应收数量
                    oSub.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);//实到数量
                    oSub.HPrice = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPrice"]);//单价
                    oSub.HMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HMoney"]);//金额
                    oSub.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);//仓库
                    oSub.HSCWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCWHID"]);//仓位
                    oSub.HSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPID"]);//货位
                    oSub.HSCSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCSPID"]);//仓位货位
                    oSub.HSPGroupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPGroupID"]);//货位组

                    oSub.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);//批号
                    oSub.HDesignLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HDesignLife"]);//HDesignLife
                    oSub.HLeaveLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HLeaveLife"]);//HLeaveLife
                    oSub.HUseLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HUseLife"]);//HUseLife
                    oSub.HNewModel = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HNewModel"]);//HNewModel
                    oSub.HLastProdModel = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HLastProdModel"]);//HLastProdModel
                    oSub.HWallThickness = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HWallThickness"]);//HWallThickness
                    oSub.HHardness = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HHardness"]);//HHardness
                    oSub.HDiameter = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HDiameter"]);//HDiameter
                    oSub.HQtyRel = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyRel"]);//HQtyRel

                    oSub.HMouldType = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMouldType"]);//HMouldType
                    oSub.HInitModel = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HInitModel"]);//HInitModel
                    oSub.HInitDesignLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HInitDesignLife"]);//HInitDesignLife
                    oSub.HLifeUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HLifeUnitID"]);//HLifeUnitID
                    oSub.HNowModel = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HNowModel"]);//HNowModel 
                    oSub.HNowLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HNowLife"]);//HNowLife
                    DetailColl.Add(oSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ep)
            {
                // sReturn is a ref parameter, so the message stays readable by a caller that
                // catches the rethrown exception.
                sReturn = ep.Message;
                throw ep;
            }
        }
        /// <summary>
        /// Saves omodel as a new header; the delete, stored procedure call and insert all share one
        /// transaction, so a failure in any of them undoes the others.
        /// </summary>
        public bool AddBill_PDA( ref string sReturn)
        {
            try
            {
                // The delete that follows removes any header with the same HInterID first, so
                // saving an existing key replaces that header instead of adding a second row for
                // it.
                oCn.BeginTran();

                //字段插入顺序跟DataTable保持一致即可，中间不能有空的字段，如果不插入某字段，最好指定插入的字段，这样字段值不会缺失
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID);
                // Runs between the delete and the insert with the bill's HInterID and escaped
                // HBillNo; an error here rolls back the delete as well.
                oCn.RunProc("EXEC h_p_Sc_MouldRepairOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");
                // The column list must match the values in order. HDate comes from the server
                // clock, cut by style 120 to its first ten characters (yyyy-mm-dd), so
                // omodel.HDate is not used. HMakeDate is the full server time, and the flag is
                // written through ClsPub.BoolToString.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag,HRepairType) " +
                    " values('" + this.BillType + "','" + this.HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',convert(varchar(10),getdate(),120), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',getdate(), " +
                    omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" +
                    SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ",'" + SqlStr(omodel.HRepairType) + "') ");
                sReturn = "新增单据成功！";

                // Commit happens only after all three statements have run without an exception.
                oCn.Commit();
                return true;
            }
            catch (Exception ep)
            {
                sReturn = ep.Message;
                // The rollback undoes the delete and the stored procedure call before the
                // exception is rethrown, and sReturn still carries its message.
                oCn.RollBack();
                throw ep;
            }
        }
        /// <summary>
        /// Looks up a barcode through a stored procedure and copies the first result row's amount,
        /// price, quantity, batch number and material into a new detail line. It returns null both
        /// when nothing is found and when an error occurs.
        /// </summary>
        public ClsSc_MouldStockBillSub get_MouldProdInInfoByBarCode(string sBarCode)
        {
            try
            {
                ClsSc_MouldStockBillSub oSub = new ClsSc_MouldStockBillSub();
                // ClsPub.sExeReturnInfo is a static shared field passed by ref, so whatever the
                // call writes there is visible to all other code reading it.
                DataSet ds = oCn.RunProcReturn("exec h_p_Sc_MouldProdInInfoByBarCode '" + SqlStr(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // A null DataSet or an empty first table both give null; only the first row of a
                // multi-row result is used.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                // The source column HAmount feeds HMoney, and only these five fields are filled;
                // all other properties keep the values a new detail object starts with.
                oSub.HMoney = ClsPub.isSingle(ds.Tables[0].Rows[0]["HAmount"]);
                oSub.HPrice = ClsPub.isSingle(ds.Tables[0].Rows[0]["HPrice"]);
                oSub.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                oSub.HBatchNo = ds.Tables[0].Rows[0]["HBatchNo"].ToString();
                oSub.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                return oSub;
            }
            catch (Exception ep)
            {
                // The message is appended rather than assigned, so text already in sExeReturnInfo
                // is kept; a caller must read it to tell a failure from a barcode that was not
                // found.
                ClsPub.sExeReturnInfo += "根据条码获取相应信息失败！" + ep.Message;
                return null;
            }
        }
    }
}
