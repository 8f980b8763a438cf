-- Stand-in for SQL Server's built-in functions that the project's SQL calls, so that the given SQL
-- runs unchanged on PostgreSQL. Loaded before db/schema.sql.
create or replace function isnull(anycompatible, anycompatible) returns anycompatible
  as 'select coalesce($1, $2)' language sql immutable;
