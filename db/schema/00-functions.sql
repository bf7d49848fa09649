-- T-SQL built-ins that the program's SQL calls, written as PostgreSQL functions and operators.
-- The replacement for OLE DB (stubs/OleDb) passes the given SQL through with only the changes
-- that can't be functions (see stubs/OleDb/TSqlTranslator.cs); everything here is plain SQL.

-- Result-column names in the case the schema files write them; filled by scripts/db.sh.
create table sys_identifier_case (lname text primary key, name text not null);

-- T-SQL tinyint: the replacement for OLE DB reads columns of this domain back as byte.
create domain tinyint as smallint check (value between 0 and 255);

create function getdate() returns timestamp language sql volatile as $$ select localtimestamp(3) $$;
create function newid() returns uuid language sql volatile as $$ select gen_random_uuid() $$;

-- len ignores trailing blanks, as in T-SQL.
create function len(s text) returns int language sql immutable as $$ select length(rtrim(s)) $$;
create function charindex(sub text, s text) returns int language sql immutable as $$ select strpos(s, sub) $$;
create function charindex(sub text, s text, start int) returns int language sql immutable as $$
  select case when strpos(substr(s, greatest(start, 1)), sub) = 0 then 0
              else strpos(substr(s, greatest(start, 1)), sub) + greatest(start, 1) - 1 end $$;
-- stuff deletes n characters from start and puts r there (null when start is outside s), as in T-SQL.
create function stuff(s text, start int, n int, r text) returns text language sql immutable as $$
  select case when start < 1 or start > length(s) then null else overlay(s placing coalesce(r, '') from start for greatest(n, 0)) end $$;

create function year(d timestamp) returns int language sql immutable as $$ select extract(year from d)::int $$;
create function month(d timestamp) returns int language sql immutable as $$ select extract(month from d)::int $$;
create function day(d timestamp) returns int language sql immutable as $$ select extract(day from d)::int $$;

-- Date parts as T-SQL names them (the translator passes the part as a string).
create function tsql_datepart_unit(part text) returns text language sql immutable as $$
  select case lower(part)
    when 'year' then 'year' when 'yy' then 'year' when 'yyyy' then 'year'
    when 'quarter' then 'quarter' when 'qq' then 'quarter' when 'q' then 'quarter'
    when 'month' then 'month' when 'mm' then 'month' when 'm' then 'month'
    when 'dayofyear' then 'day' when 'dy' then 'day' when 'y' then 'day'
    when 'day' then 'day' when 'dd' then 'day' when 'd' then 'day'
    when 'week' then 'week' when 'wk' then 'week' when 'ww' then 'week'
    when 'hour' then 'hour' when 'hh' then 'hour'
    when 'minute' then 'minute' when 'mi' then 'minute' when 'n' then 'minute'
    when 'second' then 'second' when 'ss' then 'second' when 's' then 'second'
    else null end $$;

-- datediff counts the boundaries crossed between the two dates, as T-SQL does.
create function datediff(part text, a timestamp, b timestamp) returns int language plpgsql immutable as $$
declare u text := tsql_datepart_unit(part);
begin
  if u is null then raise exception 'datediff: unknown date part %', part; end if;
  return case u
    when 'year' then extract(year from b) - extract(year from a)
    when 'quarter' then (extract(year from b) - extract(year from a)) * 4 + extract(quarter from b) - extract(quarter from a)
    when 'month' then (extract(year from b) - extract(year from a)) * 12 + extract(month from b) - extract(month from a)
    when 'day' then b::date - a::date
    when 'week' then (date_trunc('week', b + interval '1 day')::date - date_trunc('week', a + interval '1 day')::date) / 7
    when 'hour' then floor(extract(epoch from date_trunc('hour', b) - date_trunc('hour', a)) / 3600)
    when 'minute' then floor(extract(epoch from date_trunc('minute', b) - date_trunc('minute', a)) / 60)
    else floor(extract(epoch from date_trunc('second', b) - date_trunc('second', a))) end;
end $$;

create function dateadd(part text, n numeric, d timestamp) returns timestamp language plpgsql immutable as $$
declare u text := tsql_datepart_unit(part);
begin
  if u is null then raise exception 'dateadd: unknown date part %', part; end if;
  if u = 'quarter' then return d + make_interval(months => 3 * trunc(n)::int); end if;
  if u = 'week' then return d + make_interval(days => 7 * trunc(n)::int); end if;
  return d + (trunc(n)::text || ' ' || u)::interval;
end $$;

create function datepart(part text, d timestamp) returns int language sql immutable as $$
  select date_part(tsql_datepart_unit(part), d)::int $$;
-- datename: the part as text (a month by its name).
create function datename(part text, d timestamp) returns text language sql immutable as $$
  select case tsql_datepart_unit(part) when 'month' then to_char(d, 'FMMonth') else date_part(tsql_datepart_unit(part), d)::int::text end $$;

-- convert(varchar(n), value, style): the date styles the program uses.
create function tsql_style(d timestamp, style int) returns text language sql immutable as $$
  select case style
    when 20 then to_char(d, 'YYYY-MM-DD HH24:MI:SS') when 120 then to_char(d, 'YYYY-MM-DD HH24:MI:SS')
    when 21 then to_char(d, 'YYYY-MM-DD HH24:MI:SS.MS') when 121 then to_char(d, 'YYYY-MM-DD HH24:MI:SS.MS')
    when 23 then to_char(d, 'YYYY-MM-DD') when 126 then to_char(d, 'YYYY-MM-DD"T"HH24:MI:SS.MS')
    when 108 then to_char(d, 'HH24:MI:SS') when 111 then to_char(d, 'YYYY/MM/DD')
    when 112 then to_char(d, 'YYYYMMDD') when 102 then to_char(d, 'YYYY.MM.DD')
    else to_char(d, 'YYYY-MM-DD HH24:MI:SS') end $$;
create function tsql_style(s text, style int) returns text language sql immutable as $$ select s $$;

-- + joins strings, as in T-SQL (NULL when either side is NULL).
create function tsql_concat(a text, b text) returns text language sql immutable strict as $$ select a || b $$;
create operator + (leftarg = text, rightarg = text, function = tsql_concat);

-- bit columns are boolean; T-SQL compares and assigns them with 0 and 1.
create function tsql_bool_eq_int(a boolean, b int) returns boolean language sql immutable as $$ select a = (b <> 0) $$;
create function tsql_bool_ne_int(a boolean, b int) returns boolean language sql immutable as $$ select a <> (b <> 0) $$;
create function tsql_int_eq_bool(a int, b boolean) returns boolean language sql immutable as $$ select (a <> 0) = b $$;
create function tsql_int_ne_bool(a int, b boolean) returns boolean language sql immutable as $$ select (a <> 0) <> b $$;
create operator = (leftarg = boolean, rightarg = int, function = tsql_bool_eq_int, commutator = =, negator = <>);
create operator <> (leftarg = boolean, rightarg = int, function = tsql_bool_ne_int, commutator = <>, negator = =);
create operator = (leftarg = int, rightarg = boolean, function = tsql_int_eq_bool, commutator = =, negator = <>);
create operator <> (leftarg = int, rightarg = boolean, function = tsql_int_ne_bool, commutator = <>, negator = =);
-- A uniqueidentifier column compared with a string column (T-SQL converts the string).
create function tsql_text_eq_uuid(a text, b uuid) returns boolean language sql immutable as $$ select lower(a) = b::text $$;
create function tsql_uuid_eq_text(a uuid, b text) returns boolean language sql immutable as $$ select a::text = lower(b) $$;
create function tsql_text_ne_uuid(a text, b uuid) returns boolean language sql immutable as $$ select lower(a) <> b::text $$;
create function tsql_uuid_ne_text(a uuid, b text) returns boolean language sql immutable as $$ select a::text <> lower(b) $$;
create operator = (leftarg = text, rightarg = uuid, function = tsql_text_eq_uuid, commutator = =, negator = <>);
create operator = (leftarg = uuid, rightarg = text, function = tsql_uuid_eq_text, commutator = =, negator = <>);
create operator <> (leftarg = text, rightarg = uuid, function = tsql_text_ne_uuid, commutator = <>, negator = =);
create operator <> (leftarg = uuid, rightarg = text, function = tsql_uuid_ne_text, commutator = <>, negator = =);
-- insert/update of 0 or 1 into a bit column.
update pg_cast set castcontext = 'a' where castsource = 'int4'::regtype and casttarget = 'bool'::regtype;
-- insert/update of a string into an int column (T-SQL converts it: BaseInfo.ImportDataForHrPlan's RTRIM(LTRIM(…))).
create cast (text as int) with inout as assignment;
-- A string column compared with a number: T-SQL converts the string (HumanIndue's list: HRMS_JobSchedulers.ConnectionString,
-- the job's run count, < 5).
create function tsql_text_lt_int(a text, b int) returns boolean language sql immutable as $$ select a::int < b $$;
create operator < (leftarg = text, rightarg = int, function = tsql_text_lt_int);
-- datalength: the bytes of a string as T-SQL stores it in an nvarchar column (two a character; unit codes are nvarchar).
create function datalength(s text) returns int language sql immutable as $$ select 2 * char_length(s) $$;
-- Names in the catalogue views compare ignoring case, as T-SQL's do (HRMS_Fields' 'ORG_Unit', 'UniqueIdentifier').
create collation tsql_ci (provider = icu, locale = 'und-u-ks-level2', deterministic = false);
-- sysobjects: SQL Server's catalogue of the database's objects, with the columns the program reads (id, name,
-- xtype): the tables (U) and views (V) of this schema and their constraints (PK primary key, F foreign key, UQ unique,
-- C check), named as the schema files write them.
create view sysobjects as
  select c.oid::int as id, coalesce(k.name, c.relname)::varchar collate tsql_ci as name,
      (case when c.relkind in ('v', 'm') then 'V' else 'U' end)::varchar as xtype
    from pg_class c left join sys_identifier_case k on k.lname = c.relname::text
    where c.relnamespace = current_schema()::regnamespace and c.relkind in ('r', 'p', 'v', 'm')
  union all
  select o.oid::int, coalesce(k.name, o.conname)::varchar collate tsql_ci,
      case o.contype when 'p' then 'PK' when 'f' then 'F' when 'u' then 'UQ' else 'C' end
    from pg_constraint o left join sys_identifier_case k on k.lname = o.conname::text
    where o.connamespace = current_schema()::regnamespace;
-- systypes: the T-SQL types that the columns below carry (xtype and xusertype as SQL Server numbers them; status 2
-- for a type of variable length, 推断), with the names that HRMS_Fields.DataType holds and GetFieldType maps.
create view systypes as
  select t.name::varchar collate tsql_ci as name, t.xtype, t.xtype as xusertype, t.status from (values
    ('image', 34, 0), ('ntext', 99, 0), ('uniqueidentifier', 36, 0), ('tinyint', 48, 0), ('smallint', 52, 0), ('int', 56, 0),
    ('real', 59, 0), ('datetime', 61, 0), ('float', 62, 0), ('bit', 104, 0), ('decimal', 106, 0), ('bigint', 127, 0),
    ('nchar', 239, 2), ('nvarchar', 231, 2)) t(name, xtype, status);
-- syscolumns: the columns of the tables and views above (id as sysobjects.id, colid/colorder the position, length in
-- bytes, xscale, isnullable, cdefault the id of the column's default in syscomments), each with its T-SQL type (推断:
-- varchar is nvarchar, text ntext, timestamp datetime, numeric decimal, boolean bit, bytea image). The name is looked up
-- row by row, so that a table's columns come in colid order (HistoryRelationDB's UpdateDataSet keys on the first).
create view syscolumns as
  select a.attrelid::int as id,
      coalesce((select k.name from sys_identifier_case k where k.lname = a.attname::text), a.attname)::varchar collate tsql_ci as name, x.xtype,
      (case x.xtype when 231 then case when a.atttypmod > 4 then 2 * (a.atttypmod - 4) else -1 end
        when 239 then 2 * greatest(a.atttypmod - 4, 1) when 106 then case when a.atttypmod < 4 then 9
          when (a.atttypmod - 4) >> 16 <= 9 then 5 when (a.atttypmod - 4) >> 16 <= 19 then 9
          when (a.atttypmod - 4) >> 16 <= 28 then 13 else 17 end
        when 36 then 16 when 99 then 16 when 34 then 16 when 127 then 8 when 61 then 8 when 62 then 8 when 56 then 4
        when 59 then 4 when 52 then 2 else 1 end)::smallint as length,
      (case when x.xtype = 106 and a.atttypmod > 4 then (a.atttypmod - 4) & 65535 else 0 end)::smallint as xscale,
      a.attnum as colid, a.attnum as colorder, (not a.attnotnull)::int as isnullable, coalesce(d.oid::int, 0) as cdefault
    from pg_attribute a join pg_class c on c.oid = a.attrelid
      left join pg_attrdef d on d.adrelid = a.attrelid and d.adnum = a.attnum
      cross join lateral (select case format_type(a.atttypid, null) when 'uuid' then 36 when 'integer' then 56
        when 'smallint' then 52 when 'tinyint' then 48 when 'bigint' then 127 when 'text' then 99 when 'character' then 239
        when 'numeric' then 106 when 'boolean' then 104 when 'bytea' then 34 when 'real' then 59 when 'double precision' then 62
        when 'timestamp without time zone' then 61 when 'timestamp with time zone' then 61 when 'date' then 61 else 231 end as xtype) x
    where c.relnamespace = current_schema()::regnamespace and c.relkind in ('r', 'p', 'v', 'm') and a.attnum > 0
      and not a.attisdropped;
-- syscomments: the text of the columns' defaults (id = syscolumns.cdefault), in parentheses as T-SQL keeps it.
create view syscomments as
  select d.oid::int as id, ('(' || pg_get_expr(d.adbin, d.adrelid) || ')')::varchar as text from pg_attrdef d;
-- sysindexes and sysindexkeys: a table's indexes (a key's index has the key's name) and their columns (colid as syscolumns').
create view sysindexes as
  select i.indrelid::int as id, i.indexrelid::int as indid, coalesce(k.name, c.relname)::varchar collate tsql_ci as name
    from pg_index i join pg_class c on c.oid = i.indexrelid left join sys_identifier_case k on k.lname = c.relname::text
    where c.relnamespace = current_schema()::regnamespace;
create view sysindexkeys as
  select i.indrelid::int as id, i.indexrelid::int as indid, u.colid::smallint as colid
    from pg_index i join pg_class c on c.oid = i.indexrelid cross join lateral unnest(i.indkey::int2[]) u(colid)
    where u.colid > 0 and c.relnamespace = current_schema()::regnamespace;
-- sysreferences: the foreign keys (constid the key's sysobjects.id, fkeyid its table's, rkeyid the table it refers to).
create view sysreferences as
  select o.oid::int as constid, o.conrelid::int as fkeyid, o.confrelid::int as rkeyid
    from pg_constraint o where o.contype = 'f' and o.connamespace = current_schema()::regnamespace;
-- object_id('[name]'): the id of the object of that name (names ignore case, as T-SQL's), null when there is none.
create function object_id(name text) returns int language sql stable as $$
  select id from sysobjects where name = lower(btrim(object_id.name, '[]')) limit 1 $$;
-- objectproperty(id, 'IsUserTable'): 1 for a table, 0 for another object, null for an unknown object or property.
create function objectproperty(id int, property text) returns int language sql stable as $$
  select case when lower(property) = 'isusertable' then (select case xtype when 'U' then 1 else 0 end from sysobjects s where s.id = objectproperty.id) end $$;
-- object_name(id): the name of the object of that id.
create function object_name(id int) returns varchar language sql stable as $$ select name from sysobjects s where s.id = object_name.id $$;
-- COLUMNPROPERTY(id, column, property): IsIdentity (1 for a column that a sequence fills), Precision (characters of a
-- string, digits of a number) and Scale of a column of syscolumns; null for another property.
create function columnproperty(id int, col text, property text) returns int language sql stable as $$
  select case lower(property)
    when 'isidentity' then case when a.attidentity <> '' or coalesce(pg_get_expr(d.adbin, d.adrelid), '') like 'nextval(%' then 1 else 0 end
    when 'precision' then case s.xtype when 231 then case when s.length < 0 then -1 else s.length / 2 end when 239 then s.length / 2
      when 106 then coalesce(nullif((a.atttypmod - 4) >> 16, 0), 18) when 56 then 10 when 52 then 5 when 48 then 3 when 127 then 19
      when 61 then 23 when 104 then 1 when 59 then 7 when 62 then 53 else s.length end
    when 'scale' then case when s.xtype in (106, 56, 52, 48, 127, 104) then s.xscale end end
  from syscolumns s join pg_attribute a on a.attrelid = s.id and a.attnum = s.colid
    left join pg_attrdef d on d.oid = s.cdefault
  where s.id = columnproperty.id and s.name = columnproperty.col $$;
