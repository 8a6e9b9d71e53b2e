/*
 * Generates random passwords of a set length from four pools (lower case, upper case, digits,
 * symbols) with per-pool minimum and maximum counts. Create clamps the minimums to fit the length,
 * draws the minimum characters, fills the rest from randomly picked pools still under their cap,
 * then shuffles. Each random choice goes through _NextRandom, which draws cryptographic bytes
 * without modulo bias. Create may change the public Minimum fields and two Maximum fields, and
 * those changes carry into later calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GALTAVO.Framework.Utilities
{
	public class PasswordGenerator
	{
		private Int32 _LowerCount;
		private Int32 _UpperCount;
		private Int32 _NumericCount;
		private Int32 _SpecialCount;
		private RandomNumberGenerator _Random;
		private StringBuilder _Password;

		/// <summary>
		/// Minimums below zero count as zero and are lowered to the matching maximum when one is
		/// set; a maximum of -1 means no limit.
		/// </summary>
		public Int32 MinimumLowerCaseCharacters = 1;
		public Int32 MinimumUpperCaseCharacters = 1;
		public Int32 MinimumNumericCharacters = 1;
		public Int32 MinimumSpecialCharacters = 1;

		public Int32 MaximumLowerCaseCharacters = -1;
		public Int32 MaximumUpperCaseCharacters = -1;
		public Int32 MaximumNumericCharacters = -1;
		public Int32 MaximumSpecialCharacters = -1;

		private String _LowerCasePool = "abcdefgijkmnopqrstwxyz";
		private String _UpperCasePool = "ABCDEFGIJKMNOPQRSTWXYZ";
		private String _NumericPool = "23456789";
		private String _SpecialPool = "~!@#$%^&*-_+=?";

		private Int32 _DesiredLength = 12;

		public PasswordGenerator(Int32 iPasswordLength = 12)
		{
			_Random = RandomNumberGenerator.Create();
			_Password = new StringBuilder();

			// A length of zero or less keeps 12, and a length above 64 becomes 64, so 100 gives
			// 64.
			_DesiredLength = iPasswordLength > 0 ? iPasswordLength : _DesiredLength;
			_DesiredLength = iPasswordLength > 64 ? 64 : _DesiredLength;
		}

		/// <summary>
		/// The counts start again at zero on each call.
		/// </summary>
		public String Create()
		{
			_LowerCount = _UpperCount = _NumericCount = _SpecialCount = 0;
			_ValidateMinimumLength();
			_FillMinimumCharacters();
			_FillRemainingCharacters();

			return _ReorderPassword();
		}

		private Int32 _NextRandom(Int32 iMaxValue)
		{
			if (iMaxValue <= 0)
			{
				return 0;
			}

			Byte[] bBuffer = new Byte[4];
			// Limit is the largest multiple of iMaxValue that fits in a UInt32, so every remainder
			// is equally likely; for iMaxValue 22 the limit is 4294967292, and only the four
			// values from it upward are drawn again.
			UInt32 iLimit = (UInt32.MaxValue / (UInt32)iMaxValue) * (UInt32)iMaxValue;
			UInt32 iValue;

			do
			{
				_Random.GetBytes(bBuffer);
				iValue = BitConverter.ToUInt32(bBuffer, 0);
			}
			while (iValue >= iLimit);

			return (Int32)(iValue % (UInt32)iMaxValue);
		}

		private String _GetCharacter(String sPool, Int32 iMaximumCharacters, Int32 iCount, out Int32 iReturnCount)
		{
			iReturnCount = iCount;

			// A capped pool adds nothing and leaves its count unchanged, so both fill loops keep
			// going until the length is reached.
			if (iMaximumCharacters > -1 && iCount >= iMaximumCharacters)
			{
				return "";
			}

			iReturnCount++;
			Int32 iCharacter = _NextRandom(sPool.Length);

			return sPool[iCharacter].ToString();
		}

		private void _ValidateMinimumLength()
		{
			MinimumLowerCaseCharacters = MinimumLowerCaseCharacters < 0 ? 0 : MinimumLowerCaseCharacters;
			MinimumUpperCaseCharacters = MinimumUpperCaseCharacters < 0 ? 0 : MinimumUpperCaseCharacters;
			MinimumNumericCharacters = MinimumNumericCharacters < 0 ? 0 : MinimumNumericCharacters;
			MinimumSpecialCharacters = MinimumSpecialCharacters < 0 ? 0 : MinimumSpecialCharacters;

			MinimumLowerCaseCharacters = _CheckMinMax(MinimumLowerCaseCharacters, MaximumLowerCaseCharacters);
			MinimumUpperCaseCharacters = _CheckMinMax(MinimumUpperCaseCharacters, MaximumUpperCaseCharacters);
			MinimumNumericCharacters = _CheckMinMax(MinimumNumericCharacters, MaximumNumericCharacters);
			MinimumSpecialCharacters = _CheckMinMax(MinimumSpecialCharacters, MaximumSpecialCharacters);

			Int32 iCount = 0;

			// Lowers the minimums in turn (lower, upper, numeric, special) until their sum fits;
			// with default minimums and length 1, the first three drop to 0 and only one special
			// character is required.
			while (_GetMinimumLength() > _DesiredLength)
			{
				_Decrement(iCount++);
				iCount = (iCount == 4 ? 0 : iCount);
			}
		}

		private Int32 _CheckMinMax(Int32 iMin, Int32 iMax)
		{
			if (iMax > -1 && iMin > iMax)
			{
				return iMax;
			}

			return iMin;
		}

		private Int32 _GetMinimumLength()
		{
			return MinimumLowerCaseCharacters + MinimumUpperCaseCharacters + MinimumNumericCharacters + MinimumSpecialCharacters;
		}

		private Int32 _GetMaximumLength()
		{
			return (MaximumLowerCaseCharacters < 0 ? _DesiredLength : MaximumLowerCaseCharacters)
				+ (MaximumUpperCaseCharacters < 0 ? _DesiredLength : MaximumUpperCaseCharacters)
				+ (MaximumNumericCharacters < 0 ? _DesiredLength : MaximumNumericCharacters)
				+ (MaximumSpecialCharacters < 0 ? _DesiredLength : MaximumSpecialCharacters);
		}

		private void _Decrement(Int32 iIndex)
		{
			switch (iIndex)
			{
				case 0:
					MinimumLowerCaseCharacters = (MinimumLowerCaseCharacters = MinimumLowerCaseCharacters - 1) < 0 ? 0 : MinimumLowerCaseCharacters;
					break;

				case 1:
					MinimumUpperCaseCharacters = (MinimumUpperCaseCharacters = MinimumUpperCaseCharacters - 1) < 0 ? 0 : MinimumUpperCaseCharacters;
					break;

				case 2:
					MinimumNumericCharacters = (MinimumNumericCharacters = MinimumNumericCharacters - 1) < 0 ? 0 : MinimumNumericCharacters;
					break;

				case 3:
					MinimumSpecialCharacters = (MinimumSpecialCharacters = MinimumSpecialCharacters - 1) < 0 ? 0 : MinimumSpecialCharacters;
					break;
			}
		}

		private void _FillMinimumCharacters()
		{
			// The minimums serve as caps here, so each pass adds one character from every pool
			// still short. With minimums 3,1,1,1 the first pass adds four characters, and two more
			// passes add one lower-case letter each.
			while (_Password.Length < _GetMinimumLength())
			{
				_Password.Append(_GetCharacter(_LowerCasePool, MinimumLowerCaseCharacters, _LowerCount, out _LowerCount));
				_Password.Append(_GetCharacter(_UpperCasePool, MinimumUpperCaseCharacters, _UpperCount, out _UpperCount));
				_Password.Append(_GetCharacter(_NumericPool, MinimumNumericCharacters, _NumericCount, out _NumericCount));
				_Password.Append(_GetCharacter(_SpecialPool, MinimumSpecialCharacters, _SpecialCount, out _SpecialCount));
			}
		}

		private void _FillRemainingCharacters()
		{
			// Unlimited maximums count as the full length; if the caps together fall short of it,
			// lower and upper case become unlimited so the loop can finish.
			if (_GetMaximumLength() < _DesiredLength)
			{
				MaximumLowerCaseCharacters = -1;
				MaximumUpperCaseCharacters = -1;
			}

			while (_Password.Length < _DesiredLength)
			{
				// Each pool has equal odds whatever its size, and a pick from a capped pool
				// appends nothing, so the loop draws again.
				Int32 iCharacterType = _NextRandom(4);
				switch (iCharacterType)
				{
					case 0:
						_Password.Append(_GetCharacter(_LowerCasePool, MaximumLowerCaseCharacters, _LowerCount, out _LowerCount));
						break;

					case 1:
						_Password.Append(_GetCharacter(_UpperCasePool, MaximumUpperCaseCharacters, _UpperCount, out _UpperCount));
						break;

					case 2:
						_Password.Append(_GetCharacter(_NumericPool, MaximumNumericCharacters, _NumericCount, out _NumericCount));
						break;

					case 3:
						_Password.Append(_GetCharacter(_SpecialPool, MaximumSpecialCharacters, _SpecialCount, out _SpecialCount));
						break;
				}
			}
		}

		private String _ReorderPassword()
		{
			StringBuilder oBuilder = new StringBuilder();
			// Moving characters out empties _Password, which Create needs because it never clears
			// the builder before filling it.
			while (_Password.Length > 0)
			{
				Int32 iIndex = _NextRandom(_Password.Length);
				oBuilder.Append(_Password[iIndex]);
				_Password.Remove(iIndex, 1);
			}

			return oBuilder.ToString();
		}
	}
}
