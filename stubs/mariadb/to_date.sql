-- Stands in for the Oracle server: MariaDB in sql_mode=ORACLE runs the MQ data access SQL
-- as it is written, except for TO_DATE, which it lacks. This function gives it, handing on
-- to STR_TO_DATE for the format elements that SQL uses (YYYY MM DD HH24 MI SS).
-- Load it in sql_mode=ORACLE into the database that holds MQ.sql.
CREATE OR REPLACE FUNCTION TO_DATE(value VARCHAR2, format VARCHAR2) RETURN DATE DETERMINISTIC AS
BEGIN
  RETURN STR_TO_DATE(value, REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(format,
    'YYYY', '%Y'), 'MM', '%m'), 'DD', '%d'), 'HH24', '%H'), 'MI', '%i'), 'SS', '%s'));
END;
