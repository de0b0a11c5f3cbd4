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

-- Field P_Index (from 1) of a "^"-separated record; NULL when it is empty.
CREATE FUNCTION DelimitedField(P_Record TEXT, P_Index INT) RETURNS TEXT DETERMINISTIC
    RETURN NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(P_Record, '^', P_Index), '^', -1), '') //

CREATE PROCEDURE GSBooking_S(IN P_BookingNumber VARCHAR(16)) SELECT * FROM Booking WHERE BookingNumber = P_BookingNumber //

-- Saves the passengers of "~^first^last^phone^email^notes^under18~" records, replacing those of
-- the booking when one is given. P_ResultId is the first new passenger; the list is "first~last".
CREATE PROCEDURE GSPassenger_IU(IN P_RefBooking BIGINT, IN P_RefClient BIGINT, IN P_RefUser BIGINT,
    IN P_PassengerInfoDelimited TEXT, OUT P_ResultId BIGINT, OUT v_ResultBookingPassengerList VARCHAR(16))
BEGIN
    DECLARE v_Rest TEXT DEFAULT IFNULL(P_PassengerInfoDelimited, '');
    DECLARE v_Record TEXT;
    SET P_ResultId = NULL;
    DELETE FROM BookingPassenger WHERE RefBooking = P_RefBooking;
    WHILE LOCATE('~^', v_Rest) > 0 DO
        SET v_Rest = SUBSTRING(v_Rest, LOCATE('~^', v_Rest) + 2);
        SET v_Record = SUBSTRING_INDEX(v_Rest, '~', 1);
        SET v_Rest = SUBSTRING(v_Rest, CHAR_LENGTH(v_Record) + 2);
        INSERT INTO BookingPassenger (RefBooking, RefClient, RefUser, PassengerFirstName, PassengerLastName,
            PassengerPhoneNo, PassengerEmail, PassengerSpecialInstructions, PassengerUnder18)
        VALUES (P_RefBooking, P_RefClient, P_RefUser, DelimitedField(v_Record, 1), DelimitedField(v_Record, 2),
            DelimitedField(v_Record, 3), DelimitedField(v_Record, 4), DelimitedField(v_Record, 5),
            DelimitedField(v_Record, 6) = '1');
        SET P_ResultId = IFNULL(P_ResultId, LAST_INSERT_ID());
    END WHILE;
    SET v_ResultBookingPassengerList = CONCAT(P_ResultId, '~', LAST_INSERT_ID());
END //

-- Inserts the booking (its number is "LR" and its id), or updates the one of P_Id, then puts
-- in its points from the "~^type^description^address^line^facility^suburb^HH:mm^flight^
-- instructions^leg^~" records and gives it the passengers just saved for it.
CREATE PROCEDURE GSBooking_IU(IN P_Id BIGINT, IN P_ClientReferenceNo VARCHAR(200), IN P_ClientReferenceNo1 VARCHAR(200),
    IN P_BookingSource VARCHAR(50), IN P_ContactRequester VARCHAR(200), IN P_ContactRequesterPhone VARCHAR(50),
    IN P_ContactRequesterEmail VARCHAR(200), IN P_NoOfBags INT, IN P_NoOfPax INT, IN P_AdminInstructions TEXT,
    IN P_ClientInstructions TEXT, IN P_ChauffeurInstructions TEXT, IN P_BookingPassengerList VARCHAR(16),
    IN P_LocationInfoDelimited TEXT, IN P_PickUpTime DATETIME, IN P_PickupDate DATETIME, IN P_RefClient BIGINT,
    IN P_RefBookingType BIGINT, IN P_RefUser BIGINT, IN P_RefPort BIGINT, IN P_RefBookingStatus BIGINT,
    IN P_RefVehicleTypeRequest BIGINT, IN P_RefSupplier BIGINT, IN P_QuoteToClient DECIMAL(12,2),
    IN P_PriceComputed DECIMAL(12,2), IN P_IsQuote BOOLEAN, IN P_TotalDistance INT, IN P_RefCreditCard BIGINT,
    IN P_LevyAmount DECIMAL(12,2), IN P_BookingPaxEmail VARCHAR(200), IN P_BookingPaxContact VARCHAR(50),
    IN P_RefChargeStatus BIGINT, IN P_AirportFee DECIMAL(12,2), IN P_AsDirected BOOLEAN,
    OUT P_ResultId BIGINT, OUT P_ResultBookingNumber VARCHAR(16), OUT P_ResultIsUpdate BOOLEAN)
BEGIN
    DECLARE v_Rest TEXT DEFAULT IFNULL(P_LocationInfoDelimited, '');
    DECLARE v_Record TEXT;
    SET P_ResultIsUpdate = P_Id IS NOT NULL;
    IF P_ResultIsUpdate THEN
        SET P_ResultId = P_Id;
        DELETE FROM BookingPoint WHERE RefBooking = P_Id;
    ELSE
        INSERT INTO Booking (RefClient) VALUES (P_RefClient);
        SET P_ResultId = LAST_INSERT_ID();
        UPDATE Booking SET BookingNumber = CONCAT('LR', P_ResultId) WHERE Id = P_ResultId;
    END IF;
    UPDATE Booking SET ClientReferenceNo = P_ClientReferenceNo, ClientReferenceNo1 = P_ClientReferenceNo1,
        BookingSource = P_BookingSource, ContactRequester = P_ContactRequester,
        ContactRequesterPhone = P_ContactRequesterPhone, ContactRequesterEmail = P_ContactRequesterEmail,
        NoOfBags = P_NoOfBags, NoOfPax = P_NoOfPax, AdminInstructions = P_AdminInstructions,
        ClientInstructions = P_ClientInstructions, ChauffeurInstructions = P_ChauffeurInstructions,
        PickupTime = P_PickUpTime, BookingDate = P_PickupDate, RefClient = P_RefClient,
        RefBookingType = P_RefBookingType, RefUser = P_RefUser, RefPort = P_RefPort,
        RefBookingStatus = P_RefBookingStatus, RefVehicleTypeRequest = P_RefVehicleTypeRequest,
        RefSupplier = P_RefSupplier, QuoteToClient = P_QuoteToClient, PriceComputed = P_PriceComputed,
        IsQuote = P_IsQuote, TotalDistance = P_TotalDistance, RefCreditCard = P_RefCreditCard,
        LevyAmount = P_LevyAmount, BookingPaxEmail = P_BookingPaxEmail, BookingPaxContact = P_BookingPaxContact,
        RefChargeStatus = P_RefChargeStatus, AirportPickupFee = P_AirportFee, AsDirected = P_AsDirected
    WHERE Id = P_ResultId;
    SELECT BookingNumber INTO P_ResultBookingNumber FROM Booking WHERE Id = P_ResultId;
    WHILE LOCATE('~^', v_Rest) > 0 DO
        SET v_Rest = SUBSTRING(v_Rest, LOCATE('~^', v_Rest) + 2);
        SET v_Record = SUBSTRING_INDEX(v_Rest, '~', 1);
        SET v_Rest = SUBSTRING(v_Rest, CHAR_LENGTH(v_Record) + 2);
        INSERT INTO BookingPoint (RefBooking, RefBookingPointType, Description, AddressDescription, AddressLine,
            RefFacility, RefSuburb, ETA, FlightNo, SpecialInstructions, LegNo)
        VALUES (P_ResultId, DelimitedField(v_Record, 1), DelimitedField(v_Record, 2), DelimitedField(v_Record, 3),
            DelimitedField(v_Record, 4), DelimitedField(v_Record, 5), DelimitedField(v_Record, 6),
            DelimitedField(v_Record, 7), DelimitedField(v_Record, 8), DelimitedField(v_Record, 9),
            DelimitedField(v_Record, 10));
    END WHILE;
    UPDATE BookingPassenger SET RefBooking = P_ResultId
    WHERE RefBooking IS NULL AND RefClient = P_RefClient
        AND Id BETWEEN SUBSTRING_INDEX(P_BookingPassengerList, '~', 1) AND SUBSTRING_INDEX(P_BookingPassengerList, '~', -1);
END //

-- P_ResultDate is given by the caller and not kept.
CREATE PROCEDURE BookingSundry_IU(IN P_RefBooking BIGINT, IN P_RefSundry BIGINT, IN P_Amount DECIMAL(12,2),
    IN P_ProvidedByCompanyFlag INT, IN P_ResultDate DATETIME, IN P_RefUser BIGINT)
    INSERT INTO BookingSundry (RefBooking, RefSundry, Amount, ProvidedByCompanyFlag, RefUser)
    VALUES (P_RefBooking, P_RefSundry, P_Amount, P_ProvidedByCompanyFlag, P_RefUser)
    ON DUPLICATE KEY UPDATE Amount = P_Amount, ProvidedByCompanyFlag = P_ProvidedByCompanyFlag, RefUser = P_RefUser //

CREATE PROCEDURE GSCreditCardResponse_S(IN P_RefBooking BIGINT)
    SELECT * FROM CreditCardResponse WHERE TransactionObjectID = P_RefBooking //

-- The next id of that kind: 1, 2, ...
CREATE PROCEDURE GetCCBatchID(IN P_TransactionType VARCHAR(10), IN P_ColumnType VARCHAR(10), OUT P_Result BIGINT)
BEGIN
    INSERT INTO IdSequence (TransactionType, ColumnType, LastValue) VALUES (P_TransactionType, P_ColumnType, LAST_INSERT_ID(1))
        ON DUPLICATE KEY UPDATE LastValue = LAST_INSERT_ID(LastValue + 1);
    SET P_Result = LAST_INSERT_ID();
END //

-- Inserts the card, or updates the one of P_ID, and makes it the booking's card.
CREATE PROCEDURE GSCreditCard_IU(IN P_RefBooking BIGINT, IN P_ID BIGINT, IN P_RefClient BIGINT,
    IN P_RefCreditCardType BIGINT, IN P_CreditCardNumber VARCHAR(200), IN P_CreditCardName VARCHAR(200),
    IN P_CreditCardExpiryMonth VARCHAR(200), IN P_CreditCardExpiryYear VARCHAR(200), IN P_RefUser BIGINT,
    IN P_IsActive BOOLEAN, IN P_RefPassenger BIGINT, IN P_IsRegistered BOOLEAN, IN P_CRNNumber_I VARCHAR(200),
    IN P_RefBrandPort BIGINT, IN P_IsDefault BOOLEAN, IN P_Email VARCHAR(200), IN P_IsRequiredTaxInvoice BOOLEAN,
    IN P_FrequentFlyerNo VARCHAR(50), IN P_RefTitle BIGINT, IN P_FirstName VARCHAR(100), IN P_LastName VARCHAR(100),
    IN P_AuthorisedPerson VARCHAR(200), IN P_CompanyPosition VARCHAR(200), OUT P_Result BIGINT,
    OUT P_CRNNumber VARCHAR(200))
BEGIN
    IF P_ID IS NULL THEN
        INSERT INTO CreditCard (RefClientAccount) VALUES (P_RefClient);
        SET P_Result = LAST_INSERT_ID();
    ELSE
        SET P_Result = P_ID;
    END IF;
    UPDATE CreditCard SET RefClientAccount = P_RefClient, RefCardType = P_RefCreditCardType,
        CreditCardNumber = P_CreditCardNumber, NameOnCard = P_CreditCardName, ExpiryMonth = P_CreditCardExpiryMonth,
        ExpiryYear = P_CreditCardExpiryYear, RefUser = P_RefUser, IsActive = P_IsActive, RefPassenger = P_RefPassenger,
        IsRegistered = P_IsRegistered, CRNNumber = P_CRNNumber_I, RefBrandPort = P_RefBrandPort, IsDefault = P_IsDefault,
        Email = P_Email, IsRequiredTaxInvoice = P_IsRequiredTaxInvoice, FrequentFlyerNumber = P_FrequentFlyerNo,
        RefTitle = P_RefTitle, FirstName = P_FirstName, LastName = P_LastName, AuthorisedPerson = P_AuthorisedPerson,
        CompanyPosition = P_CompanyPosition
    WHERE Id = P_Result;
    UPDATE Booking SET RefCreditCard = P_Result WHERE Id = P_RefBooking;
    SELECT CRNNumber INTO P_CRNNumber FROM CreditCard WHERE Id = P_Result;
END //

-- Inserts the gateway's response, or updates the one of P_Id.
CREATE PROCEDURE CreditCardResponse_IU(IN P_BatchId BIGINT, IN P_Id BIGINT, IN P_txnID VARCHAR(100),
    IN P_TransactionObjectID BIGINT, IN P_responseCode VARCHAR(20), IN P_responseText VARCHAR(500),
    IN P_statusCode VARCHAR(20), IN P_statusDescription VARCHAR(100), IN P_successful BOOLEAN,
    IN P_settlementDate DATETIME, IN P_messageID VARCHAR(100), IN P_messageTimestamp VARCHAR(50),
    IN P_CRNNumber VARCHAR(200), IN P_PAN VARCHAR(50), IN P_TransactionDate DATETIME,
    IN P_TransactionAmount DECIMAL(12,2), IN P_RefCreditCardTransactionObject BIGINT,
    IN P_RefCreditCardTransactionStatus BIGINT, IN P_RefCreditCardTransactionType BIGINT, IN P_RefUser BIGINT,
    IN P_RefCreditCard BIGINT, IN P_OrderId VARCHAR(50), IN P_RefPaymentType BIGINT, OUT P_Result BIGINT)
BEGIN
    IF P_Id IS NULL THEN
        INSERT INTO CreditCardResponse (TransactionObjectID) VALUES (P_TransactionObjectID);
        SET P_Result = LAST_INSERT_ID();
    ELSE
        SET P_Result = P_Id;
    END IF;
    UPDATE CreditCardResponse SET BatchId = P_BatchId, txnID = P_txnID, TransactionObjectID = P_TransactionObjectID,
        responseCode = P_responseCode, responseText = P_responseText, statusCode = P_statusCode,
        statusDescription = P_statusDescription, successful = P_successful, settlementDate = P_settlementDate,
        messageID = P_messageID, messageTimestamp = P_messageTimestamp, CRNNumber = P_CRNNumber, PAN = P_PAN,
        TransactionDate = P_TransactionDate, TransactionAmount = P_TransactionAmount,
        RefCreditCardTransactionObject = P_RefCreditCardTransactionObject,
        RefCreditCardTransactionStatus = P_RefCreditCardTransactionStatus,
        RefCreditCardTransactionType = P_RefCreditCardTransactionType, RefUser = P_RefUser,
        RefCreditCard = P_RefCreditCard, OrderId = P_OrderId, RefPaymentType = P_RefPaymentType
    WHERE Id = P_Result;
END //

-- Cancels the booking with that number of the client whose account number is P_ClientCode: the
-- cancelled status, the cancel number "C" and the booking number, and who cancelled it.
CREATE PROCEDURE GSBookingCancel_U(IN P_BookingNumber VARCHAR(16), IN P_ClientCode VARCHAR(50), IN P_Name VARCHAR(200),
    IN P_Phone VARCHAR(50), IN P_Email VARCHAR(200), IN P_RefUser BIGINT, OUT P_ResultCancelNumber VARCHAR(20))
BEGIN
    DECLARE v_Id BIGINT;
    SELECT b.Id INTO v_Id FROM Booking b JOIN Client c ON c.Id = b.RefClient
    WHERE b.BookingNumber = P_BookingNumber AND c.ExternalAccountNo = P_ClientCode;
    IF v_Id IS NULL THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No booking with that number for this client';
    END IF;
    SET P_ResultCancelNumber = CONCAT('C', P_BookingNumber);
    UPDATE Booking SET RefBookingStatus = (SELECT Id FROM BookingStatus WHERE Description = 'Cancelled'),
        CancelNumber = P_ResultCancelNumber, CancelledBy = P_Name, CancelledByPhone = P_Phone,
        CancelledByEmail = P_Email, RefUserCancelled = P_RefUser, CancelledOn = NOW()
    WHERE Id = v_Id;
END //

DELIMITER ;
