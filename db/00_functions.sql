-- Functions of SQL Server that the project's SQL calls, for the PostgreSQL database behind the
-- SQL Server stand-in (stubs/SqlServerStandIn). The stand-in rewrites isnull, convert, top, exec,
-- @@identity and the rest itself; these two are called as they are written.

-- getdate(): the time of the statement (not frozen at the start of the transaction, as in SQL Server)
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql VOLATILE
AS $$SELECT statement_timestamp()::timestamp(3)$$;

-- newid(): a new uniqueidentifier as text (used in ORDER BY newid())
CREATE OR REPLACE FUNCTION newid() RETURNS varchar LANGUAGE sql VOLATILE
AS $$SELECT gen_random_uuid()::varchar$$;

-- sqlbit: SQL Server's bit. Stored as 0/1 (so the SQL's flag tests and assignments work as written);
-- the stand-in hands a column of this type back as a boolean, as SqlClient does.
CREATE DOMAIN sqlbit AS smallint;
