/*
 * Holds the ID pair and the RevRRNO and RevRRDate values as read/write properties with no checks;
 * RevRRDate stays at DateTime.MinValue until it is assigned.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
	/// <summary>
	/// Summary description for AcknowledgementDetails.
	/// </summary>
	public class AcknowledgementDetails
	{
		private int _revAckID;
		private int _ackID;
		private string _revRRNo;
		private DateTime _revRRDate;

		public int RevAckID
		{
			get{return _revAckID;}
			set{_revAckID=value;}
		}

		/// <summary>
		/// This property has the same name and type as Acknowledgement.AckID, but nothing here
		/// checks that a matching Acknowledgement exists.
		/// </summary>
		public int AckID
		{
			get{return _ackID;}
			set{_ackID=value;}
		}

		public string RevRRNO
		{
			get{return _revRRNo;}
			set{_revRRNo=value;}
		}

		public DateTime RevRRDate
		{
			get{return _revRRDate;}
			set{_revRRDate=value;}
		}
	}
}
