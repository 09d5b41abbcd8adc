/*
 * Defines the typed values and the field identifiers that header configuration and searching pass
 * around, plus visitors that convert or label them. Each IData class wraps one nullable value and
 * passes itself to an IDataVisitor through ApplyVisitor, so callers choose behaviour by visitor
 * rather than by type tests. The three data visitors turn a datum into DateTime?, int? or string
 * and throw for the kinds they do not handle. The field classes name a property of a source,
 * flatten to a Field through ToField and are dispatched the same way through IFieldVisitor. Their
 * static readonly instances are shared by every user.
 */
using System;

namespace Solridex.Model.HeaderConfiguration
{
	/// <summary>
	/// Has one member per IData class, in the same order as the Visit overloads. Members take
	/// implicit values from 0 (Text) to 6 (Name), so inserting a member renumbers every member
	/// after it.
	/// </summary>
	public enum FieldDataType
	{
		Text,
		Integer,
		Date,
		Time,
		Moment,
		Uri,
		Name
	}

	/// <summary>
	/// Members take the values 0, 1 and 2 in declaration order, so reordering them changes their
	/// numeric values.
	/// </summary>
	public enum QueryParameterFieldDataOperator
	{
		Match,
		Minimum,
		MaximumExclusive
	}

	/// <summary>
	/// These are the source names found in Field.Source. The field classes' ToField methods write
	/// the same text as separate literals, so editing a constant here does not change what ToField
	/// produces.
	/// </summary>
	public static class Sources
	{
		public const string Patient = "Patient";
		public const string PatientVisit = "PatientVisit";
		public const string Order = "Order";
		public const string Header = "Header";
	}

	/// <summary>
	/// A single typed value that supports double dispatch: ApplyVisitor calls the visitor overload
	/// for its own concrete class, so the visitor receives the exact type without casts. Adding a
	/// data class means adding a Visit overload to both visitor interfaces and to every visitor.
	/// Comparing two different data kinds through Equals gives false.
	/// </summary>
	public interface IData: IEquatable<IData>
	{
		TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor);
		TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state);
	}

	/// <summary>
	/// Has one overload per data class, and the visitor chooses the result type T, for example int?
	/// for IntegerDataVisitor.
	/// </summary>
	public interface IDataVisitor<T>
	{
		T Visit(TextData textData);
		T Visit(IntegerData integerData);
		T Visit(DateData dateData);
		T Visit(TimeData timeData);
		T Visit(MomentData momentData);
		T Visit(UriData uriData);
		T Visit(NameData nameData);
	}

	/// <summary>
	/// Works like IDataVisitor&lt;T&gt;, but the state argument is passed through unchanged, so one
	/// visitor instance can serve calls that need different context.
	/// </summary>
	public interface IDataVisitor<TResult, TState>
	{
		TResult Visit(TextData textData, TState state);
		TResult Visit(IntegerData integerData, TState state);
		TResult Visit(DateData dateData, TState state);
		TResult Visit(TimeData timeData, TState state);
		TResult Visit(MomentData momentData, TState state);
		TResult Visit(UriData uriData, TState state);
		TResult Visit(NameData nameData, TState state);
	}

	/// <summary>
	/// Wraps a string, and null is an allowed value.
	/// </summary>
	public class TextData : IData, IEquatable<IData>
	{
		public string Data { get; set; }

		/// <summary>
		/// Passing this selects the TextData overload at compile time, and that choice is the whole
		/// dispatch. Every data class repeats this pattern.
		/// </summary>
		public TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}
		/// <summary>
		/// With two arguments, Equals binds to the static object.Equals, which handles null: two
		/// null texts are equal, and non-null strings compare ordinally and case-sensitively. A
		/// null argument or a different data kind gives false.
		/// </summary>
		public bool Equals(IData other)
		{
			var datum = other as TextData;
			return ((datum != null) && Equals(datum.Data, Data));
		}
	}

	public class IntegerData : IData, IEquatable<IData>
	{
		public int? Data { get; set; }

		public TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}
		/// <summary>
		/// Uses the lifted == on int?, so two nulls are equal while null and 0 are not.
		/// </summary>
		public bool Equals(IData other)
		{
			var datum = other as IntegerData;
			return ((datum != null) && (datum.Data == Data));
		}
	}

	/// <summary>
	/// The stored DateTime may still carry a time of day, and DateDataVisitor reads only its date
	/// part.
	/// </summary>
	public class DateData : IData, IEquatable<IData>
	{
		public DateTime? Data { get; set; }

		public TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		/// <summary>
		/// Two null dates are equal. Otherwise DateTime equality compares ticks only, so two values
		/// that differ just in Kind (Local versus Utc) still count as equal.
		/// </summary>
		public bool Equals(IData other)
		{
			var otherData = other as DateData;
			return ((otherData != null)
				&& ((Data == null) ? (otherData.Data == null) : (Data.Equals(otherData.Data))));
		}
	}

	/// <summary>
	/// Holds a TimeSpan?, and nothing here keeps it within a 24-hour range.
	/// </summary>
	public class TimeData : IData, IEquatable<IData>
	{
		public TimeSpan? Data { get; set; }

		public TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		/// <summary>
		/// Follows the same null rule as DateData. TimeSpans compare by ticks, so negative spans
		/// and spans longer than a day compare like any others.
		/// </summary>
		public bool Equals(IData other)
		{
			var otherData = other as TimeData;
			return ((otherData != null)
				&& ((Data == null) ? (otherData.Data == null) : (Data.Equals(otherData.Data))));
		}
	}

	/// <summary>
	/// Unlike DateData, the DateTimeOffset keeps its offset from UTC.
	/// </summary>
	public class MomentData : IData, IEquatable<IData>
	{
		public DateTimeOffset? Data { get; set; }

		public TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		/// <summary>
		/// DateTimeOffset equality compares the UTC instant, so 10:00 at +02:00 equals 08:00 at
		/// +00:00 even though the offsets differ.
		/// </summary>
		public bool Equals(IData other)
		{
			var otherData = other as MomentData;
			return ((otherData != null)
				&& ((Data == null) ? (otherData.Data == null) : (Data.Equals(otherData.Data))));
		}
	}

	public class UriData : IData, IEquatable<IData>
	{
		public Uri Data { get; set; }

		public TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		/// <summary>
		/// The static object.Equals handles nulls, and two non-null URIs are compared through
		/// Uri.Equals rather than by reference.
		/// </summary>
		public bool Equals(IData other)
		{
			var datum = other as UriData;
			return ((datum != null) && Equals(datum.Data, Data));
		}
	}

	public class NameData : IData, IEquatable<IData>
	{
		public string Prefix { get; set; }
		public string First { get; set; }
		public string Middle { get; set; }
		public string Last { get; set; }
		public string Suffix { get; set; }

		public TResult ApplyVisitor<TResult>(IDataVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IDataVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		/// <summary>
		/// Two names are equal only when all five parts match under string ==, which is ordinal and
		/// case-sensitive. A null part matches only null and not an empty string.
		/// </summary>
		public bool Equals(IData other)
		{
			var otherData = other as NameData;
			if (otherData == null)
			{
				return false;
			}

			return ((First == otherData.First)
				&& (Last == otherData.Last)
				&& (Middle == otherData.Middle)
				&& (Prefix == otherData.Prefix)
				&& (Suffix == otherData.Suffix));
		}
	}

	/// <summary>
	/// A field identifier for one source. It can be dispatched to an IFieldVisitor and flattened by
	/// ToField into a Field that carries Source and Attribute strings.
	/// </summary>
	public interface IField
	{
		TResult ApplyVisitor<TResult>(IFieldVisitor<TResult> visitor);
		TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state);
		Field ToField();
	}

	/// <summary>
	/// Has one overload per field class. The UnknownField overload lets source and attribute pairs
	/// outside the enums be visited too.
	/// </summary>
	public interface IFieldVisitor<T>
	{
		T Visit(Fields.PatientField field);
		T Visit(Fields.PatientVisitField field);
		T Visit(Fields.OrderField field);
		T Visit(Fields.HeaderField field);
		T Visit(Fields.UnknownField field);
	}

	/// <summary>
	/// Works like IFieldVisitor&lt;T&gt;, with a state value passed along unchanged to each
	/// overload.
	/// </summary>
	public interface IFieldVisitor<TResult, TState>
	{
		TResult Visit(Fields.PatientField field, TState state);
		TResult Visit(Fields.PatientVisitField field, TState state);
		TResult Visit(Fields.OrderField field, TState state);
		TResult Visit(Fields.HeaderField field, TState state);
		TResult Visit(Fields.UnknownField field, TState state);
	}
}

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
	/// <summary>
	/// Turns a date-bearing datum into a calendar date with the time of day set to midnight. Every
	/// other kind throws NotImplementedException. These Visit methods are explicit interface
	/// implementations, so they can be reached only through IDataVisitor&lt;DateTime?&gt;, usually
	/// by calling datum.ApplyVisitor(DateDataVisitor.Instance).
	/// </summary>
	public class DateDataVisitor : IDataVisitor<DateTime?>
	{
		/// <summary>
		/// The visitor holds no state, so one shared instance serves every caller, and the private
		/// constructor keeps it the only instance.
		/// </summary>
		public static readonly DateDataVisitor Instance = new DateDataVisitor();

		/// <summary>
		/// The message names the runtime type, for example "DateDataVisitor does not implement
		/// TextData".
		/// </summary>
		DateTime? IDataVisitor<DateTime?>.Visit(TextData textData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement TextData", GetType().Name));
		}

		DateTime? IDataVisitor<DateTime?>.Visit(IntegerData integerData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement IntegerData", GetType().Name));
		}
		DateTime? IDataVisitor<DateTime?>.Visit(NameData nameData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement NameData", GetType().Name));
		}
		DateTime? IDataVisitor<DateTime?>.Visit(UriData uriData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement UriData", GetType().Name));
		}

		DateTime? IDataVisitor<DateTime?>.Visit(TimeData timeData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement TimeData", GetType().Name));
		}

		/// <summary>
		/// Date keeps the value's Kind and drops the time, so 14:45 on some day becomes 00:00 on
		/// that same day. A null value stays null.
		/// </summary>
		DateTime? IDataVisitor<DateTime?>.Visit(DateData dateData)
		{
			if (dateData.Data == null)
			{
				return null;
			}
			else
			{
				return dateData.Data.Value.Date;
			}
		}
		/// <summary>
		/// The value is converted to this machine's local time zone before the date is taken, so
		/// the day can change. For example, 23:30 at +00:00 read on a machine at +02:00 is 01:30
		/// local time and gives the following day.
		/// </summary>
		DateTime? IDataVisitor<DateTime?>.Visit(MomentData momentData)
		{
			if (momentData.Data == null)
			{
				return null;
			}
			else
			{
				return momentData.Data.Value.ToLocalTime().Date;
			}
		}

		private DateDataVisitor() { }
	}
}

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
	/// <summary>
	/// Reads an int? from integer or text data, and other kinds throw NotImplementedException.
	/// Unlike DateDataVisitor, its Visit methods are public and can also be called directly.
	/// </summary>
	public class IntegerDataVisitor : IDataVisitor<int?>
	{
		/// <summary>
		/// Holds no state, so one shared instance is used, and the private constructor prevents
		/// others.
		/// </summary>
		public static readonly IntegerDataVisitor Instance = new IntegerDataVisitor();

		public int? Visit(DateData dateData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement DateData", GetType().Name));
		}
		public int? Visit(MomentData momentData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement MomentData", GetType().Name));
		}
		public int? Visit(NameData nameData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement NameData", GetType().Name));
		}
		public int? Visit(UriData uriData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement UriData", GetType().Name));
		}

		public int? Visit(TimeData timeData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement TimeData", GetType().Name));
		}

		/// <summary>
		/// Returns the value unchanged, including null.
		/// </summary>
		public int? Visit(IntegerData integerData)
		{
			return integerData.Data;
		}
		/// <summary>
		/// int.TryParse uses the current culture and the integer style. "42" and " -7 " parse,
		/// while "4.2", an overflowing "3000000000", an empty string or null give null rather than
		/// throwing.
		/// </summary>
		public int? Visit(TextData textData)
		{
			int result;
			if (int.TryParse(textData.Data, out result))
			{
				return result;
			}
			else
			{
				return null;
			}
		}

		private IntegerDataVisitor() { }
	}
}

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
	/// <summary>
	/// Produces a string from integer or text data, and other kinds throw NotImplementedException.
	/// </summary>
	public class StringDataVisitor : IDataVisitor<string>
	{
		public static readonly StringDataVisitor Instance = new StringDataVisitor();

		public string Visit(DateData dateData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement DateData", GetType().Name));
		}
		public string Visit(MomentData momentData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement MomentData", GetType().Name));
		}
		public string Visit(NameData nameData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement NameData", GetType().Name));
		}
		public string Visit(UriData uriData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement UriData", GetType().Name));
		}

		public string Visit(TimeData timeData)
		{
			throw new NotImplementedException(string.Format("{0} does not implement TimeData", GetType().Name));
		}

		/// <summary>
		/// Formats the number with the current culture, so 42 gives "42". A null stays null rather
		/// than becoming an empty string.
		/// </summary>
		public string Visit(IntegerData integerData)
		{
			if (integerData.Data.HasValue)
			{
				return integerData.Data.Value.ToString();
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Returns the text as it is, so null and empty strings both pass through.
		/// </summary>
		public string Visit(TextData textData)
		{
			return textData.Data;
		}

		private StringDataVisitor() { }
	}
}

namespace Solridex.Model.HeaderConfiguration.FieldVisitors
{
	/// <summary>
	/// Turns any field into a "Source.Attribute" tag by first flattening it with ToField, so
	/// PatientVisitField.Bed gives "PatientVisit.Bed". Only the two strings count, so
	/// UnknownField("Patient", "Birthdate") gives the same tag as PatientField.Birthdate.
	/// </summary>
	public class StringHashFieldVisitor : IFieldVisitor<string>
	{
		public string Visit(Fields.PatientField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(Fields.PatientVisitField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(Fields.OrderField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(Fields.HeaderField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(Fields.UnknownField field)
		{
			return GetTag(field.ToField());
		}

		/// <summary>
		/// Nothing is escaped, so a dot inside Source or Attribute makes tags collide: ("A.B", "C")
		/// and ("A", "B.C") both give "A.B.C".
		/// </summary>
		private string GetTag(Field field)
		{
			return string.Format("{0}.{1}", field.Source, field.Attribute);
		}
	}
}

namespace Solridex.Model.HeaderConfiguration.Fields
{
	/// <summary>
	/// PatientField.ToField turns each member name into the Field.Attribute text with ToString, so
	/// renaming a member changes the attribute it produces.
	/// </summary>
	public enum PatientFieldProperty
	{
		Id,
		FirstName,
		LastName,
		Birthdate,
		Gender,
		AppointmentDate,
		AppointmentTime,
		FullName,
		URI
	}

	/// <summary>
	/// Identifies one patient property. Equality and hashing use only Property, so a new
	/// PatientField with Property set to Gender equals the shared PatientField.Gender.
	/// </summary>
	public class PatientField : IField, IEquatable<PatientField>
	{
		public PatientFieldProperty Property { get; set; }

		public TResult ApplyVisitor<TResult>(IFieldVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		/// <summary>
		/// A null argument gives false instead of throwing.
		/// </summary>
		public bool Equals(PatientField other)
		{
			return ((other != null) && (other.Property == Property));
		}
		/// <summary>
		/// Hashes text such as "Solridex.Model.HeaderConfiguration.Fields.PatientField.Birthdate",
		/// so equal fields hash alike. The type name keeps this text apart from other field classes
		/// that share a member name, such as AppointmentDate.
		/// </summary>
		public override int GetHashCode()
		{
			return string.Format("{0}.{1}", typeof(PatientField).FullName, Property).GetHashCode();
		}

		/// <summary>
		/// Builds a new Field on each call, with Source "Patient", which matches Sources.Patient,
		/// and the enum member's name as Attribute.
		/// </summary>
		public Field ToField()
		{
			return new Field()
			{
				Source = "Patient",
				Attribute = Property.ToString()
			};
		}

		/// <summary>
		/// There is one shared instance for each enum member. Property has a public setter, so
		/// assigning it on one of these changes it for every user.
		/// </summary>
		public static readonly PatientField AppointmentDate = new PatientField() { Property = PatientFieldProperty.AppointmentDate };
		public static readonly PatientField AppointmentTime = new PatientField() { Property = PatientFieldProperty.AppointmentTime};
		public static readonly PatientField Birthdate = new PatientField() { Property = PatientFieldProperty.Birthdate};
		public static readonly PatientField FirstName = new PatientField() { Property = PatientFieldProperty.FirstName };
		public static readonly PatientField FullName = new PatientField() { Property = PatientFieldProperty.FullName };
		public static readonly PatientField Gender = new PatientField() { Property = PatientFieldProperty.Gender };
		public static readonly PatientField Id = new PatientField() { Property = PatientFieldProperty.Id };
		public static readonly PatientField LastName = new PatientField() { Property = PatientFieldProperty.LastName };
		public static readonly PatientField URI = new PatientField() { Property = PatientFieldProperty.URI };
	}
}

namespace Solridex.Model.HeaderConfiguration.Fields
{
	/// <summary>
	/// PatientVisitField.ToField uses the member names as Attribute text, so UserField3 gives
	/// "UserField3".
	/// </summary>
	public enum PatientVisitFieldProperty
	{
		AccountNumber,
		AdmissionDate,
		AdmittingPhysician,
		AdmittingPhysicianName,
		AppointmentDate,
		AppointmentDateAndTime,
		AppointmentTime,
		AttendingPhysician,
		AttendingPhysicianName,
		Bed,
		Room,
		Facility,
		PatientLocation,
		AppointmentStatusId,
		AppointmentClientCode,
		ClientLocationURI,
		ClientLocationId,
		ClientLocationName,
		ConsultingPhysician,
		ConsultingPhysicianName,
		Description,
		DischargeDate,
		Floor,
		OrderNumber,
		PatientAge,
		PatientClass,
		PatientType,
		PrimaryCarePhysician,
		PrimaryCarePhysicianName,
		ReferringPhysician,
		ReferringPhysicianName,
		SchedulingResource,
		SchedulingResourceName,
		UserField1,
		UserField2,
		UserField3,
		UserField4,
		UserField5,
		DictationCount,
		TranscriptionCount,
		URI,
		PatientVisitType
	}

	/// <summary>
	/// Has the same shape as PatientField: Property alone decides equality and hashing, and Source
	/// is "PatientVisit".
	/// </summary>
	public class PatientVisitField : IField, IEquatable<PatientVisitField>
	{
		public PatientVisitFieldProperty Property { get; set; }

		public TResult ApplyVisitor<TResult>(IFieldVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		public bool Equals(PatientVisitField other)
		{
			return ((other != null) && (other.Property == Property));
		}
		public override int GetHashCode()
		{
			return string.Format("{0}.{1}", typeof(PatientVisitField).FullName, Property).GetHashCode();
		}

		/// <summary>
		/// PatientVisitField.AppointmentDate flattens to Source "PatientVisit" and Attribute
		/// "AppointmentDate", which differs from PatientField.AppointmentDate only in Source.
		/// </summary>
		public Field ToField()
		{
			return new Field()
			{
				Source = "PatientVisit",
				Attribute = Property.ToString()
			};
		}

		/// <summary>
		/// There is one shared instance for each enum member, listed in the enum's order. Like the
		/// other shared instances, each is mutable through Property.
		/// </summary>
		public static readonly PatientVisitField AccountNumber = new PatientVisitField() { Property = PatientVisitFieldProperty.AccountNumber };
		public static readonly PatientVisitField AdmissionDate = new PatientVisitField() { Property = PatientVisitFieldProperty.AdmissionDate };
		public static readonly PatientVisitField AdmittingPhysician = new PatientVisitField() { Property = PatientVisitFieldProperty.AdmittingPhysician };
		public static readonly PatientVisitField AdmittingPhysicianName = new PatientVisitField() { Property = PatientVisitFieldProperty.AdmittingPhysicianName };
		public static readonly PatientVisitField AppointmentDate = new PatientVisitField() { Property = PatientVisitFieldProperty.AppointmentDate };
		public static readonly PatientVisitField AppointmentDateAndTime = new PatientVisitField() { Property = PatientVisitFieldProperty.AppointmentDateAndTime };
		public static readonly PatientVisitField AppointmentTime = new PatientVisitField() { Property = PatientVisitFieldProperty.AppointmentTime };
		public static readonly PatientVisitField AttendingPhysician = new PatientVisitField() { Property = PatientVisitFieldProperty.AttendingPhysician };
		public static readonly PatientVisitField AttendingPhysicianName = new PatientVisitField() { Property = PatientVisitFieldProperty.AttendingPhysicianName };
		public static readonly PatientVisitField Bed = new PatientVisitField() { Property = PatientVisitFieldProperty.Bed };
		public static readonly PatientVisitField Room = new PatientVisitField() { Property = PatientVisitFieldProperty.Room };
		public static readonly PatientVisitField Facility = new PatientVisitField() { Property = PatientVisitFieldProperty.Facility };
		public static readonly PatientVisitField PatientLocation = new PatientVisitField() { Property = PatientVisitFieldProperty.PatientLocation };
		public static readonly PatientVisitField AppointmentStatusId = new PatientVisitField() { Property = PatientVisitFieldProperty.AppointmentStatusId };
		public static readonly PatientVisitField AppointmentClientCode = new PatientVisitField() { Property = PatientVisitFieldProperty.AppointmentClientCode };
		public static readonly PatientVisitField ClientLocationURI = new PatientVisitField() { Property = PatientVisitFieldProperty.ClientLocationURI };
		public static readonly PatientVisitField ClientLocationId = new PatientVisitField() { Property = PatientVisitFieldProperty.ClientLocationId };
		public static readonly PatientVisitField ClientLocationName = new PatientVisitField() { Property = PatientVisitFieldProperty.ClientLocationName };
		public static readonly PatientVisitField ConsultingPhysician = new PatientVisitField() { Property = PatientVisitFieldProperty.ConsultingPhysician };
		public static readonly PatientVisitField ConsultingPhysicianName = new PatientVisitField() { Property = PatientVisitFieldProperty.ConsultingPhysicianName };
		public static readonly PatientVisitField Description = new PatientVisitField() { Property = PatientVisitFieldProperty.Description };
		public static readonly PatientVisitField DischargeDate = new PatientVisitField() { Property = PatientVisitFieldProperty.DischargeDate };
		public static readonly PatientVisitField Floor = new PatientVisitField() { Property = PatientVisitFieldProperty.Floor };
		public static readonly PatientVisitField OrderNumber = new PatientVisitField() { Property = PatientVisitFieldProperty.OrderNumber };
		public static readonly PatientVisitField PatientAge = new PatientVisitField() { Property = PatientVisitFieldProperty.PatientAge };
		public static readonly PatientVisitField PatientClass = new PatientVisitField() { Property = PatientVisitFieldProperty.PatientClass };
		public static readonly PatientVisitField PatientType = new PatientVisitField() { Property = PatientVisitFieldProperty.PatientType };
		public static readonly PatientVisitField PrimaryCarePhysician = new PatientVisitField() { Property = PatientVisitFieldProperty.PrimaryCarePhysician };
		public static readonly PatientVisitField PrimaryCarePhysicianName = new PatientVisitField() { Property = PatientVisitFieldProperty.PrimaryCarePhysicianName };
		public static readonly PatientVisitField ReferringPhysician = new PatientVisitField() { Property = PatientVisitFieldProperty.ReferringPhysician };
		public static readonly PatientVisitField ReferringPhysicianName = new PatientVisitField() { Property = PatientVisitFieldProperty.ReferringPhysicianName };
		public static readonly PatientVisitField SchedulingResource = new PatientVisitField() { Property = PatientVisitFieldProperty.SchedulingResource };
		public static readonly PatientVisitField SchedulingResourceName = new PatientVisitField() { Property = PatientVisitFieldProperty.SchedulingResourceName };
		public static readonly PatientVisitField UserField1 = new PatientVisitField() { Property = PatientVisitFieldProperty.UserField1 };
		public static readonly PatientVisitField UserField2 = new PatientVisitField() { Property = PatientVisitFieldProperty.UserField2 };
		public static readonly PatientVisitField UserField3 = new PatientVisitField() { Property = PatientVisitFieldProperty.UserField3 };
		public static readonly PatientVisitField UserField4 = new PatientVisitField() { Property = PatientVisitFieldProperty.UserField4 };
		public static readonly PatientVisitField UserField5 = new PatientVisitField() { Property = PatientVisitFieldProperty.UserField5 };
		public static readonly PatientVisitField DictationCount = new PatientVisitField() { Property = PatientVisitFieldProperty.DictationCount };
		public static readonly PatientVisitField TranscriptionCount = new PatientVisitField() { Property = PatientVisitFieldProperty.TranscriptionCount };
		public static readonly PatientVisitField URI = new PatientVisitField() { Property = PatientVisitFieldProperty.URI };
		public static readonly PatientVisitField PatientVisitType = new PatientVisitField() { Property = PatientVisitFieldProperty.PatientVisitType };
	}
}

namespace Solridex.Model.HeaderConfiguration.Fields
{
	/// <summary>
	/// OrderField.ToField uses the member names as Attribute text under the source "Order".
	/// </summary>
	public enum OrderFieldProperty
	{
		OrderNumber,
		Description,
		OrderStatus,
		OrderingPhysician,
		AccessionNumber,
		DateObserved,
		URI
	}

	/// <summary>
	/// Follows the PatientField pattern: equality and hashing use Property alone, and ToField
	/// writes Source "Order".
	/// </summary>
	public class OrderField : IField, IEquatable<OrderField>
	{
		public OrderFieldProperty Property { get; set; }

		public TResult ApplyVisitor<TResult>(IFieldVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		public bool Equals(OrderField other)
		{
			return ((other != null) && (other.Property == Property));
		}
		public override int GetHashCode()
		{
			return string.Format("{0}.{1}", typeof(OrderField).FullName, Property).GetHashCode();
		}
		
		public Field ToField()
		{
			return new Field()
			{
				Source = "Order",
				Attribute = Property.ToString()
			};
		}

		/// <summary>
		/// There is one shared instance for each of the seven enum members.
		/// </summary>
		public static readonly OrderField AccessionNumber = new OrderField() { Property = OrderFieldProperty.AccessionNumber };
		public static readonly OrderField DateObserved = new OrderField() { Property = OrderFieldProperty.DateObserved };
		public static readonly OrderField Description = new OrderField() { Property = OrderFieldProperty.Description };
		public static readonly OrderField OrderingPhysician = new OrderField() { Property = OrderFieldProperty.OrderingPhysician };
		public static readonly OrderField OrderNumber = new OrderField() { Property = OrderFieldProperty.OrderNumber };
		public static readonly OrderField OrderStatus = new OrderField() { Property = OrderFieldProperty.OrderStatus };
		public static readonly OrderField URI = new OrderField() { Property = OrderFieldProperty.URI };
	}
}

namespace Solridex.Model.HeaderConfiguration.Fields
{
	/// <summary>
	/// HeaderField.ToField uses the member names as Attribute text under the source "Header".
	/// </summary>
	public enum HeaderFieldProperty
	{
		DateDictated,
		Author,
		DocumentType,
		Location,
		PatientLetter
	}

	/// <summary>
	/// Follows the PatientField pattern with Source "Header". Equality and hashing use Property
	/// alone.
	/// </summary>
	public class HeaderField : IField, IEquatable<HeaderField>
	{
		public HeaderFieldProperty Property { get; set; }

		public TResult ApplyVisitor<TResult>(IFieldVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		public bool Equals(HeaderField other)
		{
			return ((other != null) && (other.Property == Property));
		}
		public override int GetHashCode()
		{
			return string.Format("{0}.{1}", typeof(HeaderField).FullName, Property).GetHashCode();
		}

		public Field ToField()
		{
			return new Field()
			{
				Source = "Header",
				Attribute = Property.ToString()
			};
		}

		/// <summary>
		/// There is one shared instance for each of the five enum members.
		/// </summary>
		public static readonly HeaderField Author = new HeaderField() { Property = HeaderFieldProperty.Author };
		public static readonly HeaderField DateDictated = new HeaderField() { Property = HeaderFieldProperty.DateDictated };
		public static readonly HeaderField DocumentType = new HeaderField() { Property = HeaderFieldProperty.DocumentType };
		public static readonly HeaderField Location = new HeaderField() { Property = HeaderFieldProperty.Location };
		public static readonly HeaderField PatientLetter = new HeaderField() { Property = HeaderFieldProperty.PatientLetter };
	}
}

namespace Solridex.Model.HeaderConfiguration.Fields
{
	/// <summary>
	/// Carries any source and attribute pair that the enums do not cover. Both strings are set only
	/// in the constructor, so an instance cannot change after it is created. Null strings are
	/// accepted and kept.
	/// </summary>
	public class UnknownField : IField, IEquatable<UnknownField>
	{
		public string Source { get; private set; }
		public string Attribute { get; private set; }

		public UnknownField(string source, string attribute)
		{
			Source = source;
			Attribute = attribute;
		}

		public TResult ApplyVisitor<TResult>(IFieldVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state)
		{
			return visitor.Visit(this, state);
		}

		/// <summary>
		/// Two instances are equal when both strings match ordinally, and a null string matches
		/// only null.
		/// </summary>
		public bool Equals(UnknownField other)
		{
			return ((other != null) && (other.Source == Source) && (other.Attribute == Attribute));
		}
		public override int GetHashCode()
		{
			// For ("Lab", "Result") this hashes
			// "Solridex.Model.HeaderConfiguration.Fields.UnknownField: Lab.Result", so equal
			// instances hash alike.
			return string.Format("{0}: {1}.{2}", typeof(UnknownField).FullName, Source, Attribute).GetHashCode();
		}

		/// <summary>
		/// Copies both strings into a new Field unchanged, so StringHashFieldVisitor gives the same
		/// tag as it would for a known field with that pair.
		/// </summary>
		public Field ToField()
		{
			return new Field()
			{
				Source = Source,
				Attribute = Attribute
			};
		}
	}
}
