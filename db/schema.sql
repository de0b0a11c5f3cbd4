-- MariaDB schema of the back end: a table for each entity, with its properties as columns, the
-- stored procedures the data provider calls (each declaring the parameters its caller adds) and
-- the booking statuses they need. Business data is not part of it.

CREATE TABLE Parameters (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL, Value VARCHAR(500),
    IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE `User` (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Login VARCHAR(100) NOT NULL UNIQUE);
CREATE TABLE VehicleType (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(100) NOT NULL,
    TollVehicleType VARCHAR(50), SeatCapacity INT, IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE BookingStatus (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(100) NOT NULL);
CREATE TABLE Country (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE State (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Code VARCHAR(10) NOT NULL, Description VARCHAR(100) NOT NULL,
    RefCountry BIGINT, IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE Suburb (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(100) NOT NULL, PostCode VARCHAR(10),
    RefState BIGINT, Latitude DOUBLE, Longitude DOUBLE, IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE Port (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Code VARCHAR(10) NOT NULL, Description VARCHAR(100) NOT NULL,
    PostCode VARCHAR(10), State VARCHAR(10), RefCountry BIGINT, EtgFlag BOOLEAN NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE Facility (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(100) NOT NULL, RefSuburb BIGINT,
    RefPort BIGINT, Latitude DOUBLE, Longitude DOUBLE, IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE FacilityParking (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefFacility BIGINT, RefVehicleType BIGINT,
    ParkingValue DECIMAL(12,2) NOT NULL DEFAULT 0, AirportPickupFee DECIMAL(12,2) NOT NULL DEFAULT 0);
CREATE TABLE Flight (Id BIGINT AUTO_INCREMENT PRIMARY KEY, FlightNo VARCHAR(20) NOT NULL, RefPort BIGINT,
    RefFacility BIGINT, IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE BrandPort (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefBrand BIGINT, RefPort BIGINT, APIKey VARCHAR(200),
    MerchantAccount VARCHAR(200), ClientKey VARCHAR(200), PublicKey VARCHAR(200), Certificate VARCHAR(200),
    MerchantId VARCHAR(200), MerchantCode VARCHAR(200), MerchantPassword VARCHAR(200),
    IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE Supplier (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefPort BIGINT, VehicleTypeDelimitedIDs VARCHAR(200),
    IsInternational BOOLEAN NOT NULL DEFAULT 0, IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE CreditCardType (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Code BIGINT, Description VARCHAR(100) NOT NULL);
CREATE TABLE Mapping (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefMappingType BIGINT NOT NULL, ExternalRef VARCHAR(100) NOT NULL,
    InternalRef BIGINT, DontMap BOOLEAN NOT NULL DEFAULT 0, IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE Sundry (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 1);
CREATE TABLE Client (Id BIGINT AUTO_INCREMENT PRIMARY KEY, ExternalAccountNo VARCHAR(50) NOT NULL UNIQUE,
    IsControlledAccount BOOLEAN NOT NULL DEFAULT 0, CurrencyCode CHAR(3), RefBrand BIGINT, RefPort BIGINT);
CREATE TABLE ClientSundry (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefClient BIGINT NOT NULL, RefSundry BIGINT NOT NULL,
    AllowedSundry BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE Rate (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefPort BIGINT NOT NULL, RefVehicleType BIGINT NOT NULL,
    BaseRate DECIMAL(12,2) NOT NULL DEFAULT 0, PerKmRate DECIMAL(12,2) NOT NULL DEFAULT 0,
    StopRate DECIMAL(12,2) NOT NULL DEFAULT 0, Levy DECIMAL(12,2) NOT NULL DEFAULT 0,
    PriceCalculationMethod VARCHAR(50) NOT NULL);
CREATE TABLE Booking (Id BIGINT AUTO_INCREMENT PRIMARY KEY, BookingNumber VARCHAR(16) UNIQUE,
    ClientReferenceNo VARCHAR(200), ClientReferenceNo1 VARCHAR(200), BookingSource VARCHAR(50),
    ContactRequester VARCHAR(200), ContactRequesterPhone VARCHAR(50), ContactRequesterEmail VARCHAR(200),
    NoOfBags INT, NoOfPax INT, AdminInstructions TEXT, ClientInstructions TEXT, ChauffeurInstructions TEXT,
    PickupTime DATETIME, BookingDate DATETIME, RefClient BIGINT, RefBookingType BIGINT, RefUser BIGINT, RefPort BIGINT,
    RefBookingStatus BIGINT, RefVehicleTypeRequest BIGINT, RefSupplier BIGINT, QuoteToClient DECIMAL(12,2),
    PriceComputed DECIMAL(12,2), IsQuote BOOLEAN, TotalDistance INT, RefCreditCard BIGINT, LevyAmount DECIMAL(12,2),
    BookingPaxEmail VARCHAR(200), BookingPaxContact VARCHAR(50), RefChargeStatus BIGINT,
    AirportPickupFee DECIMAL(12,2), AsDirected BOOLEAN, CancelNumber VARCHAR(20), CancelledBy VARCHAR(200),
    CancelledByPhone VARCHAR(50), CancelledByEmail VARCHAR(200), RefUserCancelled BIGINT, CancelledOn DATETIME);
CREATE TABLE BookingPoint (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefBooking BIGINT NOT NULL, RefBookingPointType BIGINT,
    Description VARCHAR(200), AddressDescription VARCHAR(200), AddressLine VARCHAR(200), RefFacility BIGINT,
    RefSuburb BIGINT, ETA TIME, FlightNo VARCHAR(50), SpecialInstructions VARCHAR(500), LegNo INT);
CREATE TABLE BookingPassenger (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefBooking BIGINT, RefClient BIGINT,
    RefUser BIGINT, PassengerFirstName VARCHAR(100), PassengerLastName VARCHAR(100), PassengerPhoneNo VARCHAR(50),
    PassengerEmail VARCHAR(200), PassengerSpecialInstructions VARCHAR(500), PassengerUnder18 BOOLEAN);
CREATE TABLE BookingSundry (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefBooking BIGINT NOT NULL, RefSundry BIGINT NOT NULL,
    Amount DECIMAL(12,2), ProvidedByCompanyFlag INT, RefUser BIGINT, UNIQUE (RefBooking, RefSundry));
CREATE TABLE CreditCard (Id BIGINT AUTO_INCREMENT PRIMARY KEY, RefClientAccount BIGINT, RefCardType BIGINT,
    CreditCardNumber VARCHAR(200), NameOnCard VARCHAR(200), ExpiryMonth VARCHAR(200), ExpiryYear VARCHAR(200),
    RefUser BIGINT, IsActive BOOLEAN, RefPassenger BIGINT, IsRegistered BOOLEAN, CRNNumber VARCHAR(200),
    RefBrandPort BIGINT, IsDefault BOOLEAN, Email VARCHAR(200), IsRequiredTaxInvoice BOOLEAN,
    FrequentFlyerNumber VARCHAR(50), RefTitle BIGINT, FirstName VARCHAR(100), LastName VARCHAR(100),
    AuthorisedPerson VARCHAR(200), CompanyPosition VARCHAR(200));
CREATE TABLE CreditCardResponse (Id BIGINT AUTO_INCREMENT PRIMARY KEY, BatchId BIGINT, TransactionObjectID BIGINT,
    txnID VARCHAR(100), responseCode VARCHAR(20), responseText VARCHAR(500), statusCode VARCHAR(20),
    statusDescription VARCHAR(100), successful BOOLEAN, settlementDate DATETIME, messageID VARCHAR(100),
    messageTimestamp VARCHAR(50), CRNNumber VARCHAR(200), PAN VARCHAR(50), TransactionDate DATETIME,
    TransactionAmount DECIMAL(12,2), RefCreditCardTransactionObject BIGINT, RefCreditCardTransactionStatus BIGINT,
    RefCreditCardTransactionType BIGINT, RefUser BIGINT, RefCreditCard BIGINT, OrderId VARCHAR(50),
    RefPaymentType BIGINT);
-- The last number handed out for each kind of id, e.g. the card batch ids.
CREATE TABLE IdSequence (TransactionType VARCHAR(10) NOT NULL, ColumnType VARCHAR(10) NOT NULL,
    LastValue BIGINT NOT NULL, PRIMARY KEY (TransactionType, ColumnType));

INSERT INTO BookingStatus (Id, Description) VALUES (1, 'Booked'), (2, 'Cancelled');

DELIMITER //

-- Reference reads: every row of the table.
CREATE PROCEDURE ParametersFull_S(IN P_Id BIGINT) SELECT * FROM Parameters //
CREATE PROCEDURE VehicleTypeFull_S(IN P_Id BIGINT) SELECT * FROM VehicleType //
CREATE PROCEDURE BookingStatusFull_S(IN P_Id BIGINT) SELECT * FROM BookingStatus //
CREATE PROCEDURE Suburb_S(IN P_Id BIGINT, IN P_RefState BIGINT, IN P_UpdatedOn DATETIME) SELECT * FROM Suburb //
CREATE PROCEDURE StateFull_S(IN P_Id BIGINT) SELECT * FROM State //
CREATE PROCEDURE CountryFull_S(IN P_Id BIGINT) SELECT * FROM Country //
CREATE PROCEDURE FacilityFull_S(IN P_Id BIGINT, IN P_UpdatedOn DATETIME) SELECT * FROM Facility //
CREATE PROCEDURE FacilityParking_S(IN P_Id BIGINT, IN P_RefFacility BIGINT) SELECT * FROM FacilityParking //
CREATE PROCEDURE FlightFull_S(IN P_Id BIGINT, IN P_UpdatedOn DATETIME) SELECT * FROM Flight //
CREATE PROCEDURE PortFull_S(IN P_Id BIGINT) SELECT * FROM Port //
CREATE PROCEDURE BrandPortFull_S(IN P_Id BIGINT) SELECT * FROM BrandPort //
CREATE PROCEDURE Supplier_S(IN P_Id BIGINT, IN P_PortId BIGINT, IN P_UpdatedOn DATETIME) SELECT * FROM Supplier //
CREATE PROCEDURE MappingFull_S(IN P_Id BIGINT) SELECT * FROM Mapping //
CREATE PROCEDURE CreditCardTypeFull_S(IN P_Id BIGINT) SELECT * FROM CreditCardType //
CREATE PROCEDURE SundryFull_S(IN P_Id BIGINT) SELECT * FROM Sundry //

CREATE PROCEDURE UserId_S(IN P_Login VARCHAR(100)) SELECT Id FROM `User` WHERE Login = P_Login //
CREATE PROCEDURE GSClient_S(IN P_ExternalAccountNo VARCHAR(50))
    SELECT * FROM Client WHERE ExternalAccountNo = P_ExternalAccountNo //
CREATE PROCEDURE ClientSundry_S(IN P_ClientId BIGINT) SELECT * FROM ClientSundry WHERE RefClient = P_ClientId //

-- One price for each requested vehicle type ("~3~5~") that has a rate at the port, in the order
-- requested: base + per km x distance + per stop x stops, and the levy when it is applied.
CREATE PROCEDURE QuotePrice_S(IN P_BookingId BIGINT, IN P_ClientId BIGINT, IN P_PortId BIGINT,
    IN P_VehicleTypeDelimitedIds VARCHAR(1000), IN P_BookingDate DATE, IN P_BookingPointInfo VARCHAR(1000),
    IN P_RefFacilityOfStartPoint BIGINT, IN P_NoOfStops INT, IN P_BookingStartTime DATETIME,
    IN P_BookingEndTime DATETIME, IN P_TotalDistance INT, IN P_NoOfPax INT, IN P_IsLevyApplied BOOLEAN,
    IN P_ASDirected BOOLEAN, IN P_UserId BIGINT)
    SELECT RefVehicleType, BaseRate + PerKmRate * IFNULL(P_TotalDistance, 0) + StopRate * P_NoOfStops AS PriceCost,
        IF(P_IsLevyApplied, Levy, 0) AS Levy, PriceCalculationMethod
    FROM Rate
    WHERE RefPort = P_PortId AND LOCATE(CONCAT('~', RefVehicleType, '~'), P_VehicleTypeDelimitedIds) > 0
    ORDER BY LOCATE(CONCAT('~', RefVehicleType, '~'), P_VehicleTypeDelimitedIds) //

DELIMITER ;
