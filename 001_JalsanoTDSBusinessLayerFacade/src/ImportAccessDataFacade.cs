/*
 * Passes imported Access data and a financial year to an AccessImportData built for one file path,
 * and returns its string result.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer;
using Jalsano.TDS.DataLayer.DataObjects.MSAccess;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class ImportAccessDataFacade
    {
        /// <summary>
        /// Set only by the filePath constructor; SaveImportAccessData uses it, so build the facade
        /// with a path before saving.
        /// </summary>
        private AccessImportData _accessImportData;

        public ImportAccessDataFacade()
        {
        }

        public ImportAccessDataFacade(string filePath)
        {
            _accessImportData = new AccessImportData(filePath);
        }

        public string SaveImportAccessData(ImportAccessData importAccessData, int finYear)
        {
            return _accessImportData.SaveImportAccessData(importAccessData, finYear);
        }
    }
}
