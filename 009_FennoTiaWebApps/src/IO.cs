/*
 * Moves data between SQL Server and downloadable files, and runs stored procedures for page
 * requests. ExportData reads a procedure's result sets into a DataSet, pairing each data table
 * with a "<name>_schema" table of column metadata. ExportFile writes that DataSet as XML with its
 * schema, gzips it and streams it to the client. ImportData reverses this: GetImportDataSet unzips
 * and checks the upload, then each listed table is emptied and refilled through SetImportDataTable
 * inside one transaction that is rolled back on the first error. SetDatabase and WriteDataTable
 * run a procedure and reply with "$" on success, or with an error response through the Operator.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Data.SqlClient;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.Utilities;
using FennoTia.Common;

namespace FennoTia.WebApps
{
	public static class IO {
		/// <summary>The tables of a configuration file, in the order of get_configuration_export's result sets.</summary>
		public static readonly string[ ]	ConfigurationTables		= { "checklist_options", "categories", "tiles", "tile_options", "tile_reminders", "tile_options_description", "tile_options_recommendation" };
		/// <summary>The tables of a settings file, in the order of get_settings_export's result sets.</summary>
		public static readonly string[ ]	SettingsTables			= { "settings", "inspectors" };

		/// <summary>
		/// The XML is written into one memory stream and compressed into a second; the first is
		/// rewound so compression starts from the first byte written.
		/// </summary>
		public static void				ExportFile( Page Page, DataSet oDataSet, string sBaseFileName, string sFileExtension ) {
			Export							oExport				= new Export( Page );
			oExport.FileExtension				= Export.Extension.Unknown;
			oExport.BaseFileName				= sBaseFileName;
			oExport.CustomFileExtension			= sFileExtension;

			MemoryStream					oDataStream				= new MemoryStream();
			MemoryStream					oStream					= new MemoryStream();
			oDataSet.WriteXml( oDataStream, XmlWriteMode.WriteSchema );
			oDataStream.Position			= 0;
			Security.GZip( oDataStream, oStream );
			oExport.BinaryContent			= oStream.ToArray();
			oDataStream.Close();
			oStream.Close();

			oExport.Stream();
		}

		/// <summary>
		/// Returns null with sError set on any failure, and a DataSet with sError null on success;
		/// callers test sError for null.
		/// </summary>
		public static DataSet			GetImportDataSet( HttpPostedFile oPostedFile, out string sError ) {
			sError							= null;

			// A missing file, an empty file name or a zero-length upload is refused before any
			// decompression.
			if ( ObjectHelper.IsNull( oPostedFile ) || oPostedFile.FileName.IsEmpty() || oPostedFile.ContentLength == 0 ) {
				sError						= "The file contained no data.";
				return null;
			}

			try {
				DataSet						oDataSet				= new DataSet();
				Stream						oFileStream				= oPostedFile.InputStream;
				MemoryStream				oDataStream				= new MemoryStream();

				Security.UnGZip( oFileStream, oDataStream );
				oFileStream.Close();
				oDataStream.Position		= 0;

				// The schema is read first: a column of a type that no export writes refuses the file
				// before any value of it is read.
				oDataSet.ReadXmlSchema( oDataStream );
				// Type must be allowed in _IsImportType because the "_schema" tables hold a
				// DataType column of Type values, which SetImportDataTable reads back.
				foreach ( DataTable oTable in oDataSet.Tables )
					foreach ( DataColumn oColumn in oTable.Columns )
						if ( !_IsImportType( oColumn.DataType ) )
							throw new InvalidDataException( "The file holds a column of a type that can't be imported: " + oColumn.DataType.FullName );

				oDataStream.Position		= 0;
				// The second pass uses IgnoreSchema, so the schema loaded and checked above
				// governs the tables, and data for tables or columns outside it is not loaded.
				oDataSet.ReadXml( oDataStream, XmlReadMode.IgnoreSchema );
				oDataStream.Close();

				return oDataSet;
			}
			catch ( Exception e ) {
				sError						= Operator.GetErrorMessage( e );
				return null;
			}
		}

		/// <summary>
		/// Inserts every row of one imported table and returns null on success or an error message.
		/// The "project" table is special: only the is_readonly value of its first row is sent,
		/// with iUserId, to set_import_project, and the returned project_id is stored in iProjectId
		/// for the "project_" tables that follow. Other tables build an insert, or an exec for
		/// project_finding and project_attachment, from the rows of their "_schema" table.
		/// </summary>
		public static string			SetImportDataTable( DbTransaction oTransaction, DataSet oDataSet, string sTableName, int iUserId, ref int iProjectId ) {
			bool							bIsProject				= sTableName.Equals( "project" );
			StringBuilder					oFields					= new StringBuilder();
			StringBuilder					oParameters				= new StringBuilder();
			DataTable						oTable					= oDataSet.Tables[ sTableName ];
			DataTable						oSchema					= oDataSet.Tables[ sTableName + "_schema" ];

			SqlCommand						oCommand				= null;
			SqlDataAdapter					oAdapter				= null;
			SqlDataReader					oReader					= null;
			string							sCommand;

			string							sField;
			string							sParameter;
			Type							oDataType;
			SqlDbType						oSqlType;
			int								iSize;
			byte							bPrecision;
			byte							bScale;

			// An empty table inserts nothing and counts as success.
			if ( oTable.Rows.Count == 0 )
				return null;

			try {
				oCommand					= new SqlCommand();
				oCommand.Connection			= (SqlConnection) oTransaction.Connection;
				oCommand.Transaction		= (SqlTransaction) oTransaction;

				if ( sTableName.StartsWith( "project_" ) ) {
					if ( iProjectId < 0 )
						return "A valid project_id could not be obtained.";

					// The new project's id leads the column and argument lists, so its value goes
					// first in the exec call.
					oCommand.Parameters.Add( "@project_id", SqlDbType.Int ).Value	= iProjectId;
					oFields.Append( "project_id" );
					oParameters.Append( "@project_id" );
				}

				foreach ( DataRow oRow in oSchema.Rows ) {
					sField					= (string) oRow[ "Column" ];
					oDataType				= (Type) oRow[ "DataType" ];
					oSqlType				= (SqlDbType) oRow[ "SqlType" ];
					iSize					= (int) oRow[ "Size" ];
					bPrecision				= (byte) oRow[ "Precision" ];
					bScale					= (byte) oRow[ "Scale" ];
					// Parameters are numbered by how many exist already, so with @project_id
					// present the first column becomes @p1; otherwise it is @p0.
					sParameter				= "@p" + oCommand.Parameters.Count;

					if ( bIsProject ) {
						if ( !sField.Equals( "is_readonly", StringComparison.OrdinalIgnoreCase ) )
							continue;

						oCommand.Parameters.Add( "@is_readonly", SqlDbType.Bit ).Value	= oTable.Rows[0][ "is_readonly" ];
						oCommand.Parameters.Add( "@user_id", SqlDbType.Int ).Value		= iUserId;

						oFields.Append( "is_readonly, user_id" );
						oParameters.Append( "@is_readonly, @user_id" );
						break;
					}

					// The fourth argument names the source column, so the adapter fills this
					// parameter from each row's field of the same name.
					SqlParameter			oParameter				= oCommand.Parameters.Add( sParameter, oSqlType, iSize, sField );
					oParameter.Precision	= bPrecision;
					oParameter.Scale		= bScale;

					if ( oFields.Length > 0 ) {
						oFields.Append( ", " );
						oParameters.Append( ", " );
					}

					oFields.Append( _QuoteName( sField ) );
					oParameters.Append( sParameter );
				}

				sCommand					= "insert {3} ( {1} ) values ( {2} )";
				switch ( sTableName ) {
					case "project":
					case "project_finding":
					case "project_attachment":
						// These procedures receive the parameters positionally, in schema column
						// order after @project_id where present; the field list is not used.
						sCommand				= "exec set_import_{0} {2}";
						break;
				}
				oCommand.CommandText		= string.Format( sCommand, sTableName, oFields.ToString(), oParameters.ToString(), _QuoteName( sTableName ) );
				oCommand.CommandType		= CommandType.Text;
				oCommand.UpdatedRowSource	= UpdateRowSource.None;

				if ( bIsProject ) {
					// Need this to get the new project_id, used for all other tables
					try {
						// If no row comes back, iProjectId keeps its value, which ImportData
						// starts at -1, so later "project_" tables report that no valid project_id
						// was obtained.
						oReader					= oCommand.ExecuteReader();
						if ( oReader.Read() ) {
							iProjectId			= oReader[ "project_id" ].AsInteger( -1 );
						}
						DataBase.CloseDataReader( oReader );
					}
					catch ( Exception e ) {
						DataBase.CloseDataReader( oReader );
						return Operator.GetErrorMessage( e );
					}
					
					return null;
				}

				// Now we have an insert command; use it to insert the rows
				oCommand.Prepare();

				oAdapter					= new SqlDataAdapter();
				oAdapter.UpdateBatchSize	= GALTAVO.Framework.WebApps.Context.AppConfiguration.GetValue( "Database:BatchSize" ).ToInteger( 100 );
				oAdapter.InsertCommand		= oCommand;
				// Rows loaded by ReadXml are in the Added state, so Update runs the insert once
				// per row, sent in batches of Database:BatchSize with 100 as the fallback.
				oAdapter.Update( oTable );


			}
			catch ( Exception e ) {
				return Operator.GetErrorMessage( e );
			}

			return null;
		}

		/// <summary>
		/// Creates #import_findings_map, dropping any earlier copy first, so repeated runs on one
		/// connection start empty. As a local temporary table it is seen only by later commands in
		/// the same session.
		/// </summary>
		public static void				SetImportMapTable( DbTransaction oTransaction ) {
			var								oCommand				= new StringBuilder();

			oCommand.AppendLine( "if OBJECT_ID( 'tempdb..#import_findings_map' ) is not null drop table #import_findings_map" );
			oCommand.AppendLine( "create table #import_findings_map( source_id int not null, target_id int not null primary key clustered ( source_id asc ) )" );

			DataBase.Execute( oTransaction, oCommand.ToString() );
		}

		/// <summary>
		/// Runs sProcedure in its own transaction and answers the request. On failure the inner
		/// overload has already rolled back, so only the error response is written. On success the
		/// transaction is committed, the connection closed and "$" written. A non-zero iProjectId
		/// makes target_id the operator's ProjectId; this is -1 for a negative iProjectId, since
		/// target_id is read only for positive ids.
		/// </summary>
		public static bool				SetDatabase( Operator oOperator, string sMessage, string sProcedure, Dictionary<string, object> oParameters, int iProjectId = 0 ) {
			string							sError					= "";
			int								iTargetId				= -1;

			DataBase.GetQuery( sProcedure, oParameters );

			DbTransaction					oTransaction			= oOperator.Connection.BeginTransaction();
			SetDatabase( oTransaction, sProcedure, oParameters, ref sError, ref iTargetId, iProjectId );

			if ( !sError.IsEmpty() ) {
				oOperator.SetErrorResponse( sMessage + sError );
				return false;
			}

			oTransaction.Commit();
			oOperator.CloseConnection( );

			if ( iProjectId != 0 ) {
				oOperator.ProjectId			= iTargetId;
			}

			oOperator.Page.Response.Write( "$" );
			return true;
		}

		/// <summary>
		/// Reads only the first result row, taking target_id when iProjectId is positive and
		/// message always. Thrown errors also roll back, so the caller commits only while sError is
		/// still empty.
		/// </summary>
		public static void				SetDatabase( DbTransaction oTransaction, string sProcedure, Dictionary<string, object> oParameters, ref string sError, ref int iTargetId, int iProjectId = 0 ) {
			string							sQuery					= DataBase.GetQuery( sProcedure, oParameters );
			DbDataReader					oReader					= null;

			try {
				oReader						= DataBase.OpenDataReader( oTransaction, sQuery, oParameters );

				if ( oReader.Read() ) {
					iTargetId					= iProjectId > 0 ? oReader[ "target_id" ].AsInteger( -1 ) : -1;
					sError						= oReader[ "message" ].AsString();
				}

				DataBase.CloseDataReader( oReader );

				// A message from the procedure fails the call as an error does: the transaction is rolled back.
				if ( !sError.IsEmpty() ) {
					oTransaction.Rollback();
				}
			}
			catch ( Exception e ) {
				DataBase.CloseDataReader( oReader );
				oTransaction.Rollback();

				sError						= Operator.GetErrorMessage( e );
			}
		}

		/// <summary>
		/// Runs sProcedure into one DataTable named "Table" and, on success, writes "$" followed by
		/// the table through Output.WriteTable; on error only the error response is written.
		/// </summary>
		public static void				WriteDataTable( Operator oOperator, string sMessage, string sProcedure, Dictionary<string, object> oParameters ) {
			string							sQuery					= DataBase.GetQuery( sProcedure, oParameters );
			string							sError					= "";
			DataTable						oDataTable				= null;

			try {
				oDataTable					= DataBase.GetDataTable( "Table", oOperator.Connection, sQuery, oParameters );
			}
			catch ( Exception e ) {
				sError						= Operator.GetErrorMessage( e );
			}


			if ( !sError.IsEmpty() ) {
				oOperator.SetErrorResponse( sMessage + sError );
				return;
			}

			oOperator.CloseConnection( );

			oOperator.Page.Response.Write( "$" );
			Output							oOutput					= new Output();
			oOutput.WriteTable( oOperator.Page.Response.Output, oDataTable, true );
		}

		/// <summary>
		/// Returns null after writing an error response when any result set cannot be read; the
		/// reader is closed on both paths before the outcome is checked.
		/// </summary>
		public static DataSet			ExportData( Operator oOperator, string sHandler, string sMessage, string sProcedure, string[ ] oTables ) {
			string							sQuery					= DataBase.GetQuery( sProcedure );
			DataSet							oResult					= new DataSet( "File" );
			string							sErrorMessage			= "";
			DbDataReader					oReader					= null;

			try {
				oReader						= DataBase.OpenDataReader( oOperator.Connection, sQuery );

				foreach ( string sTable in oTables ) {
					_AddDataTable( oResult, oReader, sTable );
				}
			}
			catch ( Exception e ) {
				sErrorMessage				= Operator.GetErrorMessage( e );
			}

			DataBase.CloseDataReader( oReader );

			if ( !sErrorMessage.IsEmpty() ) {
				oOperator.SetErrorResponse( sMessage + sErrorMessage, sHandler );
				return null;
			}
			oOperator.CloseConnection();
			return oResult;
		}

		/// <summary>
		/// Replaces the contents of every table named in the file within one transaction; any error
		/// rolls the whole import back and writes an error response. iProjectId is passed by
		/// reference across the loop, so the "project" table has to come before any "project_"
		/// table in the file.
		/// </summary>
		public static bool				ImportData( Operator oOperator, string sHandler, string sMessage, HttpPostedFile oPostedFile, string[ ] oTables ) {
			string							sErrorMessage;
			DataSet							oDataSet				= GetImportDataSet( oPostedFile, out sErrorMessage );
			if ( !sErrorMessage.IsNull() ) {
				oOperator.SetErrorResponse( sMessage + sErrorMessage, sHandler );
				return false;
			}

			DbTransaction					oTransaction			= oOperator.Connection.BeginTransaction();
			int								iProjectId				= -1;

			foreach ( DataTable oTable in oDataSet.Tables ) {
				string							sTable					= oTable.TableName.ToLower();

				// These are in the file, but shouldn't be imported to the DB
				if ( sTable.EndsWith( "_schema" ) )
					continue;

				string							sQuotedTable			= _QuoteName( sTable );

				try {
					// Only the tables that the matching export writes are taken; any other refuses the file.
					if ( Array.IndexOf( oTables, sTable ) < 0 )
						throw new InvalidDataException( "The file holds a table that this import does not take: " + oTable.TableName );

					// Existing rows are deleted before inserting, and identity_insert is turned on
					// only where the table has an identity column, so imported identity values are
					// kept as they are.
					DataBase.Execute( oTransaction, "delete " + sQuotedTable );
					// The quoted name is also placed inside a string literal, so its single quotes
					// are doubled.
					DataBase.Execute( oTransaction, "if objectproperty( object_id( '" + sQuotedTable.Replace( "'", "''" ) + "' ), 'TableHasIdentity' ) = 1 set identity_insert " + sQuotedTable + " on" );
				}
				catch ( Exception e ) {
					sErrorMessage				= Operator.GetErrorMessage( e );
				}

				if ( sErrorMessage.IsNull() )   sErrorMessage         = SetImportDataTable( oTransaction, oDataSet, sTable, oOperator.UserId, ref iProjectId );

				if ( sErrorMessage.IsNull() ) {
					try {
						// SQL Server lets only one table per session have identity_insert on, so
						// it is switched off before the next table is handled.
						DataBase.Execute( oTransaction, "if objectproperty( object_id( '" + sQuotedTable.Replace( "'", "''" ) + "' ), 'TableHasIdentity' ) = 1 set identity_insert " + sQuotedTable + " off" );
					}
					catch ( Exception e ) {
						sErrorMessage				= Operator.GetErrorMessage( e );
					}
				}

				if ( !sErrorMessage.IsNull() ) {
					oTransaction.Rollback();
					oOperator.SetErrorResponse( sMessage + sErrorMessage, sHandler );
					return false;
				}
			}

			oTransaction.Commit();
			return true;
		}

		private static void				_AddDataTable( DataSet oDataSet, DbDataReader oReader, string sTableName ) {
			string							sSchemaName				= sTableName + "_schema";
			// Both tables are added under the names SetImportDataTable later looks up: the table
			// name and the same name with "_schema".
			DataTable						oSchemaTable			= SqlServer.GetMetaDataTable( oReader, sSchemaName );
			DataTable						oDataTable				= DataBase.GetDataTable( sTableName, oReader );

			oDataSet.Tables.Add( oSchemaTable );
			oDataSet.Tables.Add( oDataTable );
		}

		/// <summary>
		/// Accepts primitives, enums, string, decimal, date and time types, Guid, byte arrays and
		/// Type; any other column type makes GetImportDataSet refuse the file.
		/// </summary>
		private static bool				_IsImportType( Type oType ) {
			return oType.IsPrimitive || oType.IsEnum || oType == typeof( string ) || oType == typeof( decimal ) || oType == typeof( DateTime ) || oType == typeof( DateTimeOffset )
				|| oType == typeof( TimeSpan ) || oType == typeof( Guid ) || oType == typeof( byte[ ] ) || oType == typeof( Type );
		}

		private static string			_QuoteName( string sName ) {
			// Brackets a SQL Server identifier and doubles any closing bracket, so "a]b" becomes
			// "[a]]b]".
			return "[" + sName.Replace( "]", "]]" ) + "]";
		}
	}
}
