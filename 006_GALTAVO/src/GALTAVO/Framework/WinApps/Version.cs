using System;

namespace GALTAVO.Framework.WinApps
{
	/// <summary>
	/// Compares a "version" object to another "version" object.
	/// </summary>
	public class Version : IComparable<Version>
	{
		// Sotres the original version string.
		private string _String;

		// Stores the parsed version in an array.
		// Purposefully initialized to zeros to overwritten with parsing.
		private int[] _Number;

		public int[] Number
		{
			get
			{
				return _Number;
			}
		}

		public string String
		{
			get
			{
				return _String;
			}
		}

		public int MajorNumber
		{
			get
			{
				return _Number[0];
			}
		}

		public int MinorNumber
		{
			get
			{
				return _Number[1];
			}
		}

		public int BuildNumber
		{
			get
			{
				return _Number[2];
			}
		}

		public int RevisionNumber
		{
			get
			{
				return _Number[3];
			}
		}

		public Version(string sVersionString)
		{
			// Make it "" if it comes back null from the argument.
			_String = sVersionString ?? "";

			// Split the string and store the parts.
			string[] arrayVersionParts = _String.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

			// Delcaring it zeroed means we don't have to procedurally zero it since the parse can fail.
			int[] arrayNumbers = new int[4];

			for(int iCount=0; iCount<arrayVersionParts.Length && iCount<arrayNumbers.Length; iCount++)
			{
				// TryParse gives 0 on failure.
				arrayNumbers[iCount] = int.TryParse(arrayVersionParts[iCount], out arrayNumbers[iCount]) ? arrayNumbers[iCount] : 0;
			}

			_Number = arrayNumbers;
		}

		/// <summary>
		/// Compares THIS to the "arguemnt" to the method to determine 'less than'.
		/// </summary>
		public bool IsLessThan(Version oVersion)
		{
			return CompareTo(oVersion) < 0;
		}

		/// <summary>
		/// Compares THIS to the "arguemnt" to the method to determine 'greater than'.
		/// </summary>
		public bool IsGreaterThan(Version oVersion)
		{
			return CompareTo(oVersion) > 0;
		}

		/// <summary>
		/// Compares THIS to the "arguemnt" to the method to determine 'is equal to'. 
		/// Potentially redundant because it's IS the compare, BUT it's a NATURAL-LANGUAGE call. It
		/// reads nicely compared to the 'compare' style of checkign and only provides one of three 
		/// binary choices.
		/// </summary>
		public bool Equals(Version oVersion)
		{
			return CompareTo(oVersion) == 0;
		}

		/// <summary>
		/// Compares THIS to the "arguemnt" to the method to determine 'less than', 'greater than' or 'is equal to'.
		/// </summary>
		public int CompareTo(Version oVersion)
		{
			return Compare(this, oVersion);
		}

		public override bool Equals(object oObject)
		{
			if (oObject is Version)
			{
				return Equals((Version)oObject);
			}

			return base.Equals(oObject);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int iHash = 17;
				for (int iCount = 0; iCount < 4; iCount++)
				{
					iHash = iHash * 31 + _Number[iCount];
				}
				return iHash;
			}
		}

		#region "Overloaded operators"
		public static bool operator <(Version oVersion_1, Version oVersion_2)
		{
			return Compare(oVersion_1, oVersion_2) < 0;
		}

		public static bool operator <=(Version oVersion_1, Version oVersion_2)
		{
			return Compare(oVersion_1, oVersion_2) <= 0;
		}

		public static bool operator >(Version oVersion_1, Version oVersion_2)
		{
			return Compare(oVersion_1, oVersion_2) > 0;
		}

		public static bool operator >=(Version oVersion_1, Version oVersion_2)
		{
			return Compare(oVersion_1, oVersion_2) >= 0;
		}

		public static bool operator ==(Version oVersion_1, Version oVersion_2)
		{
			return Compare(oVersion_1, oVersion_2) == 0;
		}

		public static bool operator !=(Version oVersion_1, Version oVersion_2)
		{
			return Compare(oVersion_1, oVersion_2) != 0;
		}

		// Compares Version1 to Version2 to determine 'less than', 'greater than' or 'is equal to'.
		private static int Compare(Version oVersion_1, Version oVersion_2)
		{
			// Both null: equal.
			if ((object)oVersion_1 == null && (object)oVersion_2 == null)
			{
				return 0;
			}

			// Only the first is null: it is the lesser.
			if ((object)oVersion_1 == null)
			{
				return -1;
			}

			// Only the second is null: the first is the greater.
			if ((object)oVersion_2 == null)
			{
				return 1;
			}

			for(int iCount=0; iCount<4; iCount++)
			{
				if (oVersion_1._Number[iCount] > oVersion_2._Number[iCount])
				{
					return 1;
				}
				else if (oVersion_1._Number[iCount] < oVersion_2._Number[iCount])
				{
					return -1;
				}
			}

			return 0;
		}
		#endregion
	}
}
