/*
 * Forwards saving and loading of an AcknowledgementF24G record to a DAO read from
 * DataAccess.AcknowledgementDAOf24G when the facade is constructed. Each method passes its
 * arguments unchanged and returns the DAO's result, with no checks.
 */
using System.ComponentModel;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
   public class AcknowledgementFacadeF24G
    {
        private AcknowledgementDAOF24G _acknowledgementDAOF24G = DataAccess.AcknowledgementDAOf24G;

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int SaveAcknowledgementDetailF24G(AcknowledgementF24G ObjAcknowledgementF24G)
        {
            // The int is the DAO's result, returned as is; this layer gives it no meaning.
            return _acknowledgementDAOF24G.SaveAcknowledgementDetailsF24G(ObjAcknowledgementF24G);
        }

        public AcknowledgementF24G GetAcknowledgementsDetailsF24G(int branchID, int FormID)
        {
            return _acknowledgementDAOF24G.GetAcknowledgementDetails(branchID, FormID);
        }
    }
}
