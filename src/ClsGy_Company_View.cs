/*
 * Reads one company row from Gy_Company into omodel, mapping every column that the control class
 * writes, including contact, bank and registration details. Lookups by id or by number return
 * false when nothing matches. Otherwise they pass the DataSet to GetInfo, which builds a new model
 * from the first row. The constructor sets only SQLName, which lists active companies by id.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;
using DBUtility;
using Model;

namespace DAL
{
public class ClsGy_Company_View : ClsGy_Base_View
{
		/// <summary>
		/// Replaced on each successful load, so callers should read the reference after the call
		/// rather than keep an older one.
		/// </summary>
		public  Model.ClsGy_Company_Model omodel= new ClsGy_Company_Model();
		private ClsCN oCn = new ClsCN();

        //构造函数
        public ClsGy_Company_View()
        {
            MvarReportTitle = "企业设置";
            MvarItemKey = "Gy_Company";
            // Captions come from the column aliases; stopped companies are left out.
            SQLName = "Select HItemID,HNumber 企业代码,HName 企业 from Gy_Company where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only tells the garbage collector to skip finalization; the connection is not
            // touched.
            GC.SuppressFinalize(this);
        }
    public override bool GetInfoByID(long sItemID)
    {
        try
        {
             DataSet My = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
             // An empty result returns false and leaves omodel as it was.
             if(My.Tables[0].Rows.Count==0) return(false);
             return(this.GetInfo(My));
        }
        catch(Exception error)
        {
        throw error;
        }
    }
    public override bool GetInfoByNumber(string sNumber)
    {
        try
        {
             // Quotes are doubled as in the control class; a null number searches for an empty
             // string.
             DataSet My = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
             if (My.Tables[0].Rows.Count == 0) return (false);
             return (this.GetInfo(My));
        }
    catch(Exception error)
    {
        throw error;
    }
    }

    /// <summary>
    /// Reads only Rows[0], so an empty table would fail on the row index; both lookups check the
    /// count before calling.
    /// </summary>
    public override  bool GetInfo(System.Data.DataSet Ds)
        {
        try
        {
            omodel = new ClsGy_Company_Model();
            omodel.HItemID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HItemID"]);
            omodel.HNumber  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HNumber"]);
            omodel.HName  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HName"]);
            omodel.HShortNumber  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HShortNumber"]);
            omodel.HParentID  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HParentID"]);
            omodel.HLevel  = ClsPub.isLong( Ds.Tables[0].Rows[0]["HLevel"]);
            omodel.HEndFlag  = ClsPub.isBool( Ds.Tables[0].Rows[0]["HEndFlag"]);
            omodel.HStopflag  = ClsPub.isBool( Ds.Tables[0].Rows[0]["HStopflag"]);
            omodel.HRemark  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HRemark"]);
            omodel.HHelpCode  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HHelpCode"]);
            // HMakeTime is held as text, matching the quoted string the control class stores.
            omodel.HMakeTime  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HMakeTime"]);
            omodel.HShortName  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HShortName"]);
            omodel.HAddress  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HAddress"]);
            omodel.HLinkMan  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HLinkMan"]);
            omodel.HLinkPhone  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HLinkPhone"]);
            omodel.HMobilePhone  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HMobilePhone"]);
            omodel.HFax  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HFax"]);
            omodel.HPostalCode  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HPostalCode"]);
            omodel.HEmail  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HEmail"]);
            omodel.HBank  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HBank"]);
            omodel.HBankAccount  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HBankAccount"]);
            omodel.HTaxNum  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HTaxNum"]);
            omodel.HBusinessLicence  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HBusinessLicence"]);
            omodel.HOrganizationCode  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HOrganizationCode"]);
            omodel.HSocialCreditCode  = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HSocialCreditCode"]);
            // Reaching here means every column named above was present in the Select * result.
            return(true);
        }
        catch(Exception error)
        {
            throw error;
        }
    }
}
}
