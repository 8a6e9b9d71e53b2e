/*
 * Builds buttons either from a database row or from a bare status, and saves a new button order.
 * Both public constructors first run the private one, which sets the three mode flags and the
 * defaults; the row constructor then overwrites those defaults from the row. Subclasses name the
 * id and status columns that the row constructor reads. SetOrderBase writes the posted order
 * inside one transaction and either commits and answers "$" or rolls back and reports the first
 * error.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using FennoTia.Common;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;

namespace FennoTia.WebApps
{
	public abstract class Button
	{
		/// <summary>
		/// Read by the base row constructor before the subclass constructor body runs, so overrides
		/// must not depend on subclass fields.
		/// </summary>
		protected abstract string  _ButtonIdColumn { get; }
		protected abstract string  _StatusIdColumn { get; }

		public readonly int      Id;
		public readonly int      ProjectId;

		public readonly string   DefaultDescriptionShort;
		public readonly string   DefaultDescriptionLong;
		public readonly string   ProjectDescriptionShort;
		public readonly string   ProjectDescriptionLong;

		public readonly int      StatusId;
		public readonly Statuses Status;
		public          bool     IsNew            { get { return Status == Statuses.New; } }

		/// <summary>
		/// The sign of order_id carries the enabled state and its size the position, e.g. -30 gives
		/// DisplayOrder 30 and IsEnabled false. The default int.MaxValue means enabled and sorted
		/// last.
		/// </summary>
		protected int      _DisplayOrder = int.MaxValue;
		protected bool     _IsHidden     = false;

		public    int      DisplayOrder    { get { return Math.Abs(_DisplayOrder);   } }
		public    bool     IsHidden        { get { return _IsHidden;                 } }
		public    bool     IsEnabled       { get { return _DisplayOrder >= 0;        } }

		protected string   _ClassName      { get { return "button-" + Status.ToString().SeparateWords().ToLower().Replace(" ", "-"); } }
		/// <summary>
		/// Exactly one of the three mode flags is true: project mode when not configuring,
		/// otherwise config or reorder depending on IsReorderMode.
		/// </summary>
		public readonly bool     IsProjectMode;
		public readonly bool     IsConfigMode;
		public readonly bool     IsReorderMode;

		/// <summary>
		/// Casting a DBNull id, order or status column to int throws. Descriptions fall back to "".
		/// Enum.ToObject accepts status values that Statuses does not define.
		/// </summary>
		protected Button( Operator oOperator, DataRow oRow ) : this( oOperator )
		{
			Id                    = (int)  oRow[_ButtonIdColumn];
			ProjectId             = (int)  oRow[ "project_id" ];
			_DisplayOrder         = (int)  oRow[ "order_id" ];
			StatusId              = (int)  oRow[_StatusIdColumn];
			Status                = (Statuses) Enum.ToObject( typeof(Statuses), StatusId );
			DefaultDescriptionShort = oRow["description_short"         ].AsString("");
			DefaultDescriptionLong  = oRow["description_long" ].AsString("");
			ProjectDescriptionShort = oRow["override_description_short"].AsString("");
			ProjectDescriptionLong  = oRow["override_description_long" ].AsString("");
		}

		/// <summary>
		/// A button with no row keeps Id and ProjectId at -1 and order at int.MaxValue, and its
		/// descriptions stay null.
		/// </summary>
		protected Button( Operator oOperator, Statuses oStatus ) : this( oOperator )
		{
			StatusId           = (int)   oStatus;
			Status             = oStatus;
		}

		private Button( Operator oOperator )
		{
			IsProjectMode = ! oOperator.IsConfigurationMode;
			IsConfigMode  = oOperator.IsConfigurationMode &&   ! oOperator.IsReorderMode;
			IsReorderMode = oOperator.IsConfigurationMode && oOperator.IsReorderMode;
			Id                    = -1;
			ProjectId             = -1;
			_DisplayOrder         = int.MaxValue;
			_IsHidden             = false;
		}

		/// <summary>
		/// "Order" holds ids in their new sequence, separated by '|'. Each id gets 10, 20, 30 and
		/// so on, e.g. "7|3|9" gives 7→10, 3→20, 9→30. An id that does not parse is sent as -1.
		/// </summary>
		public static void SetOrderBase( Operator oOperator, string sButtonType )
		{
			string   sIds     = oOperator.Page.Request.GetFormValue("Order");
			string[] saIds    = sIds.Split('|');
			string   sMessage = "An error occurred when attempting to save the " +
			                    sButtonType + " order." +
			                    "\n\nThe error is as follows:\n\n";
			string   sError   = null;
			int      iOrder   = 10;

			// One shared transaction means a failure part way leaves none of the new orders saved.
			DbTransaction oTransaction = oOperator.Connection.BeginTransaction();
			foreach( string sId in saIds )
			{
				int i =  sId.ToInteger(-1);
				sError = _SetOrderHelper( oTransaction, sButtonType, i, iOrder );
				// The order only advances after a successful write. Breaking leaves sError set, so
				// the rollback below runs.
				if( sError.IsNull() )
				{
					iOrder += 10;
				}
				else break;
			}

			if( ! sError.IsNull() )
			{
				oTransaction.Rollback();
				oOperator.SetErrorResponse( sMessage + sError );
				return;
			}

			oTransaction.Commit();
			oOperator.CloseConnection();
			oOperator.Page.Response.Write( "$" );
		}

		/// <summary>
		/// The query name comes from the button type, e.g. "tile" gives "set_tile_order". Execution
		/// errors come back as a message and null means success. GetQuery is outside the try, so
		/// its failures still throw.
		/// </summary>
		private static string  _SetOrderHelper( DbTransaction oTransaction, string sButtonType, int iButtonId, int iOrderId )
		{
			var oValues = new Dictionary<string, object>();
			oValues.Add( "@button_id", iButtonId );
			oValues.Add( "@order_id",  iOrderId );

			string sQueryName = "set_" + sButtonType.ToLower() + "_order";
			string sQuery     = DataBase.GetQuery( sQueryName, oValues );

			try
			{
				DataBase.Execute( oTransaction, sQuery, oValues );
			}
			catch( Exception oException )
			{
				return Operator.GetErrorMessage( oException );
			}

			return null;
		}
	}
}
