using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// 基础资料查询类的基类(取信息、参照选择)
    /// </summary>
    public class ClsGy_Base_View
    {
        public string MvarItemKey = "";
        public string MvarReportTitle = "";
        //引用时用，返回记录集(第0列内码，第1列代码，第2列名称)
        public string SQLName = "";
        public string SQLWhere = "";
        public string SQLOrder = "";
        //参照框中预置的查找内容
        public string WherePart = "";
        //维护时用
        public string SQLList = "";
        //下拉网格用
        public string SQLNameForDown = "";
        public string SQLWhereForDown = "";
        public string SQLOrderForDown = "";
        public string SQLNameForNew = "";
        public string SQLWhereForNew = "";
        public string SQLOrderForNew = "";
        public string SQLNameByRelation = "";
        public string ViewNameForWeb = "";
        public string sBillColName = "";
        public string sBillColNumber = "";
        public string sBillShowItem = "";
        public string sBillView = "";
        public string sBillOrder = "";
        //参照选中的记录
        public Model.ClsGy_Base_Model oModel = new Model.ClsGy_Base_Model();

        public ClsGy_Base_View()
        {
        }

        /// <summary>
        /// 根据内码取得一条信息
        /// </summary>
        public virtual bool GetInfoByID(long sItemID)
        {
            return GetInfoBy("HItemID", SqlDbType.BigInt, 8, sItemID);
        }

        /// <summary>
        /// 根据代码取得一条信息
        /// </summary>
        public virtual bool GetInfoByNumber(string sNumber)
        {
            return GetInfoBy("HNumber", SqlDbType.VarChar, 200, sNumber ?? "");
        }

        /// <summary>
        /// 根据名称取得一条信息
        /// </summary>
        public virtual bool GetInfoByName(string sName)
        {
            return GetInfoBy("HName", SqlDbType.VarChar, 200, sName ?? "");
        }

        // 按一列的值取 MvarItemKey 的记录，找到时由 GetInfo 取第一行
        private bool GetInfoBy(string sColumn, SqlDbType oType, int iSize, object oValue)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            SqlParameter[] prams = {
                oCn.MakeInParam("@" + sColumn, oType, iSize, oValue)
            };
            DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where " + sColumn + "=@" + sColumn, prams, MvarItemKey);
            if (Ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            return GetInfo(Ds);
        }

        /// <summary>
        /// 取第一行的内码、代码、名称
        /// </summary>
        public virtual bool GetInfo(DataSet Ds)
        {
            if (Ds == null || Ds.Tables.Count == 0 || Ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            DataTable oTable = Ds.Tables[0];
            DataRow oRow = oTable.Rows[0];
            oModel = new Model.ClsGy_Base_Model();
            if (oTable.Columns.Contains("HItemID")) oModel.HItemID = ClsPub.isLong(oRow["HItemID"]);
            if (oTable.Columns.Contains("HNumber")) oModel.HNumber = ClsPub.isStrNull(oRow["HNumber"]);
            if (oTable.Columns.Contains("HName")) oModel.HName = ClsPub.isStrNull(oRow["HName"]);
            return true;
        }

        /// <summary>
        /// 参照：列出 SQLName + SQLWhere + SQLOrder 的记录，选中的一行写入 oModel
        /// </summary>
        public virtual bool RefreshView()
        {
            string sSql = SQLName + SQLWhere + SQLOrder;
            if (sSql.Trim() == "")
            {
                return false;
            }
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            DataSet Ds = oCn.RunProcReturn(sSql, MvarItemKey);
            if (Ds == null || Ds.Tables.Count == 0 || Ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            Pub_Control.frmHlpInfo_View oFrm = new Pub_Control.frmHlpInfo_View();
            try
            {
                oFrm.sTitle = MvarReportTitle;
                oFrm.sBill = MvarItemKey;
                oFrm.txtFindInfo.Text = WherePart;
                oFrm.grdShow.DataSource = Ds.Tables[0].DefaultView;
                oFrm.grdShow.Columns[0].Visible = false;
                // 窗体加载时重新绑定会重建列，内码列仍要隐藏
                oFrm.grdShow.DataBindingComplete += delegate
                {
                    if (oFrm.grdShow.Columns.Count > 0)
                    {
                        oFrm.grdShow.Columns[0].Visible = false;
                    }
                };
                oFrm.ShowDialog();
                if (oFrm.OKTag != ClsPub.Enum_OKTag.OK || oFrm.grdShow.CurrentRow == null)
                {
                    return false;
                }
                int iRow = oFrm.grdShow.CurrentRow.Index;
                Model.ClsGy_Base_Model oPick = new Model.ClsGy_Base_Model();
                oPick.HItemID = ClsPub.isLong(oFrm.grdShow.Rows[iRow].Cells[0].Value);
                oPick.HNumber = ClsPub.isStrNull(oFrm.grdShow.Rows[iRow].Cells[1].Value);
                oPick.HName = ClsPub.isStrNull(oFrm.grdShow.Rows[iRow].Cells[2].Value);
                oModel = oPick;
                return true;
            }
            finally
            {
                oFrm.Dispose();
            }
        }
    }
}
