/*
 * Holds one currency record in which HScale is a whole-number long, while HExchangeRate is a
 * double that keeps about fifteen significant digits.
 */
namespace Model
{
    public class ClsGy_Currency_Model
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
        public long HScale;
        public double HExchangeRate;
        public long HItemID;
        public string HBarCode;
    }
}
