-- SQL Server 目錄的替身：以 PostgreSQL 的目錄做成 sysobjects 與 INFORMATION_SCHEMA（名稱大寫、SQL Server 的型別與預設值寫法）
CREATE SCHEMA IF NOT EXISTS mssql;
CREATE OR REPLACE VIEW mssql.sysobjects AS
SELECT upper(c.relname) AS name, CASE c.relkind WHEN 'r' THEN 'U' ELSE 'V' END AS xtype, 0 AS category, c.oid
FROM pg_class c WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v')
UNION ALL
SELECT upper(p.proname), 'P', 0, p.oid FROM pg_proc p WHERE p.pronamespace = 'public'::regnamespace AND p.prokind = 'p';
CREATE OR REPLACE VIEW mssql.tables AS
SELECT current_database()::text AS table_catalog, name AS table_name, CASE xtype WHEN 'U' THEN 'BASE TABLE' ELSE 'VIEW' END AS table_type
FROM mssql.sysobjects WHERE xtype IN ('U', 'V');
CREATE OR REPLACE VIEW mssql.views AS
SELECT current_database()::text AS table_catalog, name AS table_name, 'CREATE VIEW ' || name || ' AS' || chr(10) || pg_get_viewdef(oid) AS view_definition
FROM mssql.sysobjects WHERE xtype = 'V';
CREATE OR REPLACE VIEW mssql.routines AS
SELECT current_database()::text AS routine_catalog, name AS specific_name, name AS routine_name, 'CREATE PROCEDURE ' || name || ' AS' || p.prosrc AS routine_definition
FROM mssql.sysobjects JOIN pg_proc p USING (oid) WHERE xtype = 'P';
CREATE OR REPLACE VIEW mssql.columns AS
SELECT current_database()::text AS table_catalog, upper(c.table_name) AS table_name, upper(c.column_name) AS column_name,
CASE c.data_type WHEN 'character varying' THEN 'varchar' WHEN 'character' THEN 'char' WHEN 'integer' THEN 'int' WHEN 'boolean' THEN 'bit'
WHEN 'numeric' THEN 'decimal' WHEN 'timestamp without time zone' THEN 'datetime' ELSE c.data_type END AS data_type,
c.character_maximum_length::int AS character_maximum_length, c.collation_name::text AS collation_name, c.is_nullable::text AS is_nullable,
CASE WHEN d ~ '^-?[0-9.]+$' THEN '((' || d || '))' ELSE '(' || d || ')' END AS column_default
FROM information_schema.columns c, LATERAL (SELECT regexp_replace(c.column_default, '::[a-z ]+', '', 'g') AS d) x
WHERE c.table_schema = 'public' ORDER BY c.table_name, c.ordinal_position;
CREATE OR REPLACE VIEW mssql.key_column_usage AS
SELECT upper(k.constraint_name) AS constraint_name, upper(k.table_name) AS table_name, upper(k.column_name) AS column_name
FROM information_schema.key_column_usage k WHERE k.table_schema = 'public' ORDER BY k.table_name, k.constraint_name, k.ordinal_position;
