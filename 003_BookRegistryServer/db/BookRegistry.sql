-- BookRegistry.Server's database on the MariaDB stand-in of SQL Server (loaded by
-- stubs/SqlClient/start-mariadb.sh; it can run again: the seed rows keep their fixed IDs and the
-- rows added since stay).
--
-- Conventions of the server's procedure classes (015 DB/*_SP.cs, CommonHelpers.3 HSP/SP):
-- - every procedure declares OUT Status CHAR(36), OUT Message and OUT RETURN_VALUE INT;
-- - success: RETURN_VALUE 0, Status the empty GUID; failure: RETURN_VALUE 1, Status tells which
--   (the GUIDs of SPCommonStatuses, SelectBooks_SP, UpdateBook_SP, RemoveBook_SP), Message the text;
-- - GUIDs are CHAR(36), flags TINYINT(1); the columns of a result set bear the names of the item
--   properties they fill.

CREATE DATABASE IF NOT EXISTS BookRegistry CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE BookRegistry;

-- ------------------------------------------------------------------ tables

CREATE TABLE IF NOT EXISTS BKRG_Author (
	ID CHAR(36) NOT NULL PRIMARY KEY,
	Name VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS BKRG_Category (
	ID CHAR(36) NOT NULL PRIMARY KEY,
	Name VARCHAR(50) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS BKRG_Genre (
	ID CHAR(36) NOT NULL PRIMARY KEY,
	Name VARCHAR(50) NOT NULL UNIQUE,
	CategoryId CHAR(36) NOT NULL REFERENCES BKRG_Category (ID)
);

CREATE TABLE IF NOT EXISTS BKRG_Publisher (
	ID CHAR(36) NOT NULL PRIMARY KEY,
	Name VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS BKRG_Series (
	ID CHAR(36) NOT NULL PRIMARY KEY,
	Name VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS BKRG_Book (
	ID CHAR(36) NOT NULL PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	ISBN VARCHAR(30) NOT NULL,
	ReleaseYear INT NULL,
	Description VARCHAR(1000) NULL,
	AuthorId CHAR(36) NOT NULL REFERENCES BKRG_Author (ID),
	PublisherId CHAR(36) NOT NULL REFERENCES BKRG_Publisher (ID),
	SeriesId CHAR(36) NOT NULL REFERENCES BKRG_Series (ID),
	CategoryId CHAR(36) NOT NULL REFERENCES BKRG_Category (ID),
	GenreId CHAR(36) NOT NULL REFERENCES BKRG_Genre (ID),
	IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

-- Users of the service. PasswordData: the password's UTF-16 code units (high byte first), each byte
-- XOR-ed with the byte at the same place of ServiceConfig:UserPasswordMask (PasswordMasking). An
-- administrator ("$" login name) has no password data: it logs in as the database login of its name.
CREATE TABLE IF NOT EXISTS BKRG_ServiceUser (
	LoginName VARCHAR(20) NOT NULL PRIMARY KEY,
	CreationDate DATETIME NOT NULL,
	Initials VARCHAR(15) NOT NULL,
	FirstName VARCHAR(50) NULL,
	SecondName VARCHAR(50) NULL,
	LastName VARCHAR(50) NOT NULL,
	IsAdministrator TINYINT(1) NOT NULL DEFAULT 0,
	IsActiveUser TINYINT(1) NOT NULL DEFAULT 1,
	PasswordData VARBINARY(60) NULL
);

-- The weather summary of a temperature range (from MinTemperatureC up to the next range).
CREATE TABLE IF NOT EXISTS BKRG_WeatherSummary (
	MinTemperatureC INT NOT NULL PRIMARY KEY,
	Summary VARCHAR(30) NOT NULL
);

-- ------------------------------------------------------------------ seed rows

INSERT IGNORE INTO BKRG_Author (ID, Name) VALUES
	('a1000000-0000-4000-8000-000000000001', 'Jules Verne'),
	('a1000000-0000-4000-8000-000000000002', 'Arthur Conan Doyle'),
	('a1000000-0000-4000-8000-000000000003', 'Leo Tolstoy');

INSERT IGNORE INTO BKRG_Category (ID, Name) VALUES
	('c1000000-0000-4000-8000-000000000001', 'Fiction'),
	('c1000000-0000-4000-8000-000000000002', 'Non-fiction');

INSERT IGNORE INTO BKRG_Genre (ID, Name, CategoryId) VALUES
	('e1000000-0000-4000-8000-000000000001', 'Adventure', 'c1000000-0000-4000-8000-000000000001'),
	('e1000000-0000-4000-8000-000000000002', 'Detective', 'c1000000-0000-4000-8000-000000000001'),
	('e1000000-0000-4000-8000-000000000003', 'Novel', 'c1000000-0000-4000-8000-000000000001'),
	('e1000000-0000-4000-8000-000000000004', 'Travel writing', 'c1000000-0000-4000-8000-000000000002');

INSERT IGNORE INTO BKRG_Publisher (ID, Name) VALUES
	('b1000000-0000-4000-8000-000000000001', 'Hetzel'),
	('b1000000-0000-4000-8000-000000000002', 'Ward Lock'),
	('b1000000-0000-4000-8000-000000000003', 'The Russian Messenger');

INSERT IGNORE INTO BKRG_Series (ID, Name) VALUES
	('d1000000-0000-4000-8000-000000000001', 'Voyages extraordinaires'),
	('d1000000-0000-4000-8000-000000000002', 'Sherlock Holmes'),
	('d1000000-0000-4000-8000-000000000003', 'Standalone');

INSERT IGNORE INTO BKRG_Book (ID, Name, ISBN, ReleaseYear, Description, AuthorId, PublisherId, SeriesId, CategoryId, GenreId) VALUES
	('f1000000-0000-4000-8000-000000000001', 'Around the World in Eighty Days', '978-0-19-955169-0', 1872,
	 'Phileas Fogg wagers that he can travel around the world in eighty days.',
	 'a1000000-0000-4000-8000-000000000001', 'b1000000-0000-4000-8000-000000000001', 'd1000000-0000-4000-8000-000000000001',
	 'c1000000-0000-4000-8000-000000000001', 'e1000000-0000-4000-8000-000000000001'),
	('f1000000-0000-4000-8000-000000000002', 'A Study in Scarlet', '978-0-14-043908-4', 1887,
	 'The first appearance of Sherlock Holmes and Dr Watson.',
	 'a1000000-0000-4000-8000-000000000002', 'b1000000-0000-4000-8000-000000000002', 'd1000000-0000-4000-8000-000000000002',
	 'c1000000-0000-4000-8000-000000000001', 'e1000000-0000-4000-8000-000000000002');

-- The known users that the client's authorization page offers: user1 / 12345 and user2 / 67890
-- (passwords masked with the mask of appsettings.json); $pushkin and $lermont are administrators:
-- the database logins below.
INSERT IGNORE INTO BKRG_ServiceUser (LoginName, CreationDate, Initials, FirstName, SecondName, LastName, IsAdministrator, IsActiveUser, PasswordData) VALUES
	('user1', '2021-01-18 10:00:00', 'U.F.', 'User', NULL, 'First', 0, 1, 0xC5F615F90133BA451277),
	('user2', '2021-01-18 10:00:00', 'U.S.', 'User', NULL, 'Second', 0, 1, 0xC5F115FC0138BA481272),
	('$pushkin', '2021-01-18 10:00:00', 'A.P.', 'Alexander', NULL, 'Pushkin', 1, 1, NULL),
	('$lermont', '2021-01-18 10:00:00', 'M.L.', 'Mikhail', NULL, 'Lermontov', 1, 1, NULL);

INSERT IGNORE INTO BKRG_WeatherSummary (MinTemperatureC, Summary) VALUES
	(-100, 'Freezing'), (-10, 'Bracing'), (0, 'Chilly'), (5, 'Cool'), (10, 'Mild'),
	(15, 'Warm'), (20, 'Balmy'), (25, 'Hot'), (30, 'Sweltering'), (40, 'Scorching');

-- The administrators' database logins (UserAuthorization opens a connection as each).
CREATE OR REPLACE USER '$pushkin'@'%' IDENTIFIED BY 'qwerty';
GRANT SELECT, EXECUTE ON BookRegistry.* TO '$pushkin'@'%';
CREATE OR REPLACE USER '$lermont'@'%' IDENTIFIED BY 'asdfgh';
GRANT SELECT, EXECUTE ON BookRegistry.* TO '$lermont'@'%';

-- ------------------------------------------------------------------ procedures

DELIMITER //

CREATE OR REPLACE PROCEDURE `BKRG::GetServiceUser` (
	IN LoginName VARCHAR(100),
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
BEGIN
	-- The user of the login name (no row: there is none).
	SELECT u.LoginName, u.CreationDate AS RegistrationUtc, u.Initials, u.FirstName, u.SecondName, u.LastName,
	       u.IsAdministrator, u.IsActiveUser, u.PasswordData
	FROM BKRG_ServiceUser u
	WHERE u.LoginName = LoginName;

	SET Status = '00000000-0000-0000-0000-000000000000', Message = 'Service user lookup has completed.', RETURN_VALUE = 0;
END //

CREATE OR REPLACE PROCEDURE `BKRG::GetBookSelectionCollections` (
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
BEGIN
	-- Five result sets, in the order of GetBookSelectionCollections_SP: authors, categories, genres,
	-- publishers, series.
	SELECT ID, Name FROM BKRG_Author ORDER BY Name;
	SELECT ID, Name FROM BKRG_Category ORDER BY Name;
	SELECT ID, Name, CategoryId FROM BKRG_Genre ORDER BY Name;
	SELECT ID, Name FROM BKRG_Publisher ORDER BY Name;
	SELECT s.ID, s.Name, (SELECT COUNT(*) FROM BKRG_Book b WHERE b.SeriesId = s.ID AND b.IsDeleted = 0) AS BookCount
	FROM BKRG_Series s ORDER BY s.Name;

	SET Status = '00000000-0000-0000-0000-000000000000', Message = 'Selection collections have been read.', RETURN_VALUE = 0;
END //

CREATE OR REPLACE PROCEDURE `BKRG::SelectBooks` (
	IN NamePart VARCHAR(100), IN ISBNPart VARCHAR(30),
	IN AuthorId CHAR(36), IN CategoryId CHAR(36), IN GenreId CHAR(36), IN PublisherId CHAR(36), IN SeriesId CHAR(36),
	IN ReleaseYear_From INT, IN ReleaseYear_To INT, IN SortingKey VARCHAR(100),
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
proc: BEGIN
	-- The books (not removed) that match every filter given; a name or ISBN part matches anywhere in
	-- the value. SortingKey: Name (also when empty), ISBN, ReleaseYear, AuthorName, CategoryName,
	-- GenreName, PublisherName or SeriesName.
	SET NamePart = NULLIF(TRIM(NamePart), ''), ISBNPart = NULLIF(TRIM(ISBNPart), ''),
	    SortingKey = IFNULL(NULLIF(TRIM(SortingKey), ''), 'Name');

	IF NamePart IS NULL AND ISBNPart IS NULL AND AuthorId IS NULL AND CategoryId IS NULL AND GenreId IS NULL
	   AND PublisherId IS NULL AND SeriesId IS NULL AND ReleaseYear_From IS NULL AND ReleaseYear_To IS NULL THEN
		SET Status = 'D78562A7-2930-46BC-BFA8-ECD8C4AF4EC7', Message = 'Nothing was specified to be searched.', RETURN_VALUE = 1;
		LEAVE proc;
	END IF;

	IF SortingKey NOT IN ('Name', 'ISBN', 'ReleaseYear', 'AuthorName', 'CategoryName', 'GenreName', 'PublisherName', 'SeriesName') THEN
		SET Status = '098AF11F-AD17-432B-B0B0-7578BD7A3A67', Message = CONCAT('Incorrect sorting key specified: "', SortingKey, '".'), RETURN_VALUE = 1;
		LEAVE proc;
	END IF;

	SELECT b.ID, b.Name, b.ISBN, b.ReleaseYear, b.Description,
	       b.AuthorId, a.Name AS AuthorName, b.PublisherId, p.Name AS PublisherName, b.SeriesId, s.Name AS SeriesName,
	       b.CategoryId, c.Name AS CategoryName, b.GenreId, g.Name AS GenreName
	FROM BKRG_Book b
	JOIN BKRG_Author a ON a.ID = b.AuthorId
	JOIN BKRG_Publisher p ON p.ID = b.PublisherId
	JOIN BKRG_Series s ON s.ID = b.SeriesId
	JOIN BKRG_Category c ON c.ID = b.CategoryId
	JOIN BKRG_Genre g ON g.ID = b.GenreId
	WHERE b.IsDeleted = 0
	  AND (NamePart IS NULL OR INSTR(b.Name, NamePart) > 0)
	  AND (ISBNPart IS NULL OR INSTR(b.ISBN, ISBNPart) > 0)
	  AND (AuthorId IS NULL OR b.AuthorId = AuthorId)
	  AND (CategoryId IS NULL OR b.CategoryId = CategoryId)
	  AND (GenreId IS NULL OR b.GenreId = GenreId)
	  AND (PublisherId IS NULL OR b.PublisherId = PublisherId)
	  AND (SeriesId IS NULL OR b.SeriesId = SeriesId)
	  AND (ReleaseYear_From IS NULL OR b.ReleaseYear >= ReleaseYear_From)
	  AND (ReleaseYear_To IS NULL OR b.ReleaseYear <= ReleaseYear_To)
	ORDER BY
		CASE WHEN SortingKey = 'ISBN' THEN b.ISBN END,
		CASE WHEN SortingKey = 'ReleaseYear' THEN b.ReleaseYear END,
		CASE WHEN SortingKey = 'AuthorName' THEN a.Name END,
		CASE WHEN SortingKey = 'CategoryName' THEN c.Name END,
		CASE WHEN SortingKey = 'GenreName' THEN g.Name END,
		CASE WHEN SortingKey = 'PublisherName' THEN p.Name END,
		CASE WHEN SortingKey = 'SeriesName' THEN s.Name END,
		b.Name, b.ISBN;

	SET Status = '00000000-0000-0000-0000-000000000000', Message = 'Books have been selected.', RETURN_VALUE = 0;
END //

-- Checks the data of a book to save; sets Status/Message/RETURN_VALUE 1 when it does not fit.
CREATE OR REPLACE PROCEDURE `BKRG::VerifyBookData` (
	IN ID CHAR(36), IN Name VARCHAR(100), IN ISBN VARCHAR(30),
	IN AuthorId CHAR(36), IN PublisherId CHAR(36), IN SeriesId CHAR(36), IN CategoryId CHAR(36), IN GenreId CHAR(36),
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
proc: BEGIN
	SET Status = NULL, Message = NULL, RETURN_VALUE = 0;

	IF IFNULL(TRIM(Name), '') = '' OR IFNULL(TRIM(ISBN), '') = '' THEN
		SET Status = '37FA9C55-49A8-419C-A3DD-0223752C4886', Message = 'Book name and ISBN must be specified.', RETURN_VALUE = 1;
		LEAVE proc;
	END IF;

	IF NOT EXISTS (SELECT 1 FROM BKRG_Author a WHERE a.ID = AuthorId)
	   OR NOT EXISTS (SELECT 1 FROM BKRG_Publisher p WHERE p.ID = PublisherId)
	   OR NOT EXISTS (SELECT 1 FROM BKRG_Series s WHERE s.ID = SeriesId)
	   OR NOT EXISTS (SELECT 1 FROM BKRG_Category c WHERE c.ID = CategoryId)
	   OR NOT EXISTS (SELECT 1 FROM BKRG_Genre g WHERE g.ID = GenreId AND g.CategoryId = CategoryId) THEN
		SET Status = '37FA9C55-49A8-419C-A3DD-0223752C4886',
		    Message = 'Author, publisher, series, category and genre (of that category) must be specified.', RETURN_VALUE = 1;
		LEAVE proc;
	END IF;

	IF EXISTS (SELECT 1 FROM BKRG_Book b WHERE b.IsDeleted = 0 AND b.ID <> ID AND b.Name = TRIM(Name) AND b.ISBN = TRIM(ISBN)) THEN
		SET Status = '20517756-e901-48de-91ab-38a9732c1591',
		    Message = CONCAT('Book with name "', TRIM(Name), '" and ISBN "', TRIM(ISBN), '" already exists.'), RETURN_VALUE = 1;
	END IF;
END //

CREATE OR REPLACE PROCEDURE `BKRG::AddBook` (
	IN ID CHAR(36), IN ISBN VARCHAR(30), IN ReleaseYear INT, OUT NewId CHAR(36),
	IN Name VARCHAR(100), IN Description VARCHAR(1000),
	IN AuthorId CHAR(36), IN PublisherId CHAR(36), IN SeriesId CHAR(36), IN CategoryId CHAR(36), IN GenreId CHAR(36),
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
proc: BEGIN
	-- Adds a book; ID: the empty GUID (or NULL) makes a new one. NewId: the book's ID.
	SET NewId = IF(ID IS NULL OR ID = '00000000-0000-0000-0000-000000000000', UUID(), ID);

	IF EXISTS (SELECT 1 FROM BKRG_Book b WHERE b.ID = NewId) THEN
		SET NewId = NULL, Status = '20517756-e901-48de-91ab-38a9732c1591',
		    Message = CONCAT('Book with ID "', ID, '" already exists.'), RETURN_VALUE = 1;
		LEAVE proc;
	END IF;

	CALL `BKRG::VerifyBookData`(NewId, Name, ISBN, AuthorId, PublisherId, SeriesId, CategoryId, GenreId, Status, Message, RETURN_VALUE);
	IF RETURN_VALUE <> 0 THEN
		SET NewId = NULL;
		LEAVE proc;
	END IF;

	INSERT INTO BKRG_Book (ID, Name, ISBN, ReleaseYear, Description, AuthorId, PublisherId, SeriesId, CategoryId, GenreId)
	VALUES (NewId, TRIM(Name), TRIM(ISBN), ReleaseYear, Description, AuthorId, PublisherId, SeriesId, CategoryId, GenreId);

	SET Status = '00000000-0000-0000-0000-000000000000', Message = 'The book has been added.', RETURN_VALUE = 0;
END //

CREATE OR REPLACE PROCEDURE `BKRG::UpdateBook` (
	IN ID CHAR(36), IN Name VARCHAR(100), IN ISBN VARCHAR(30), IN ReleaseYear INT, IN Description VARCHAR(1000),
	IN AuthorId CHAR(36), IN SeriesId CHAR(36), IN PublisherId CHAR(36), IN CategoryId CHAR(36), IN GenreId CHAR(36),
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
proc: BEGIN
	IF NOT EXISTS (SELECT 1 FROM BKRG_Book b WHERE b.ID = ID AND b.IsDeleted = 0) THEN
		SET Status = 'C0432A67-7ED8-4003-9EB5-28227791BC95', Message = CONCAT('Book not found: "', IFNULL(ID, ''), '".'), RETURN_VALUE = 1;
		LEAVE proc;
	END IF;

	CALL `BKRG::VerifyBookData`(ID, Name, ISBN, AuthorId, PublisherId, SeriesId, CategoryId, GenreId, Status, Message, RETURN_VALUE);
	IF RETURN_VALUE <> 0 THEN
		LEAVE proc;
	END IF;

	UPDATE BKRG_Book b
	SET b.Name = TRIM(Name), b.ISBN = TRIM(ISBN), b.ReleaseYear = ReleaseYear, b.Description = Description,
	    b.AuthorId = AuthorId, b.PublisherId = PublisherId, b.SeriesId = SeriesId, b.CategoryId = CategoryId, b.GenreId = GenreId
	WHERE b.ID = ID;

	SET Status = '00000000-0000-0000-0000-000000000000', Message = 'The book has been updated.', RETURN_VALUE = 0;
END //

CREATE OR REPLACE PROCEDURE `BKRG::RemoveBook` (
	IN ID CHAR(36),
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
proc: BEGIN
	-- Marks the book removed (IsDeleted).
	IF NOT EXISTS (SELECT 1 FROM BKRG_Book b WHERE b.ID = ID AND b.IsDeleted = 0) THEN
		SET Status = 'C0432A67-7ED8-4003-9EB5-28227791BC95', Message = CONCAT('Book not found: "', IFNULL(ID, ''), '".'), RETURN_VALUE = 1;
		LEAVE proc;
	END IF;

	UPDATE BKRG_Book b SET b.IsDeleted = 1 WHERE b.ID = ID;

	SET Status = '00000000-0000-0000-0000-000000000000', Message = 'The book has been removed.', RETURN_VALUE = 0;
END //

CREATE OR REPLACE PROCEDURE `BKRG::GetWeatherForecastSummaries` (
	IN Date_From DATETIME,
	OUT Status CHAR(36), OUT Message VARCHAR(1000), OUT RETURN_VALUE INT)
BEGIN
	-- A week from Date_From: the temperature of a day is derived from its date (the same day gives the
	-- same forecast), the summary from the temperature's range.
	SELECT f.Date, f.TemperatureC,
	       (SELECT w.Summary FROM BKRG_WeatherSummary w WHERE w.MinTemperatureC <= f.TemperatureC
	        ORDER BY w.MinTemperatureC DESC LIMIT 1) AS Summary
	FROM (
		WITH RECURSIVE d (n) AS (SELECT 0 UNION ALL SELECT n + 1 FROM d WHERE n < 6)
		SELECT DATE_ADD(DATE(Date_From), INTERVAL d.n DAY) AS Date,
		       CAST(CRC32(DATE_FORMAT(DATE_ADD(DATE(Date_From), INTERVAL d.n DAY), '%Y-%m-%d')) % 76 AS SIGNED) - 20 AS TemperatureC
		FROM d
	) f
	ORDER BY f.Date;

	SET Status = '00000000-0000-0000-0000-000000000000', Message = 'Weather forecast has been composed.', RETURN_VALUE = 0;
END //

DELIMITER ;
