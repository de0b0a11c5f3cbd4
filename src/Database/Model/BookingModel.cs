/*
 * Turns an incoming pricing request or booking request into a booking record ready for quoting,
 * pricing and saving. Both public constructors pass their request fields to one private
 * constructor. It fills the basic fields and the passengers, then builds the ordered
 * pickup/stop/drop-off points and resolves the vehicle types. After that it finds the port,
 * client, credit card and supplier. Lookups go through the shared data provider, and most invalid
 * input raises an exception. The Build methods flatten passengers and points into
 * delimiter-separated strings for storage.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using SLib.Logger;

using JalneNia.CommonClasses;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using JalneNia.SoapAPI.LanneRia.Tools;

#endregion

namespace JalneNia.SoapAPI.LanneRia.Database.Model
{
	[DataContract]
	public partial class BookingModel : JalneNia.CommonClasses.Booking
	{
		#region Static

		/// <summary>
		/// Logger for this class; the constructor uses it to record quote vehicle types that have
		/// no mapping.
		/// </summary>
		private static readonly ILogWrapper _Log = LogWrapperManager.GetLogWrapper(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Five spaces, repeated once per indent level by BuildInstructionString.
		/// </summary>
		private static string _InstructionIndent = "     ";

		#endregion


		#region Fields

		/// <summary>
		/// Shared data access used for every lookup: bookings, vehicle types, ports, clients,
		/// suburbs, facilities and suppliers.
		/// </summary>
		private readonly DataProvider _Dp = DataProvider.Instance;

		private readonly Settings _Settings = Settings.Instance;

		#endregion


		#region Constructor

		/// <summary>
		/// Quote path: the booking number is null, so Id comes straight from id. The book vehicle
		/// type is null, so the requested vehicle types are resolved through the quote mapping.
		/// Points come from the service's addresses, and the passenger count defaults to 1.
		/// </summary>
		public BookingModel(long? id, PricingRequest request, ServiceRequest service, bool quoteFlag, SLib.TDData.Core.ITDTransaction tdTransaction = null)
			: this(tdTransaction, quoteFlag, id, null, service.StartDateTime.Date, service.StartDateTime, request.CorporateCode, null, null, null, 0, null, null,
					null, null, 1, 0, service.VehicleType, null, request.CorporateCode, service.LimoAsDirectedDuration, service.PickupDropoffInfo, null, null)
		{
		}

        /// <summary>
        /// Booking path: the item's original confirmation number may match an existing booking's
        /// Id. The vehicle type must match one active type by description. Points come from the
        /// item's stops, because addresses are passed as null.
        /// </summary>
        public BookingModel(long? id, BookingRequest request, LimoTaxi item, bool quoteFlag, SLib.TDData.Core.ITDTransaction tdTransaction)
			: this(tdTransaction, quoteFlag, id, item.OriginalConfirmationNo, item.ProvidersPricing.StartDateTime.Date, item.ProvidersPricing.StartDateTime, request.CorporateCode,
					request.BookerInformation.Name, request.BookerInformation.Phone, request.BookerInformation.Email, item.NoOfLuggage, item.DispatchInstructions, item.DriverInstructions,
					request.BillingInformation, request.PassengerInformation, item.NoOfPassengers, item.NoOfChildren, null, item.VehicleType, request.CorporateCode, item.AsDirectedDuration, null,
					item.StopInfo, request.UserDefinedUDF)
		{
		}

		/// <summary>
		/// The order matters. BookingPointList must exist before StartPoint, EndPoint, Port,
		/// supplier and distance are used. Port is needed by GetRefSupplier, and Client must be
		/// loaded before the credit card and controlled-account checks.
		/// </summary>
		private BookingModel(SLib.TDData.Core.ITDTransaction tdTransaction, bool quoteFlag, long? id, string bookingNumber, DateTime bookingDate, DateTime pickupTime, string corporateCode,
			string contactRequester, string contactRequesterPhone, string contactRequesterEmail, int noOfBags, string dispatchInstructions, string chauffeurInstructions, BillingInfo billingInfo,
			Passenger[] passengerList, int noOfPax, int noOfChildren, VehicleTypes[] quoteVehicleTypes, string bookVehicleType, string clientCode, decimal asDirectedDuration,
			Address[] addresses, Stop[] stops, UserDefined[] userDefined)
		{
			if (!string.IsNullOrEmpty(bookingNumber))
			{
				// Get the booking Id
				var existingBooking = _Dp.GetExistingBookingDetails(bookingNumber, tdTransaction);

				// When no existing booking is found for the number, the caller's id is kept.
				Id = existingBooking?.Id ?? id;
			}
			else
			{
				Id = id;
			}

			ClientCode = clientCode;

			this.BookingDate = bookingDate;
			this.PickupTime = pickupTime;
			// The first passenger's cost center is the default reference; a "Vertical"
			// user-defined field later overwrites it.
			this.ClientReferenceNo = passengerList?.FirstOrDefault()?.CostCenter;
			this.ClientReferenceNo1 = corporateCode;
			this.ContactRequester = contactRequester;
			this.ContactRequesterPhone = contactRequesterPhone;
			this.ContactRequesterEmail = contactRequesterEmail;
			this.NoOfBags = noOfBags;
			this.DispatchInstructions = dispatchInstructions;
			this.ChauffeurInstructions = chauffeurInstructions;
			this.ParkingFee = 0;

			if (passengerList == null)
			{
				this.BookingPassengerList = null;
			}
			else
			{
				this.BookingPassengerList = GetPassengers(passengerList);
			}

			// A zero count falls back to the number of parsed passengers. For example, noOfPax 0
			// with three passengers gives 3, and with no passenger list gives 0.
			this.NoOfPax = (noOfPax == 0) ? this.BookingPassengerList?.Count ?? 0 : noOfPax;
			this.NoOfChild = noOfChildren;

			if (asDirectedDuration > 0)
			{
				throw new Exception("Hourly/As Directed quotes are not provided by Northwind via this web page." +
					Environment.NewLine + "Please contact Northwind by phone " + _Settings.ProviderInfoContactNumber + " or email " + _Settings.ProviderInfoContactEmail + " to get a quote for an Hourly/As Directed booking.");
			}

			// Addresses (quote path) take priority; otherwise the Stop[] overload is used, and it
			// throws when stops is null.
			if (addresses != null)
			{
				BookingPointList = GetStops(asDirectedDuration, pickupTime, addresses);
			}
			else
			{
				BookingPointList = GetStops(asDirectedDuration, pickupTime, stops);
			}

			RefVehicleTypeRequest = null;
			RequestedRefVehicleTypes = new List<long?>();

			// A non-null book vehicle type selects the booking path; otherwise the quote vehicle
			// types are expanded and mapped.
			if (bookVehicleType != null)
			{
				// BOOK
				var vehicleType = _Dp.VehicleTypeList.Where(x => x.Description.Equals(bookVehicleType, StringComparison.OrdinalIgnoreCase) && x.IsActive).FirstOrDefault();
				if (vehicleType == null)
				{
					throw new Exception(string.Format("{0}: vehicle type is not supported", bookVehicleType));
				}

				RequestedRefVehicleTypes.Add(vehicleType.Id);
			}
			else
			{
				// QUOTE
				if (quoteVehicleTypes == null || quoteVehicleTypes.Length == 0 || quoteVehicleTypes.Contains(VehicleTypes.All))
				{
					var allVehicleTypes = new List<VehicleTypes>();

					foreach (VehicleTypes vtype in (VehicleTypes[])Enum.GetValues(typeof(VehicleTypes)))
					{
						if ((vtype != VehicleTypes.All) && (vtype != VehicleTypes.None))
						{
							allVehicleTypes.Add(vtype);
						}
					}

					quoteVehicleTypes = allVehicleTypes.ToArray();
				}

				foreach (var item in quoteVehicleTypes)
				{
					// Each enum name is upper-cased and mapped to zero or more reference vehicle
					// type ids. Unmatched names are only logged, so the request fails only when
					// none match.
					var listMapping = _Dp.GetMappingRefVehicleTypeList(item.ToString().ToUpper());

					if ((listMapping != null) && (listMapping.Count > 0))
					{
						RequestedRefVehicleTypes.AddRange(listMapping);
					}
					else
					{
						_Log.Debug(string.Format("{0}: can't match vehicle type", item));
					}
				}

				if (RequestedRefVehicleTypes.Count() == 0)
				{
					var types = string.Join(", ", quoteVehicleTypes.Select(s => s.ToString()).ToArray());
					throw new Exception(string.Format("{0}: vehicle types are not supported", types));
				}
			}

			// The first resolved id becomes the primary requested vehicle type used for supplier
			// lookup.
			RefVehicleTypeRequest = RequestedRefVehicleTypes.First();

			this.BookingNumber = "NEW BOOKING"; // Not propagated until booking has been confirmed
			this.RefBookingType = 1;
			this.RefBookingStatus = 1;

			// This needs to be done before pricing
			if (StartPoint != null && StartPoint?.Facility != null)
			{
				// The port is resolved in priority order. The pickup's facility comes first, then
				// the drop-off's facility, then the pickup suburb's state mapped to a port. It
				// throws if none is found.
				Port = _Dp.GetPort(StartPoint.Facility.RefPort);
			}

			if (Port == null && EndPoint?.RefFacility != null)
			{
				Port = _Dp.GetPort(EndPoint.Facility.RefPort);
			}

			if (Port == null)
			{
				Port = _Dp.GetMappingPort(StartPoint.SuburbRefState.ToString()) ?? throw new Exception("Unable to find matching port for addresses");
			}

			RefPort = Port.Id;

			// A missing client aborts construction; the credit card and controlled-account checks
			// below rely on Client.
			Client = _Dp.GetClient(this.ClientCode, tdTransaction) ?? throw new Exception(string.Format("{0}: unable to find client", this.ClientCode));
			RefClient = Client?.Id;

			// Credit Card Holder
			this.CreditCard = null;

			// A card is built only when the expiry, name and number are all non-empty; otherwise
			// CreditCard stays null.
			if (billingInfo != null && !string.IsNullOrEmpty(billingInfo.CardExpires) &&
				!string.IsNullOrEmpty(billingInfo.CardName) && !string.IsNullOrEmpty(billingInfo.CardNumber))
			{
				var date = DateTime.MinValue;

				int year, month;
				try
				{
					// Expiry is read as month/year. A two-digit year is moved into the 2000s, so
					// 26 becomes 2026, and the card expires on the last second of that month's
					// last day. Any parse failure, such as a missing '/' or month 13, becomes one
					// "invalid expiry date" error.
					var exp = billingInfo?.CardExpires.Split('/');
					year = int.Parse(exp[1]);

					if (year < 1000)
					{
						year += 2000;
					}

					month = int.Parse(exp[0]);
					var day = DateTime.DaysInMonth(year, month);

					date = new DateTime(year, month, day, 23, 59, 59);
				}
				catch
				{
					throw new Exception("Credit card error: invalid expiry date: " + billingInfo.CardExpires);
				}

				if (date < DateTime.Now)
				{
					throw new Exception("Credit card error: expired");
				}

				// The last space-separated word is the last name and the rest is the first name.
				// For example, "A B C" gives first name "A B" and last name "C"; a single word
				// gives an empty first name.
				var nameParts = billingInfo?.CardName?.Split(' ');

				string firstName = string.Join(" ", nameParts.Where((o, i) => i != nameParts.Length - 1).ToArray());

				string lastName = nameParts.Where((o, i) => i == (nameParts.Length - 1)).FirstOrDefault();

				this.CreditCard = new CreditCard
				{
					Id = null,
					Description = billingInfo?.CardType,
					CreditCardNumberDecrypt = billingInfo?.CardNumber,
					CreditCardNameDecrypt = billingInfo?.CardName,
					CreditCardExpiryMonthDecrypt = month.ToString(),
					CreditCardExpiryYearDecrypt = year.ToString(),
					Client = this.Client,
					ShortCreditCardNumber = billingInfo?.CardCVV,
					FirstName = firstName,
					LastName = lastName,
				};
			}

			// Real bookings (not quotes) for a controlled account are rejected without a card.
			if (!quoteFlag && CreditCard == null && Client.IsControlledAccount)
			{
				throw new Exception("Credit card needed for controlled account");
			}

			RefSupplier = GetRefSupplier(this.Port, RefVehicleTypeRequest);

			// The booking date is reset to the pickup point's ETA date. That ETA may come from a
			// flight or train time rather than the requested pickup time.
			this.BookingDate = this.StartPoint.ETA.Value.Date;

			this.IsQuote = !Client.IsControlledAccount;

			// As-directed bookings end at pickup plus the duration in minutes. Point-to-point
			// bookings get their distance recalculated from this model's points instead.
			if (AsDirected)
			{
				TotalDistance = 0;
				DateCompleted = pickupTime.AddMinutes((double)asDirectedDuration);
			}
			else
			{
				TotalDistance = _Dp.RecalculateBookingDistanceTraveled(this);
				DateCompleted = null;
			}

			// User-defined fields are applied only when the client is set up to save them.
			// "Vertical" replaces ClientReferenceNo and "TitleSeason" replaces ClientReferenceNo1;
			// a later duplicate overwrites an earlier one. Every other field, including
			// CostCenter, is appended to ClientInstructions as a "field: value" line.
			if (userDefined != null && _Dp.CheckSaveUserDefinedFields(this.ClientCode))
			{
				if (ClientInstructions == null)
				{
					ClientInstructions = string.Empty;
				}
				foreach (var ud in userDefined)
				{
					if (ud.FieldId == "Vertical")
					{
						ClientReferenceNo = string.Format("{0}: {1}", ud.FieldId, ud.Value);
					}
					else if (ud.FieldId == "CostCenter")
					{
						ClientInstructions += ud.FieldId + ": " + ud.Value + Environment.NewLine;
					}
					else if (ud.FieldId == "TitleSeason")
					{
						ClientReferenceNo1 = string.Format("{0}: {1}", ud.FieldId, ud.Value);
					}
					else
					{
						ClientInstructions += ud.FieldId + ": " + ud.Value + Environment.NewLine;
					}
				}
			}
		}

		public override string ToString()
		{
			return string.Format("Booking:[{0}]", Id);
		}

		#endregion


		#region Properties

		/// <summary>
		/// Reassigned to a new list in the constructor, then filled with the reference vehicle type
		/// ids requested.
		/// </summary>
		public List<long?> RequestedRefVehicleTypes { get; set; } = new List<long?>();

		/// <summary>
		/// First point whose type is Pickup, or null when there is none; throws if BookingPointList
		/// is null.
		/// </summary>
		public BookingPointModel StartPoint => BookingPointList.FirstOrDefault(bp => bp.RefBookingPointType == (int)BookingPointTypeEnum.Pickup);

		/// <summary>
		/// First point whose type is DropOff. For an as-directed booking this is the appended
		/// as-directed suburb point.
		/// </summary>
		public BookingPointModel EndPoint => BookingPointList.FirstOrDefault(bp => bp.RefBookingPointType == (int)BookingPointTypeEnum.DropOff);

		public SLib.TDList<BookingPointModel> BookingPointList { get; set; }

		public bool AsDirected { get; set; }

		public decimal Tolls { get; set; }

		#endregion


		#region GetStops

		/// <summary>
		/// Builds the points from plain addresses. The first is the Pickup with the requested start
		/// time as ETA. For a non-as-directed booking, middle addresses are Stops numbered by leg
		/// and the last is the DropOff. Ids count down from -1, so three addresses give Pickup -1,
		/// Stop leg 1 at -2 and DropOff -3.
		/// </summary>
		private SLib.TDList<BookingPointModel> GetStops(decimal asDirectedDuration, DateTime startDateTime, Address[] addresses)
		{
			var retlist = new SLib.TDList<BookingPointModel>();

			if (addresses == null)
			{
				throw new Exception("Invalid number of address stops (null)");
			}

			switch (addresses.Length)
			{
				case 0:
					throw new Exception("Invalid number of address stops (0)");
				case 1:
					// A single address is valid only as an as-directed booking with a positive
					// duration.
					if (asDirectedDuration <= 0)
					{
						throw new Exception("Invalid number of address stops (1)");
					}
					AsDirected = true;
					break;
				default:
					AsDirected = (asDirectedDuration > 0m);
					break;
			}

			long? stopSequence = -1;
			int? i = 0;

			foreach (var item in addresses)
			{
				i++;

				BookingPointTypeEnum bookingPointType;
				int? legNo = null;
				DateTime? eta = null;

				if (i == 1)
				{
					bookingPointType = BookingPointTypeEnum.Pickup;
					eta = startDateTime;
				}
				else
				{
					// In as-directed mode every address after the first is a Stop, because the
					// drop-off is the synthetic point added below.
					if (AsDirected == false)
					{
						if (i == addresses.Length)
						{
							bookingPointType = BookingPointTypeEnum.DropOff;
						}
						else
						{
							bookingPointType = BookingPointTypeEnum.Stop;
							legNo = (i - 1);
						}
					}
					else
					{
						bookingPointType = BookingPointTypeEnum.Stop;
						legNo = (i - 1);
					}
				}

				var bookingPoint = GetStopDetails(stopSequence--, item, bookingPointType, legNo, eta, null);

				retlist.Add(bookingPoint);
			}

			// Appends a DropOff point with no street or ETA, located at the as-directed suburb for
			// the last point's state. It takes the next negative id after the last address.
			if (AsDirected)
			{
				var suburb = _Dp.GetAsDirectedSuburb(retlist.Last.SuburbRefState);

				if (suburb == null)
				{
					throw new Exception("No 'as directed' suburb set up for this state");
				}

				var asDirectedBookingPoint = new BookingPointModel
				{
					Id = stopSequence,
					RefBookingPointType = (long?)BookingPointTypeEnum.DropOff,
					Description = string.Empty,
					AddressDescription = string.Empty,
					AddressLine = string.Empty,
					RefFacility = null,
					RefSuburb = suburb?.Id,
					ETA = null,
					FlightNo = string.Empty,
					SpecialInstructions = string.Empty,
					SuburbDescription = string.Empty,
					LegNo = null,
					Suburb = suburb,
					SuburbRefState = suburb?.RefState,
				};

				stopSequence--;

				retlist.Add(asDirectedBookingPoint);
			}

			return retlist;
		}

		/// <summary>
		/// Same as the address overload, but point types and leg numbers follow each stop's
		/// StopSequence rather than its position. Sequence 1 is the Pickup, a sequence equal to the
		/// stop count is the DropOff, and others are Stops with leg number StopSequence - 1. Two or
		/// more stops always mean a point-to-point booking.
		/// </summary>
		private SLib.TDList<BookingPointModel> GetStops(decimal asDirectedDuration, DateTime startDateTime, Stop[] stops)
		{
			var retlist = new SLib.TDList<BookingPointModel>();

			if (stops == null)
			{
				throw new Exception("Invalid number of address stops");
			}

			switch (stops.Length)
			{
				case 0:
					throw new Exception("Invalid number of address stops");
				case 1:
					if (asDirectedDuration <= 0)
					{
						throw new Exception("Invalid as directed duration");
					}
					AsDirected = true;
					break;
				default:
					AsDirected = false;
					break;
			}

			long? stopSequence = -1;
			int? i = 0;

			foreach (var item in stops)
			{
				i++;

				BookingPointTypeEnum bookingPointType;
				var legNo = (int?)null;
				DateTime? eta = null;
				// Per-stop counts become special instructions. For example, 2 drop-offs and 3 bags
				// give "Drop: 2 pax; Luggage: 3;" once trimmed.
				var instruct = "";

				if (item.StopSequence == 1)
				{
					bookingPointType = BookingPointTypeEnum.Pickup;
					eta = startDateTime;
				}
				else if (item.StopSequence == stops.Length)
				{
					bookingPointType = BookingPointTypeEnum.DropOff;
				}
				else
				{
					bookingPointType = BookingPointTypeEnum.Stop;
					legNo = (i - 1);
					legNo = item.StopSequence - 1;
				}

				// Instructions
				if ((item.DropOffPassengers?.Length ?? 0) > 0)
				{
					instruct += string.Format("Drop: {0} pax; ", item.DropOffPassengers.Length);
				}

				if ((item.PickUpPassengers?.Length ?? 0) > 0)
				{
					instruct += string.Format("Pickup: {0} pax; ", item.PickUpPassengers.Length);
				}

				if (item.Luggage > 0)
				{
					instruct += string.Format("Luggage: {0}; ", item.Luggage);
				}

				retlist.Add(GetStopDetails(stopSequence--, item.Address, bookingPointType, legNo, eta, instruct.Trim()));
			}

			if (AsDirected)
			{
				var suburb = _Dp.GetAsDirectedSuburb(retlist.Last.SuburbRefState);

				if (suburb == null)
				{
					throw new Exception("No 'as directed' suburb set up for this state");
				}

				var asDirectedBookingPoint = new BookingPointModel
				{
					Id = stopSequence,
					RefBookingPointType = (long?)BookingPointTypeEnum.DropOff,
					Description = string.Empty,
					AddressDescription = string.Empty,
					AddressLine = string.Empty,
					RefFacility = null,
					RefSuburb = suburb.Id,
					ETA = null,
					FlightNo = string.Empty,
					SpecialInstructions = string.Empty,
					SuburbDescription = string.Empty,
					LegNo = null,
					Suburb = suburb,
					SuburbRefState = suburb.RefState,
				};

				stopSequence--;

				retlist.Add(asDirectedBookingPoint);
			}

			return retlist;
		}

		/// <summary>
		/// Dispatches on address type to build the point. Any other type leaves it null and raises
		/// an error. The id, leg number and instructions always come from the caller. The caller's
		/// ETA is used only when the flight or train details gave none.
		/// </summary>
		private BookingPointModel GetStopDetails(long? id, Address item, BookingPointTypeEnum bookingPointType, int? legNo, DateTime? eta, string instruct)
		{
			BookingPointModel bookingPoint = null;

			switch (item.AddressType)
			{
				case AddressType.Address:
					bookingPoint = GetAddressDetails(item, bookingPointType);
					break;

				case AddressType.Airport:
					bookingPoint = GetFlightDetails(item, bookingPointType);
					break;

				case AddressType.TrainStation:
					bookingPoint = GetTrainDetails(item, bookingPointType);
					break;
			}

			if (bookingPoint == null)
			{
				throw new Exception(string.Format(string.Format("Stop {0}: invalid stop details", legNo), item));
			}

			bookingPoint.Id = id;

			if (bookingPoint.ETA == null)
			{
				bookingPoint.ETA = eta;
			}

			bookingPoint.LegNo = legNo;
			bookingPoint.SpecialInstructions = instruct;

			return bookingPoint;
		}

		private BookingPointModel GetAddressDetails(Address item, BookingPointTypeEnum bookingPointType)
		{
			// The suburb is matched from postal code, town and county for this client; with no
			// match the address is rejected.
			var suburb = _Dp.GetSuburb(item.PostalCode, item.Town, item.County, ClientCode);

			if (suburb == null)
			{
				throw new Exception(string.Format("Invalid Address for {0}: {1}, {2}, {3} {4}, {5}",
					(bookingPointType == BookingPointTypeEnum.DropOff) ? "drop-off" : ((bookingPointType == BookingPointTypeEnum.Pickup) ? "pickup" : "Stop"),
					item.Street, item.Town, item.County, item.PostalCode, item.Country));
			}

			// A building number may match a facility in the suburb. Its suburb is filled in when
			// it is missing, so later reads of Facility.Suburb work.
			var facility = _Dp.GetFacility(suburb.Id, item.BuildNumber);

			if (facility != null)
			{
				if (facility?.Suburb == null)
				{
					facility.Suburb = suburb;
				}
			}

			var bookingPoint = new BookingPointModel
			{
				RefBookingPointType = (long?)bookingPointType,
				Description = string.Empty,
				AddressDescription = item.BuildNumber,
				AddressLine = item.Street.Trim(),
				RefFacility = facility?.Id,
				Facility = facility,
				RefSuburb = suburb?.Id,
				ETA = null,
				FlightNo = string.Empty,
				SpecialInstructions = string.Empty,
				LegNo = null,
				SuburbDescription = suburb.Description,
				Suburb = suburb,
				SuburbRefState = suburb?.RefState,
			};

			return bookingPoint;
		}

		private BookingPointModel GetFlightDetails(Address item, BookingPointTypeEnum bookingPointType)
		{
			BookingPointModel bookingPoint = null;

			// Select facility from db
			var facility = _Dp.GetFacility(item.Airport, item.AirLine, item.FlightNumber, !item.FlightIsInternational);

			if (facility == null)
			{
				throw new Exception(string.Format("Invalid airport for {0}: {1} {2}: {3}",
					(bookingPointType == BookingPointTypeEnum.DropOff) ? "drop-off" : ((bookingPointType == BookingPointTypeEnum.Pickup) ? "pickup" : "Stop"),
					item.AirLine ?? "", item.FlightNumber, item.Airport ?? ""));
			}

			Suburb suburb = null;

			// A suburb is looked up only when the facility has one. Otherwise the point keeps null
			// suburb fields, and state-based lookups on it get no state.
			if (facility.RefSuburb.HasValue)
			{
				suburb = _Dp.GetSuburb(facility.RefSuburb.Value);

				if (suburb == null)
				{
					throw new Exception(string.Format("Invalid flight or airport for {0}: {1} {2}: {3}",
						(bookingPointType == BookingPointTypeEnum.DropOff) ? "drop-off" : ((bookingPointType == BookingPointTypeEnum.Pickup) ? "pickup" : "Stop"),
						item.AirLine ?? "", item.FlightNumber, item.Airport ?? ""));
				}
			}

			bookingPoint = new BookingPointModel
			{
				RefBookingPointType = (long?)bookingPointType,
				Description = string.Empty,
				AddressDescription = string.Empty,
				AddressLine = string.Format("{0}", item.Airport).Trim(),
				RefFacility = facility?.Id,
				Facility = facility,
				RefSuburb = suburb?.Id,
				ETA = (item.FlightDateTime.Year != 1) ? item.FlightDateTime : (DateTime?)null,
				FlightNo = string.Format("{0}-{1}", item.AirLine, item.FlightNumber),
				SpecialInstructions = string.Empty,
				LegNo = null,
				SuburbDescription = suburb?.Description,
				Suburb = suburb,
				SuburbRefState = suburb?.RefState,
			};

			return bookingPoint;
		}

		private BookingPointModel GetTrainDetails(Address item, BookingPointTypeEnum bookingPointType)
		{
			// The station is a facility of the address's suburb, found by the station's name.
			var suburb = _Dp.GetSuburb(item.PostalCode, item.Town, item.County, ClientCode);
			var facility = _Dp.GetFacility(suburb?.Id, item.TrainStation);

			if (facility == null)
			{
				throw new Exception(string.Format("Invalid train station for {0}: {1} {2}: {3}, {4}",
					(bookingPointType == BookingPointTypeEnum.DropOff) ? "drop-off" : ((bookingPointType == BookingPointTypeEnum.Pickup) ? "pickup" : "Stop"),
					item.TrainCarrier ?? "", item.TrainNumber, item.TrainStation ?? "", item.Town));
			}

			var bookingPoint = new BookingPointModel
			{
				RefBookingPointType = (long?)bookingPointType,
				Description = string.Empty,
				AddressDescription = string.Empty,
				AddressLine = string.Format("{0}", item.TrainStation).Trim(),
				RefFacility = facility.Id,
				Facility = facility,
				RefSuburb = suburb.Id,
				ETA = (item.TrainDateTime.Year != 1) ? item.TrainDateTime : (DateTime?)null,
				FlightNo = string.Format("{0}-{1}", item.TrainCarrier, item.TrainNumber),
				SpecialInstructions = string.Empty,
				LegNo = null,
				SuburbDescription = suburb.Description,
				Suburb = suburb,
				SuburbRefState = suburb.RefState,
			};

			return bookingPoint;
		}

		#endregion


		#region GetPassengers

		/// <summary>
		/// Maps each request passenger to a booking passenger with ids -1, -2 and so on in list
		/// order. It throws when the list is empty.
		/// </summary>
		private SLib.TDList<BookingPassenger> GetPassengers(Passenger[] list)
		{
			// Check passenger is present
			if (list == null || list.Length == 0)
			{
				throw new Exception("No passenger details");
			}

			SLib.TDList<BookingPassenger> retList = new SLib.TDList<BookingPassenger>();

			var passIndex = 0;

			foreach (var item in list)
			{
				// The first and last space-separated words become the first and last names; a
				// single-word name fills both.
				var passNames = item.Name.Split(' ');

				// Addresses split on spaces, commas or semicolons are deduplicated and rejoined
				// with commas, so "p; q,p" becomes "p,q".
				var emails = string.IsNullOrEmpty(item.Email) ? new List<string> { "" } : item.Email.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
				var email = string.Join(",", emails);

				var passenger = new BookingPassenger()
				{
					Id = (passIndex + 1) * -1,
					PassengerLastName = passNames.LastOrDefault() ?? string.Empty,
					PassengerFirstName = passNames.FirstOrDefault() ?? string.Empty,
					PassengerEmail = email,
					PassengerPhoneNo = new[] { item.Mobile, item.WorkPhone, item.HomePhone }.FirstOrDefault(p => !string.IsNullOrEmpty(p)) ?? string.Empty,
					PassengerSpecialInstructions = item.Notes,
					PassengerUnder18 = item.IsChild,
				};

				retList.Add(passenger);

				passIndex++;
			}

			return retList;
		}

		#endregion


		#region GetRefSupplier

		/// <summary>
		/// Returns a supplier only when exactly one matches the port and vehicle type; zero or
		/// several give null. A null port or one with EtgFlag set gets no supplier.
		/// </summary>
		private long? GetRefSupplier(JalneNia.CommonClasses.Port port, long? refVehicleType)
		{
			var theSuppliers = new List<JalneNia.CommonClasses.Supplier>();

			if ((port == null) || port.EtgFlag)
			{
				return null;
			}

			// A missing vehicle type is passed to the lookup as -1.
			refVehicleType = refVehicleType ?? -1;

			// check port first
			theSuppliers = _Dp.GetSupplier(port.Id, refVehicleType, (port.RefCountry == (int)CountryEnum.Australia));
			if (theSuppliers != null && theSuppliers.Count == 1)
			{
				return theSuppliers.FirstOrDefault().Id;
			}

			return null;
		}

		#endregion


		#region Save

		#region PassengerDbString

		public string PassengerDbString
		{
			get { return BuildPassengerString(); }
		}

		/// <summary>
		/// Each passenger becomes "~^first^last^phone^email^instructions^flag~" with the values
		/// cleaned for storage. The flag is 1 unless PassengerUnder18 is false. Records are joined
		/// with nothing between them, and a null list gives an empty string.
		/// </summary>
		private string BuildPassengerString()
		{
			var result = string.Empty;

			if (this.BookingPassengerList == null)
			{
				return result;
			}

			foreach (var bookingPassenger in this.BookingPassengerList)
			{
				result +=
						$"~{'^'}{DataProvider.CleanDbString(bookingPassenger.PassengerFirstName)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPassenger.PassengerLastName)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPassenger.PassengerPhoneNo)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPassenger.PassengerEmail)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPassenger.PassengerSpecialInstructions)}" +
						$"{'^'}{(bookingPassenger.PassengerUnder18 != false ? 1 : 0)}";
				result += "~";
			}

			return result;
		}

		#endregion


		#region BookingPointsString

		public string BookingPointsString
		{
			get { return BuildBookingPointsString(); }
		}

		/// <summary>
		/// Builds a readable route joining points with " to ". Each point is
		/// "~description~address~line~facility~suburb~HH:mm~flight~". Only the ETA's time is kept.
		/// </summary>
		private string BuildBookingPointsString()
		{
			var result = string.Empty;

			foreach (var bookingPoint in this.BookingPointList)
			{
				result += " to ";

				result += $"{'~'}{DataProvider.CleanDbString(bookingPoint.Description)}" +
					$"{'~'}{DataProvider.CleanDbString(bookingPoint.AddressDescription)}" +
					$"{'~'}{DataProvider.CleanDbString(bookingPoint.AddressLine)}" +
					$"{'~'}{DataProvider.CleanDbString(bookingPoint.Facility?.Description)}" +
					$"{'~'}{DataProvider.CleanDbString(bookingPoint.Suburb?.Description)}" +
					$"{'~'}{DataProvider.CleanDbString((bookingPoint.ETA.HasValue == true) ? bookingPoint.ETA.Value.ToString("HH:mm") : "")}" +
					$"{'~'}{DataProvider.CleanDbString(bookingPoint.FlightNo)}" +
					$"{'~'}";
			}

			// Removes the leading " to " (four characters) added before the first point.
			if (result.Length > 4)
			{
				result = result.Substring(4);
			}

			return result;
		}

		#endregion


		#region LocalityDbString

		public string LocalityDbString
		{
			get { return BuildLocalityString(); }
		}

		/// <summary>
		/// Each point becomes "~^type^description^address^line^facility id^suburb
		/// id^HH:mm^flight^instructions^leg^~" with cleaned values. Points follow the order of
		/// BookingPointList.
		/// </summary>
		private string BuildLocalityString()
		{
			var result = string.Empty;

			foreach (var bookingPoint in this.BookingPointList)
			{
				result +=
						$"~{'^'}{DataProvider.CleanDbString(bookingPoint.RefBookingPointType)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.Description)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.AddressDescription)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.AddressLine)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.RefFacility)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.RefSuburb)}" +
						$"{'^'}{DataProvider.CleanDbString((bookingPoint.ETA.HasValue == true) ? bookingPoint.ETA.Value.ToString("HH:mm") : "")}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.FlightNo)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.SpecialInstructions)}" +
						$"{'^'}{DataProvider.CleanDbString(bookingPoint.LegNo)}" +
						$"{'^'}";
				result += "~";
			}

			return result;
		}

		#endregion


		#region BuildInstructionString

		/// <summary>
		/// Formats multi-line text as an indented block. The first non-blank line is indented
		/// indentLevel times and prefixed with "header: ". Each later non-blank line starts on a
		/// new line one level deeper. Then newLinesAtEnd newlines are appended. For example, header
		/// "H", body "a\n\nb", indent 1 and one end newline give five spaces + "H: a", a newline,
		/// ten spaces + "b", and a newline.
		/// </summary>
		private string BuildInstructionString(string header, string body, int newLinesAtEnd, int indentLevel)
		{
			var result = string.Empty;
			var firstInstruction = true;

			// A null body returns "header: null" with no indent or trailing newlines.
			if (body == null)
			{
				result = string.Format("{0}{1}",
					(string.IsNullOrEmpty(header)) ? string.Empty : string.Format("{0}: ", header), "null");

				return result;
			}

			var splits = body.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

			foreach (var split in splits)
			{
				// Blank lines are skipped, so a body of only blank lines produces nothing but the
				// trailing newlines.
				if (string.IsNullOrWhiteSpace(split) == true)
				{
					continue;
				}

				if (firstInstruction == true)
				{
					for (var i = 0; i < indentLevel; i++)
					{
						result += _InstructionIndent;
					}
					result += string.Format("{0}{1}", (string.IsNullOrEmpty(header)) ? string.Empty : string.Format("{0}: ", header), split.Trim());

					firstInstruction = false;
				}
				else
				{
					result += Environment.NewLine;

					for (var i = 0; i < indentLevel + 1; i++)
					{
						result += _InstructionIndent;
					}

					result += string.Format("{0}", split.Trim());
				}
			}

			for (var i = 0; i < newLinesAtEnd; i++)
			{
				result += Environment.NewLine;
			}

			return result;
		}

		#endregion

		#endregion
	}
}
