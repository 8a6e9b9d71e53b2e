/*
 * Keeps one list page's paging, sorting, export choices and any typed criteria in the ASP.NET
 * session, one instance per filter id, and only for authenticated sessions. Load returns the
 * instance already in the session or builds a new one, taking paths and limits from arguments and
 * falling back to app configuration. UpdateCriteria reads posted form fields named by
 * GetElementName, and Populate writes the state back into the page form. A request usually loads,
 * updates, queries with GetPageNumber and GetRecordsPerPage, populates and then calls Save,
 * because a new instance stays out of the session until saved.
 */
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.WebControls;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace GALTAVO.Framework.WebApps.Utilities
{
	public class Filter
	{
		#region Private Fields

		private string _FilterId = "";
		private string _SessionKey = "";
		private string _FilePath = "";
		private int _PageNumber = 1;
		private int _RecordsPerPage;
		private int _SortColumnId = -1;
		private string _SortColumn = "";
		private bool _SortAscending = true;
		private long _RecordLimit;
		private bool _ExportEntireList;
		private bool _ExportWarn;
		/// <summary>
		/// Stands in for a null or empty filter id in both the constructor and Load, so the session
		/// key that Load reads matches the one Save writes.
		/// </summary>
		private static string _DefaultId = "Default";
		private int _DefaultRecordsPerPage;
		private bool _DefaultExportEntireList;
		/// <summary>
		/// Each value type has its own dictionary, so one key can hold different values for
		/// different types without conflict.
		/// </summary>
		private Dictionary<string , object> _Objects = new Dictionary<string , object>();
		private Dictionary<string , string> _Strings = new Dictionary<string , string>();
		private Dictionary<string , bool> _Booleans = new Dictionary<string , bool>();
		private Dictionary<string , double> _Doubles = new Dictionary<string , double>();
		private Dictionary<string , long> _Longs = new Dictionary<string , long>();
		private Dictionary<string , int> _Integers = new Dictionary<string , int>();
		private Dictionary<string , DateTime> _Dates = new Dictionary<string , DateTime>();

		#endregion

		#region Properties

		public string FilterId { get { return _FilterId; } }
		public int SortColumnId { get { return _SortColumnId; } }
		public string SortColumn { get { return _SortColumn; } }
		public bool SortAscending { get { return _SortAscending; } }
		public int PageNumber { get { return _PageNumber; } }
		public int RecordsPerPage
		{
			get { return _RecordsPerPage; }
			set { _RecordsPerPage = value; }
		}
		public long RecordLimit { get { return _RecordLimit; } }
		public bool ExportEntireList { get { return _ExportEntireList; } }
		public bool ExportWarn { get { return _ExportWarn; } }
		public int DefaultRecordsPerPage { get { return _DefaultRecordsPerPage; } }
		public bool DefaultExportEntireList { get { return _DefaultExportEntireList; } }

		#endregion

		#region Constructors

		/// <summary>
		/// A non-negative argument overrides the configured value, and the configured value
		/// overrides the field's start value. With iRecordLimit -1 and a configured limit of 500
		/// the limit is 500, while iRecordLimit 0 gives 0 whatever the configuration says.
		/// </summary>
		private Filter( string sFilterId , bool bExportWarn , bool bExportEntireList , string sRootFolderPath = "" , string sRootFileName = "" , long iRecordLimit = -1 , int iDefaultRecordsPerPage = -1 )
		{
			_FilterId = sFilterId.IfNullOrEmpty( _DefaultId );
			_SessionKey = _FilterId;
			_ExportWarn = bExportWarn;
			_ExportEntireList = bExportEntireList;
			_DefaultExportEntireList = bExportEntireList;
			string configRootFolderPath = AppConfiguration.GetValue( "Filter:RootFolderPath" ).IfEmpty( "AJAX" );
			string configRootFileName = AppConfiguration.GetValue( "Filter:RootFileName" ).IfEmpty( "Filter" );
			// The filter id is added only to the configured folder, so for id Orders and no
			// settings the path is AJAX/Orders/Filter.aspx. A folder passed in by the caller is
			// used as given.
			configRootFolderPath += "/" + _FilterId;
			sRootFolderPath = sRootFolderPath.IfNullOrEmpty( configRootFolderPath );
			sRootFileName = sRootFileName.IfNullOrEmpty( configRootFileName );
			_FilePath = sRootFolderPath + "/" + sRootFileName + ".aspx";
			_RecordLimit = AppConfiguration.GetValue( "Filter:DefaultRecordLimit" ).ToLong( _RecordLimit );
			_DefaultRecordsPerPage = AppConfiguration.GetValue( "Filter:DefaultRecordsPerPage" ).ToInteger( _DefaultRecordsPerPage );
			_RecordLimit = (iRecordLimit < 0) ? _RecordLimit : iRecordLimit;
			_DefaultRecordsPerPage = (iDefaultRecordsPerPage < 0) ? _DefaultRecordsPerPage : iDefaultRecordsPerPage;
			_RecordsPerPage = _DefaultRecordsPerPage;
		}
		/// <summary>
		/// Both export flags come from configuration and are false when unset or unreadable.
		/// </summary>
		private Filter( string sFilterId , string sRootFolderPath = "" , string sRootFileName = "" , long iRecordLimit = -1 , int iDefaultRecordsPerPage = -1 ) : this( sFilterId , AppConfiguration.GetValue( "Filter:DefaultExportWarn" ).ToBoolean( false ) , AppConfiguration.GetValue( "Filter:DefaultExportEntireList" ).ToBoolean( false ) , sRootFolderPath , sRootFileName , iRecordLimit , iDefaultRecordsPerPage ) { }

		#endregion

		#region Shared Methods

		/// <summary>
		/// When the session already holds an instance for this id, it is returned as is and every
		/// other argument is ignored. Returns null for an unauthenticated session.
		/// </summary>
		public static Filter Load( HttpSessionState Session , string sFilterId , bool bExportWarn , bool bExportEntireList , string sRootFolderPath = "" , string sRootFileName = "" , long iRecordLimit = -1 , int iDefaultRecordsPerPage = -1 )
		{
			if ( !Session.IsAuthenticated() )
				return null;
			string sessionKey = "Filter:" + sFilterId.IfNullOrEmpty( _DefaultId );
			if ( Session[ sessionKey ] is Filter )
				return ( Filter ) Session[ sessionKey ];
			return new Filter( sFilterId , bExportWarn , bExportEntireList , sRootFolderPath , sRootFileName , iRecordLimit , iDefaultRecordsPerPage );
		}
		public static Filter Load( HttpSessionState Session , string sFilterId , string sRootFolderPath = "" , string sRootFileName = "" , long iRecordLimit = -1 , int iDefaultRecordsPerPage = -1 )
		{
			bool defaultExportWarn = AppConfiguration.GetValue( "Filter:DefaultExportWarn" ).ToBoolean( false );
			bool defaultExportEntireList = AppConfiguration.GetValue( "Filter:DefaultExportEntireList" ).ToBoolean( false );
			return Load( Session , sFilterId , defaultExportWarn , defaultExportEntireList , sRootFolderPath , sRootFileName , iRecordLimit , iDefaultRecordsPerPage );
		}

		#endregion

		#region Public Methods

		public void Save( HttpSessionState Session )
		{
			if ( !Session.IsAuthenticated() )
				return;
			string sessionKey = "Filter:" + _SessionKey;
            lock ( Session.SyncRoot )
				Session[ sessionKey ] = this;
		}
		/// <summary>
		/// Form field names take the form Filter:&lt;id&gt;:&lt;name&gt;. UpdateCriteria reads
		/// posted values under these names, and _SetControlValue gives new hidden inputs the same
		/// names so their values come back on the next post.
		/// </summary>
		public string GetElementName( string sName )
		{
			return "Filter:" + _FilterId + ":" + sName;
		}
		/// <summary>
		/// Each getter returns the default only when the key is absent. A stored null object or
		/// string is returned as null.
		/// </summary>
		public object GetObject( string sKey , object oDefaultValue )
		{
			if ( !_Objects.ContainsKey( sKey ) )
				return oDefaultValue;
			return _Objects[ sKey ];
		}
		public string GetString( string sKey , string sDefaultValue )
		{
			if ( !_Strings.ContainsKey( sKey ) )
				return sDefaultValue;
			return _Strings[ sKey ];
		}
		public bool GetBoolean( string sKey , bool bDefaultValue )
		{
			if ( !_Booleans.ContainsKey( sKey ) )
				return bDefaultValue;
			return _Booleans[ sKey ];
		}
		public double GetDouble( string sKey , double fDefaultValue )
		{
			if ( !_Doubles.ContainsKey( sKey ) )
				return fDefaultValue;
			return _Doubles[ sKey ];
		}
		public long GetLong( string sKey , long iDefaultValue )
		{
			if ( !_Longs.ContainsKey( sKey ) )
				return iDefaultValue;
			return _Longs[ sKey ];
		}
		public int GetInteger( string sKey , int iDefaultValue )
		{
			if ( !_Integers.ContainsKey( sKey ) )
				return iDefaultValue;
			return _Integers[ sKey ];
		}
		public DateTime GetDateTime( string sKey , DateTime dDefaultValue )
		{
			if ( !_Dates.ContainsKey( sKey ) )
				return dDefaultValue;
			return _Dates[ sKey ];
		}
		/// <summary>
		/// Page 1 is forced when exporting the whole list, or when both records per page and record
		/// limit are 0, which means the list is not paged.
		/// </summary>
		public int GetPageNumber( bool bExport )
		{
			if ( ( bExport && _ExportEntireList ) || ( _RecordsPerPage == 0 && _RecordLimit == 0 ) )
				return 1;
			return _PageNumber;
		}
		public void ResetPageNumber( long iTotalRecords )
		{
			// With page 3 and 20 per page the first record is 41, so a total of 35 resets to page
			// 1. With 0 per page the start is always 1, so only an empty result resets.
			int startRecordNumberForCurrentPageNumber = ( _PageNumber - 1 ) * _RecordsPerPage + 1;
			if ( iTotalRecords < startRecordNumberForCurrentPageNumber )
				_PageNumber = 1;
		}
		public long GetRecordsPerPage( bool bExport )
		{
			// Zero or negative means no limit, which is shown as Int64.MaxValue minus one. An
			// export of the entire list is capped by the record limit, and every other case uses
			// the page size.
			long recordLimit = ( _RecordLimit > 0 ) ? _RecordLimit : 9223372036854775806; // System.Int64.Max-1
			long recordsPerPage = ( _RecordsPerPage > 0 ) ? _RecordsPerPage : 9223372036854775806; // System.Int64.Max-1
			return bExport ? ( !_ExportEntireList ? recordsPerPage : recordLimit ) : recordsPerPage;
		}
		public void SetObject( string sKey , object oValue )
		{
			_Objects[ sKey ] = oValue;
		}
		public void SetString( string sKey , string sValue )
		{
			_Strings[ sKey ] = sValue;
		}
		public void SetBoolean( string sKey , bool bValue )
		{
			_Booleans[ sKey ] = bValue;
		}
		public void SetDouble( string sKey , double fValue )
		{
			_Doubles[ sKey ] = fValue;
		}
		public void SetLong( string sKey , long iValue )
		{
			_Longs[ sKey ] = iValue;
		}
		public void SetInteger( string sKey , int iValue )
		{
			_Integers[ sKey ] = iValue;
		}
		public void SetDateTime( string sKey , DateTime dValue )
		{
			_Dates[ sKey ] = dValue;
		}
		/// <summary>
		/// A posted SortColumnId of 0 or more counts as a sort change and leaves records per page
		/// alone. Otherwise records per page is read again and falls back to the default. A
		/// positive posted page number is kept. Without one the page resets to 1, unless the sort
		/// changed, in which case the current page stays.
		/// </summary>
		public bool UpdateCriteria( HttpRequest Request , string sDefaultSortColumn , bool bDefaultSortAscending = true )
		{
			string sortColumn = Request.GetFormValue( GetElementName( "SortColumn" ) );
			int sortColumnId = Request.GetFormValue( GetElementName( "SortColumnId" ) ).ToInteger( -1 );
			int pageNumber = Request.GetFormValue( GetElementName( "PageNumber" ) ).ToInteger( -1 );
			bool changePage = ( pageNumber > 0 ) ? true : false;
			bool changeSort = ( sortColumnId > -1 ) ? true : false;
			if ( changeSort )
			{
				_SortColumn = sortColumn;
				_SortColumnId = sortColumnId;
				_SortAscending = Request.GetFormValue( GetElementName( "SortAscending" ) ).ToBoolean( false );
			}
			else
			{
				_RecordsPerPage = Request.GetFormValue( GetElementName( "RecordsPerPage" ) ).ToInteger( _DefaultRecordsPerPage );
			}
			if ( changePage )
				_PageNumber = pageNumber;
			else if ( !changeSort )
				_PageNumber = 1;
			// Read on every call, so the setting turns false whenever the field is not posted.
			_ExportEntireList = Request.GetFormValue( GetElementName( "ExportEntireList" ) ).ToBoolean( false );
			// Runs only while no sort column is stored, which covers the first request.
			if ( _SortColumn.IsEmpty() )
				SetSort( sDefaultSortColumn , bDefaultSortAscending );
			// Returns true when neither sort nor page changed, meaning the criteria themselves
			// were submitted.
			return ( !changeSort && !changePage );
		}

		/// <summary>
		/// Sends the state back to the client so that the next post carries it, and resolves
		/// FilePath against the application root.
		/// </summary>
		public void Populate( PageForm oPageForm )
		{
			_SetControlValue( oPageForm , "FilePath" , oPageForm.Page.Request.AppendToRootPath( _FilePath , true ) );
			_SetControlValue( oPageForm , "PageNumber" , _PageNumber );
			_SetControlValue( oPageForm , "SortColumn" , _SortColumn );
			_SetControlValue( oPageForm , "SortColumnId" , _SortColumnId );
			_SetControlValue( oPageForm , "SortAscending" , _SortAscending ? "1" : "0" );
			_SetControlValue( oPageForm , "ExportWarn" , _ExportWarn ? "1" : "0" );
			_SetControlValue( oPageForm , "RecordLimit" , _RecordLimit );
			_SetControlValue( oPageForm , "DefaultRecordsPerPage" , _DefaultRecordsPerPage );
			_SetControlValue( oPageForm , "DefaultExportEntireList" , _DefaultExportEntireList ? "1" : "0" );
			_SetControlValue( oPageForm , "ExportEntireList" , _ExportEntireList ? "1" : "0" );
			_SetControlValue( oPageForm , "RecordsPerPage" , _RecordsPerPage );
		}
		public void SetSort( string sSortColumn , bool bSortAscending )
		{
			_SortColumn = sSortColumn;
			_SortAscending = bSortAscending;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Control ids have no colons, unlike element names. Existing controls are found by this
		/// id, while inputs created here are named by element name.
		/// </summary>
		private string _GetControlId( string sName )
		{
			return "Filter" + _FilterId + sName;
		}
		private Control _GetControl( PageForm oPageForm , string sName )
		{
			return oPageForm.FindControl( _GetControlId( sName ) );
		}
		/// <summary>
		/// When no control is found, a hidden PageInput is added. An existing PageInput gets the
		/// value as a string, and a PageListBox has its item selected by value. Any other control
		/// type is left unchanged.
		/// </summary>
		private void _SetControlValue( PageForm oPageForm , string sName , object oValue )
		{
			Control oControl = _GetControl( oPageForm , sName );
			if ( oControl.IsNull() )
			{
				PageInput oNewControl = new PageInput();
				oNewControl.Attributes[ "Type" ] = "hidden";
				oNewControl.Attributes[ "Name" ] = GetElementName( sName );
				oNewControl.Value = oValue.ToString();
				oPageForm.Controls.Add( oNewControl );
			}
			else if ( oControl is PageInput )
				( ( PageInput ) oControl ).Value = oValue.ToString();
			else if ( oControl is PageListBox )
				( ( PageListBox ) oControl ).List.SelectListItemByValue( oValue , true );
		}

		#endregion
	}
}
