/*
 * Reads one Gy_VirtualStockPlaceGroup row into the public omodel field, located by HItemID or by
 * HNumber. The finders return false and leave omodel alone when nothing matches. Otherwise GetInfo
 * copies row 0, HVirtualWHID included, through the ClsPub helpers. The constructor supplies the
 * table key, report title, web view name and list query that the base class uses.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using SQLHelper;


namespace DAL
{
    //----  表：Gy_VirtualStockPlaceGroup 类  ----
    //----  描述：显示  ----
    
    public class ClsGy_VirtualStockPlaceGroup_View : ClsGy_Base_View
    {
        /// <summary>
        /// The model type is namespace-qualified because this file has no using for Model.
        /// </summary>
        public Model.ClsGy_VirtualStockPlaceGroup_Model omodel = new Model.ClsGy_VirtualStockPlaceGroup_Model();
        private ClsCN oCn = new ClsCN();



        //'类初始化,设置缺省值
        public ClsGy_VirtualStockPlaceGroup_View()
        {
            ViewNameForWeb = "h_v_Gy_VirtualStockPlaceGroup_ForWeb";

            MvarReportTitle = "虚仓仓位组设置";
            MvarItemKey = "Gy_VirtualStockPlaceGroup";

            // Active rows only, with code and name under display headings, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 虚仓仓位组代码,HName 虚仓仓位组 from Gy_VirtualStockPlaceGroup where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }


        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Uses Select * so GetInfo finds all eleven columns it reads by name.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // SqlText doubles any quotes in the number before it goes into the literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_VirtualStockPlaceGroup_Model();
                // Reads only the first row; a result with more rows still loads just that one.
                omodel.HItemID =  ClsPub.isLong( Ds.Tables[0].Rows[0]["HItemID"] );
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HName"] );
                omodel.HShortNumber = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong( Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong( Ds.Tables[0].Rows[0]["HLevel"] );
                omodel.HEndFlag = ClsPub.isBool( Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool( Ds.Tables[0].Rows[0]["HStopflag"] );
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // HVirtualWHID is the one column read here that
                // ClsGy_VirtualStockClass_View.GetInfo does not read.
                omodel.HVirtualWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HVirtualWHID"]);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }
 

}
