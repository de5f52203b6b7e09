using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customization;


namespace Jalsano.TDS.BusinessObjects.Customization
{
	/// <summary>
	/// Adds no members. It is a separate type so that imported entries can be told apart from
	/// LORVIBEXDeduction by type while carrying the same fields.
	/// </summary>
	public class ImportDeduction : LORVIBEXDeduction
	{
	}
}
