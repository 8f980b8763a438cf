-- Stand-in for SQL Server's built-in functions that the project's SQL calls, so that the given SQL
-- runs unchanged on PostgreSQL. Loaded before db/schema.sql.
create or replace function isnull(anycompatible, anycompatible) returns anycompatible
  as 'select coalesce($1, $2)' language sql immutable;
create or replace function len(text) returns integer
  as 'select length(rtrim($1))' language sql immutable;
create or replace function charindex(text, text) returns integer
  as 'select position($1 in $2)' language sql immutable;
-- convert(char, x): TSql.Rewrite turns it into convert_char(x)
create or replace function convert_char(anyelement) returns bpchar
  as 'select $1::text::bpchar' language sql immutable;
