/*
 * Holds one record in public fields with no behaviour; using System is needed only for the three
 * DateTime fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 业户设置
    /// </summary>
    public class ClsGy_Room_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public bool HPublic;
        public long HBuildingID;
        public string HMasterName;
        public string HMasterCard;
        /// <summary>
        /// HMasterBirthDay and HAge are set separately and nothing here derives one from the other,
        /// so they can disagree.
        /// </summary>
        public DateTime HMasterBirthDay;
        public long HAge;
        public string HLinkPhone;
        public string HMobilePhone;
        public string HEmail;
        public string HType;
        public long HContractYear;
        /// <summary>
        /// An unset DateTime is DateTime.MinValue, not null, so an empty contract date can only be
        /// told from a real one by checking for that value.
        /// </summary>
        public DateTime HContractBDate;
        public DateTime HContractEDate;
        public string HPayType;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
