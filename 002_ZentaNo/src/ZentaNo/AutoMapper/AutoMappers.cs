/*
 * Converts raw strings from service responses into typed values for AutoMapper mappings: integers,
 * doubles, dates, enum values, flags and message ids. Each class is a standalone converter or
 * value resolver, and AutoMapper calls its Convert or ResolveCore. Most resolvers return a default
 * on null or unrecognised input rather than throwing. The date resolvers, HyphenToZero and the
 * message id resolver can throw on malformed input. Some numeric resolvers work in pairs: one
 * yields the amount and another reports whether the text meant unlimited.
 */
using System;
using System.Globalization;
using System.Linq;
using AutoMapper;
using ZentaNo.Enumerations;
using ZentaNo.Responses;
using ZentaNo.ViewModels;
using static ZentaNo.Enumerations.ContentServicesEnumerations;

namespace ZentaNo.AutoMapper
{
	/// <summary>
	/// Converts a numeric string to int and treats a lone hyphen as zero. Any other text goes to
	/// Int32.Parse with the invariant culture, so "42" gives 42, null throws ArgumentNullException
	/// and "n/a" throws FormatException.
	/// </summary>
	public class HyphenToZero : ITypeConverter<string, int>
	{
		public int Convert (string source, int destination, ResolutionContext context)
		{
			if (source == "-") {
				return 0;
			}
			return Int32.Parse (source, CultureInfo.InvariantCulture);
		}
	}

	public class TrackingItemStatusStringToEnumResolver : ValueResolver<string, TrackingItemStatus>
	{
		/// <summary>
		/// Public entry point that calls ResolveCore directly, so code outside an AutoMapper
		/// mapping can reuse the same null handling.
		/// </summary>
		public TrackingItemStatus Resolve(string source)
		{
			return ResolveCore (source);
		}

		/// <summary>
		/// Null short-circuits to UNKNOWN. Any other string goes to GetStatus, which also falls
		/// back to UNKNOWN, so the result is never null.
		/// </summary>
		protected override TrackingItemStatus ResolveCore (string source)
		{
			if (source != null) {
				return TrackingItemStatus.GetStatus (source);
			}
			return TrackingItemStatus.UNKNOWN;
		}
	}

	public class AccountTypeToEnumResolver : ValueResolver<string, AccountType>
	{
		/// <summary>
		/// Case-sensitive single-letter match: "B" and "M" map explicitly, while null, "b" or any
		/// other code falls through to FixedLine.
		/// </summary>
		protected override AccountType ResolveCore (string source)
		{
			if (source != null) {
				switch (source) {
				case ("B"):
					return AccountType.Business;
				case ("M"):
					return AccountType.Mobile;
				}
			}
			return AccountType.FixedLine;
		}
	}

	public class ProductTypeToEnumResolver : ValueResolver<string, ProductType>
	{
		/// <summary>
		/// Codes match exactly and case-sensitively, and "FL" is its own code rather than a prefix
		/// of "F". Null or unlisted codes give Unknown.
		/// </summary>
		protected override ProductType ResolveCore (string source)
		{
			if (source != null) {
				switch (source) {
				case ("M"):
					return ProductType.Mobile;
				case ("F"):
					return ProductType.FixedLine;
				case ("FL"):
					return ProductType.FixedLineLookALike;
				case ("I"):
					return ProductType.ISP;
				}
			}
			return ProductType.Unknown;
		}
	}

	public class PlanTypeToEnumResolver : ValueResolver<string, PlanType>
	{
		protected override PlanType ResolveCore (string source)
		{
			// Lower-casing first makes the match case-insensitive, so "PostPaid" gives Postpaid.
			// The null-conditional keeps null out of the switch, and null ends as Unknown.
			string sourceType = source?.ToLower();
			if (sourceType != null) {
				switch (sourceType) {
				case ("prepaid"):
					return PlanType.Prepaid;
				case ("hybrid"):
					return PlanType.Hybrid;
				case ("postpaid"):
					return PlanType.Postpaid;
				}
			}
			return PlanType.Unknown;
		}
	}

	public class StringToDateTimeResolver : ValueResolver<string, DateTime>
	{
		protected override DateTime ResolveCore (string source)
		{
			// Splits on single spaces and rebuilds the text from tokens 2, 1 and 3, dropping token
			// 0 and anything after token 3. The source needs at least four tokens or the indexing
			// throws IndexOutOfRangeException, and a double space inserts an empty token that
			// shifts the positions.
			var x = source?.Split(' ');
			if (x != null) {
				return DateTime.Parse (x[2] + " " + x[1] + " " + x[3], CultureInfo.InvariantCulture);
			}
			// Null input yields a fixed constant date instead of throwing.
			return DateTime.Parse ("1 Jan 1970", CultureInfo.InvariantCulture);
		}
	}

	public class String2ToDateTimeResolver : ValueResolver<string, DateTime>
	{
		protected override DateTime ResolveCore (string source)
		{
			// Same approach shifted one token right: it uses tokens 3, 2 and 4, so it needs at
			// least five tokens and drops tokens 0 and 1.
			var x = source?.Split(' ');
			if (x != null) {
				return DateTime.Parse (x[3] + " " + x[2] + " " + x[4], CultureInfo.InvariantCulture);
			}
			return DateTime.Parse ("1 Jan 1970", CultureInfo.InvariantCulture);
		}
	}

	public class BillItemStatusToEnumResolver : ValueResolver<string, BillItemStatus>
	{
		protected override BillItemStatus ResolveCore (string source)
		{
			// Null or empty returns Unknown before ToLower is called. Otherwise "Due" or "SETTLED"
			// match whatever their case.
			if (string.IsNullOrEmpty (source)) {
				return BillItemStatus.Unknown;
			}

			if (source.ToLower () == "due") {
				return BillItemStatus.Due;
			} else if (source.ToLower () == "settled") {
				return BillItemStatus.Settled;
			} else {
				return BillItemStatus.Unknown;
			}
		}
	}

	public class BearerTypeToEnumResolver : ValueResolver<string, BearerType>
	{
		protected override BearerType ResolveCore (string source)
		{
			// Ignores its input entirely, so every value maps to Web.
			return BearerType.Web;
		}
	}

	public class BillingIntervalToEnumResolver : ValueResolver<string, BillingInterval>
	{
		protected override BillingInterval ResolveCore (string source)
		{
			// Ignores its input, so every value maps to OnceOff; BillingIntervalToEnumResolver2
			// below does the real mapping.
			return BillingInterval.OnceOff;
		}
	}

	public class BillingIntervalToEnumResolver2 : ValueResolver<string, BillingInterval>
	{
		protected override BillingInterval ResolveCore (string source)
		{
			// Matches lower-cased "recurring" names, so "RecurringWeekly" gives Weekly. Null or
			// any other text gives OnceOff.
			string sourceType = source?.ToLower();
			if (sourceType != null) {
				switch (sourceType) {
				case "recurringmonthly":
					return BillingInterval.Monthly;
				case "recurringdaily":
					return BillingInterval.Daily;
				case "recurringannually":
					return BillingInterval.Annually;
				case "recurringweekly":
					return BillingInterval.Weekly;
				}
			}
			return BillingInterval.OnceOff;
		}
	}

	public class ContentFrequencyToEnumResolver : ValueResolver<string, ContentFrequency>
	{
		protected override ContentFrequency ResolveCore (string source)
		{
			// Ignores its input and always returns Daily.
			return ContentFrequency.Daily;
		}
	}

	public class ContentFrequencyToEnumResolver2 : ValueResolver<string, ContentFrequency>
	{
		protected override ContentFrequency ResolveCore (string source)
		{
			// Uses the same names as BillingIntervalToEnumResolver2 but falls back to Daily, so
			// "recurringdaily" and unrecognised text give the same result.
			string sourceType = source?.ToLower();
			if (sourceType != null) {
				switch (sourceType) {
				case "recurringmonthly":
					return ContentFrequency.Monthly;
				case "recurringdaily":
					return ContentFrequency.Daily;
				case "recurringannually":
					return ContentFrequency.Annually;
				case "recurringweekly":
					return ContentFrequency.Weekly;
				}
			}
			return ContentFrequency.Daily;
		}
	}

	public class ResourceTotalResolver : ValueResolver<string, double>
	{
		protected override double ResolveCore (string source)
		{
			double result = 0;
			// NumberStyles.Any with the invariant culture accepts thousands separators and
			// parentheses, so "1,024.5" gives 1024.5 and "(5)" gives -5. Null fails the parse.
			if (Double.TryParse (source, NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
				return result;
			}
			//if it can't parse, that means it's probably of value Unlimited, so we'del return 1 for now...the Unlimited type is determined by another valueresolver
			return 1;
		}
	}

	public class UnlimitedTypeResolver : ValueResolver<string, bool>
	{
		protected override bool ResolveCore (string source)
		{
			// Case-insensitive whole-string test. Null compares as null against the literal, which
			// gives false.
			return source?.ToLower () == "unlimited";
		}
	}

	public class LitVideoTypeResolver : ValueResolver<string, bool>
	{
		protected override bool ResolveCore (string source)
		{
			// True only when the whole lower-cased text equals this exact phrase; extra spaces or
			// other wording give false.
			return source?.ToLower () == "up to 50gb lit video available";
		}
	}

	public class UsedAmountResolver : ValueResolver<string, double>
	{
		protected override double ResolveCore (string source)
		{
			try {
				return Convert.ToDouble (source, CultureInfo.InvariantCulture);
			} catch (FormatException) {
				return 0;
			}
		}
	}

	public class UsageStringResolver : ValueResolver<string, string>
	{
		/// <summary>
		/// Holds only the discarded parse output; no other member reads it.
		/// </summary>
		private double result;

		protected override string ResolveCore (string source)
		{
			// Works the opposite way to the numeric resolvers: numeric text becomes an empty
			// string, non-numeric text such as "Unlimited" passes through, and null stays null.
			// Parsing here uses the current culture.
			if (double.TryParse (source, out result)) {
				return string.Empty;
			}
			return source;
		}
	}

	public class GenerateMessageIdResolver : ValueResolver<GetCustomerInteractionsDetailResponse.CustomerInteraction, string>
	{
		protected override string ResolveCore (GetCustomerInteractionsDetailResponse.CustomerInteraction source)
		{
			// Joins the start ticks, end ticks and Type with no separator, so the same interaction
			// always gets the same id; ticks 100 and 250 with Type X give "100250X". A null source
			// throws NullReferenceException.
			return string.Format ("{0}{1}{2}", source.StartDateTime.Ticks, source.EndDateTime.Ticks, source.Type);
		}
	}
}
