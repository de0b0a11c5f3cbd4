/*
 * Prices, books and cancels ground transport trips for SOAP requests against the database.
 * GetQuote builds a BookingModel for each requested service, fetches quotes through GetQuoteList,
 * adds tolls, parking, levy and airport fees, and maps each quote to a ProvidersPricing; a failing
 * service becomes an error entry instead of stopping the rest. SaveBooking prices each LimoTaxi
 * entry the same way but uses only the first quote, stores the booking through SaveBookingModel
 * and returns confirmation numbers, and any failure aborts the whole request. CancelBooking runs
 * the GSBookingCancel_U procedure and returns its output cancel number. Each method works inside
 * the caller's transaction if one is passed; otherwise it opens, commits and rolls back its own.
 */
using SLib;
using SLib.Logger;
using SLib.TDData.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalneNia.CommonClasses;
using JalneNia.DatabaseProvider;
using JalneNia.SoapAPI.LanneRia.Database.Model;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using JalneNia.SoapAPI.LanneRia.Tools;

namespace JalneNia.SoapAPI.LanneRia.Database
{
  public partial class DataProvider : IDisposable
  {
    /// <summary>
    /// Returns one ProvidersPricing per quote from each service, plus one error entry for each
    /// service that threw; a null request or empty Service array throws before any transaction is
    /// opened.
    /// </summary>
    public List<ProvidersPricing> GetQuote(PricingRequest request, ITDTransaction tdTransaction = null)
    {
      // The DNS lookup threads are started before validation, so they also start for requests that
      // are then rejected.
      if (this.m_Settings.ThreadDNSLookup)
      {
        this.DNSResolveHereMapThreadStart();
        this.DNSResolveDistanceThreadStart();
      }
      // Kept only to report the elapsed seconds in the response log line.
      DateTime startTime = DateTime.Now;
      if (this.m_Settings.LogPacketFlag)
        _Log.Debug("GetPricing Payload: " + Common.ConvertClassToJson(request));
      else
        _Log.Debug(string.Format("GetPricing Request {0}: SoapRequestId: {1}", request?.CorporateCode,
          request?.SoapRequestID));
      if (request == null)
        throw new Exception("Pricing request is null");
      if (request.Service == null || request.Service.Length == 0)
        throw new Exception("Pricing request has no service");
      // Only a transaction created here is committed or rolled back; a transaction passed in stays
      // the caller's to finish.
      ITDTransaction transaction = tdTransaction ?? this.m_DB.BeginTransaction(false);
      try
      {
        List<ProvidersPricing> providersPricingList = new List<ProvidersPricing>();
        // Each BookingModel gets a negative temporary id, counting down per service: the first
        // service gets -1, the second -2, and so on, so ids stay distinct within the request.
        long? nextBookingId = -1;
        foreach (ServiceRequest serviceRequest in request.Service)
        {
          // Failures are caught per service, so one bad service adds an error entry and the loop
          // continues; these caught errors do not roll back the transaction.
          try
          {
            long? bookingId = nextBookingId;
            nextBookingId = bookingId - 1;
            BookingModel bookingModel = new BookingModel(bookingId, request, serviceRequest, true, transaction);
            _Log.Warn(string.Format("{0} === GetPricing Request {1}: SoapRequestId: {2}: {3}",
              DateTime.Now.ToString("yy-MM-dd HH:mm:ss:fff"), request.CorporateCode, request.SoapRequestID,
              bookingModel.BookingPointsString));
            List<Quote> quotes = this.GetQuoteList(request.SoapRequestID, serviceRequest.RequestID, bookingModel,
              transaction);
            // Caches toll charges per vehicle type id for this service only, so two quotes with
            // the same vehicle type call GetTollCharges once.
            Dictionary<long, decimal> tollsByVehicleType = new Dictionary<long, decimal>();
            foreach (Quote quote in quotes)
            {
              decimal tolls = 0;
              decimal airportFee = 0;
              long? vehicleTypeId = quote.RefVehicleType;
              if (vehicleTypeId.HasValue)
              {
                // A vehicle type with no TollVehicleType is priced for tolls as "taxi".
                string tollVehicleType = this._VehicleTypeList.GetById(quote.RefVehicleType).TollVehicleType ??
                                         "taxi";
                long key = vehicleTypeId.Value;
                if (tollsByVehicleType.ContainsKey(key))
                {
                  tolls = tollsByVehicleType[key];
                }
                else
                {
                  tolls = this.GetTollCharges(bookingModel, tollVehicleType);
                  tollsByVehicleType.Add(key, tolls);
                }
                // The airport pickup fee depends on the pickup facility and vehicle type and is
                // looked up for every quote, without the toll cache.
                airportFee = this.GetAirportPickupFee(bookingModel.StartPoint.RefFacility, key);
              }
              else
                _Log.Debug("Vehicle type not specified");
              // Parking is looked up even when the quote has no vehicle type; in that case tolls
              // and airport fee stay 0.
              decimal parking = this.GetFacilityParkingValue(bookingModel, quote.RefVehicleType);
              VehicleType vehicle = this._VehicleTypeList.Where(x => x.Id == quote.RefVehicleType).FirstOrDefault();
              bool isHourly = quote.PriceCalculationMethod.ToLower().Contains("hourly");
              // PriceCost is changed in place to the all-in price, and BasePrice, TotalCost,
              // Charges.Base and Charges.Total all take this figure. Example: price 100, tolls 5,
              // parking 10, levy 2, airport fee 3 gives 120.
              quote.PriceCost += tolls + parking + quote.Levy + airportFee;
              ProvidersPricing providersPricing = new ProvidersPricing();
              providersPricing.BasePrice = quote.PriceCost;
              providersPricing.CurrencyType = "AUD";
              providersPricing.Notes = this.m_Settings.ProviderInfoNotes;
              providersPricing.FulfillmentProviderId = serviceRequest.FulFillmentProviderId;
              providersPricing.FulfillmentProviderName = this.m_Settings.ProviderInfoName;
              providersPricing.ProviderType = "Limo";
              providersPricing.TotalCost = quote.PriceCost;
              providersPricing.VehicleType = vehicle?.Description;
              providersPricing.StartDateTime = bookingModel.PickupTime.Value;
              providersPricing.EndDateTime = serviceRequest.EndDateTime;
              providersPricing.RateID = null;
              providersPricing.ProviderId = serviceRequest.FulFillmentProviderId;
              providersPricing.AllowBooking = true;
              providersPricing.IsGreenVehicle = false;
              providersPricing.IsMeetAndGreetPrice = true;
              providersPricing.SoapRequestID = request.SoapRequestID;
              providersPricing.IsPreferredVendor = true;
              // An as-directed booking is quoted as session based with the configured minimum
              // hourly duration; any other booking is one way with minimum 0.
              providersPricing.RateType = bookingModel.AsDirected ? RateType.SessionBased : RateType.OneWay;
              providersPricing.HourlyDurationMinimum = bookingModel.AsDirected ? this.MinimumHourlyDuration : 0;
              int hourlyDurationQuoted;
              if (!bookingModel.AsDirected)
              {
                hourlyDurationQuoted = 0;
              }
              else
              {
                // Whole minutes from pickup to completion, with the fraction truncated by the int
                // cast; pickup 10:00 and completion 13:30 give 210.
                hourlyDurationQuoted = (int)bookingModel.DateCompleted.Value.Subtract(bookingModel.PickupTime.Value).TotalMinutes;
              }
              providersPricing.HourlyDurationQuoted = hourlyDurationQuoted;
              // Uses 4 seats when the vehicle type is not in the list or has no seat capacity.
              providersPricing.SeatsAvailable = vehicle?.SeatCapacity ?? 4;
              providersPricing.ShuttleCode = null;
              providersPricing.IsCustomized = false;
              providersPricing.Charges = new Charge()
              {
                Admin = 0,
                AirportFees = airportFee,
                Base = quote.PriceCost,
                CustomerServiceCharge = 0,
                Discount = 0,
                Discounted = false,
                Gratuity = 0,
                Parking = parking,
                LateNightHolidaySurcharge = 0,
                STC = 0,
                Tax = quote.Levy,
                Tolls = tolls,
                Total = quote.PriceCost
              };
              providersPricing.Errors = null;
              providersPricingList.Add(providersPricing);
            }
          }
          catch (Exception ex)
          {
            string errorMessage = Common.GetFullExceptionMessages(ex);
            _Log.Error(string.Format("GetQuote Error: {0}-{1}: {2}", request.SoapRequestID,
              serviceRequest.RequestID, errorMessage));
            // The error entry carries only the provider and request ids plus the exception's own
            // message, with ErrorCode 1; inner messages are only logged. All price fields are left
            // at their defaults.
            ProvidersPricing errorPricing = new ProvidersPricing();
            errorPricing.FulfillmentProviderId = serviceRequest.FulFillmentProviderId;
            errorPricing.ProviderId = serviceRequest.FulFillmentProviderId;
            errorPricing.FulfillmentProviderName = this.m_Settings.ProviderInfoName;
            errorPricing.SoapRequestID = request.SoapRequestID;
            errorPricing.Errors = new Error[1]
            {
              new Error()
              {
                ErrorCode = 1,
                Description = ex.Message
              }
            };
            providersPricingList.Add(errorPricing);
          }
        }
        // Committed even when some services produced error entries, since those exceptions were
        // caught inside the loop.
        if (tdTransaction == null)
          transaction.Commit();
        // Totals are formatted with the "c" currency format of the current culture, only for the
        // log line; error entries show their default TotalCost.
        string totals = string.Join(",",
          providersPricingList.Select(p => p.TotalCost.ToString("c")));
        TimeSpan timeSpan = DateTime.Now.Subtract(startTime);
        _Log.Warn(string.Format("{0} === GetPricing Response {1}: SoapRequestId: {2}: {3}: Elapsed: {4}",
          DateTime.Now.ToString("yy-MM-dd HH:mm:ss:fff"), request.CorporateCode, request.SoapRequestID, totals,
          timeSpan.TotalSeconds));
        return providersPricingList;
      }
      catch
      {
        // Reached only by exceptions outside the per-service handler, such as the commit itself or
        // the response logging.
        if (tdTransaction == null)
          transaction.Rollback();
        throw;
      }
    }

    /// <summary>
    /// Books every LimoTaxi entry in one transaction and returns one BookingResponse for each;
    /// unlike GetQuote, any failing entry aborts the whole request and rolls back an owned
    /// transaction.
    /// </summary>
    public List<BookingResponse> SaveBooking(
      BookingRequest request,
      ITDTransaction tdTransaction = null)
    {
      if (this.m_Settings.ThreadDNSLookup)
      {
        this.DNSResolveHereMapThreadStart();
        this.DNSResolveDistanceThreadStart();
      }
      if (this.m_Settings.LogPacketFlag)
        _Log.Debug("Booking Payload: " + Common.ConvertClassToJson(request));
      else
        _Log.Debug(string.Format("Booking Request {0}: SoapRequestId: {1}: ", request.CorporateCode,
          request.SoapRequestID));
      // Checked before the transaction is opened, so an empty request opens nothing.
      if (request.LimoTaxiInformation == null || request.LimoTaxiInformation.Length == 0)
        throw new Exception("BookingRequest has no LimoTaxiInformation");
      ITDTransaction transaction = tdTransaction ?? this.m_DB.BeginTransaction(false);
      try
      {
        List<BookingResponse> bookingResponseList = new List<BookingResponse>();
        // Same countdown of negative temporary ids as in GetQuote: -1, -2, and so on per LimoTaxi
        // entry.
        long? nextBookingId = -1;
        foreach (LimoTaxi limoTaxi in request.LimoTaxiInformation)
        {
          // The list always holds the single model built from this LimoTaxi entry.
          TDList<BookingModel> bookingModels = new TDList<BookingModel>();
          long? bookingId = nextBookingId;
          nextBookingId = bookingId - 1;
          bookingModels.Add(new BookingModel(bookingId, request, limoTaxi, false, transaction));
          foreach (BookingModel bookingModel in bookingModels)
          {
            _Log.Warn(string.Format("{0} === Booking Request {1}: SoapRequestId: {2}: {3}",
              DateTime.Now.ToString("yy-MM-dd HH:mm:ss:fff"), request.CorporateCode, request.SoapRequestID,
              bookingModel.BookingPointsString));
            // Prices the booking again on the server with request id "bookrequest" and keeps only
            // the first quote instead of trusting the price sent in the request.
            Quote quote = this.GetQuoteList(request.SoapRequestID, "bookrequest", bookingModel, transaction).FirstOrDefault();
            if (quote == null)
              throw new Exception("Unable to check pricing." + Environment.NewLine + "Please try again later!");
            decimal tolls = 0;
            decimal airportFee = 0;
            if (quote.RefVehicleType.HasValue)
            {
              // Unlike GetQuote, a missing vehicle type or TollVehicleType falls back to an empty
              // toll vehicle type, and tolls are not cached.
              string tollVehicleType = this._VehicleTypeList.GetById(quote.RefVehicleType)?.TollVehicleType ?? "";
              tolls = this.GetTollCharges(bookingModel, tollVehicleType);
              airportFee = this.GetAirportPickupFee(bookingModel.StartPoint.RefFacility,
                quote.RefVehicleType);
            }
            bookingModel.ParkingFee = this.GetFacilityParkingValue(bookingModel, quote.RefVehicleType);
            bookingModel.LevyAmount = quote.Levy;
            bookingModel.PriceComputed = quote.PriceCost;
            bookingModel.AirportPickupFee = airportFee;
            bookingModel.Tolls = tolls;
            // The client price is the sum of computed price, tolls, parking, levy and airport fee;
            // if any nullable term is null, lifted addition gives null.
            bookingModel.QuoteToClient = bookingModel.PriceComputed + bookingModel.Tolls + bookingModel.ParkingFee +
                                         bookingModel.LevyAmount + bookingModel.AirportPickupFee;
            // A null or non-positive total counts as 0 here and aborts the entire request, so no
            // partial booking set is committed.
            if (bookingModel.QuoteToClient.GetValueOrDefault() <= 0)
              throw new Exception("Error verifying price");
            // Saved before the response is built; the confirmation number is read from the model
            // after this call.
            this.SaveBookingModel(bookingModel, transaction);
            BookingResponse bookingResponse = new BookingResponse();
            bookingResponse.CurrencyType = bookingModel.Client.CurrencyCode;
            bookingResponse.ConfirmationNo = bookingModel.BookingNumber;
            bookingResponse.NoOfPassengers = limoTaxi.NoOfPassengers;
            bookingResponse.ProviderInfo =
              Common.BuildProviderInfo(
                limoTaxi.ProvidersPricing.ProviderId.ToString(), limoTaxi.OriginalBookingPlatformId,
                limoTaxi.ProvidersPricing.FulfillmentProviderId);
            Charge charge = new Charge();
            charge.Admin = 0;
            charge.AirportFees = bookingModel.AirportPickupFee.Value;
            // Base and Total both carry the full client price, while the fee fields repeat its
            // parts.
            charge.Base = bookingModel.QuoteToClient.Value;
            charge.CustomerServiceCharge = 0;
            charge.Discount = 0;
            charge.Discounted = false;
            charge.Gratuity = 0;
            charge.Parking = bookingModel.ParkingFee.Value;
            charge.LateNightHolidaySurcharge = 0;
            charge.STC = 0;
            charge.Tax = quote.Levy;
            charge.Tolls = bookingModel.Tolls;
            charge.Total = bookingModel.QuoteToClient.Value;
            bookingResponse.Charges = charge;
            bookingResponse.Errors = null;
            bookingResponseList.Add(bookingResponse);
          }
        }
        string confirmations = string.Join(",",
          bookingResponseList.Select(p => p.ConfirmationNo));
        _Log.Warn(string.Format("{0} === Booking Response {1}: SoapRequestId: {2}: confirmation: {3}",
          DateTime.Now.ToString("yy-MM-dd HH:mm:ss:fff"), request.CorporateCode, request.SoapRequestID, confirmations));
        // Commit runs only after every entry has been saved and logged.
        if (tdTransaction == null)
          transaction.Commit();
        return bookingResponseList;
      }
      catch
      {
        if (tdTransaction == null)
          transaction.Rollback();
        throw;
      }
    }

    /// <summary>
    /// Cancels one booking by confirmation number and client code through a stored procedure;
    /// booker details and the saving user id are sent with it.
    /// </summary>
    public CancelResponse CancelBooking(CancelRequest item, ITDTransaction tdTransaction = null)
    {
      if (this.m_Settings.LogPacketFlag)
        _Log.Debug("Cancel Payload: " + Common.ConvertClassToJson(item));
      else
        _Log.Debug(string.Format("Cancel Request {0}: SoapRequestId: {1}: {2}", item.CorporateCode,
          item.SoapRequestID, item.ConfirmationNo));
      _Log.Warn(string.Format("{0} === Cancel Request {1}: SoapRequestId: {2}: {3}",
        DateTime.Now.ToString("yy-MM-dd HH:mm:ss:fff"), item.CorporateCode, item.SoapRequestID, item.ConfirmationNo));
      ITDCommand tdCommand = null;
      // A transaction passed in is left for the caller; only one created here is committed or
      // rolled back.
      ITDTransaction transaction = tdTransaction ?? this.m_DB.BeginTransaction(false);
      try
      {
        tdCommand = this.m_DB.CreateCommand("GSBookingCancel_U", string.Empty, transaction);
        this.m_DB.AddParameter(tdCommand, "@P_BookingNumber", DBType.VARCHAR).Value = item.ConfirmationNo;
        this.m_DB.AddParameter(tdCommand, "@P_ClientCode", DBType.VARCHAR).Value = item.CorporateCode;
        this.m_DB.AddParameter(tdCommand, "@P_Name", DBType.VARCHAR).Value = item.BookerInformation.Name;
        this.m_DB.AddParameter(tdCommand, "@P_Phone", DBType.VARCHAR).Value = item.BookerInformation.Phone;
        this.m_DB.AddParameter(tdCommand, "@P_Email", DBType.VARCHAR).Value = item.BookerInformation.Email;
        // Records which user performed the cancel.
        this.m_DB.AddParameter(tdCommand, "@P_RefUser", DBType.BIGINT).Value = this._UserIDToSave;
        // The procedure returns the cancel confirmation number through this output parameter.
        IDbDataParameter resultParameter = this.m_DB.AddParameter(tdCommand, "@P_ResultCancelNumber", DBType.VARCHAR, ParameterDirection.Output);
        tdCommand.Prepare();
        tdCommand.ExecuteNonQuery();
        // Convert.ToString turns a DBNull output into an empty string, which is then returned as
        // the cancel number.
        string cancelNumber = Convert.ToString(resultParameter.Value);
        // CancelSuccessful is set to true whenever the procedure ran without throwing; the
        // response carries no charges.
        CancelResponse cancelResponse = new CancelResponse()
        {
          CancelConfirmationNumber = cancelNumber,
          CancelSuccessful = true,
          Charges = null,
          BookingPlatformId = item.BookingPlatformId,
          FulfillmentProviderId = item.FulfillmentProviderId,
          SoapRequestID = item.SoapRequestID,
          Errors = null
        };
        if (tdTransaction == null)
          transaction.Commit();
        _Log.Warn(string.Format("{0} === Cancel Response {1}: SoapRequestId: {2}: confirmation: {3}",
          DateTime.Now.ToString("yy-MM-dd HH:mm:ss:fff"), item.CorporateCode, item.SoapRequestID, cancelNumber ?? "null"));
        return cancelResponse;
      }
      catch (Exception ex)
      {
        // tdCommand is still null here if CreateCommand itself threw.
        DBManager.LogCommandError("CancelBooking", ex, tdCommand, _Log);
        if (tdTransaction == null)
          transaction.Rollback();
        throw;
      }
      finally
      {
        // The command is disposed on success and on failure, after the commit or rollback.
        if (tdCommand != null)
          tdCommand.Dispose();
      }
    }
  }
}
