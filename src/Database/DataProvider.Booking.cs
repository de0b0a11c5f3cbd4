/*
 * Saves bookings and reads quotes, existing bookings, credit-card responses and parking data
 * through stored procedures on the shared m_DB connection, as one part of the DataProvider class.
 * Most database methods accept an optional transaction: without one they begin their own, commit
 * on success, and roll back and rethrow on failure, while a caller-supplied transaction is left
 * for the caller to finish. Saving runs in a fixed order. Passengers are written first, then the
 * booking row is inserted or updated, its output ids are copied back into the model, and sundries
 * and the card charge follow in the same transaction. Parking and airport fees are looked up in
 * memory in _FacilityParkingList by facility and vehicle type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SLib.Logger;
using SLib.TDData.Core;
using JalneNia.CommonClasses;
using JalneNia.CommonClasses.Proxy;
using JalneNia.DatabaseProvider;
using JalneNia.SoapAPI.LanneRia.Database.Model;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using JalneNia.SoapAPI.LanneRia.Tools;
namespace JalneNia.SoapAPI.LanneRia.Database
{
	public partial class DataProvider : IDisposable
	{
		#region Save

		/// <summary>
		/// Inserts or updates one booking and its dependent rows in a single transaction, mutating
		/// bookingModel with the database-assigned Id, BookingNumber, IsModified flag and first
		/// passenger id. The returned list is created empty and returned as is.
		/// </summary>
		private List<BookingResponse> SaveBookingModel(BookingModel bookingModel, ITDTransaction tdTransaction = null)
		{
			// The transaction is owned here only when the caller passed null; the same ownership
			// test decides Commit and Rollback below.
			ITDTransaction transaction = tdTransaction ?? m_DB.BeginTransaction();
			ITDCommand cmdBK = null;
			List<BookingResponse> result = new List<BookingResponse>();

			try
			{
				long newPaxId;
				string bookingPassengerList;
				// Passengers are saved before the booking because the new passenger id and the
				// delimited passenger list are booking parameters. Sharing the transaction means
				// an owned rollback also undoes them.
				SavePassengers(bookingModel, out newPaxId, out bookingPassengerList, transaction);

				// For storing if it's a Credit Card charge through GetQuote (Booking Cancellation Fee)
				if (bookingModel.CreditCard != null)
					bookingModel.CreditCard.RefPassenger = newPaxId;

				cmdBK = m_DB.CreateCommand("GSBooking_IU", string.Empty, transaction);
				// A missing or non-positive Id is sent as null, so the procedure creates a new
				// booking; a positive Id targets an existing row, and @P_ResultIsUpdate reports
				// which happened.
				m_DB.AddParameter(cmdBK, "@P_Id", DBType.Int64).Value = bookingModel.Id > 0 ? bookingModel.Id : null;
				m_DB.AddParameter(cmdBK, "@P_ClientReferenceNo", DBType.String).Value = bookingModel.ClientReferenceNo;
				m_DB.AddParameter(cmdBK, "@P_ClientReferenceNo1", DBType.String).Value = bookingModel.ClientReferenceNo1;
				m_DB.AddParameter(cmdBK, "@P_BookingSource", DBType.String).Value = "LanneRia API";
				m_DB.AddParameter(cmdBK, "@P_ContactRequester", DBType.String).Value = bookingModel.ContactRequester;
				m_DB.AddParameter(cmdBK, "@P_ContactRequesterPhone", DBType.String).Value = bookingModel.ContactRequesterPhone;
				m_DB.AddParameter(cmdBK, "@P_ContactRequesterEmail", DBType.String).Value = bookingModel.ContactRequesterEmail;
				m_DB.AddParameter(cmdBK, "@P_NoOfBags", DBType.Int32).Value = bookingModel.NoOfBags;
				m_DB.AddParameter(cmdBK, "@P_NoOfPax", DBType.Int32).Value = bookingModel.NoOfPax;
				m_DB.AddParameter(cmdBK, "@P_AdminInstructions", DBType.String).Value = bookingModel.AdminInstructions;
				m_DB.AddParameter(cmdBK, "@P_ClientInstructions", DBType.String).Value = bookingModel.ClientInstructions;
				m_DB.AddParameter(cmdBK, "@P_ChauffeurInstructions", DBType.String).Value = bookingModel.ChauffeurInstructions;
				m_DB.AddParameter(cmdBK, "@P_BookingPassengerList", DBType.String).Value = bookingPassengerList;
				m_DB.AddParameter(cmdBK, "@P_LocationInfoDelimited", DBType.String).Value = bookingModel.LocalityDbString;
				m_DB.AddParameter(cmdBK, "@P_PickUpTime", DBType.DateTime).Value = bookingModel.PickupTime;
				m_DB.AddParameter(cmdBK, "@P_PickupDate", DBType.DateTime).Value = bookingModel.BookingDate;
				m_DB.AddParameter(cmdBK, "@P_RefClient", DBType.Int64).Value = bookingModel.RefClient;
				m_DB.AddParameter(cmdBK, "@P_RefBookingType", DBType.Int64).Value = 1;
				m_DB.AddParameter(cmdBK, "@P_RefUser", DBType.Int64).Value = _UserIDToSave;
				m_DB.AddParameter(cmdBK, "@P_RefPort", DBType.Int64).Value = bookingModel.RefPort;
				m_DB.AddParameter(cmdBK, "@P_RefBookingStatus", DBType.Int64).Value = bookingModel.RefBookingStatus;
				// Only the first requested vehicle type is stored; First throws on an empty
				// sequence, which lands in the catch and rolls back an owned transaction.
				m_DB.AddParameter(cmdBK, "@P_RefVehicleTypeRequest", DBType.Int64).Value = bookingModel.RequestedRefVehicleTypes.First();
				m_DB.AddParameter(cmdBK, "@P_RefSupplier", DBType.Int64).Value = bookingModel.RefSupplier;
				// The levy is stored separately in @P_LevyAmount, so it is subtracted here. For
				// example, a quote of 110 with a levy of 10 stores 100.
				m_DB.AddParameter(cmdBK, "@P_QuoteToClient", DBType.Decimal).Value = bookingModel.QuoteToClient - bookingModel.LevyAmount;
				m_DB.AddParameter(cmdBK, "@P_PriceComputed", DBType.Decimal).Value = bookingModel.PriceComputed;
				m_DB.AddParameter(cmdBK, "@P_IsQuote", DBType.Boolean).Value = bookingModel.IsQuote;
				m_DB.AddParameter(cmdBK, "@P_TotalDistance", DBType.Int32).Value = bookingModel.TotalDistance;
				m_DB.AddParameter(cmdBK, "@P_RefCreditCard", DBType.Int64).Value = bookingModel.CreditCard?.Id;
				m_DB.AddParameter(cmdBK, "@P_LevyAmount", DBType.Money).Value = bookingModel.LevyAmount;
				m_DB.AddParameter(cmdBK, "@P_BookingPaxEmail", DBType.String).Value = bookingModel.BookingPassengerList?.FirstOrDefault()?.PassengerEmail;
				m_DB.AddParameter(cmdBK, "@P_BookingPaxContact", DBType.String).Value = bookingModel.BookingPassengerList?.FirstOrDefault()?.PassengerPhoneNo;
				// The same IsControlledAccount flag is passed to ChargeAndSaveCreditCard below, so
				// charge status and charging stay consistent.
				m_DB.AddParameter(cmdBK, "@P_RefChargeStatus", DBType.Int64).Value = bookingModel.Client.IsControlledAccount ? 1 : 3;
				m_DB.AddParameter(cmdBK, "@P_AirportFee", DBType.Money).Value = bookingModel.AirportPickupFee;
				m_DB.AddParameter(cmdBK, "@P_AsDirected", DBType.Boolean).Value = bookingModel.AsDirected;
                
                IDbDataParameter parmResultId = m_DB.AddParameter(cmdBK, "@P_ResultId", DBType.Int64, ParameterDirection.Output);
				// The booking number output is sized to 16 characters; a longer value from the
				// procedure would not fit this parameter.
				IDbDataParameter parmResultBookingNumber = m_DB.AddParameter(cmdBK, "@P_ResultBookingNumber", DBType.String, 16, ParameterDirection.Output);
				IDbDataParameter parmResultIsUpdate = m_DB.AddParameter(cmdBK, "@P_ResultIsUpdate", DBType.Boolean, ParameterDirection.Output);

				cmdBK.ExecuteNonQuery();

				// Output parameters are only populated after ExecuteNonQuery, so they are read
				// here and not earlier.
				long id = Convert.ToInt64(parmResultId.Value);
				string bookingNumber = Convert.ToString(parmResultBookingNumber.Value);
				bool isUpdate = Convert.ToBoolean(parmResultIsUpdate.Value);
				bookingModel.BookingNumber = bookingNumber;
				bookingModel.Id = id;
				bookingModel.IsModified = isUpdate;
                // This requires at least one passenger in the list; an empty list throws after the
                // booking row is written, and an owned transaction then rolls it back.
                bookingModel.BookingPassengerList[0].Id = newPaxId;
				_Log.Debug($"==== Import Id={id} BookingNumber={bookingNumber} IsUpdate={isUpdate}");

				// This must follow the write-back of Id above, because SaveBookingSundries reads
				// bookingModel.Id.Value.
				SaveBookingSundries(bookingModel, transaction);
				ChargeAndSaveCreditCard(bookingModel, bookingModel.Client.IsControlledAccount, transaction);

				if (tdTransaction == null)
					transaction.Commit();

				return result;
			}
			catch (Exception dbEx)
			{
				// Errors are logged with the failing command. `throw;` rethrows the original
				// exception with its stack trace intact after any owned rollback.
				DBManager.LogCommandError("SaveBookingModels", dbEx, cmdBK, _Log);
				if (tdTransaction == null)
					transaction.Rollback();
				throw;
			}
			finally
			{
				// cmdBK stays null if the failure happened before CreateCommand, such as inside
				// SavePassengers, so it is checked before disposing.
				if (cmdBK != null) cmdBK.Dispose();
			}
		}

		/// <summary>
		/// Always writes both a toll and a parking sundry, even when the amounts are zero.
		/// ParkingFee.Value throws if ParkingFee is null.
		/// </summary>
		private void SaveBookingSundries(BookingModel bookingModel, ITDTransaction tdTransaction)
		{
			SaveBookingSundry(bookingModel.Id.Value, 5L, bookingModel.Tolls, tdTransaction); // Toll
			SaveBookingSundry(bookingModel.Id.Value, 10L, bookingModel.ParkingFee.Value, tdTransaction); // Parking
		}

		/// <summary>
		/// Writes one sundry row per call. Callers in this class pass the booking's transaction, so
		/// the row commits or rolls back with the booking.
		/// </summary>
		private void SaveBookingSundry(long bookingModelId, long refSundry, decimal amount, ITDTransaction tdTransaction)
		{
			ITDTransaction transaction = tdTransaction ?? m_DB.BeginTransaction();
			m_DB.ExecuteTDCommand(m_DB.CreateCommand("BookingSundry_IU", "P_Result", transaction),
				cmd =>
				{
					m_DB.AddParameterWithValue(cmd, "P_RefBooking", DBType.Int64, bookingModelId);
					m_DB.AddParameterWithValue(cmd, "P_RefSundry", DBType.Int64, refSundry);
					m_DB.AddParameterWithValue(cmd, "P_Amount", DBType.Money, amount);
					m_DB.AddParameterWithValue(cmd, "P_ProvidedByCompanyFlag", DBType.Int32, 0);
					m_DB.AddParameterWithValue(cmd, "P_ResultDate", DBType.DateTime, DBNull.Value);
					m_DB.AddParameterWithValue(cmd, "P_RefUser", DBType.Int64, _UserIDToSave);
					cmd.ExecuteNonQuery();
				});
		}

		#endregion

		#region Get Price

		/// <summary>
		/// Asks the database for price quotes for the requested vehicle types along the route.
		/// Throws if the route has no start point (Pickup) or no end point (DropOff).
		/// </summary>
		private List<Quote> GetQuoteList(
			long soapRequestId
			, string itemRequestId
			, BookingModel bookingModel
			, ITDTransaction tdTransaction)
		{
			List<Quote> result = null;
			// Only the first Pickup and the first DropOff are used; any further points of those
			// types are ignored when building the route.
			var startPoint = bookingModel.BookingPointList.FirstOrDefault(bp => bp.RefBookingPointType == (int)BookingPointTypeEnum.Pickup);
			var endPoint = bookingModel.BookingPointList.FirstOrDefault(bp => bp.RefBookingPointType == (int)BookingPointTypeEnum.DropOff);

			if (startPoint == null) { throw new Exception($"Invalid start point)"); }
			if (endPoint == null) { throw new Exception($"Invalid end point)"); }

			// Intermediate stops (Stop) are sent in leg order between the start and the end so
			// the route is priced in travel order.
			var stopsInBetween = bookingModel.BookingPointList
				.Where(bp => bp.RefBookingPointType == (int)BookingPointTypeEnum.Stop)
				.OrderBy(bp => bp.LegNo).ToList();

			List<BookingPointModel> bookingPoints = new List<BookingPointModel>();
			bookingPoints.Add(startPoint);
			bookingPoints.AddRange(stopsInBetween);
			bookingPoints.Add(endPoint);

			string bookingPointInfo = "~";
			// Each suburb is followed by "~" after a leading "~". For example, suburbs 12, 34 and
			// 56 give "~12~34~56~".
			bookingPoints.ForEach((BookingPointModel bp) => { bookingPointInfo += $"{bp.RefSuburb.ToString()}~"; });

			ITDCommand cmdq = null;
			ITDTransaction transaction = tdTransaction ?? m_DB.BeginTransaction();
			try
			{
				cmdq = m_DB.CreateCommand("QuotePrice_S", string.Empty, transaction);
				m_DB.AddParameter(cmdq, "P_BookingId", DBType.Int64).Value = null;
				m_DB.AddParameter(cmdq, "P_ClientId", DBType.Int64).Value = bookingModel.RefClient;
				m_DB.AddParameter(cmdq, "P_PortId", DBType.Int64).Value = bookingModel.RefPort;
				// Vehicle types use the same "~" framing: [3, 7] gives "~3~7~", and a null or
				// empty list sends an empty string.
				m_DB.AddParameter(cmdq, "P_VehicleTypeDelimitedIds", DBType.String).Value = (bookingModel.RequestedRefVehicleTypes != null && bookingModel.RequestedRefVehicleTypes.Count() > 0 ? "~" + string.Join<long?>("~", bookingModel.RequestedRefVehicleTypes) + "~" : string.Empty);
				m_DB.AddParameter(cmdq, "P_BookingDate", DBType.Date).Value = bookingModel.BookingDate;
				m_DB.AddParameter(cmdq, "P_BookingPointInfo", DBType.String).Value = bookingPointInfo;
				m_DB.AddParameter(cmdq, "P_RefFacilityOfStartPoint", DBType.Int64).Value = bookingModel.StartPoint.RefFacility;
				// Stops count as all points minus the start and end, so it counts every extra
				// point, including any not of type Stop.
				m_DB.AddParameter(cmdq, "P_NoOfStops", DBType.Int32).Value = bookingModel.BookingPointList.Count() - 2;
				m_DB.AddParameter(cmdq, "P_BookingStartTime", DBType.DateTime).Value = bookingModel.PickupTime;
				m_DB.AddParameter(cmdq, "P_BookingEndTime", DBType.DateTime).Value = bookingModel.DateCompleted;
				m_DB.AddParameter(cmdq, "P_TotalDistance", DBType.Int32).Value = bookingModel.TotalDistance;
				m_DB.AddParameter(cmdq, "P_NoOfPax", DBType.Int32).Value = bookingModel.NoOfPax;
				m_DB.AddParameter(cmdq, "P_IsLevyApplied", DBType.Boolean).Value = true;
				m_DB.AddParameter(cmdq, "P_ASDirected", DBType.Boolean).Value = bookingModel.AsDirected;
				m_DB.AddParameter(cmdq, "P_UserId", DBType.Int64).Value = _UserIDToSave;

				// When enabled, the command is rendered as executable SQL and logged with the SOAP
				// request and item ids, so a quote can be rerun by hand.
				if (m_Settings.LogQuoteSQL)
				{
					string logSQL = Common.BuildSQLExec(cmdq);
					_Log.Debug($"GetQuoteList: {soapRequestId}-{itemRequestId}: {logSQL}");
				}

				// Each result row is mapped to one Quote; the list is returned after an owned
				// transaction commits.
				result = m_DB.DbGetList<Quote>(cmdq);

				if (tdTransaction == null)
					transaction.Commit();
				 
			}
			catch (Exception dbEx)
			{
				DBManager.LogCommandError("GetQuoteList", dbEx, cmdq, _Log);
				if (tdTransaction == null)
					transaction.Rollback();
				throw;
			}
			finally
			{
				if (cmdq != null) cmdq.Dispose();
			}

			return result;
		}

		#endregion

		#region Get Booking

		/// <summary>
		/// Looks up a booking by its booking number and returns the first row, or null when none
		/// matches. The null case is logged as "null" rather than throwing.
		/// </summary>
		public Booking GetExistingBookingDetails(string bookingNumber, ITDTransaction tdTransaction = null)
		{
			ITDCommand cmdBooking = null;
			ITDTransaction transaction = tdTransaction ?? m_DB.BeginTransaction();

			try
			{
				cmdBooking = m_DB.CreateCommand("GSBooking_S", string.Empty, transaction);
				m_DB.AddParameter(cmdBooking, "P_BookingNumber", DBType.String).Value = bookingNumber;

				List<Booking> result = m_DB.DbGetList<Booking>(cmdBooking);
				// The owned transaction is committed before the row is examined, since only the
				// already-materialized list is used afterwards.
				if (tdTransaction == null)
					transaction.Commit();

				var originalBooking = result.FirstOrDefault();
				_Log.Debug($"Original id={originalBooking?.Id.ToString() ?? "null" } bookingNumber={bookingNumber}");
				return originalBooking;
			}
			catch (Exception dbEx)
			{
				DBManager.LogCommandError("GetExistingBookingDetails", dbEx, cmdBooking, _Log);
				if (tdTransaction == null)
					transaction.Rollback();
				throw;
			}
			finally
			{
				if (cmdBooking != null) cmdBooking.Dispose();
			}
		}

		/// <summary>
		/// Returns null, not an empty list, when refBooking has no value, and in that case no
		/// transaction is started or command run.
		/// </summary>
		public List<CreditCardResponse> GetExistingCreditCardResponse(long?refBooking, ITDTransaction tdTransaction)
		{
			if (!refBooking.HasValue)
				return null;

			ITDCommand cmdBooking = null;
			ITDTransaction transaction = tdTransaction ?? m_DB.BeginTransaction();

			try
			{
				cmdBooking = m_DB.CreateCommand("GSCreditCardResponse_S", string.Empty, transaction);
				m_DB.AddParameter(cmdBooking, "P_RefBooking", DBType.String).Value = refBooking;

				List<CreditCardResponse> result = m_DB.DbGetList<CreditCardResponse>(cmdBooking);
				if (tdTransaction == null)
					transaction.Commit();

				return result;
			}
			catch (Exception dbEx)
			{
				DBManager.LogCommandError("GetExistingCreditCardResponse", dbEx, cmdBooking, _Log);
				if (tdTransaction == null)
					transaction.Rollback();
				throw;
			}
			finally
			{
				if (cmdBooking != null) cmdBooking.Dispose();
			}
		}
		#endregion

		#region Parking Facility

		/// <summary>
		/// Loads facility parking rows with both the id and facility filters sent as null, using
		/// the usual owned-transaction pattern.
		/// </summary>
		private List<FacilityParking> GetFacilityParking(ITDTransaction tdTransaction = null)
		{
			ITDCommand cmd = null;
			ITDTransaction transaction = tdTransaction ?? m_DB.BeginTransaction();

			try
			{
				cmd = m_DB.CreateCommand("FacilityParking_S", string.Empty, transaction);
				m_DB.AddParameter(cmd, "@P_Id", DBType.Int64).Value = null;
				m_DB.AddParameter(cmd, "@P_RefFacility", DBType.Int64).Value = null;

				List<FacilityParking> result = m_DB.DbGetList<FacilityParking>(cmd);
				if (tdTransaction == null)
					transaction.Commit();

				return result;
			}
			catch (Exception dbEx)
			{
				DBManager.LogCommandError("GetFacilityParking", dbEx, cmd, _Log);
				if (tdTransaction == null)
					transaction.Rollback();
				throw;
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
			}
		}

		/// <summary>
		/// Sums parking over every booking point for the given vehicle type. Points without a
		/// facility add zero.
		/// </summary>
		private decimal GetFacilityParkingValue(
			BookingModel bookingModel
			, long? refVehicleType)
		{
			decimal totalParkingCharge = 0;

			foreach (var bp in bookingModel.BookingPointList)
			{
				// The null-conditional access lets a null entry in the point list contribute zero
				// instead of throwing.
				totalParkingCharge += 
					GetFacilityParkingValue(bp?.RefFacility, refVehicleType);
			}

			return totalParkingCharge;
		}
		/// <summary>
		/// Finds the first entry matching both facility and vehicle type and returns its
		/// ParkingValue. A missing key or no match yields 0; for example, facility 4 with vehicle
		/// type 2 and no matching row returns 0.
		/// </summary>
		private decimal GetFacilityParkingValue(
			long? refFacility
			, long? refVehicleType)
		{
			if (!refFacility.HasValue || !refVehicleType.HasValue)
				return 0;

			return _FacilityParkingList.FirstOrDefault(x =>
					x.RefFacility == refFacility &&
					x.RefVehicleType == refVehicleType)?.ParkingValue ?? 0;

		}

		/// <summary>
		/// Uses the same lookup as the parking value but returns AirportPickupFee, for a single
		/// facility rather than summed over all points.
		/// </summary>
		private decimal GetAirportPickupFee(
			long? refFacility
			, long? refVehicleType)
		{
			if (!refFacility.HasValue || !refVehicleType.HasValue)
				return 0;

			return _FacilityParkingList.FirstOrDefault(x =>
				x.RefFacility == refFacility &&
				x.RefVehicleType == refVehicleType)?.AirportPickupFee ?? 0;
		}

		#endregion
	}
}
