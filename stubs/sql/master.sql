-- STAND-IN part of the FoxPro database (see stubs/OleDb/OleDb.cs): the firm master of the main
-- folder, in schema public, with two sample firms. Each firm and year has a data folder under
-- the main folder; the folder's last name is the schema of its tables (zgm2223.sql).
DROP TABLE IF EXISTS public.firm;
CREATE TABLE public.firm (
    firm_cd text PRIMARY KEY, firm_nm text, firm_yr text, firm_gstin text, state_cd text,
    state_nm text, firm_city text, firm_pin text, firm_add1 text, firm_add2 text,
    firm_add3 text, estimate boolean, ei_user text, ei_pass text, data_dir text);

INSERT INTO public.firm VALUES
('ZGM', 'ZENITH GENERIC MEDICALS', '2022-2023', '24AAACZ4321K1ZE', '24', 'Gujarat', 'AHMEDABAD',
 '380009', '12 RELIEF ROAD', 'NEAR TOWER', 'AHMEDABAD', false, 'zgm_api', 'zgm_pass', 'DATA2223\ZGM2223'),
('ABC', 'ABC PHARMA DISTRIBUTORS', '2022-2023', '24AABCA9876L1Z6', '24', 'Gujarat', 'SURAT',
 '395003', '4 RING ROAD', '', '', false, '', '', 'DATA2223\ABC2223');

-- The custom report designs saved from the program (columns and filters each joined by "|",
-- the columns over three fields as FoxPro's 254-character fields hold them). Kept from run to run.
CREATE TABLE IF NOT EXISTS public.custrep (
    rep_name varchar(50), rep_type varchar(20), rep_col1 varchar(254), rep_col2 varchar(254),
    rep_col3 varchar(254), grouped boolean, filters varchar(100));
