/*
 * Record for an associate. Its own details are strings and nullable flags. Its identity and its
 * links to other records are Uri references: the associate types, delivery type, referral location
 * and referral user. The address and name are embedded AddressConstruct and NameConstruct objects.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class Associate
	{
		public bool? AddToDB { get; set; }
		public AddressConstruct Address { get; set; }
		/// <summary>
		/// Each entry references one associate type by Uri; a null list and an empty list are
		/// distinct values.
		/// </summary>
		public List<Uri> AssociateTypes { get; set; }
		public bool? AutoFax { get; set; }
		public string BusinessName { get; set; }
		public string Code { get; set; }
		public string Company { get; set; }
		public Uri DeliveryType { get; set; }
		public string Email { get; set; }
		public string Fax { get; set; }
		public string Greeting { get; set; }
		public Uri Id { get; set; }
		public bool? IsInformal { get; set; }
		public bool? IsPCP { get; set; }
		public bool? IsPrimary { get; set; }
		public NameConstruct Name { get; set; }
		public string Phone { get; set; }
		public Uri ReferralLocation { get; set; }
		public Uri ReferralUser { get; set; }
		public string Specialty { get; set; }
	}
}
