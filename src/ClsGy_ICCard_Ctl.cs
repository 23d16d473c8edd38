/*
 * Writes rows of Gy_ICCard, the table the constructor puts in MvarItemKey. AddNew and ModifyByID
 * each build one statement from oModel's fields and run it through oCn in a transaction. They
 * return true on commit, or roll back and rethrow on any exception. Unlike the numbered-item
 * controllers, no parent row is touched and no renumbering procedure runs. HavParentCode checks
 * for another active card with a given card number. Sub_ClearCard deletes the
 * Kf_MateOutRequestCardNo rows tied to a card's number, outside any transaction.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_ICCard_Ctl: ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
       public string HOldNumber;

       public Model.ClsGy_ICCard_Model oModel = new Model.ClsGy_ICCard_Model();

        private string SqlStr(string sValue)
        {
            // Doubles apostrophes so text stays inside its quoted literal; the numeric id fields
            // are written with ToString and do not pass through here.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
 
        /// <summary>
        /// 添加资料
        /// </summary>
        /// <returns>true-成功，false-失败</returns>
     
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HMakeDate is written with DateTime.ToString(), so its text follows the current
                // culture's date format and must be one the database can parse; HStopflag is
                // written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HCardNo,HCardID,HEmpID,HMaker,HCardType,HK3UserID,HMakeDate,HStopflag,HRemark)" +
                            " Values('" + SqlStr(oModel.HCardNo) + "'," + oModel.HCardID.ToString()  + "," 
                                        + oModel.HEmpID.ToString() + ",'"+ SqlStr(oModel.HMaker) + "','" 
                                        + SqlStr(oModel.HCardType) + "'," + oModel.HK3UserID.ToString() + ",'" + oModel.HMakeDate.ToString() + "'," 
                                        + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);  
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 根据编号更新资料
        /// </summary>
        /// <param name="sItemID">资料ID</param>
        /// <returns>true-成功，false-失败</returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every listed column of the row with HItemID = sItemID from oModel,
                // HMakeDate included; HOldNumber plays no part in this update.
                oCn.RunProc("Update " + MvarItemKey + " set  HCardNo='" + SqlStr(oModel.HCardNo) 
                                                         + "',HCardID=" + oModel.HCardID.ToString() 
                                                         + ",HEmpID=" + oModel.HEmpID.ToString()
                                                         + ",HK3UserID=" + oModel.HK3UserID.ToString() 
                                                         + ",HMaker='" + SqlStr(oModel.HMaker) 
                                                         + "',HCardType='" + SqlStr(oModel.HCardType) 
                                                         + "',HMakeDate='" + oModel.HMakeDate.ToString() 
                                                         + "',HStopflag="+ Convert.ToString(oModel.HStopflag == true ? 1 : 0) 
                                                         + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 判断一个父节点编号是否正确
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Looks for an active card, other than sItemID, that already carries card number
                // sCode; on a match its HItemID replaces oModel.HItemID, so the model no longer
                // holds the edited card's id afterwards.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HCardNo='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    oModel.HItemID  = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 清空卡号所绑定的物流
        /// </summary>
        /// <param name="sItemID">IC卡ID</param>
        /// <returns>true-成功，false-失败</returns>
        public bool Sub_ClearCard(Int64 sItemID)
        {
            try
            {
                // Joins on card number, so every Kf_MateOutRequestCardNo row whose HCardNo equals
                // that of card sItemID is deleted. No transaction is opened, and an unknown id
                // deletes nothing yet still returns true.
                oCn.RunProc("delete a from Kf_MateOutRequestCardNo a inner join Gy_ICCard b on   a.HCardNo=b.HCardNo Where b.HItemID='" + sItemID.ToString() + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Sets the table key every statement here uses, the report title, and an empty model.
        /// </summary>
        public ClsGy_ICCard_Ctl()
        {
            MvarItemKey = "Gy_ICCard";
            MvarReportTitle = "IC卡管理设置";
            oModel = new Model.ClsGy_ICCard_Model();
        }
    }
}
