/*
 * Holds one record in public fields with no behaviour; using System is there for the HBirthDay
 * DateTime.
 */
using System;

namespace Model
{
    /// <summary>
    /// 个人买家设置
    /// </summary>
    public class ClsGy_SingleBuyer_Model
    {
        public long HItemID;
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
        public string HSex;
        public DateTime HBirthDay;
        /// <summary>
        /// HAge is stored next to HBirthDay rather than derived from it, so the two agree only if
        /// the filling code keeps them so.
        /// </summary>
        public long HAge;
        public string HLinkPhone;
        public string HEmail;
        public string HQQ;
        public string HIDCard;
        public long HAreaUserID;
        public string HBuildingNo;
        public string HRoomNo;
        public string HAddress;
        /// <summary>
        /// HUseFlag is a string here, unlike the bool HUseFlag on ClsGy_RoutingBillMain.
        /// </summary>
        public string HUseFlag;
    }
}
