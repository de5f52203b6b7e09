/*
 * Reads and saves the default-settings record by passing each call straight to the DAO taken from
 * DataAccess. The facade adds no validation, caching or transaction handling of its own.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class DefaultSettingsFacade
    {
        DefaultSettingsDAO _defaultSettingsDAO = DataAccess.DefaultSettingsDAO;

        public DefaultSettings GetDefaultSettings()
        {
            return _defaultSettingsDAO.GetDefaultSettings();
        }

        public int SaveDefaultSettings(DefaultSettings defaultSettings)
        {
            return _defaultSettingsDAO.SaveDefaultSettings(defaultSettings);
        }
    }
}
