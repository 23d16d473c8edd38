/*
 * Reads and writes operator rows in Gy_Czygl, where Czybm holds the code, Czymc the name and Czmm
 * the password. Callers set UserCode, UserName and Psd before AddCzymc, UpdateCzymc or ChangePsd,
 * while the lookup methods take their values as arguments. Some statements bind SqlParameters, and
 * the rest quote text through SqlText. Each instance creates its own ClsCN.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsUser
    { 
        
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();	// 用于连接数据库
        public string UserCode;
        public string UserName;
        public string Psd;

        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

        public bool AddCzymc()
        {
           
                // Inserts UserCode, UserName and Psd as a new row, then returns true; it throws
                // rather than returning false.
                oCn.RunProc("insert into Gy_Czygl(Czybm,Czymc,Czmm) values('" + SqlText(UserCode) + "','" + SqlText(UserName) + "','" + SqlText(Psd) + "')");
                return true;
            
        }

        public bool DeleteCzymc(string ID)
        {
           
                oCn.RunProc("delete from Gy_Czygl where Czybm='" + SqlText(ID) + "'");
                return true;
             
        }

        public DataSet GetAllUser()
        {
            return (oCn.RunProcReturn("select * from Gy_Czygl", "Gy_Czygl"));
        }

        public bool UpdateCzymc(string ID)
        {
           
                // Changes the name and password of the row whose code equals ID; UserCode is not
                // used here.
                oCn.RunProc("update Gy_Czygl set Czymc='" + SqlText(UserName) + "',Czmm='" + SqlText(Psd) + "' where Czybm='" + SqlText(ID) + "'");
                return true;
              
        }

        /// <summary>
        /// Matches name and password through bound parameters, and may return a DataSet with no
        /// rows.
        /// </summary>
        public DataSet CheckCzymc(string sUser, string sPsd)
        {
            SqlParameter[] para = { oCn.MakeInParam("@Czymc",SqlDbType.VarChar,100,sUser),
                                         oCn.MakeInParam("@Czmm",SqlDbType.VarChar,100,sPsd)};

            return (oCn.RunProcReturn("select * from Gy_Czygl where Czymc=@Czymc and Czmm=@Czmm ", para, "Gy_Czygl"));
        }

        public DataSet GetUserByMainID(string MainID)
        {
            SqlParameter[] para = { oCn.MakeInParam("@MainID",SqlDbType.VarChar,30,MainID)};

            return (oCn.RunProcReturn("select * from Gy_Czygl where Czybm=@MainID ", para, "Gy_Czygl"));
        }

        public bool ChangePsd()
        {
            try
            {
               // The row is chosen by comparing Czymc with UserCode, and any exception becomes
               // false.
               oCn.RunProc("update Gy_Czygl set Czmm='" + SqlText(Psd) + "' where Czymc='" + SqlText(UserCode) + "'");               
               return true;

            }
            catch (Exception e)
            {
                return false;
            }
        
            
        }

        public DataSet CheckMainID(string MainID, string sPsd)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("select * from Gy_Czygl where Czybm='" + SqlText(MainID) + "' and Czmm='" + SqlText(sPsd)  + "' ", "Gy_Czygl");
                // An empty result becomes null, so callers test for null rather than row count.
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch(Exception e) {throw  e; }
        }

    }
}
