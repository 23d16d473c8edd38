/*
 * Holds one department record: the common code-list fields, plus an employee ID, a bar code and an
 * entity ID.
 */
namespace Model
{
    /// <summary>
    /// 部门设置
    /// </summary>
    public class ClsGy_Department_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HEmpID;
        public string HBarCode;
        public long HEntityID;
        public long HItemID;
        /// <summary>
        /// HUseFlag is a string, unlike the bool HEndFlag and HStopflag, so its values are not
        /// limited to true and false.
        /// </summary>
        public string HUseFlag;
    }
}
