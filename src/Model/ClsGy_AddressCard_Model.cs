/*
 * Holds one address-card record as public fields. It combines the common base-data fields with
 * material, card and area links.
 */
using System;

namespace Model
{
    /// <summary>
    /// 地址卡设置
    /// </summary>
    public class ClsGy_AddressCard_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HMaterID;
        public string HMaterNumber;
        public string HMaterDesc;
        public string HCardNo;
        public string HDescription;
        public string HMaker;
        /// <summary>
        /// When unset, HMakeDate is DateTime.MinValue.
        /// </summary>
        public DateTime HMakeDate;
        public string HVersionNum;
        public long HAreaID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        /// <summary>
        /// HUseFlag is a string, not a bool like HEndFlag and HStopflag.
        /// </summary>
        public string HUseFlag;
        public long HItemID;
    }
}
