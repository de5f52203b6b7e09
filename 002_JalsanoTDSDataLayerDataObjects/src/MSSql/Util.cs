namespace Jalsano.Utility
{
    public static class Util
    {
        /// <summary>
        /// Client ids as the database and SqlTextImport know them. The procedure routing of
        /// SqlChallan is the same rule SqlTextImport writes with numbers: 8, 17, 5 and 3 always
        /// take the 05/AB procedures and 1 and 9 only with ABConcept, 7 the CBI ones, 6 the 03
        /// ones and 16 the TMB ones.
        /// </summary>
        public enum ClientRegister
        {
            RALNELIA = 1,
            VISION = 3,
            CYMEREL = 5,
            RENREVIO = 6,
            FENNORIX = 7,
            UNI = 8,
            NAT = 9,
            TTMBMOBILE = 16,
            VALLARA = 17
        }
    }
}
