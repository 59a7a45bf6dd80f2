-- The procedures that MeasurementControl calls on connecting (src/DbConnector.cs), for SQL
-- Server; run it in the database that MeasurementControl.xml names:
--   sqlcmd -S localhost -d test -E -i MeasurementControl.sql

-- 0 accepts the program's version; this program's assembly version is 0.0.0.0.
CREATE PROCEDURE dbo.MeasurementControl_VerifyAppVersion
  @Major int, @Minor int, @BuildNumber int, @Revision int
AS
  IF @Major = 0 AND @Minor = 0 AND @BuildNumber = 0 AND @Revision = 0 RETURN 0
  RETURN 1
GO

-- The user's name and whether the login is in the sysadmin server role, as the server knows them.
CREATE PROCEDURE dbo.MeasurementControl_AcceptConnection
  @UserName nvarchar(100) OUTPUT, @IsUserInSysadminRole bit OUTPUT
AS
  SET @UserName = SUSER_SNAME()
  SET @IsUserInSysadminRole = IS_SRVROLEMEMBER('sysadmin')
  RETURN 0
GO
