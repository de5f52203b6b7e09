/*
 * Saves and loads a branch's PDF settings, and reads its offline settings as a DataSet, through a
 * PDFSettingsDAO. Each method is marked for design-time data-source binding.
 */
using System.ComponentModel;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class PDFSettingsFacade
    {
        private PDFSettingsDAO _pdfSettingsDAO = DataAccess.PDFSettingsDAO;

        /// <summary>
        /// The Insert and Select attributes let data-source controls such as ObjectDataSource find
        /// these methods. The DAO's int is returned unchanged.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SavePDFSettings(PDFSettings pdfSettings)
        {
            return _pdfSettingsDAO.SavePDFSettings(pdfSettings);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public PDFSettings GetPDFSettings(int branchID)
        {
            return _pdfSettingsDAO.GetPDFSettings(branchID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataSet GetOfflineSettings(int branchID)
        {
            return _pdfSettingsDAO.GetOfflineSettings(branchID);
        }
    }
}
