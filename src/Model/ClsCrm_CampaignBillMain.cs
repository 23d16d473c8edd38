/*
 * Holds the header of one marketing campaign as public fields. It pairs planned and actual figures
 * for cost, sales quantity, response quantity and back rate, and none of these is derived from
 * another here. HDate is a DateTime, while the other dates are strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 市场活动主表
    /// </summary>
    public class ClsCrm_CampaignBillMain
    {
        public DateTime HDate;
        public string HCampaignName;
        public string HCampaignStatus;
        public string HManager;
        public string HProduct;
        public string HCampaignType;
        /// <summary>
        /// The planned and actual begin and end dates are strings, so comparing or ordering them
        /// needs parsing outside this class.
        /// </summary>
        public string HBeginDate;
        public string HEndDate;
        public string HRelBeginDate;
        public string HRelEndDate;
        public string HCampaignContext;
        public string HCampaignTag;
        public string HCampaignProc;
        public string HTarget;
        public string HTargetArea;
        public string HSponsor;
        /// <summary>
        /// HSponsorQty is a string, unlike the double planned and actual quantities below.
        /// </summary>
        public string HSponsorQty;
        public double HPlanCost;
        public double HRelCost;
        public string HPlanResult;
        public double HPlanEarning;
        public double HPlanSellQty;
        public double HRelSellQty;
        public double HPlanResponseQty;
        public double HRelResponseQty;
        /// <summary>
        /// HPlanBackRate and HRelBackRate are stored as given; nothing here computes them from the
        /// response or sales quantities.
        /// </summary>
        public double HPlanBackRate;
        public double HRelBackRate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
