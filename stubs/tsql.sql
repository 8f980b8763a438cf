-- Stand-in for SQL Server's built-in functions that the project's SQL calls, so that the given SQL
-- runs unchanged on PostgreSQL. Loaded before db/schema.sql.
create or replace function isnull(anycompatible, anycompatible) returns anycompatible
  as 'select coalesce($1, $2)' language sql immutable;
create or replace function len(text) returns integer
  as 'select length(rtrim($1))' language sql immutable;
create or replace function charindex(text, text) returns integer
  as 'select position($1 in $2)' language sql immutable;
