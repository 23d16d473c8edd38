/*
 * Reads and writes rows of the Sc_ICMOReportBillSub_WMS table, keyed by HInterID, through the
 * public omodel field. Each row carries HReportEntryID, a report type, piece and quantity values,
 * a barcode, an address and source and relation links. AddBill fills HBillType, HMaker and
 * HMakeDate itself. ModifyBill rewrites only the omodel-driven columns and then calls
 * DeleteRelation in the same transaction. IsEnded calls the stored procedure
 * h_p_Sc_ICMOReportBill_WMSQty and treats a non-empty HBool in its first row as finished.
 */
using System;
using System.Data;

using DBUtility;
namespace DAL
{
    /// <summary>
    ///ClsSc_ICMOReportBillSub_WMS 的摘要说明
    /// </summary>
    public class ClsSc_ICMOReportBillSub_WMS : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 定义实体
        /// </summary>
        public Model.ClsSc_ICMOReportBillSub_WMS omodel = new  Model.ClsSc_ICMOReportBillSub_WMS ();
        /// <summary>
        /// 初始化参数
        /// </summary>
        public ClsSc_ICMOReportBillSub_WMS()
        {
             //明细单据键值
             MvarItemKeySub="";
             // Only the main key set below names a table; all four detail keys stay empty.
             MvarItemKeySub2="";
             MvarItemKeySub3="";
             MvarItemKeySub4="";
             //单据键值
             MvarItemKey="Sc_ICMOReportBillSub_WMS";
             //主标题
             MvarReportTitle="生产汇报单明细表";
             //单据类型编码
             BillType="3728";
        }
        ~ClsSc_ICMOReportBillSub_WMS()
        {
        }
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据ID</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
        
             // Rewrites the listed columns of the row whose HInterID equals lngBillKey and then
             // calls DeleteRelation, in one transaction. HBillType, HMaker and HMakeDate keep the
             // values AddBill stored.
             try
            {
              
                //数据库操作开始
                  oCn.BeginTran();		

 oCn.RunProc(" UpDate Sc_ICMOReportBillSub_WMS set "+
" HReportEntryID="+omodel.HReportEntryID.ToString()+""+
" ,HReportType="+omodel.HReportType.ToString()+""+
" ,HPieceQty="+omodel.HPieceQty.ToString()+""+
" ,HQty="+omodel.HQty.ToString()+""+
" ,HBarCode='"+SqlText(omodel.HBarCode)+"'"+
" ,HAddr='"+SqlText(omodel.HAddr)+"'"+
" ,HSourceInterID="+omodel.HSourceInterID.ToString()+""+
" ,HSourceEntryID="+omodel.HSourceEntryID.ToString()+""+
" ,HSourceBillNo='"+SqlText(omodel.HSourceBillNo)+"'"+
" ,HSourceBillType='"+SqlText(omodel.HSourceBillType)+"'"+
" ,HRelationInterID="+omodel.HRelationInterID.ToString()+""+
" ,HRelationEntryID="+omodel.HRelationEntryID.ToString()+""+
" ,HRelationBillNo='"+SqlText(omodel.HRelationBillNo)+"'"+
" where HInterID=" + lngBillKey.ToString ());

//删除关联信息
DeleteRelation (ref  sReturn, lngBillKey);

//返回单据信息
                 sReturn ="修改单据成功！";
//数据库结束
                  oCn.Commit();	

                // The success text is set after DeleteRelation, so it replaces any message
                // DeleteRelation left in sReturn.
                return true;
            }
            catch (Exception se)
            {
             
                 // The message goes into sReturn first, then the rollback runs and the exception
                 // is rethrown.
                 sReturn = se.Message;
                  oCn.RollBack();	
                throw se;
                
            }
        }
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"> 返回信息</param>
        /// <returns></returns>
        public override bool AddBill( ref string sReturn)
        {
            try
            {
                 // The new id is stored in omodel before the transaction begins, so omodel holds
                 // it after success or failure alike.
                 omodel .HInterID =Pub_Class.ClsPub.CreateBillID(BillType,ref  Pub_Class.ClsPub.sExeReturnInfo); 
                //数据库操作开始
                  oCn.BeginTran();	
                  //单据主表插入
                  oCn.RunProc("Insert Into Sc_ICMOReportBillSub_WMS "+
                  "(HInterID,HReportEntryID,HBillType,HReportType,HPieceQty,"+
                  "HQty,HBarCode,HAddr,HMaker,HMakeDate,"+
                  "HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID,"+
                  "HRelationEntryID,HRelationBillNo)"+
                  "  values("+omodel.HInterID.ToString()+","+omodel.HReportEntryID.ToString()+",'"+BillType+"',"+omodel.HReportType.ToString()+","+omodel.HPieceQty.ToString()+
                  ","+omodel.HQty.ToString()+",'"+SqlText(omodel.HBarCode)+"','"+SqlText(omodel.HAddr)+"','"+Pub_Class.ClsPub.CurUserName+"','"+Pub_Class.ClsPub.GetServerDate(-1)+"',"+omodel.HSourceInterID.ToString()+
                  ","+omodel.HSourceEntryID.ToString()+",'"+SqlText(omodel.HSourceBillNo)+"','"+SqlText(omodel.HSourceBillType)+"',"+omodel.HRelationInterID.ToString()+
                  ","+omodel.HRelationEntryID.ToString()+",'"+SqlText(omodel.HRelationBillNo)+"') ");
                
             
                 // The maker name and date written here come from ClsPub, not from omodel, so
                 // omodel shows them only after ShowBill.
                 sReturn = "新增单据成功！";
//数据库结束
                  oCn.Commit();	

                return true;
            }
            catch (Exception se)
            {
                sReturn = se.Message;

              // The rollback undoes the insert when it has run, and the exception is passed on.
              oCn.RollBack();	
                throw se;
            }
           
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回提示信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //返回单据数据
                string sTableName ="Sc_ICMOReportBillSub_WMS";
                DataSet OutData;
                // Copies every column of the matching row into omodel, including HInterID and the
                // maker columns.
                OutData = oCn.RunProcReturn("Select * from Sc_ICMOReportBillSub_WMS" + " Where HInterID=" + lngBillKey.ToString(), sTableName);
                // When no row matches, the method returns false with a not-found message and
                // leaves omodel unchanged.
                if (OutData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                           //单据主表数据
omodel.HInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HInterID"]);
omodel.HReportEntryID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HReportEntryID"]);
omodel.HBillType =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HBillType"]);
omodel.HReportType =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HReportType"]);
// HPieceQty is read through isLong and HQty through isDoule, matching the whole-number and
// fractional quantity columns.
omodel.HPieceQty =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HPieceQty"]);
omodel.HQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HQty"]);
omodel.HBarCode =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HBarCode"]);
omodel.HAddr =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HAddr"]);
omodel.HMaker =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HMaker"]);
omodel.HMakeDate =Pub_Class.ClsPub .isDate(OutData.Tables [0].Rows[0]["HMakeDate"]);
omodel.HSourceInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceInterID"]);
omodel.HSourceEntryID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceEntryID"]);
omodel.HSourceBillNo =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSourceBillNo"]);
omodel.HSourceBillType =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSourceBillType"]);
omodel.HRelationInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HRelationInterID"]);
omodel.HRelationEntryID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HRelationEntryID"]);
omodel.HRelationBillNo =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HRelationBillNo"]);
                sReturn ="显示单据成功！";
                return true;
            }
            catch (Exception se)
            {
                sReturn = se.Message;
                throw se;
            }
        }


        /// <summary>
        /// Asks the stored procedure about the given id and returns true when HBool in the first
        /// result row converts to non-empty text.
        /// </summary>
        public bool IsEnded(long HInterID,   ref string sReturn)
        {
            try
            {
                //返回单据数据
                string sTableName = "Sc_ICMOReportBillSub_WMS";
                DataSet OutData;
                OutData = oCn.RunProcReturn("exec h_p_Sc_ICMOReportBill_WMSQty " + HInterID.ToString() , sTableName);
                if (OutData.Tables[0].Rows.Count == 0)
                {

                    // When the procedure returns no rows, the method returns false and leaves
                    // sReturn as the caller set it.
                    return false;
                }

                // Only emptiness is tested here; any non-empty HBool text means finished.
                if (Pub_Class.ClsPub.isStrNull(OutData.Tables[0].Rows[0]["HBool"]) != "")
                {
                    sReturn = "已完工！";
                    return true;
                }
                else
                {
                    sReturn = "未完工！";
                    return false;
                }



            }
            catch (Exception se)
            {
                sReturn = se.Message;
                throw se;
            }
        }
        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value fits inside a quoted literal; a null value
            // becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
}
