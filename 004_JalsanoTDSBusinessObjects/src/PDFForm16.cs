/*
 * Extends PDFForm16A with one more property, PDFSalaryDetails, which stores and returns a
 * SalaryDetails value without any check.
 */
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessObjects
{
   public class PDFForm16 : PDFForm16A
   {
       #region PRIVATE FIELDS

       private SalaryDetails _salaryDetails;

       #endregion

       #region PUBLIC PROPERTIES

       public SalaryDetails PDFSalaryDetails
       {
           get { return _salaryDetails; }
           set { _salaryDetails = value; }
       }
       #endregion
    }
}
