/*
 * Saves and loads customer records in Gy_Customer through two classes that share one field set:
 * ClsGy_Customer_Ctl writes oModel, and ClsGy_Customer_View reads a row back into omodel. Each
 * insert or update runs between oCn.BeginTran and Commit, sets HEndflag to 0 on the parent row,
 * and on failure rolls back and rethrows. Edits also pass the new code and HOldNumber to
 * h_p_Gy_UpdateNumber. The read side builds Select * queries by ID or number and copies the first
 * row column by column into a fresh model. Each class keeps its own oCn instance.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsGy_Customer_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each controller keeps its own connection object, and the BeginTran, RollBack and Commit
        /// calls below all go through it.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_Customer_Model oModel = new Model.ClsGy_Customer_Model();
        /// <summary>
        /// Must hold the record's code before the edit. ModifyByID sends it to h_p_Gy_UpdateNumber,
        /// and nothing in this class assigns it.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Customer_Ctl()
        {
            MvarItemKey = "Gy_Customer";
            MvarReportTitle = "客户设置";
            // Replaces the instance made by the field initializer, so a caller always starts from
            // an empty model.
            oModel = new Model.ClsGy_Customer_Model();//基本资料

        }

        /// <summary>
        /// Every text value in the statements below passes through here, so a quote inside a name
        /// or address, e.g. a'b, is stored as typed rather than ending the literal. Null text is
        /// stored as an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Values are matched to the column list by position, so adding a field means
                // adding it at the same place in both lists. Text fields such as HCusStatus are
                // quoted through SqlText, while IDs, rates, quantities and the date fields held as
                // numbers go in unquoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HShortName,HAddress,HLinkMan,HLinkPhone,HMobilePhone,HFax,HPostalCode,HEmail,HBank,HBankAccount,HTaxNum,HTaxRate,HCountry,HCorMan,HEnglishName,HEnglishAddress,HCurID,HSSID,HAreaID,HCusStatus,HEmpID,HCreditDate,HCreditRatingDate,HMaxCreditRatingDate,HMonthUseQty,HForecastCreditRating,HCreditLevelID,HCountAccrualRating,HSubsidyAccrualRating,HCreditRating,HMaxCreditRating,HCusTypeID)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID + ", " + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HShortName) + "','" + SqlText(oModel.HAddress) + "','" + SqlText(oModel.HLinkMan) + "','" + SqlText(oModel.HLinkPhone) + "','" + SqlText(oModel.HMobilePhone) + "','" + SqlText(oModel.HFax) + "','" + SqlText(oModel.HPostalCode) + "','" + SqlText(oModel.HEmail) + "','" + SqlText(oModel.HBank) + "','" + SqlText(oModel.HBankAccount) + "','" + SqlText(oModel.HTaxNum) + "'," + oModel.HTaxRate + ",'" + SqlText(oModel.HCountry) + "','" + SqlText(oModel.HCorMan) + "','" + SqlText(oModel.HEnglishName) + "','" + SqlText(oModel.HEnglishAddress) + "'," + oModel.HCurID + "," + oModel.HSSID + "," + oModel.HAreaID + ",'" + SqlText(oModel.HCusStatus) + "'," + oModel.HEmpID + "," + oModel.HCreditDate + "," + oModel.HCreditRatingDate + "," + oModel.HMaxCreditRatingDate + "," + oModel.HMonthUseQty + "," + oModel.HForecastCreditRating + "," + oModel.HCreditLevelID + "," + oModel.HCountAccrualRating + "," + oModel.HSubsidyAccrualRating + "," + oModel.HCreditRating + "," + oModel.HMaxCreditRating + ", " + oModel.HCusTypeID + ")", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the parent row so it is marked as having children. A
                // HParentID that matches no row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Without this RollBack, a failure in the parent update could leave the new
                // customer row written while the parent row stays unmarked.
                oCn.RollBack(); ;
                throw ex;

            }
        }

        /// <summary>
        /// The caller passes the id to update, and oModel supplies every value. oModel.HItemID
        /// itself is not used here.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every column is assigned by name, so the order of the assignments does not
                // matter. Each text value still has to stay between quotes around SqlText.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HParentID=" + oModel.HParentID + ",HLevel=" + oModel.HLevel + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HShortName='" + SqlText(oModel.HShortName) + "',HAddress='" + SqlText(oModel.HAddress) + "',HLinkMan='" + SqlText(oModel.HLinkMan) + "',HLinkPhone='" + SqlText(oModel.HLinkPhone) + "',HMobilePhone='" + SqlText(oModel.HMobilePhone) + "',HFax='" + SqlText(oModel.HFax) + "',HPostalCode='" + SqlText(oModel.HPostalCode) + "',HEmail='" + SqlText(oModel.HEmail) + "',HBank='" + SqlText(oModel.HBank) + "',HBankAccount='" + SqlText(oModel.HBankAccount) + "',HTaxNum='" + SqlText(oModel.HTaxNum) + "',HTaxRate=" + oModel.HTaxRate + ",HCountry='" + SqlText(oModel.HCountry) + "',HCorMan='" + SqlText(oModel.HCorMan) + "',HEnglishName='" + SqlText(oModel.HEnglishName) + "',HEnglishAddress='" + SqlText(oModel.HEnglishAddress) + "',HCurID=" + oModel.HCurID + ",HSSID=" + oModel.HSSID + ",HAreaID=" + oModel.HAreaID + ",HCusStatus='" + SqlText(oModel.HCusStatus) + "',HEmpID=" + oModel.HEmpID + ",HCreditDate=" + oModel.HCreditDate + ",HCreditRatingDate=" + oModel.HCreditRatingDate + ",HMaxCreditRatingDate=" + oModel.HMaxCreditRatingDate + ",HMonthUseQty=" + oModel.HMonthUseQty + ",HForecastCreditRating=" + oModel.HForecastCreditRating + ",HCreditLevelID=" + oModel.HCreditLevelID + ",HCountAccrualRating=" + oModel.HCountAccrualRating + ",HSubsidyAccrualRating=" + oModel.HSubsidyAccrualRating + ",HCreditRating=" + oModel.HCreditRating + ",HMaxCreditRating=" + oModel.HMaxCreditRating + ",HCusTypeID=" + oModel.HCusTypeID + "Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // Runs after the row's own update, with a dot added to both codes; for example,
                // new C02 and old C01 are sent as 'C02.' and 'C01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);//修改下级代码。
                // Marks the current parent, which may differ from the one the record had before
                // the edit, as having children.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)//事务异常回滚
            {
                // Undoes the row update, the code renaming and the parent flag together before the
                // exception reaches the caller.
                oCn.RollBack(); ;
                throw ex;

            }
        }

        /// <summary>
        /// 功  能：输入项目代码时检查是否重复。
        /// </summary>
        /// <param name="sCode">项目代码</param>
        /// <param name="sItemID">项目代码修改时，必须把当前的项目代码排除</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Stopped customers are ignored, and the record with id sItemID is excluded so an
                // edited customer does not match its own code.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // Overwrites oModel.HItemID with the duplicate's id, so a caller that later reads
                // oModel.HItemID gets the matching row, not its own.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
    #region 客户明细
    public class ClsGy_Customer_View : ClsGy_Base_View
    {
        /// <summary>
        /// Refilled by GetInfo on every successful lookup. A lookup that finds no row leaves the
        /// previous customer in place.
        /// </summary>
        public Model.ClsGy_Customer_Model omodel = new Model.ClsGy_Customer_Model();
        private ClsCN oCn = new ClsCN();


        public ClsGy_Customer_View()
            : base()
        {
            ViewNameForWeb = "h_v_Gy_Customer_ForWeb";

            MvarReportTitle = "客户设置";
            MvarItemKey = "Gy_Customer";
            // Unlike SQLName in the currency view, this query neither filters stopped rows nor
            // orders its results. The drop-down version keeps the HStopflag filter and HNumber
            // ordering in separate fields.
            SQLName = "Select top 30 HItemID,HNumber 客户代码,HName 客户,HLinkMan 联系人,HLinkPhone 联系电话,HMobilePhone 手机 from Gy_Customer ";
            SQLNameForDown = " Select top 30 HItemID,HNumber 客户代码,HName 客户,HLinkMan 联系人,HLinkPhone 联系电话,HMobilePhone 手机 from Gy_Customer ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";

        }
        /// <summary>
        /// Hides the base method with new. It does nothing except suppress finalization of this
        /// object.
        /// </summary>
        public new void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 功  能：根据ID查找。
        /// </summary>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false without touching omodel when no customer has this id.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 功  能：根据Number查找。
        /// </summary>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is escaped by SqlText, so a null number searches for an empty code.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 功  能：查询返回来的Dataset，给Model赋值。
        /// </summary>
        /// <param name="Ds">返回的Dataset</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Starting from a new model keeps fields from an earlier customer out of this
                // result.
                omodel = new Model.ClsGy_Customer_Model();
                // Reads only the first row. Each listed column must be present in the DataSet,
                // which Select * provides.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HShortName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortName"]);
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMobilePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
                omodel.HFax = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFax"]);
                omodel.HPostalCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPostalCode"]);
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
                omodel.HBank = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBank"]);
                omodel.HBankAccount = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankAccount"]);
                omodel.HTaxNum = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HTaxNum"]);
                // Rates and quantities are read with isSingle, while IDs and the credit date
                // fields are read with isLong.
                omodel.HTaxRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HTaxRate"]);
                omodel.HCountry = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCountry"]);
                omodel.HCorMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCorMan"]);
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                omodel.HEnglishAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishAddress"]);
                omodel.HCurID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HSSID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HAreaID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAreaID"]);
                omodel.HCusStatus = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCusStatus"]);
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HCreditDate = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCreditDate"]);
                omodel.HCreditRatingDate = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCreditRatingDate"]);
                omodel.HMaxCreditRatingDate = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaxCreditRatingDate"]);
                omodel.HMonthUseQty = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HMonthUseQty"]);
                omodel.HForecastCreditRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HForecastCreditRating"]);
                omodel.HCreditLevelID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCreditLevelID"]);
                omodel.HCountAccrualRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HCountAccrualRating"]);
                omodel.HSubsidyAccrualRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HSubsidyAccrualRating"]);
                omodel.HCreditRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HCreditRating"]);
                omodel.HMaxCreditRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HMaxCreditRating"]);
                // HCusTypeID links the customer to a category row.
                omodel.HCusTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusTypeID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }
    #endregion
}
