/*
 * Manages links between challans and deductions: single and bulk linking, unlinking by link,
 * challan, deduction or period, reads that combine challan details with their deduction links, and
 * a greedy automatic matcher. Most members pass through to one ChallanDeductionLinkDAO. The
 * composed reads and AutoLink also call ChallanFacade and DeductionFacade. AutoLink loads the
 * unlinked challans and the unlinked deductions that carry tax, and sorts the challans. It then
 * gives each deduction to the first challan whose remaining amounts cover it, and sends all the
 * links to the DAO in one call. It returns a status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class ChallanDeductionLinkFacade
    {
        /// <summary>
        /// Created per facade instance from DataAccess. Every method reads it and none reassigns
        /// it.
        /// </summary>
        ChallanDeductionLinkDAO _challanDeductionLinkDAO = DataAccess.ChallanDeductionLinkDAO;

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public void Link(ChallanDeductionLink challanDeductionLink)
        {
            _challanDeductionLinkDAO.Link(challanDeductionLink);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public void Link(ChallanDeductionLink challanDeductionLink, object oldChallanLinkID)
        {
            // The old link is removed before the new one is written, so a failing Link can leave
            // the deduction with no link at all. A non-null value that Convert.ToInt32 cannot
            // convert throws before anything changes.
            if (oldChallanLinkID != null)
                UnLink(Convert.ToInt32(oldChallanLinkID));

            Link(challanDeductionLink);
        }

        /// <summary>
        /// This is done to enhance the performance instead of iterating the collection of DeductionLink in sp 
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public void Link(List<ChallanDeductionLink> challanDeductionLinks)
        {
            // The DAO's list Link returns a bool, as AutoLink shows, but this overload discards
            // it, so callers get no success flag.
            _challanDeductionLinkDAO.Link(challanDeductionLinks);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool UnLink(int linkID)
        {
            return _challanDeductionLinkDAO.UnLink(linkID);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool UnLinkOnChallanID(int challanID)
        {
            return _challanDeductionLinkDAO.UnLinkOnChallanID(challanID);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool UnLinkOnDeductionID(List<int> uncheckedIDs, bool IsDeduction)
        {
            return _challanDeductionLinkDAO.UnLinkOnDeductionID(uncheckedIDs, IsDeduction);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool UnLinkOnDeductionID(int deductionID, bool IsDeduction)
        {
            return _challanDeductionLinkDAO.UnLinkOnDeductionID(deductionID, IsDeduction);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool UnLink(int branchID, int formID, int quarter, bool excludePrevQtr)
        {
            // Removes links for a whole branch, form and quarter. excludePrevQtr is passed on, and
            // the DAO decides which quarters it covers.
            return _challanDeductionLinkDAO.UnLink(branchID, formID, quarter, excludePrevQtr);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public ChallanDeductionLink GetChallanDeductionLinkDetail(int challanID, int branchID)
        {
            // Combines two sources: the challan comes from ChallanFacade and its links from this
            // DAO. Each call makes both lookups.
            return new ChallanDeductionLink()
            {
                BranchID = branchID,
                Challan = new ChallanFacade().GetChallanDetail(challanID),
                DeductionLinks = _challanDeductionLinkDAO.GetDeductionLinks(challanID)
            };
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<ChallanDeductionLink> GetChallanDeductionLinkDetails(int branchID, int formID)
        {
            List<ChallanDeductionLink> challanDeductionLinks = new List<ChallanDeductionLink>();

            List<Challan> challans = new ChallanFacade().GetChallansBasedOnBranchFormID(branchID, formID);
            
            // Makes one detail lookup per challan, in the order ChallanFacade returned them. The
            // result has one entry per challan, even when a challan has no links.
            for (int i = 0; i < challans.Count; i++)
            {
                challanDeductionLinks.Add(GetChallanDeductionLinkDetail(challans[i].ChallanID, branchID));
            }

            return challanDeductionLinks;
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public int AutoLink(int branchID, int formType, int quarter, bool excludePrevQtr, bool linkOnTotal, bool retainLink, bool dateWise)
        {
            // Status codes: 0 means links were built and the DAO reported success (or was given an
            // empty list), -1 means the DAO returned false, 1 means there are challans but no
            // qualifying deductions, and 2 means there are no unlinked challans.
            int result = 0;
            
            List<ChallanDeductionLink> challanDeductionLinks = new List<ChallanDeductionLink>();
            
            List<Challan> unlinkedChallans = unlinkedChallans = new ChallanFacade().GetUnlinkedChallans(branchID, formType, quarter, excludePrevQtr, string.Empty, 0, false);

            if (unlinkedChallans.Count > 0)
            {
                // Challans whose paid date equals the framework default get a fixed constant date
                // instead. When sorted by paid date they then group at that constant rather than
                // at the default value. This changes the Challan objects in memory.
                var filteredPaidDate = unlinkedChallans.Where(challan => challan.ChallanPaidDate == Jalsano.Framework.Common.DefaultDate).ToList();
                foreach (Challan challan in filteredPaidDate)
                {
                    challan.ChallanPaidDate = new DateTime(2050, 01, 01);
                }
            }            

            // The order matters because each deduction goes to the first challan that can absorb
            // it. dateWise puts challans with earlier paid dates first; otherwise the quarter
            // leads. Ties are broken by the remaining keys.
            if (dateWise)
                unlinkedChallans = unlinkedChallans.OrderBy(challan => challan.ChallanPaidDate).ThenBy(challan => challan.ChallanID).ThenBy(challan => challan.Quarter).ToList();
            else
                unlinkedChallans = unlinkedChallans.OrderBy(challan => challan.Quarter).ThenBy(challan => challan.ChallanPaidDate).ThenBy(challan => challan.ChallanID).ToList();

            if (unlinkedChallans.Count > 0)
            {
                // Keeps deductions with nonzero income tax, or with positive surcharge or cess. A
                // deduction whose tax figures are all zero is dropped and is never linked here.
                List<Deduction> unlinkedDeductions = new DeductionFacade().GetUnlinkedDeductions(branchID, formType, quarter).Where(ded => ded.IncomeTax != 0 || ded.Surcharge > 0 || ded.EducationCess > 0).ToList();

                if (unlinkedDeductions.Count > 0)
                {
                    // dedCount is kept separately because matched deductions are removed from the
                    // list during the inner loop.
                    int challanCount = unlinkedChallans.Count;
                    int dedCount = unlinkedDeductions.Count;

                    // Greedy first-fit: every challan in turn scans all deductions still
                    // unassigned, so a deduction taken by an earlier challan is never offered to a
                    // later one.
                    for (int i = 0; i < challanCount; i++)
                    {
                        ChallanDeductionLink challanDeductionLink = new ChallanDeductionLink();
                        challanDeductionLink.BranchID = unlinkedChallans[i].BranchID;
                        challanDeductionLink.Challan = unlinkedChallans[i];
                        challanDeductionLink.DeductionLinks = new List<DeductionLink>();

                        for (int j = 0; j < dedCount; j++)
                        {
                            // Challan total tax >= deduction total tax
                            if (linkOnTotal)
                            {
                                // Compares totals only, so parts can go negative. Example: a
                                // challan with 100 tax, 0 surcharge and 10 cess covers a deduction
                                // of 105, 0 and 3, because 110 >= 108; the challan is left at -5,
                                // 0 and 7. The component-wise branch would reject this match,
                                // since 100 < 105.
                                if (unlinkedChallans[i].IncomeTax + unlinkedChallans[i].Surcharge + unlinkedChallans[i].EducationCess >=
                                    unlinkedDeductions[j].IncomeTax + unlinkedDeductions[j].Surcharge + unlinkedDeductions[j].EducationCess)
                                {
                                    DeductionLink deductionLink = new DeductionLink();
                                    deductionLink.Deduction = unlinkedDeductions[j];
                                    deductionLink.DeductionLinkID = -1;

                                    // Lowers the challan's remaining amounts in memory, so later
                                    // deductions are checked against what is left. Example: a
                                    // challan of 1000 and 30 takes a deduction of 600 and 18,
                                    // leaving 400 and 12; a next deduction of 500 and 15 no longer
                                    // fits.
                                    unlinkedChallans[i].IncomeTax -= unlinkedDeductions[j].IncomeTax;
                                    unlinkedChallans[i].Surcharge -= unlinkedDeductions[j].Surcharge;
                                    unlinkedChallans[i].EducationCess -= unlinkedDeductions[j].EducationCess;

                                    challanDeductionLink.DeductionLinks.Add(deductionLink);

                                    // After RemoveAt the next deduction moves into index j, so j
                                    // and dedCount are both lowered to re-examine that index and
                                    // stay within bounds.
                                    unlinkedDeductions.RemoveAt(j);
                                    j--;
                                    dedCount--;
                                }
                            }
                            else
                            {
                                // Challan Income Tax >= Deduction Income Tax && Challan Educ Cess >= Deduction Educ Cess
                                if (unlinkedChallans[i].IncomeTax >= unlinkedDeductions[j].IncomeTax &&
                                    unlinkedChallans[i].Surcharge >= unlinkedDeductions[j].Surcharge &&
                                    unlinkedChallans[i].EducationCess >= unlinkedDeductions[j].EducationCess)
                                {
                                    // Links only when each of the three amounts is covered on its
                                    // own, so no part of the challan's remainder can go below
                                    // zero.
                                    DeductionLink deductionLink = new DeductionLink();
                                    deductionLink.Deduction = unlinkedDeductions[j];
                                    deductionLink.DeductionLinkID = -1;

                                    unlinkedChallans[i].IncomeTax -= unlinkedDeductions[j].IncomeTax;
                                    unlinkedChallans[i].Surcharge -= unlinkedDeductions[j].Surcharge;
                                    unlinkedChallans[i].EducationCess -= unlinkedDeductions[j].EducationCess;

                                    challanDeductionLink.DeductionLinks.Add(deductionLink);

                                    unlinkedDeductions.RemoveAt(j);
                                    j--;
                                    dedCount--;
                                }
                            }
                        }

                        // Challans that matched nothing are left out, so the list sent to the DAO
                        // holds only challans with at least one link.
                        if (challanDeductionLink.DeductionLinks.Count != 0)
                            challanDeductionLinks.Add(challanDeductionLink);
                    }

                    // With retainLink false the list goes to the DAO's AutoLink together with
                    // branch, form, quarter and excludePrevQtr. With true it goes to the plain
                    // list Link. Either call runs even when no challan matched, in which case the
                    // list is empty.
                    if (!retainLink)
                    {
                        if (!_challanDeductionLinkDAO.AutoLink(challanDeductionLinks, branchID, formType, quarter, excludePrevQtr))
                            result = -1;
                    }
                    else
                    {
                        if (!_challanDeductionLinkDAO.Link(challanDeductionLinks))
							result = -1;
                    }
                }
                else
                {
                    // There are challans, but no deduction survived the tax filter.
                    result = 1; //  No unlinked deduction
                }
            }
            else
            {
                result = 2; // No unlinked challans
            }

            return result;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetDeds(int startRow, int pageSize, int branchID, int formID, int challanID, string deducteeName  )
        {
            // startRow and pageSize go to the DAO for paging. GetDedsCount takes the same filters
            // so a pager can show the total.
            return _challanDeductionLinkDAO.GetDeds(startRow, pageSize, branchID, formID, challanID, deducteeName);
        }
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetDedsCount(int branchID, int formID, int challanID, string deducteeName)
        {
            return _challanDeductionLinkDAO.GetDedsCount(branchID, formID, challanID, deducteeName); 
        }

        public Deduction GetDeductionDetailBasedOnChallanID(int formID, int challanID, string name)
        {
            return _challanDeductionLinkDAO.GetDeductionDetailBasedOnChallanID(formID, challanID, name);
        }
        #region Across Branches

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Challan> ChallanGetInfoAcrossDB(string SFITDSbranchCode, string SFITDSfromDate, string SFITDStoDate)
        {
            // The three arguments are strings, including the dates, and are passed through without
            // parsing.
            return _challanDeductionLinkDAO.ChallanGetInfoAcrossDB(SFITDSbranchCode, SFITDSfromDate, SFITDStoDate);
        }

        #endregion
    }
}
