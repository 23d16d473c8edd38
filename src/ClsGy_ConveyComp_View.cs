/*
 * Loads a transport company row from Gy_ConveyComp into omodel and supplies the list and top-30
 * query text. GetInfoByID and GetInfoByNumber each query one key and return false when no row
 * comes back. Otherwise GetInfo copies the first row's columns into a fresh model. The list query
 * and the where piece keep only rows with HStopflag=0.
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
public class ClsGy_ConveyComp_View : ClsGy_Base_View
{
		public  Model.ClsGy_ConveyComp_Model omodel= new ClsGy_ConveyComp_Model();
        private ClsCN oCn = new ClsCN();

        //构造函数
        public ClsGy_ConveyComp_View()
        {
            MvarReportTitle = "运输公司设置";
            MvarItemKey = "Gy_ConveyComp";
            // Ordered by HItemID; the aliases supply the column captions.
            SQLName = "Select HItemID,HNumber 运输公司代码,HName 运输公司 from Gy_ConveyComp where HStopflag=0 Order by HItemID ";
            // Has no WHERE or ORDER BY of its own; those are the two pieces set next, each with
            // leading spaces.
            SQLNameForDown = " Select top 30 HItemID,HNumber 运输公司代码,HName 运输公司 from Gy_ConveyComp ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        public void Dispose()
        {
            // Finalization is suppressed; nothing else is released.
            GC.SuppressFinalize(this);
        }
    public override bool GetInfoByID(long sItemID)
    {
        try
        {
             DataSet My = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
             // A missing id returns false without changing omodel.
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
             // A null number is searched for as an empty string.
             DataSet My = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
             if (My.Tables[0].Rows.Count == 0) return (false);
             return (this.GetInfo(My));
        }
    catch(Exception error)
    {
        throw error;
    }
    }

    public override  bool GetInfo(System.Data.DataSet Ds)
        {
        try
        {
            // A fresh model on each load, so the returned fields come from this row only.
            omodel = new ClsGy_ConveyComp_Model();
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
			// True here means the first row was copied in full.
			return(true);
        }
        catch(Exception error)
        {
            throw error;
        }
    }
}
}
