
/*
 * Holds one text entry with a pass/fail flag, tied to a branch and a month, as a plain mutable
 * record; it has no validation or behaviour, so every rule about its values lives in the code that
 * fills it.
 */
namespace Jalsano.TDS.BusinessObjects.Customization
{
    public class VALLARATextDeduction
    {
        int _ID;
        string _Text;
        /// <summary>
        /// Defaults to false, so an entry whose flag is never set reads as incorrect.
        /// </summary>
        bool _IsCorrect;
        int _BranchID;
        int _monthID;
        
        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }
        public bool IsCorrect
        {
            get
            {
                return _IsCorrect;
            }
            set
            {
                _IsCorrect = value;
            }
        }
        public int BranchID
        {
            get
            {
                return _BranchID;
            }
            set
            {
                _BranchID = value;
            }
        }
        public int monthID
        {
            get
            {
                return _monthID;
            }
            set
            {
                _monthID = value;
            }
        }
    }


}
