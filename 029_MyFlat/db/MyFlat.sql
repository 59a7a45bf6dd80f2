-- MyFlat (029_MyFlat): the personal-account database for MariaDB, in place of the SQL Server one the
-- program was written for. Loaded by stubs/SqlClient/start-mariadb.sh; re-runnable. The program logs
-- in with Integrated Security (the OS user over the socket) to the database ServiceConfig names.
--
-- Each procedure declares the parameters the program passes (013_MyFlat/src/DB/*.SP.cs), then the
-- Status (CHAR(36) GUID) and Message output parameters and the OUT RETURN_VALUE that HSP reads:
-- 0 and no status on success; otherwise a non-zero value, a status GUID of Authorization_SP and
-- a message for the user.
CREATE DATABASE IF NOT EXISTS MyFlat CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE MyFlat;

CREATE TABLE IF NOT EXISTS District (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  Name VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS TechSubdivision (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  OrgName VARCHAR(100) NOT NULL
);

-- AccessCode NULL: the tenant's access has not been opened yet.
CREATE TABLE IF NOT EXISTS Account (
  AccountId CHAR(36) NOT NULL PRIMARY KEY,
  AccountCode BIGINT NOT NULL UNIQUE,
  AccessCode VARCHAR(15) NULL,
  RegistrationDate DATETIME NOT NULL,
  NewRegistrationRequired TINYINT(1) NOT NULL DEFAULT 0,
  ServiceNotAvailable TINYINT(1) NOT NULL DEFAULT 0,
  Initials VARCHAR(100) NOT NULL,
  Address VARCHAR(200) NOT NULL,
  PersonCount INT NOT NULL,
  TotalSquare DECIMAL(17,2) NOT NULL,
  LivingSquare DECIMAL(17,2) NOT NULL,
  DistrictID CHAR(36) NOT NULL,
  TechSubdivisionID CHAR(36) NOT NULL
);

CREATE TABLE IF NOT EXISTS Service (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  Name VARCHAR(50) NOT NULL,
  TinyName VARCHAR(15) NOT NULL,
  `NO` INT NOT NULL,
  IsDevicePermissible TINYINT(1) NOT NULL
);

-- Financial terms (billing periods); the current one is marked.
CREATE TABLE IF NOT EXISTS FinTerm (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  `NO` INT NOT NULL,
  Name VARCHAR(50) NOT NULL,
  `Year` INT NOT NULL,
  MonthNO INT NOT NULL,
  IsCurrent TINYINT(1) NOT NULL DEFAULT 0
);

INSERT IGNORE INTO District (ID, Name) VALUES
  ('d1a7c3e0-5b2f-4c11-9a01-000000000001', 'Central');

INSERT IGNORE INTO TechSubdivision (ID, OrgName) VALUES
  ('e2b8d4f1-6c3a-4d22-8b02-000000000001', 'Housing Maintenance Office No. 3');

-- 1234567890/1234: an open account; 1000000001: access not opened; 1000000002/1111: a new
-- registration is required; 1000000003/2222: the service refuses (a test of that error).
INSERT IGNORE INTO Account (AccountId, AccountCode, AccessCode, RegistrationDate, NewRegistrationRequired, ServiceNotAvailable,
  Initials, Address, PersonCount, TotalSquare, LivingSquare, DistrictID, TechSubdivisionID) VALUES
  ('a0000000-0000-4000-8000-000000000001', 1234567890, '1234', '2019-03-14 10:00:00', 0, 0,
   'Ivanov I. I.', '12 Lenina St., apt. 34', 3, 54.30, 38.10, 'd1a7c3e0-5b2f-4c11-9a01-000000000001', 'e2b8d4f1-6c3a-4d22-8b02-000000000001'),
  ('a0000000-0000-4000-8000-000000000002', 1000000001, NULL, '2020-01-20 09:30:00', 0, 0,
   'Petrov P. P.', '5 Mira Ave., apt. 7', 2, 41.00, 27.50, 'd1a7c3e0-5b2f-4c11-9a01-000000000001', 'e2b8d4f1-6c3a-4d22-8b02-000000000001'),
  ('a0000000-0000-4000-8000-000000000003', 1000000002, '1111', '2018-06-01 12:00:00', 1, 0,
   'Sidorova A. V.', '8 Sadovaya St., apt. 2', 1, 33.20, 18.00, 'd1a7c3e0-5b2f-4c11-9a01-000000000001', 'e2b8d4f1-6c3a-4d22-8b02-000000000001'),
  ('a0000000-0000-4000-8000-000000000004', 1000000003, '2222', '2020-11-11 15:45:00', 0, 1,
   'Kuznetsov K. K.', '3 Lesnaya St., apt. 90', 4, 72.80, 51.60, 'd1a7c3e0-5b2f-4c11-9a01-000000000001', 'e2b8d4f1-6c3a-4d22-8b02-000000000001');

INSERT IGNORE INTO Service (ID, Name, TinyName, `NO`, IsDevicePermissible) VALUES
  ('b0000000-0000-4000-8000-000000000001', 'Cold water', 'CW', 1, 1),
  ('b0000000-0000-4000-8000-000000000002', 'Hot water', 'HW', 2, 1),
  ('b0000000-0000-4000-8000-000000000003', 'Heating', 'Heat', 3, 0),
  ('b0000000-0000-4000-8000-000000000004', 'Electricity', 'El', 4, 1),
  ('b0000000-0000-4000-8000-000000000005', 'Maintenance', 'Maint', 5, 0);

INSERT IGNORE INTO FinTerm (ID, `NO`, Name, `Year`, MonthNO, IsCurrent) VALUES
  ('c0000000-0000-4000-8000-000000000001', 24, 'December 2020', 2020, 12, 0),
  ('c0000000-0000-4000-8000-000000000002', 25, 'January 2021', 2021, 1, 1);

DELIMITER //

-- Authorization of a tenant by account code and access code: on success the account's
-- authorization row, then its properties (two result sets). The access code parameter is wider
-- than the column, so a longer code is refused as not matching rather than failing.
CREATE OR REPLACE PROCEDURE `ЛК::Авторизация`(
  IN AccountCode BIGINT,
  IN AccessCode VARCHAR(255),
  OUT Status CHAR(36),
  OUT Message VARCHAR(1000),
  OUT RETURN_VALUE INT)
BEGIN
  DECLARE foundId CHAR(36) DEFAULT NULL;
  DECLARE storedCode VARCHAR(15) DEFAULT NULL;
  DECLARE newRegistration TINYINT(1) DEFAULT 0;
  DECLARE notAvailable TINYINT(1) DEFAULT 0;
  SET Status = NULL, Message = NULL, RETURN_VALUE = 1;
  SELECT a.AccountId, a.AccessCode, a.NewRegistrationRequired, a.ServiceNotAvailable
    INTO foundId, storedCode, newRegistration, notAvailable
    FROM Account a WHERE a.AccountCode = AccountCode;
  IF foundId IS NULL THEN
    SET Status = '00090831-a580-43ad-9aac-5bebf30d8c62', Message = 'Account not found.';
  ELSEIF notAvailable THEN
    SET Status = '00091e97-9563-4132-9f4e-ace9545b28fa', Message = 'The service is not available.';
  ELSEIF storedCode IS NULL THEN
    SET Status = '00092aab-c362-4168-8a31-0e5b89d38fb0', Message = 'Access to the account has not been opened.';
  ELSEIF NOT (storedCode = AccessCode COLLATE utf8mb4_bin) THEN
    SET Status = '0009045b-a529-4a79-9a78-8b3ba54ec217', Message = 'The account code and access code do not match.';
  ELSEIF newRegistration THEN
    SET Status = '00094abd-6859-4dd4-80bf-8e7856a8c4c4', Message = 'A new registration is required.';
  ELSE
    SELECT a.AccountId, a.AccountCode, a.RegistrationDate
      FROM Account a WHERE a.AccountId = foundId;
    SELECT a.Initials, a.Address, a.PersonCount, a.TotalSquare, a.LivingSquare,
           d.Name AS DistrictName, t.OrgName AS TechsubdivOrgName
      FROM Account a
      JOIN District d ON d.ID = a.DistrictID
      JOIN TechSubdivision t ON t.ID = a.TechSubdivisionID
      WHERE a.AccountId = foundId;
    SET RETURN_VALUE = 0;
  END IF;
END//

-- The services, in order of their numbers; only those that may have a meter when asked.
CREATE OR REPLACE PROCEDURE `ЛК::Получение списка услуг`(
  IN DeviceAdmissibleOnly TINYINT(1),
  OUT Status CHAR(36),
  OUT Message VARCHAR(1000),
  OUT RETURN_VALUE INT)
BEGIN
  SELECT s.ID, s.Name, s.TinyName, s.`NO`, s.IsDevicePermissible
    FROM Service s
    WHERE NOT DeviceAdmissibleOnly OR s.IsDevicePermissible
    ORDER BY s.`NO`;
  SET Status = NULL, Message = NULL, RETURN_VALUE = 0;
END//

-- The current financial term, as output parameters.
CREATE OR REPLACE PROCEDURE `ЛК::Информация по текущему ФП`(
  OUT ID CHAR(36),
  OUT `NO` INT,
  OUT Name VARCHAR(50),
  OUT `Year` INT,
  OUT MonthNO INT,
  OUT Status CHAR(36),
  OUT Message VARCHAR(1000),
  OUT RETURN_VALUE INT)
BEGIN
  SET ID = NULL, Status = NULL, Message = NULL;
  SELECT f.ID, f.`NO`, f.Name, f.`Year`, f.MonthNO INTO ID, `NO`, Name, `Year`, MonthNO
    FROM FinTerm f WHERE f.IsCurrent ORDER BY f.`Year` DESC, f.MonthNO DESC LIMIT 1;
  IF ID IS NULL THEN
    SET Message = 'The current financial term is not defined.', RETURN_VALUE = 1;
  ELSE
    SET RETURN_VALUE = 0;
  END IF;
END//

DELIMITER ;
