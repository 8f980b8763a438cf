-- Stand-in for SQL Server's built-in functions that the project's SQL calls, so that the given SQL
-- runs unchanged on PostgreSQL. Loaded before db/schema.sql.
create or replace function isnull(anycompatible, anycompatible) returns anycompatible
  as 'select coalesce($1, $2)' language sql immutable;
create or replace function getdate() returns timestamp
  as 'select localtimestamp::timestamp(3)' language sql stable;
-- DATEADD / DATEDIFF with the unit as the command runner quotes it (year, month, day)
create or replace function dateadd(text, integer, timestamp) returns timestamp
  as $$select $3 + case lower($1) when 'year' then make_interval(years => $2)
    when 'month' then make_interval(months => $2) else make_interval(days => $2) end$$ language sql immutable;
create or replace function datediff(text, timestamp, timestamp) returns integer
  as $$select case lower($1) when 'year' then (extract(year from $3) - extract(year from $2))::integer
    when 'month' then ((extract(year from $3) - extract(year from $2)) * 12 + extract(month from $3) - extract(month from $2))::integer
    else ($3::date - $2::date) end$$ language sql immutable;
create or replace function len(text) returns integer
  as 'select length(rtrim($1))' language sql immutable;
create or replace function charindex(text, text) returns integer
  as 'select position($1 in $2)' language sql immutable;
-- convert(char, x): TSql.Rewrite turns it into convert_char(x)
create or replace function convert_char(anyelement) returns bpchar
  as 'select $1::text::bpchar' language sql immutable;
-- convert(float, x): TSql.Rewrite turns it into convert_float(x); text that is no number gives null
create or replace function convert_float(text) returns float8
  as $$select case when $1 ~ '^\s*[-+]?([0-9]+\.?[0-9]*|\.[0-9]+)\s*$' then $1::float8 end$$ language sql immutable;
