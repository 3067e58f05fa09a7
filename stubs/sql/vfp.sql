-- STAND-IN part of the FoxPro database (see stubs/OleDb/OleDb.cs): the Visual FoxPro functions
-- and operators that the given VFP SQL uses and PostgreSQL lacks, created once in schema public.
CREATE OR REPLACE FUNCTION public.vfp_concat(text, text) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
DO $$ BEGIN
    CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.vfp_concat);
EXCEPTION WHEN duplicate_function THEN NULL;
END $$;

-- IIF(condition, value if true, value otherwise)
CREATE OR REPLACE FUNCTION public.iif(boolean, anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $1 THEN $2 ELSE $3 END';

-- STR(number, length, decimals): right-aligned text of that length, stars when it does not fit
CREATE OR REPLACE FUNCTION public.str(numeric, integer DEFAULT 10, integer DEFAULT 0) RETURNS text
    LANGUAGE sql IMMUTABLE AS
    'SELECT CASE WHEN length(round($1, $3)::text) > $2 THEN repeat(''*'', $2) ELSE lpad(round($1, $3)::text, $2) END';

-- CMONTH(date): the month's name; DTOC(date): dd/mm/yyyy (SET DATE BRITISH, CENTURY ON)
CREATE OR REPLACE FUNCTION public.cmonth(date) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT trim(to_char($1, ''Month''))';
CREATE OR REPLACE FUNCTION public.dtoc(date) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT to_char($1, ''DD/MM/YYYY'')';

-- DATE(): today
CREATE OR REPLACE FUNCTION public.date() RETURNS date
    LANGUAGE sql STABLE AS 'SELECT current_date';

-- DTOS(date): yyyymmdd
CREATE OR REPLACE FUNCTION public.dtos(date) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT to_char($1, ''YYYYMMDD'')';
