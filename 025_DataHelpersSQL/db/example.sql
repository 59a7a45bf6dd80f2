-- DataHelpers.SQL example (examples/DataHelpers.SQL.Example): a small book shelf and the procedure the
-- example runs through HSP. Loaded by stubs/SqlClient/start-mariadb.sh; re-runnable.
CREATE DATABASE IF NOT EXISTS DataHelpersExample CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE DataHelpersExample;

CREATE TABLE IF NOT EXISTS Author (
  Id INT NOT NULL PRIMARY KEY,
  Name VARCHAR(100) NOT NULL,
  Born INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Book (
  Id INT NOT NULL PRIMARY KEY,
  AuthorId INT NOT NULL,
  Title VARCHAR(200) NOT NULL,
  Published INT NOT NULL
);

INSERT IGNORE INTO Author (Id, Name, Born) VALUES
  (1, 'Leo Tolstoy', 1828),
  (2, 'Anton Chekhov', 1860);

INSERT IGNORE INTO Book (Id, AuthorId, Title, Published) VALUES
  (1, 1, 'War and Peace', 1869),
  (2, 1, 'Anna Karenina', 1878),
  (3, 1, 'Resurrection', 1899),
  (4, 2, 'The Seagull', 1896),
  (5, 2, 'The Cherry Orchard', 1904);

-- Two result sets (the author, then the author's books in order of publication), the number of
-- books as an output parameter, and the status, message and return value HSP reads:
-- 0 and an empty status when the author is found, 1 and the "not found" status otherwise.
DELIMITER //
CREATE OR REPLACE PROCEDURE BooksOfAuthor(
  IN authorName VARCHAR(100),
  OUT bookCount INT,
  OUT status CHAR(36),
  OUT message VARCHAR(255),
  OUT RETURN_VALUE INT)
BEGIN
  DECLARE foundId INT DEFAULT NULL;
  SELECT Id INTO foundId FROM Author WHERE Name = authorName;
  SELECT Id, Name, Born FROM Author WHERE Id = foundId;
  SELECT Title, Published FROM Book WHERE AuthorId = foundId ORDER BY Published, Id;
  SELECT COUNT(*) INTO bookCount FROM Book WHERE AuthorId = foundId;
  IF foundId IS NULL THEN
    SET status = 'a0d1b2c3-0000-4000-8000-000000000001';
    SET message = CONCAT('No author named ', authorName, '.');
    SET RETURN_VALUE = 1;
  ELSE
    SET status = '00000000-0000-0000-0000-000000000000';
    SET message = CONCAT(bookCount, ' books found.');
    SET RETURN_VALUE = 0;
  END IF;
END//
DELIMITER ;
