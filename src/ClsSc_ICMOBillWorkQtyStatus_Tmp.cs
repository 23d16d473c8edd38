/*
 * Reads and writes rows of the Sc_ICMOBillWorkQtyStatus_Tmp table, keyed by HInterID, through the
 * public omodel field, in the same way as the other bill classes here. AddBill takes HBillType
 * from BillType, HMaker from the current user name and HMakeDate from the server date instead of
 * from omodel. ModifyBill leaves those three columns unchanged. IsEnded does not read this table;
 * it calls the stored procedure h_p_Sc_ICMOReportBill_WMSQty and checks the HBool column of the
 * first row it returns.
 */
using System;
using System.Data;

using DBUtility;
namespace DAL
{
    /// <summary>
    ///ClsSc_ICMOBillWorkQtyStatus 的摘要说明
    /// </summary>
    public class ClsSc_ICMOBillWorkQtyStatus_Tmp : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 定义实体
        /// </summary>
        public Model.ClsSc_ICMOBillWorkQtyStatus_Tmp omodel = new  Model.ClsSc_ICMOBillWorkQtyStatus_Tmp ();
        /// <summary>
        /// 初始化参数
        /// </summary>
        public ClsSc_ICMOBillWorkQtyStatus_Tmp()
        {
             //明细单据键值
             MvarItemKeySub="";
             // Only the main key set below names a table; all four detail keys stay empty.
             MvarItemKeySub2="";
             MvarItemKeySub3="";
             MvarItemKeySub4="";
             //单据键值
             MvarItemKey="Sc_ICMOBillWorkQtyStatus_Tmp";
             //主标题
             MvarReportTitle="生产产量状态临时表";
             //单据类型编码
             BillType="3724";
        }
        ~ClsSc_ICMOBillWorkQtyStatus_Tmp()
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
        
             // Overwrites the listed columns of the row whose HInterID equals lngBillKey, then
             // calls DeleteRelation for that key, in one transaction. HBillType, HMaker and
             // HMakeDate are not in the column list, so they keep the values AddBill wrote.
             try
            {
              
                //数据库操作开始
                  oCn.BeginTran();		

 oCn.RunProc(" UpDate Sc_ICMOBillWorkQtyStatus_Tmp set "+
" HSourceID="+omodel.HSourceID.ToString()+""+
" ,HReportType="+omodel.HReportType.ToString()+""+
" ,HPieceQty="+omodel.HPieceQty.ToString()+""+
" ,HQty="+omodel.HQty.ToString()+""+
" ,HBarCode='"+SqlText(omodel.HBarCode)+"'"+
" ,HAddr='"+SqlText(omodel.HAddr)+"'"+
" ,HSourceInterID="+omodel.HSourceInterID.ToString()+""+
" ,HSourceEntryID="+omodel.HSourceEntryID.ToString()+""+
" ,HSourceBillNo='"+SqlText(omodel.HSourceBillNo)+"'"+
" ,HSplitNO='"+SqlText(omodel.HSplitNO)+"'"+
" ,HSourceBillType='"+SqlText(omodel.HSourceBillType)+"'"+
" ,HRelationInterID="+omodel.HRelationInterID.ToString()+""+
" ,HRelationEntryID="+omodel.HRelationEntryID.ToString()+""+
" ,HRelationBillNo='"+SqlText(omodel.HRelationBillNo)+"'"+
" ,HReportEntryID="+omodel.HReportEntryID.ToString()+""+
" where HInterID=" + lngBillKey.ToString ());

//删除关联信息
DeleteRelation (ref  sReturn, lngBillKey);

//返回单据信息
                 sReturn ="修改单据成功！";
//数据库结束
                  oCn.Commit();	

                // sReturn is set after DeleteRelation, so this success text replaces whatever
                // DeleteRelation left in it.
                return true;
            }
            catch (Exception se)
            {
             
                 // The message is kept in sReturn, the transaction is rolled back, and the
                 // exception is rethrown.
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
                 // The new id is stored in omodel before the transaction opens, so it is still
                 // there whether the insert succeeds or fails.
                 omodel .HInterID =Pub_Class.ClsPub.CreateBillID(BillType,ref  Pub_Class.ClsPub.sExeReturnInfo); 
                //数据库操作开始
                  oCn.BeginTran();	
                  //单据主表插入
                  oCn.RunProc("Insert Into Sc_ICMOBillWorkQtyStatus_Tmp "+
                  "(HInterID,HBillType,HSourceID,HReportType,HPieceQty,"+
                  "HQty,HBarCode,HAddr,HMaker,HMakeDate,"+
                  "HSourceInterID,HSourceEntryID,HSourceBillNo,HSplitNO,HSourceBillType,"+
                  "HRelationInterID,HRelationEntryID,HRelationBillNo,HReportEntryID)"+
                  "  values("+omodel.HInterID.ToString()+",'"+BillType+"',"+omodel.HSourceID.ToString()+","+omodel.HReportType.ToString()+","+omodel.HPieceQty.ToString()+
                  ","+omodel.HQty.ToString()+",'"+SqlText(omodel.HBarCode)+"','"+SqlText(omodel.HAddr)+"','"+Pub_Class.ClsPub.CurUserName+"','"+Pub_Class.ClsPub.GetServerDate(-1)+"',"+omodel.HSourceInterID.ToString()+
                  ","+omodel.HSourceEntryID.ToString()+",'"+SqlText(omodel.HSourceBillNo)+"','"+SqlText(omodel.HSplitNO)+"','"+SqlText(omodel.HSourceBillType)+"',"+omodel.HRelationInterID.ToString()+ 
                  ","+omodel.HRelationEntryID.ToString()+",'"+SqlText(omodel.HRelationBillNo)+"',"+omodel.HReportEntryID.ToString()+") ");
                
             
                 // omodel.HBillType, HMaker and HMakeDate are not updated here, so they differ
                 // from the stored row until ShowBill reloads it.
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
                string sTableName ="Sc_ICMOBillWorkQtyStatus_Tmp";
                DataSet OutData;
                // Loads every column of the matching row into omodel, including HInterID and the
                // maker columns that AddBill fills itself.
                OutData = oCn.RunProcReturn("Select * from Sc_ICMOBillWorkQtyStatus_Tmp" + " Where HInterID=" + lngBillKey.ToString(), sTableName);
                // When no row matches, the method returns false and omodel is left untouched.
                if (OutData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                           //单据主表数据
omodel.HInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HInterID"]);
omodel.HBillType =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HBillType"]);
omodel.HSourceID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceID"]);
omodel.HReportType =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HReportType"]);
// HPieceQty is a whole-number count read through isLong, while HQty is read as double.
omodel.HPieceQty =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HPieceQty"]);
omodel.HQty =Pub_Class.ClsPub .isDoule(OutData.Tables [0].Rows[0]["HQty"]);
omodel.HBarCode =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HBarCode"]);
omodel.HAddr =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HAddr"]);
omodel.HMaker =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HMaker"]);
omodel.HMakeDate =Pub_Class.ClsPub .isDate(OutData.Tables [0].Rows[0]["HMakeDate"]);
omodel.HSourceInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceInterID"]);
omodel.HSourceEntryID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HSourceEntryID"]);
omodel.HSourceBillNo =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSourceBillNo"]);
omodel.HSplitNO =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSplitNO"]);
omodel.HSourceBillType =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HSourceBillType"]);
omodel.HRelationInterID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HRelationInterID"]);
omodel.HRelationEntryID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HRelationEntryID"]);
omodel.HRelationBillNo =Pub_Class.ClsPub .isStrNull(OutData.Tables [0].Rows[0]["HRelationBillNo"]);
omodel.HReportEntryID =Pub_Class.ClsPub .isLong(OutData.Tables [0].Rows[0]["HReportEntryID"]);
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
        /// Runs the stored procedure with the given id and returns true when HBool in the first
        /// result row converts to non-empty text; empty text returns false.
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
                
                    // When the procedure returns no rows, the method returns false without writing
                    // to sReturn, so the caller still sees whatever text it passed in.
                    return false;
                }

                // Any non-empty value counts as finished; the text itself is not inspected.
                if (Pub_Class.ClsPub.isStrNull(OutData.Tables[0].Rows[0]["HBool"]) !="")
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
                // The exception is rethrown after its message is copied into sReturn; nothing is
                // rolled back because nothing was written.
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
