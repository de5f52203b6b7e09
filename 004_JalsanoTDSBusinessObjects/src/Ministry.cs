/*
 * Plain data holder for a ministry record. It pairs a numeric ID with a name and a code, and
 * applies no validation or defaults beyond those of the C# language.
 */
namespace  Jalsano.TDS.BusinessObjects
{
    public class Ministry
    {
        private int ministryId;
        public int MinistryID
        {
            get { return ministryId; }
            set { ministryId = value; }
        }
        private string ministryName;
        public string MinistryName
        {
            get { return ministryName; }
            set { ministryName = value; }
        }
        private string ministryCode;
        public string MinistryCode
        {
            get { return ministryCode; }
            set { ministryCode = value; }
        }
    }
}
