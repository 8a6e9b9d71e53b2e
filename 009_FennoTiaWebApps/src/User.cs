/*
 * Holds one user row as read-only values and answers questions about it: access checks, password
 * expiry and probation. Each of the three access levels is a bit mask in which a privilege with
 * enum value n owns bit 2^n, computed by GetAccessLevel(int). The two database methods run a
 * stored procedure on the caller's connection; SetPassword also updates the cached hash once the
 * call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;

namespace FennoTia.WebApps
{
  public sealed class User
  {
		#region PRIVATE MEMBERS
    private int _Id;

    private bool _IsActive;

    private string _Password;

    private DateTimeOffset _PasswordResetTime;

    /// <summary>
    /// Bit mask of granted privileges; bit n set means privilege value n is granted.
    /// </summary>
    private long _AccessLevelPos;

    private long _AccessLevelCentral;

    private long _AccessLevelReporting;

    private int _MaximumBonusPercentage;

    private bool _HasBankAccount;

    private string _FirstName;

    private string _LastName;

    private bool _IsSalary;

    private string _PayrollId;

    private DateTime _HireDate;

    private DateTime _StartDate;

    private DateTime? _TerminationDate;

    private bool _IsClockedIn;

    private DateTimeOffset? _LastClockTime;

    /// <summary>
    /// Days a password stays valid; 0 or less turns expiry off.
    /// </summary>
    private int _PasswordLifespan;

		private int _BaseLocationId;
    #endregion

		#region PUBLIC PROPERTIES
		public int Id
		{
			get { return _Id; }
		}

		public bool IsActive
		{
			get { return _IsActive; }
		}

		public string Password
		{
			get { return _Password; }
		}

		public DateTimeOffset PasswordResetTime
		{
			get { return _PasswordResetTime; }
		}

		public long AccessLevelPos
		{
			get { return _AccessLevelPos; }
		}

		public long AccessLevelCentral
		{
			get { return _AccessLevelCentral; }
		}

		public long AccessLevelReporting
		{
			get { return _AccessLevelReporting; }
		}

    public int MaximumBonusPercentage
    {
      get { return _MaximumBonusPercentage; }
    }

    public bool HasBankAccount
    {
      get { return _HasBankAccount; }
    }

    public string FirstName
    {
      get { return _FirstName; }
    }

    public string LastName
    {
      get { return _LastName; }
    }

    public bool IsSalary
    {
      get { return _IsSalary; }
    }

    public string PayrollId
    {
      get { return _PayrollId; }
    }

    public DateTime HireDate
    {
      get { return _HireDate; }
    }

    public DateTime StartDate
    {
      get { return _StartDate; }
    }

    public DateTime? TerminationDate
    {
      get { return _TerminationDate; }
    }

    public bool IsClockedIn
    {
      get { return _IsClockedIn; }
    }

    public DateTimeOffset? LastClockTime
    {
      get { return _LastClockTime; }
    }

    public int PasswordLifespan
    {
      get { return _PasswordLifespan; }
    }

    public bool IsPasswordExpired
    {
			// Example: a lifespan of 90 with a reset 91 days ago gives 91 > 90, so expired;
			// exactly 90 days is not yet expired.
			get { return PasswordLifespan > 0 ? DateTimeOffset.Now.Subtract(PasswordResetTime).TotalDays > PasswordLifespan : false; }
    }

		public int BaseLocationId
		{
			get { return _BaseLocationId; }
		}
    #endregion

		#region INTERNAL METHODS
    internal User(DataRow oRow)
    {
			// Direct casts need the column to hold exactly that type, so a DBNull, or an int where
			// long is cast, throws InvalidCastException; the nullable values go through conversion
			// helpers instead.
			_Id = (int)oRow["user_id"];
			_IsActive = (bool)oRow["is_active"];
			_Password = oRow["password"].AsString("");
			_PasswordResetTime = (DateTimeOffset)oRow["password_reset_time"];
			_AccessLevelPos = (long)oRow["access_level_id_pos"];
			_AccessLevelCentral = (long)oRow["access_level_id_central"];
			_AccessLevelReporting = (long)oRow["access_level_id_reporting"];
			_MaximumBonusPercentage = (int)oRow["maximum_bonus_percent"];
			_HasBankAccount = (bool)oRow["has_bank_account"];
			_FirstName = oRow["first_name"].AsString("");
			_LastName = oRow["last_name"].AsString("");
			_IsSalary = (bool)oRow["is_salary"];
			_PayrollId = oRow["payroll_id"].AsString("");
			_HireDate = (DateTime)oRow["hire_date"];
			_StartDate = (DateTime)oRow["start_date"];
			_TerminationDate = oRow["termination_date"].ToNullableDate();
			_BaseLocationId = (int)oRow["base_location_id"];
			_IsClockedIn = (bool)oRow["is_clocked_in"];
			_LastClockTime = oRow["last_clock_time"].ToNullableDateOffset();
			_PasswordLifespan = (int)oRow["password_lifespan"];
    }
    #endregion

		#region PUBLIC METHODS
		public bool HasPrivilegePos(int iPrivilegeValue)
		{
			// Example: privilege value 3 gives mask 8, and a level of 10 (binary 1010) ANDed with
			// 8 is 8, so the check passes.
			return (this.AccessLevelPos & GetAccessLevel(iPrivilegeValue)) > 0;
		}

		public bool HasPrivilegeCentral(int iPrivilegeValue)
		{
			return (this.AccessLevelCentral & GetAccessLevel(iPrivilegeValue)) > 0;
		}

		public bool HasPrivilegeReporting(int iPrivilegeValue)
		{
			return (this.AccessLevelReporting & GetAccessLevel(iPrivilegeValue)) > 0;
		}

		public bool HasPrivilege(Enum oPrivilege)
		{
			Type oTypePrivilege = oPrivilege.GetType();
			// Unboxing to int requires the enum's underlying type to be int; any other type throws
			// InvalidCastException.
			int iPrivilegeValue = (int)Enum.ToObject(oTypePrivilege, oPrivilege);

			// Granted if any of the three access levels carries the bit.
			return HasPrivilegePos(iPrivilegeValue) || HasPrivilegeCentral(iPrivilegeValue) || HasPrivilegeReporting(iPrivilegeValue);
		}

		public DateTimeOffset? SetTimeClock(DbConnection oConnection, bool bClockIn, out int iStatusId)
		{
			Dictionary<string, object> oParameters = new Dictionary<string, object>();
			DbDataReader oReader = null;
			DateTimeOffset? oClockTime = null;

			string sProcedure = "set_user_time_clock";
			iStatusId = -1;

			oParameters.Add("@user_id", this.Id);
			oParameters.Add("@clock_in", bClockIn);

			string sQuery = DataBase.GetQuery(sProcedure, oParameters);

			try
			{
				oReader = DataBase.OpenDataReader(oConnection, sQuery, oParameters);

				// Only the first row is read; when there is none or any step throws, iStatusId
				// stays -1 and null is returned.
				if (oReader.Read())
				{
					iStatusId = (int)oReader["status_id"];

					oClockTime = (DateTimeOffset?)oReader["clock_time"];
				}
			}
			catch { }
			// Runs after the try whether it succeeded or not, so the reader is closed on both
			// paths.
			DataBase.CloseDataReader(oReader);

			return oClockTime;
		}

		public bool SetPassword(DbConnection oConnection, string sPasswordHash)
		{
			Dictionary<string, object> oParameters = new Dictionary<string, object>();

			string sProcedure = "set_user_password";

			oParameters.Add("@user_id", this.Id);
			oParameters.Add("@hash", sPasswordHash);

			string sQuery = DataBase.GetQuery(sProcedure, oParameters);

			try
			{
				DataBase.Execute(oConnection, sQuery, oParameters);
			}
			catch
			{
				// On failure the cached _Password keeps its old value.
				return false;
			}
			// Updated only after the procedure ran without an exception, so the object stays in
			// step with the database.
			_Password = sPasswordHash;

			return true;
		}

		public bool IsOnProbation(int iProbationaryPeriod)
		{
			// Example: a start 30 days ago with a 90-day period gives a date 60 days ahead, which
			// compares greater than today, so the user is on probation; when StartDate plus the
			// period equals today the result is false.
			DateTime oStartDate = StartDate.AddDays(iProbationaryPeriod);

			int iCompare = oStartDate.CompareTo(DateTime.Today);

			return iCompare > 0;
		}
		#endregion

		#region STATIC METHODS
		public long GetAccessLevel(Enum oPrivilege)
		{
			// Converts the enum to its int value and delegates to the int overload, with the same
			// int-underlying-type requirement as HasPrivilege.
			return GetAccessLevel((int)Enum.ToObject(oPrivilege.GetType(), oPrivilege));
		}

		public static string GetPrivilegeName(Enum oPrivilege)
		{
			// Enum.ToObject(...).ToString() yields the member name, or the number for an undefined
			// value; underscores become hyphens before Capitalize runs.
			return Enum.ToObject(oPrivilege.GetType(), oPrivilege).ToString().Replace("_", "-").Capitalize();
		}

		public static long GetAccessLevel(int iPowerOf)
		{
			long iValue = 1;

			// Repeated doubling gives 2^iPowerOf, and 0 or a negative power returns 1; for
			// example, 5 gives 32.
			for (int i = 0; i < iPowerOf; i++)
			{
				iValue = iValue * 2;
			}

			return iValue;
		}
		#endregion
	}
}
