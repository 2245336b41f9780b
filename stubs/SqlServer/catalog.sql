-- SQL Server 目錄的替身：以 PostgreSQL 的目錄做成 sysobjects 與 INFORMATION_SCHEMA（名稱大寫、SQL Server 的型別與預設值寫法）
DROP SCHEMA IF EXISTS mssql CASCADE;
CREATE SCHEMA mssql;
CREATE OR REPLACE VIEW mssql.sysobjects AS
SELECT upper(c.relname) AS name, CASE c.relkind WHEN 'r' THEN 'U' ELSE 'V' END AS xtype, 0 AS category, c.oid
FROM pg_class c WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v')
UNION ALL
SELECT upper(p.proname), 'P', 0, p.oid FROM pg_proc p WHERE p.pronamespace = 'public'::regnamespace AND p.prokind = 'p';
CREATE OR REPLACE FUNCTION mssql.object_id(AName text) RETURNS oid AS $$ SELECT oid FROM mssql.sysobjects WHERE name = upper(AName) $$ LANGUAGE sql;
CREATE OR REPLACE FUNCTION mssql.object_definition(AId oid) RETURNS text AS $$
SELECT CASE xtype WHEN 'V' THEN 'CREATE VIEW ' || name || ' AS' || chr(10) || pg_get_viewdef(AId) ELSE 'CREATE PROCEDURE ' || name || ' AS' || (SELECT prosrc FROM pg_proc WHERE oid = AId) END
FROM mssql.sysobjects WHERE oid = AId $$ LANGUAGE sql;
CREATE OR REPLACE VIEW mssql.tables AS
SELECT current_database()::text AS table_catalog, name AS table_name, CASE xtype WHEN 'U' THEN 'BASE TABLE' ELSE 'VIEW' END AS table_type
FROM mssql.sysobjects WHERE xtype IN ('U', 'V');
CREATE OR REPLACE VIEW mssql.views AS
SELECT current_database()::text AS table_catalog, name AS table_name, left(mssql.object_definition(oid), 4000) AS view_definition
FROM mssql.sysobjects WHERE xtype = 'V';
CREATE OR REPLACE VIEW mssql.routines AS
SELECT current_database()::text AS routine_catalog, name AS specific_name, name AS routine_name, left(mssql.object_definition(oid), 4000) AS routine_definition
FROM mssql.sysobjects WHERE xtype = 'P';
CREATE OR REPLACE VIEW mssql.columns AS
SELECT current_database()::text AS table_catalog, upper(c.table_name) AS table_name, upper(c.column_name) AS column_name,
CASE c.data_type WHEN 'character varying' THEN 'varchar' WHEN 'character' THEN 'char' WHEN 'integer' THEN 'int' WHEN 'boolean' THEN 'bit'
WHEN 'numeric' THEN 'decimal' WHEN 'text' THEN 'varchar' WHEN 'timestamp without time zone' THEN 'datetime' ELSE c.data_type END AS data_type,
coalesce(c.character_maximum_length, CASE WHEN c.data_type IN ('text', 'character varying') THEN -1 END)::int AS character_maximum_length,
c.collation_name::text AS collation_name, c.is_nullable::text AS is_nullable,
CASE WHEN d ~ '^-?[0-9.]+$' THEN '((' || d || '))' ELSE '(' || d || ')' END AS column_default, c.numeric_precision::int AS numeric_precision, c.numeric_scale::int AS numeric_scale
FROM information_schema.columns c, LATERAL (SELECT regexp_replace(c.column_default, '::[a-z ]+', '', 'g') AS d) x
WHERE c.table_schema = 'public' ORDER BY c.table_name, c.ordinal_position;
CREATE OR REPLACE VIEW mssql.key_column_usage AS
SELECT upper(k.constraint_name) AS constraint_name, upper(k.table_name) AS table_name, upper(k.column_name) AS column_name, k.ordinal_position::int AS ordinal_position
FROM information_schema.key_column_usage k WHERE k.table_schema = 'public';
CREATE OR REPLACE VIEW mssql.table_constraints AS
SELECT upper(constraint_name) AS constraint_name, constraint_type::text AS constraint_type FROM information_schema.table_constraints WHERE table_schema = 'public';
