-- The tests' reference data, loaded after db/schema.sql into an empty database.

INSERT INTO Parameters (Name, Value) VALUES
    ('BOOKING.DISTANCEAPIURL', 'http://127.0.0.1:8080/distance'),
    ('BOOKING.TollAPI', 'http://127.0.0.1:8080/toll'),
    ('BOOKING.APIKEY', 'toll-key'),
    ('CCAPI.APIWARNINGCODES', '00~08');
INSERT INTO `User` (Id, Login) VALUES (1, 'lanneria-api');

INSERT INTO VehicleType (Id, Description, TollVehicleType, SeatCapacity) VALUES
    (1, 'Sedan', 'car', 4), (2, 'SUV', NULL, 6), (3, 'Van', NULL, 10);
INSERT INTO Country (Id, Description) VALUES (1, 'Australia');
INSERT INTO State (Id, Code, Description, RefCountry) VALUES (1, 'VIC', 'Victoria', 1), (2, 'NSW', 'New South Wales', 1);
INSERT INTO Suburb (Id, Description, PostCode, RefState, Latitude, Longitude) VALUES
    (1, 'Melbourne', '3000', 1, -37.8136, 144.9631),
    (2, 'Tullamarine', '3043', 1, -37.6690, 144.8410),
    (3, 'Richmond', '3121', 1, -37.8230, 144.9980),
    (4, 'Richmond', '2753', 2, -33.6000, 150.7500),
    (5, 'Docklands', '3008', 1, -37.8170, 144.9460);
INSERT INTO Port (Id, Code, Description, PostCode, State, RefCountry) VALUES (1, 'MEL', 'Melbourne', '3045', 'VIC', 1);
INSERT INTO Facility (Id, Description, RefSuburb, RefPort, Latitude, Longitude) VALUES
    (1, 'Melbourne Airport T1', 2, 1, -37.6700, 144.8500),
    (2, 'Melbourne Airport T2', 2, 1, -37.6690, 144.8490),
    (3, 'Melbourne Airport T3', 2, 1, -37.6680, 144.8480),
    (4, 'Melbourne Airport T4', 2, 1, -37.6670, 144.8470),
    (5, 'Southern Cross Station', 5, 1, -37.8183, 144.9526);
INSERT INTO Flight (FlightNo, RefPort, RefFacility) VALUES ('QF400', 1, 1);
INSERT INTO FacilityParking (RefFacility, RefVehicleType, ParkingValue, AirportPickupFee) VALUES
    (1, 1, 10, 5), (1, 2, 12, 6);
INSERT INTO Rate (RefPort, RefVehicleType, BaseRate, PerKmRate, StopRate, Levy, PriceCalculationMethod) VALUES
    (1, 1, 50, 2, 10, 2, 'Distance'), (1, 2, 70, 3, 15, 3, 'Distance'), (1, 3, 90, 4, 20, 4, 'Distance');
-- Mapping types: 1 vehicle type, 2 suburb, 3 location, 4 port. Van maps to nothing.
INSERT INTO Mapping (RefMappingType, ExternalRef, InternalRef) VALUES
    (1, 'SEDAN', 1), (1, 'SUV', 2),
    (2, 'MELB CBD', 1),
    (3, 'MEL-DOM-VA', 3), (3, 'MEL-DOM', 4), (3, 'MEL-INT', 2),
    (4, '1', 1);
INSERT INTO Supplier (RefPort, VehicleTypeDelimitedIDs) VALUES (1, '~1~2~'), (1, '~12~14~');
INSERT INTO Sundry (Id, Description) VALUES (5, 'Toll'), (10, 'Parking');
INSERT INTO CreditCardType (Id, Code, Description) VALUES (1, 1, 'Visa'), (2, 2, 'MasterCard');
INSERT INTO BrandPort (RefBrand, RefPort, APIKey, MerchantAccount, Certificate, MerchantId, MerchantCode) VALUES
    (1, 1, 'api-key', 'merchant-account', 'certificate', 'merchant-id', 'merchant-code');
INSERT INTO Client (Id, ExternalAccountNo, IsControlledAccount, CurrencyCode, RefBrand, RefPort) VALUES
    (1, 'ACME', 0, 'AUD', 1, 1), (2, 'CTRL', 1, 'AUD', 1, 1), (3, 'RELAX', 0, 'AUD', 1, 1);
INSERT INTO ClientSundry (RefClient, RefSundry, AllowedSundry) VALUES (1, 5, 1), (2, 5, 1);
