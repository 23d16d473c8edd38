/*
 * Holds module display settings as public fields: bill type, user ID and module name sit alongside
 * frozen columns, font size and row heights, and the numbers stay 0 until set.
 */
namespace Model
{
    /// <summary>
    /// 模块参数设置主表
    /// </summary>
    public class ClsXt_ModuleParameterMain
    {
        public long HInterID;
        public string HBillType;
        public long HUserID;
        public string HModuleName;
        public long HFreezeCol;
        public long HFontSize;
        public long HHeadHeight;
        public long HContextHeight;
        public string HSortFlag;
        public string HSelTotal;
    }
}
