/*
 * Holds a value key for a calendar day, set either from a year, month and day or from a Guid with
 * the date parts fixed at 1. IsSameAs compares all five fields, and the stepping properties build
 * new keys from shifted fields.
 */
using System;

namespace WelreLio.Client.Utils
{
	public struct DayKey
	{
		/// <summary>
		/// This is the default instance, with IsSet false and every field zero.
		/// </summary>
		public static DayKey Empty => new DayKey();

		/// <summary>
		/// The copy is always marked as set, even when copied from Empty.
		/// </summary>
		public DayKey Clone() => new DayKey
		{
			Year = Year,
			Month = Month,
			Day = Day,
			Id = Id,
			IsSet = true
		};

		public int Year
		{
			get;
			private set;
		}

		public int Month
		{
			get;
			private set;
		}

		public int Day
		{
			get;
			private set;
		}

		public Guid Id
		{
			get;
			private set;
		}

		public bool IsSet
		{
			get;
			private set;
		}

		public DayKey(int year, int month, int day)
		{
			this = default(DayKey);
			Year = year;
			Month = month;
			Day = day;
			IsSet = true;
		}

		public DayKey(Guid id)
		{
			this = default(DayKey);
			Id = id;
			Year = 1;
			Month = 1;
			Day = 1;
			IsSet = true;
		}

		public bool IsSameAs(DayKey other)
		{
			if (IsSet == other.IsSet && Month == other.Month && Day == other.Day && Year == other.Year)
			{
				return Id == other.Id;
			}
			return false;
		}

		/// <summary>
		/// The step does not roll over the calendar: Day 1 steps back to Day 0, Month 12 steps
		/// forward to 13, and Id is not carried over.
		/// </summary>
		public DayKey PreviousDay => new DayKey(Year, Month, Day - 1);

		public DayKey NextDay => new DayKey(Year, Month, Day + 1);

		public DayKey PreviousMonth => new DayKey(Year, Month - 1, Day);

		public DayKey NextMonth => new DayKey(Year, Month + 1, Day);

		public override string ToString()
		{
			return IsSet.ToString() + Decode("àêãõ", "") + Year.ToString() + Decode("\u009E\u0099", "úËm~\u00A0PÌR\u001C\u001E\n") + Month.ToString() + Decode("óÆ", ">\u0099\"å@»ã") + Day.ToString() + Decode("", "@\u001BC\u0087«Ùva8\u0010|") + Id.ToString();
		}

		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Each char is XORed with (the sum of the first four key chars + 7 * index) % 255.
				array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
