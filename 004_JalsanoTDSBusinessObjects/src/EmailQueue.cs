/*
 * Holds one queued notification entry: branch, form and quarter, the deductee PAN, email and SMS
 * URLs, a status text and a record id. Each is a plain property over a private field, with no
 * checks; ints default to 0 and strings to null.
 */
namespace Jalsano.TDS.BusinessObjects
{
   public class EmailQueue
    {
       private int _branchid;

       public int BranchID
       {
           get { return _branchid; }
           set { _branchid = value; }
       }

       private int _Formid;

       public int FormID
       {
           get { return _Formid; }
           set { _Formid = value; }
       }

       /// <summary>
       /// No range is enforced, so any int is accepted as a quarter.
       /// </summary>
       private int _Quarter;

       public int Quarter
       {
           get { return _Quarter; }
           set { _Quarter = value; }
       }

       private string _DeducteePAN;

       public string DeducteePAN
       {
           get { return _DeducteePAN; }
           set { _DeducteePAN = value; }
       }

       private string _EmailURL;

       public string EmailURL
       {
           get { return _EmailURL; }
           set { _EmailURL = value; }
       }

       private string _SMSURL;

       public string SMSURL
       {
           get { return _SMSURL; }
           set { _SMSURL = value; }
       }

       /// <summary>
       /// Free text; this class defines no fixed set of status values.
       /// </summary>
       private string _Status;

       public string Status
       {
           get { return _Status; }
           set { _Status = value; }
       }

       private int _recordid;

       public int RecordID
       {
           get { return _recordid; }
           set { _recordid = value; }
       }
    

    }
}
