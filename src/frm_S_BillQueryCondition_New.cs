/*
 * Handles F7 lookups on the condition grid of a frm_S_BillQueryCondition_Base form. It follows the
 * same steps as frmBillQueryCondition_New: act only in value column 4, read the caption from
 * column 2, open the matching lookup view, then store HNumber or HName in the cell and copy it
 * into the editor. Unlike that form, group and process lookups use ClsGy_Group_View and
 * ClsGy_Process_View, and date captions have no case, so they open nothing.
 */
using System;
using System.Windows.Forms;


using Pub_Class;
using DBUtility;

namespace DAL
{
    public partial class frm_S_BillQueryCondition_New : Pub_Control.frm_S_BillQueryCondition_Base
    {
        public frm_S_BillQueryCondition_New()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 快捷键处理
        /// </summary>
        public override void Sub_GridKeyView(int sKeyCode, int sRow, int sCol, DataGridView grdCondition, DataGridViewTextBoxEditingControl oEdit)
        {
            // Ten lookup views are built on each call, even when the column check below returns
            // straight away. Only the one the caption selects is ever shown.
            ClsIF_Department_View oDept = new ClsIF_Department_View();          //部门
            ClsIF_Customer_View oCust = new ClsIF_Customer_View();              //客户
            ClsIF_Currency_View oCurr = new ClsIF_Currency_View();              //币别
            ClsIF_Employee_View oEmployee = new ClsIF_Employee_View();          //职员
            ClsIF_Material_View oMater = new ClsIF_Material_View();            //物料
            ClsIF_Unit_View oUnit = new ClsIF_Unit_View();                      //计量单位
            ClsGy_Group_View oGroup = new ClsGy_Group_View();                    //班组
            ClsGy_Process_View oProcess = new ClsGy_Process_View();              //工序
            ClsIF_Supplier_View oSuppiler = new ClsIF_Supplier_View();          //供应商
            ClsIF_Warehouse_View oWarehouse = new ClsIF_Warehouse_View();            //仓库

            // Column 2 holds the field caption and column 4 the value being edited. These indexes
            // must match the grid layout set up by the base form.
            const int sColCaption = 2;
            const int sColValue = 4;

            // Calls from the caption column or any other column end here, with nothing changed.
            if (sCol != sColValue) return;

            // 118 is Keys.F7, the lookup key. 117 is Keys.F6, handled further down.
            switch (sKeyCode)
            {
                case 118:   //F7
                    // Captions are matched as exact strings. A caption that is not listed,
                    // including a date caption here, falls through with no picker shown, and the
                    // editor text is still refreshed below. A null caption value throws at
                    // ToString.
                    switch (grdCondition.Rows[sRow].Cells[sColCaption].Value.ToString())
                    {
                        // Warehouse code captions store HNumber; the matching name captions in the
                        // next group store HName from the same warehouse view.
                        case "仓库代码":
                        case "收料仓库代码":
                        case "发料仓库代码":
                        case "发货仓库代码":
                        case "调入仓库代码":
                        case "调出仓库代码":
                            // RefreshView's result decides whether the cell changes. On false the
                            // earlier value stays, and every case below works the same way.
                            if (oWarehouse.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oWarehouse.oModel.HNumber.Trim();
                            }
                            break;
                        case "仓库":
                        case "收料仓库":
                        case "发料仓库":
                        case "发货仓库":
                        case "调入仓库":
                        case "调出仓库":
                            if (oWarehouse.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oWarehouse.oModel.HName.Trim();
                            }
                            break;
                        // 生产车间 captions share the department view with 部门 and 部门名称.
                        case "部门":
                        case "部门名称":
                        case "生产车间名称":
                            if (oDept.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oDept.oModel.HName.Trim();
                            }
                            break;
                        case "部门代码":
                        case "生产车间代码":
                            if (oDept.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oDept.oModel.HNumber.Trim();
                            }
                            break;
                        // The process lookup here is ClsGy_Process_View, not the ClsIF_ view that
                        // the other form uses.
                        case "工序":
                        case "工序名称":
                            if (oProcess.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oProcess.oModel.HName.Trim();
                            }
                            break;
                        case "工序代码":
                            if (oProcess.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oProcess.oModel.HNumber.Trim();
                            }
                            break;
                        // The group lookup is likewise ClsGy_Group_View.
                        case "班组":
                        case "班组名称":
                            if (oGroup.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oGroup.oModel.HName.Trim();
                            }
                            break;
                        case "班组代码":
                            if (oGroup.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oGroup.oModel.HNumber.Trim();
                            }
                            break;
                        case "供应商":
                        case "供应商名称":

                            if (oSuppiler.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oSuppiler.oModel.HName.Trim();
                            }
                            break;
                        case "供应商代码":

                            if (oSuppiler.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oSuppiler.oModel.HNumber.Trim();
                            }
                            break;
                        case "客户":
                        case "客户名称":
                            if (oCust.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCust.oModel.HName.Trim();
                            }
                            break;
                        case "客户代码":
                            if (oCust.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCust.oModel.HNumber.Trim();
                            }
                            break;
                        case "币别":
                        case "币别名称":
                        case "货币":
                            if (oCurr.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCurr.oModel.HName.Trim();
                            }
                            break;
                        case "币别代码":
                        case "货币代码":
                            if (oCurr.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oCurr.oModel.HNumber.Trim();
                            }
                            break;
                        // Every listed role name (业务员, 主管, 负责人, 保管员 and the rest) opens the
                        // employee view. Codes and names are split only by the 代码 ending.
                        case "业务员":
                        case "业务员名称":
                        case "职员":
                        case "职员名称":
                        case "主管":
                        case "负责人":
                        case "保管员":
                        case "验收员":
                        case "领料员":
                        case "经办人":
                        case "操作员名称":
                        case "主管名称":
                            if (oEmployee.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oEmployee.oModel.HName.Trim();
                            }
                            break;
                        case "业务员代码":
                        case "主管代码":
                        case "负责人代码":
                        case "保管员代码":
                        case "验收员代码":
                        case "领料员代码":
                        case "经办人代码":
                        case "操作员代码":
                        case "职员代码":
                            if (oEmployee.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oEmployee.oModel.HNumber.Trim();
                            }
                            break;
                        // The material view's record is reached through omodel, in lower case,
                        // unlike the oModel field of the other views.
                        case "物料名称":
                        case "主件物料名称":
                            if (oMater.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oMater.omodel.HName.Trim();
                            }
                            break;
                        case "物料代码":
                        case "主件物料代码":
                            if (oMater.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oMater.omodel.HNumber.Trim();
                            }
                            break;

                        case "计量单位":
                        case "计量单位名称":
                        case "主件计量单位名称":
                            if (oUnit.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oUnit.oModel.HName.Trim();
                            }
                            break;
                        // Plain and 主件 unit code captions both store the unit's HNumber.
                        case "计量单位代码":
                        case "主件计量单位代码":
                            if (oUnit.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[sColValue].Value = oUnit.oModel.HNumber.Trim();
                            }
                            break;
                    }
                    // Copies the cell value into the editing control after any F7 in the value
                    // column. DataGridView commits the editor's text when editing ends, so
                    // skipping this line would let the old text replace the picked value.
                    // isStrNull converts the cell's object value to a string.
                    oEdit.Text = ClsPub.isStrNull(grdCondition.Rows[sRow].Cells[sColValue].Value);
                    break;
                // F6 shows only a message box and leaves the grid and the editor unchanged.
                case 117:
                    System.Windows.Forms.MessageBox.Show("此功能尚未开放！", "提示");
                    break;
            }

        }

    }
}
