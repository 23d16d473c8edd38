/*
 * Loads one group row from Gy_Group into the public omodel, found by ID, by number or by HProcID.
 * Each lookup runs a Select * and returns false on an empty result. Otherwise it passes the
 * DataSet to GetInfo, which builds a new model from the first row only. The constructor sets the
 * title, the table key and the list query texts.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Group_View:DBUtility.ClsGy_Base_View
    {        
        public Model.ClsGy_Group_Model omodel = new Model.ClsGy_Group_Model();
        private ClsCN oCn = new ClsCN();


      
        //析构函数
        public void Dispose()
        {
            // Only suppresses finalization; oCn is left as it is.
            GC.SuppressFinalize(this);
        }
        
        //构造函数
        public ClsGy_Group_View()
        {
            MvarReportTitle = "班组设置";
            MvarItemKey = "Gy_Group";
            // Lists non-stopped groups in HItemID order, with localized column aliases.
            SQLName = "Select HItemID,HNumber 班组代码,HName 班组 from Gy_Group where HStopflag=0 Order by HItemID ";
            // Parts of a 30-row list query, filtered on HStopflag=0 and sorted by HNumber, held as
            // separate strings.
            SQLNameForDown = " Select top 30 HItemID,HNumber 班组代码,HName 班组 from Gy_Group ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                System.Data.DataSet ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                System.Data.DataSet ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }       
        /// <summary>
        /// Not an override, so it is reachable only through this type. If several groups share the
        /// process ID, the first row returned is loaded.
        /// </summary>
        public  bool GetInfoByProcID(long sProcID)
        {
            try
            {
                System.Data.DataSet ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HProcID='" + sProcID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }       

        //获取信息并显示
        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                // Created fresh on each call, so values from an earlier lookup never remain.
                omodel = new Model.ClsGy_Group_Model();
                // Convert.ToInt64 and the bool casts throw on DBNull, so a NULL numeric or flag
                // column aborts the load. String columns read DBNull as an empty string.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (bool)(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = (bool)(DS.Tables[0].Rows[0]["HStopflag"]);                
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HEmpQty = Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpQty"]);
                omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HProcID = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcID"]);
                // HDeptNumber is taken from this row as stored, not looked up from HDeptID.
                omodel.HDeptNumber = DS.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                // The HBarCodeForBase column feeds the model's HBarCode field.
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCodeForBase"].ToString().Trim();
                              

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
