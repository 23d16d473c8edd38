using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// 单据类的基类：表头 MvarItemKey，表体 MvarItemKeySub..Sub4
    /// </summary>
    public class ClsXt_BaseBill
    {
        public string MvarItemKey = "";
        public string MvarItemKeySub = "";
        public string MvarItemKeySub2 = "";
        public string MvarItemKeySub3 = "";
        public string MvarItemKeySub4 = "";
        public string MvarItemKeyForWeb = "";
        public string MvarItemKeySubForWeb = "";
        public string MvarItemKeySubForWeb2 = "";
        public string MvarReportTitle = "";
        public string BillType = "";
        public string HBillSubType = "";
        public string sSql = "";
        public SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public SQLHelper.ClsCNK3 oK3Cn = new SQLHelper.ClsCNK3();

        public ClsXt_BaseBill()
        {
        }

        //显示单据
        public virtual bool ShowBill(long lngBillKey, ref string sReturn)
        {
            return false;
        }

        //新增单据
        public virtual bool AddBill(ref string sReturn)
        {
            return false;
        }

        //修改单据
        public virtual bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            return false;
        }

        /// <summary>
        /// 删除单据：关联关系、表体、表头，在一个事务中
        /// </summary>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                DeleteRelation(ref sReturn, lngBillKey);
                DeleteBillSub(lngBillKey);
                DeleteBillSub2(lngBillKey);
                DeleteBillSub3(lngBillKey);
                DeleteBillSub4(lngBillKey);
                DeleteBillMain(lngBillKey);
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }

        //新增关联关系
        public virtual void AddNewRelation(ref string sReturn, long lngBillKey)
        {
        }

        //删除关联关系
        public virtual void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }

        public virtual void DeleteBillMain(long lngBillKey)
        {
            DeleteByInterID(MvarItemKey, lngBillKey);
        }

        public virtual void DeleteBillSub(long lngBillKey)
        {
            DeleteByInterID(MvarItemKeySub, lngBillKey);
        }

        public virtual void DeleteBillSub2(long lngBillKey)
        {
            DeleteByInterID(MvarItemKeySub2, lngBillKey);
        }

        public virtual void DeleteBillSub3(long lngBillKey)
        {
            DeleteByInterID(MvarItemKeySub3, lngBillKey);
        }

        public virtual void DeleteBillSub4(long lngBillKey)
        {
            DeleteByInterID(MvarItemKeySub4, lngBillKey);
        }

        // 表名为空表示单据不使用该表
        private void DeleteByInterID(string sTable, long lngBillKey)
        {
            if (sTable == null || sTable.Trim() == "")
            {
                return;
            }
            SqlParameter[] prams = {
                oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lngBillKey)
            };
            oCn.Execute("Delete from " + sTable + " where HInterID=@HInterID", prams);
        }

        /// <summary>
        /// 单据号是否已被本类型的其他单据使用
        /// </summary>
        public bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSqlText = "Select HInterID from " + MvarItemKey + " where HBillType=@HBillType and HBillNo=@HBillNo";
                if (oBillStatus != ClsPub.Enum_BillStatus.isAdd)
                {
                    sSqlText = sSqlText + " and HInterID<>@HInterID";
                }
                SqlParameter[] prams = {
                    oCn.MakeInParam("@HBillType", SqlDbType.VarChar, 50, BillType ?? ""),
                    oCn.MakeInParam("@HBillNo", SqlDbType.VarChar, 100, sBillNo ?? ""),
                    oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lngBillKey)
                };
                DataSet ds = oCn.RunProcReturn(sSqlText, prams, MvarItemKey);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                sReturn = "单号未重复";
                return false;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 表头内码是否已存在
        /// </summary>
        public bool IsExistMainID(ref string sReturn, long lngBillKey, ClsPub.Enum_BillStatus oBillStatus)
        {
            try
            {
                SqlParameter[] prams = {
                    oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lngBillKey)
                };
                DataSet ds = oCn.RunProcReturn("Select HInterID from " + MvarItemKey + " where HInterID=@HInterID", prams, MvarItemKey);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sReturn = "内码重复";
                    return true;
                }
                sReturn = "内码未重复";
                return false;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 检测是否被使用：表体有关联数量即已被下游单据引用
        /// </summary>
        public bool isUse(long lngBillKey, ref string sReturn)
        {
            try
            {
                if (MvarItemKeySub == null || MvarItemKeySub.Trim() == "")
                {
                    sReturn = "";
                    return false;
                }
                SqlParameter[] prams = {
                    oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lngBillKey)
                };
                DataSet ds = oCn.RunProcReturn("Select HInterID from " + MvarItemKeySub + " where HInterID=@HInterID and isnull(HRelationQty,0)<>0", prams, MvarItemKeySub);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sReturn = "单据已被关联,不能操作！";
                    return true;
                }
                sReturn = "";
                return false;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
    }
}
