/*
 * Acts as a string-backed enumeration of billing contact kinds. Each instance adds itself to a
 * shared list when it is constructed. GetBillingContactType searches that list by abbreviation,
 * ignoring case, and falls back to UNKNOWN when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaNo.Enumerations
{
	public class BillingContactType
	{
		public string DisplayName { get; set; }
		public string Abreviation { get; set; }

		public BillingContactType(string abr, string display)
		{
			DisplayName = display;
			Abreviation = abr;

			// Every instance joins the lookup list, including any built outside this class,
			// because the constructor is public.
			_instances.Add(this);
		}

		public static BillingContactType GetBillingContactType(string abr)
		{
			// Returns the first match in registration order, so "p" gives PHONE rather than POST,
			// which shares that abbreviation. A null abr matches nothing and gives UNKNOWN.
			return _instances.FirstOrDefault (b => b.Abreviation.Equals (abr, StringComparison.CurrentCultureIgnoreCase)) ?? UNKNOWN;
		}

		/// <summary>
		/// Must stay above the static instances. Static initializers run in textual order, so
		/// moving it lower would leave it null when the constructors call Add.
		/// </summary>
		private static List<BillingContactType> _instances = new List<BillingContactType>();

		public static readonly BillingContactType MOBILE = new BillingContactType("M", "Mobile");
		public static readonly BillingContactType MOBILE_BUT_NOT_ACCORDING_TO_THE_TABLE = new BillingContactType("Mobile", "Mobile");

		public static readonly BillingContactType EMAIL = new BillingContactType("E", "Email");
		public static readonly BillingContactType EMAIL_BUT_NOT_ACCORDING_TO_THE_TABLE = new BillingContactType("E-Mail", "Email");

		public static readonly BillingContactType PHONE_HOME = new BillingContactType("PH", "Phone - Home");
		public static readonly BillingContactType PHONE_WORK = new BillingContactType("PW", "Phone - Work");
		public static readonly BillingContactType PHONE = new BillingContactType("P", "Phone");

		public static readonly BillingContactType FAX = new BillingContactType("F", "Fax");

		public static readonly BillingContactType POST = new BillingContactType("P", "Post");

		public static readonly BillingContactType SOCIAL_MEDIA = new BillingContactType("SM", "Social Media");
		public static readonly BillingContactType WEBSITE = new BillingContactType("W", "Website");

		public static readonly BillingContactType UNKNOWN = new BillingContactType("", "Unknown");
	}
}
