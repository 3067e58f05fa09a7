-- STAND-IN part of the FoxPro database (see stubs/OleDb/OleDb.cs): the data folder
-- DATA2223\ZGM2223 of the sample firm ZGM for 2022-2023, as schema zgm2223. The tables and
-- columns are those the given VFP SQL and the table adapters read; character fields hold ''
-- where FoxPro would, not NULL. tax_cd 'S' splits GST into SGST (hc, tax) and CGST (hc2, tax2);
-- 'C' puts the whole IGST in the first. Sale bills are a series (T0..T9, S0.., R0..) and five
-- digits; those starting T, S or R are tax bills, others estimates. An item's gstzero_cd tells
-- its 0% kind: N nil rated, E exempt, X non-GST.
DROP SCHEMA IF EXISTS zgm2223 CASCADE;
CREATE SCHEMA zgm2223;
SET search_path = zgm2223, public;

CREATE TABLE fams2101 (state_cd text, state_nm text);  -- states
CREATE TABLE fams0501 (com_cd text, com_nm text, com_mail text, com_mail1 text);  -- companies
CREATE TABLE fams1802 (asr_cd numeric(4), asr_nm text);  -- sales managers
CREATE TABLE fams1801 (rep_cd numeric(4), rep_nm text, asr_cd numeric(4));  -- representatives
CREATE TABLE fams0401 (  -- customers
    cus_cd text, cus_nm text, cus_nm1 text, cus_add1 text, cus_add2 text, cus_city text,
    cus_pin text, cus_area text, cus_gstin text, cus_pan text, cus_ph text, cus_mob text,
    dl_no text, dl_no1 text, state_cd text, rep_cd numeric(4), cr_days integer, bl_amt1 numeric(12,2),
    bl_typ1 text);
CREATE TABLE fams0601 (  -- suppliers
    sup_cd text, sup_nm text, sup_nm1 text, sup_add1 text, sup_add2 text, sup_city text,
    sup_pin text, sup_area text, sup_gstin text, sup_pan text, sup_ph text, dl_no text,
    dl_no1 text, state_cd text, bl_amt1 numeric(12,2), bl_typ1 text);
CREATE TABLE fams0301 (  -- items
    item_cd text, item_nm text, item_nm1 text, com_cd text, group_cd numeric(4), group_cd21 text,
    hsn_cd text, unit text, pack text, box_pack numeric(6), unit_pack numeric(6), bar_code text,
    gstitem_cd text, gstzero_cd text, firm_cd text, last_sale text, last_purc text,
    part_dis text, bl_qty numeric(12,3), op_qty numeric(12,3), sale_qty numeric(12,3),
    purc_qty numeric(12,3), ord_qty numeric(12,3), cess_per numeric(6,2), gst_per numeric(6,2),
    mrp numeric(10,2), net_purc numeric(10,2), net_rate numeric(10,2), net_a numeric(10,2),
    net_b numeric(10,2), net_c numeric(10,2), dis_a numeric(6,2), dis_b numeric(6,2),
    dis_c numeric(6,2), purc_rt numeric(10,2), sale_rt numeric(10,2), ord_dt date,
    purc_dt date, sale_dt date, trn_dt date);
CREATE TABLE fatr0101 (  -- sale bills
    inv_no text, inv_tp text, inv_dt date, cus_cd text, rep_cd numeric(4), tax_cd text,
    net_amt1 numeric(12,2), recd_amt1 numeric(12,2), recd_amt2 numeric(12,2),
    add_amt numeric(12,2), add_dis text, less_amt numeric(12,2), less_dis text,
    case_qty numeric(6));
CREATE TABLE fatr0102 (  -- sale bill lines
    inv_no text, item_cd text, batch_no text, exp_dt date, goods_tp text, qty_p numeric(12,3),
    qty_fre numeric(12,3), deal text, rate numeric(10,2), mrp numeric(10,2),
    tot_amt numeric(12,2), dis_per numeric(6,2), tot_dis numeric(12,2), sche_per numeric(6,2),
    tot_sche numeric(12,2), sdis_per numeric(6,2), tot_dis1 numeric(12,2),
    sale_amt numeric(12,2), hc_per numeric(6,2), hc_per2 numeric(6,2), tot_hc numeric(12,2),
    tot_hc2 numeric(12,2), cess_per numeric(6,2), tot_cess numeric(12,2),
    net_purc numeric(10,2));
CREATE TABLE fatr0105 (  -- receipts
    cus_cd text, inv_no text, inv_dt date, pay_dt date, recd_tp text, part_dis text,
    acc_nm text, rep_cd numeric(4), agn_nm text, amt_cr numeric(12,2), amt_dr numeric(12,2));
CREATE TABLE fatr0401 (  -- purchase bills (trn_id '07')
    trn_id text, rec_no text, recd_dt date, bill_no text, bill_dt date, inv_tp text,
    sup_cd text, tax_cd text, net_amt1 numeric(12,2), add_amt numeric(12,2), add_dis text,
    add_amt1 numeric(12,2), add_dis1 text, less_amt numeric(12,2), less_dis text,
    less_amt1 numeric(12,2), less_dis1 text);
CREATE TABLE fatr0402 (  -- purchase bill lines
    trn_id text, rec_no text, item_cd text, batch_no text, exp_dt date, goods_tp text,
    qty_p numeric(12,3), qty_fre numeric(12,3), deal text, purc_rt numeric(10,2),
    mrp numeric(10,2), tot_amt numeric(12,2), purc_dis numeric(6,2), tot_dis numeric(12,2),
    sche_per numeric(6,2), tot_sche numeric(12,2), purc_amt numeric(12,2),
    phc_per numeric(6,2), phc_per2 numeric(6,2), tot_hc numeric(12,2), tot_hc2 numeric(12,2),
    cess_per numeric(6,2), tot_cess numeric(12,2), net_purc numeric(10,2),
    net_rate numeric(10,2));
CREATE TABLE fatr0405 (  -- payments
    sup_cd text, rec_no text, recd_dt date, bill_no text, pay_dt date, recd_tp text,
    part_dis text, acc_nm text, amt_cr numeric(12,2), amt_dr numeric(12,2));
CREATE TABLE fatr1501 (  -- credit and debit notes (acc_no C... or D..., acc_tp CUST or SUPP)
    acc_no text, acc_dt date, acc_tp text, acc_cd text, bill_no text, bill_dt date,
    bill_tp text, note_tp text, rep_cd numeric(4), tax_cd text, net_amt1 numeric(12,2));
CREATE TABLE fatr1502 (  -- credit and debit note lines
    acc_no text, item_cd text, batch_no text, exp_dt date, goods_tp text, qty_p numeric(12,3),
    qty_fre numeric(12,3), deal text, rate numeric(10,2), mrp numeric(10,2),
    tot_amt numeric(12,2), dis_per numeric(6,2), tot_dis numeric(12,2), tot_exc numeric(12,2),
    tot_fre numeric(12,2), tax_per numeric(6,2), tax_per2 numeric(6,2),
    tot_tax numeric(12,2), tot_tax2 numeric(12,2), cess_per numeric(6,2),
    tot_cess numeric(12,2), net_purc numeric(10,2), stock_ind text, remark text);

INSERT INTO fams2101 VALUES ('24', 'Gujarat'), ('27', 'Maharashtra'), ('29', 'Karnataka');
INSERT INTO fams0501 VALUES ('CO1', 'SUNRISE LABS', 'orders@sunrise.example', ''),
                            ('CO2', 'NOVA HEALTHCARE', 'sales@nova.example', '');
INSERT INTO fams1802 VALUES (1, 'MANOJ SHAH'), (2, 'RITA DESAI');
INSERT INTO fams1801 VALUES (1, 'KIRAN PATEL', 1), (2, 'AMIT JOSHI', 2);
INSERT INTO fams0401 VALUES
('C01', 'SHREE MEDICAL STORES', 'SHREE', '5 MG ROAD', '', 'AHMEDABAD', '380001', 'CITY',
 '24ABCDE1234F1Z6', 'ABCDE1234F', '079-2200001', '9800000001', 'DL-101', 'DL-102', '24', 1, 30, 2695.00, 'Debit'),
('C02', 'PUNE PHARMA', 'PUNEPH', '8 FC ROAD', '', 'PUNE', '411004', 'OUTSTATION',
 '27AAPFU0939F1ZV', 'AAPFU0939F', '020-3300002', '9800000002', 'DL-201', '', '27', 2, 45, 560.00, 'Debit'),
('C03', 'CASH CUSTOMER', '', '', '', 'AHMEDABAD', '380001', 'CITY',
 '', '', '', '', '', '', '24', 1, 0, 0.00, 'Debit'),
('C04', 'BANGALORE HOSPITAL', 'BLRHOSP', '1 MG ROAD', '', 'BENGALURU', '560001', 'OUTSTATION',
 '', '', '080-4400004', '9800000004', '', '', '29', 2, 60, 280000.00, 'Debit'),
('C05', 'MISTYPED TRADERS', 'MISTYPED', '3 LAW GARDEN', '', 'AHMEDABAD', '380006', 'CITY',
 '24ABCDE1234F1Z7', 'ABCDE1234F', '', '', '', '', '24', 1, 30, 0.00, 'Debit');
INSERT INTO fams0601 VALUES
('S01', 'GUJARAT DRUG HOUSE', 'GDH', '2 ASHRAM ROAD', '', 'AHMEDABAD', '380009', 'CITY',
 '24AAGFS5555M1ZR', 'AAGFS5555M', '079-2600001', 'DL-301', '', '24', 2840.00, 'Credit'),
('S02', 'BANGALORE PHARMA SUPPLIERS', 'BPS', '9 OLD MADRAS ROAD', '', 'BENGALURU', '560016', 'OUTSTATION',
 '29AAACB1234C1ZB', 'AAACB1234C', '080-4600002', 'DL-401', '', '29', 5985.00, 'Credit'),
('S03', 'LOCAL HERBS', 'HERBS', '7 KALUPUR', '', 'AHMEDABAD', '380002', 'CITY',
 '', '', '', '', '', '24', 750.00, 'Credit');
INSERT INTO fams0301 VALUES
('I001', 'PARACETAMOL 500 TAB', 'PARA500', 'CO1', 1, '1', '30049099', 'STRIP', '10S', 50, 10, '8900001',
 'T', '', 'ZGM', 'T000004', 'T0001', 'PARACETAMOL 500MG', 0, 0, 2516, 100, 0, 0.00, 12.00,
 120.00, 78.40, 100.00, 100.00, 98.00, 96.00, 0.00, 2.00, 4.00, 70.00, 100.00, NULL,
 '2022-04-02', '2022-05-15', '2022-04-01'),
('I002', 'ORS POWDER', 'ORS', 'CO2', 2, '1', '30039011', 'PKT', '1S', 100, 1, '8900002',
 'T', '', 'ZGM', 'T000001', 'T0002', 'ORAL REHYDRATION SALTS', 0, 0, 24, 200, 0, 0.00, 5.00,
 60.00, 31.50, 50.00, 50.00, 49.00, 48.00, 0.00, 2.00, 4.00, 30.00, 50.00, NULL,
 '2022-04-20', '2022-04-05', '2022-04-01'),
('I003', 'PROTEIN SUPPLEMENT', 'PROT', 'CO2', 3, '1', '21069099', 'JAR', '1S', 10, 1, '8900003',
 'T', '', 'ZGM', 'T000003', '', 'WHEY PROTEIN', 8, 10, 2, 0, 0, 0.00, 18.00,
 600.00, 413.00, 500.00, 500.00, 490.00, 480.00, 0.00, 2.00, 4.00, 350.00, 500.00, NULL,
 NULL, '2022-05-02', '2022-04-01'),
('I004', 'FRESH NEEM LEAVES', 'NEEM', 'CO1', 4, '3', '12119099', 'KG', '1S', 1, 1, '8900004',
 'N', 'N', 'ZGM', 'R000001', 'R0003', 'NEEM', 40, 0, 10, 50, 0, 0.00, 0.00,
 25.00, 15.00, 20.00, 20.00, 20.00, 20.00, 0.00, 0.00, 0.00, 15.00, 20.00, NULL,
 '2022-05-10', '2022-06-01', '2022-04-01');

INSERT INTO fatr0101 VALUES
('T000001', 'CREDIT', '2022-04-05', 'C01', 1, 'S', 2170.00, 1000.00, 0.00, 0.00, '', 0.00, '', 2),
('T000002', 'CREDIT', '2022-04-10', 'C02', 2, 'C', 560.00, 0.00, 0.00, 0.00, '', 0.00, '', 1),
('T000005', 'CREDIT', '2022-04-10', 'C01', 1, 'S', 525.00, 0.00, 0.00, 0.00, '', 0.00, '', 1),
('T000003', 'CASH', '2022-05-02', 'C03', 1, 'S', 1180.00, 1180.00, 0.00, 0.00, '', 0.00, '', 1),
('T000004', 'CREDIT', '2022-05-15', 'C04', 2, 'C', 280000.00, 0.00, 0.00, 0.00, '', 0.00, '', 50),
('R000001', 'CASH', '2022-06-01', 'C03', 1, 'S', 200.00, 200.00, 0.00, 0.00, '', 0.00, '', 1),
('E000001', 'CASH', '2022-06-05', 'C03', 1, 'S', 210.00, 210.00, 0.00, 0.00, '', 0.00, '', 1),
('T000006', 'CASH', '2022-07-15', 'C03', 1, 'S', 24.32, 24.32, 0.00, 0.00, '', 0.00, '', 1);
INSERT INTO fatr0102 VALUES
('T000001', 'I001', 'B101', '2024-03-31', 'S', 10, 0, '', 100.00, 120.00, 1000.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 1000.00, 6.00, 6.00, 60.00, 60.00, 0.00, 0.00, 78.40),
('T000001', 'I002', 'B201', '2023-12-31', 'S', 20, 0, '', 50.00, 60.00, 1000.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 1000.00, 2.50, 2.50, 25.00, 25.00, 0.00, 0.00, 31.50),
('T000002', 'I001', 'B101', '2024-03-31', 'S', 5, 0, '', 100.00, 120.00, 500.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 500.00, 12.00, 0.00, 60.00, 0.00, 0.00, 0.00, 78.40),
('T000005', 'I002', 'B201', '2023-12-31', 'S', 10, 0, '', 50.00, 60.00, 500.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 500.00, 2.50, 2.50, 12.50, 12.50, 0.00, 0.00, 31.50),
('T000003', 'I003', 'B301', '2023-09-30', 'S', 2, 0, '', 500.00, 600.00, 1000.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 1000.00, 9.00, 9.00, 90.00, 90.00, 0.00, 0.00, 413.00),
('T000004', 'I001', 'B102', '2024-06-30', 'S', 2500, 0, '', 100.00, 120.00, 250000.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 250000.00, 12.00, 0.00, 30000.00, 0.00, 0.00, 0.00, 78.40),
('R000001', 'I004', '', NULL, 'S', 10, 0, '', 20.00, 25.00, 200.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 200.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 15.00),
('E000001', 'I002', 'B201', '2023-12-31', 'S', 4, 0, '', 50.00, 60.00, 200.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 200.00, 2.50, 2.50, 5.00, 5.00, 0.00, 0.00, 31.50),
-- two lines whose taxes, rounded a line at a time, come to 0.01 more than the tax of their total
('T000006', 'I003', 'B301', '2023-09-30', 'S', 1, 0, '', 10.30, 600.00, 10.30, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 10.30, 9.00, 9.00, 0.93, 0.93, 0.00, 0.00, 413.00),
('T000006', 'I003', 'B302', '2023-09-30', 'S', 1, 0, '', 10.30, 600.00, 10.30, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 10.30, 9.00, 9.00, 0.93, 0.93, 0.00, 0.00, 413.00);
INSERT INTO fatr0105 VALUES
('C01', '', NULL, '2022-04-01', 'OPEN', 'OPENING BALANCE', '', 1, 'KIRAN PATEL', 0.00, 0.00),
('C01', 'T000001', '2022-04-05', '2022-04-30', 'CHEQ', 'CHQ 100234', 'STATE BANK', 1, 'KIRAN PATEL', 1000.00, 0.00);

INSERT INTO fatr0401 VALUES
('07', 'T0001', '2022-04-02', 'P-101', '2022-04-01', 'CREDIT', 'S01', 'S', 7840.00, 0.00, '', 0.00, '', 0.00, '', 0.00, ''),
('07', 'T0002', '2022-04-20', 'MH-55', '2022-04-18', 'CREDIT', 'S02', 'C', 6300.00, 0.00, '', 0.00, '', 0.00, '', 0.00, ''),
('07', 'R0003', '2022-05-10', 'U-9', '2022-05-10', 'CASH', 'S03', 'S', 750.00, 0.00, '', 0.00, '', 0.00, '', 0.00, '');
INSERT INTO fatr0402 VALUES
('07', 'T0001', 'I001', 'B101', '2024-03-31', 'S', 100, 0, '', 70.00, 120.00, 7000.00, 0.00, 0.00, 0.00, 0.00, 7000.00, 6.00, 6.00, 420.00, 420.00, 0.00, 0.00, 78.40, 70.00),
('07', 'T0002', 'I002', 'B201', '2023-12-31', 'S', 200, 0, '', 30.00, 60.00, 6000.00, 0.00, 0.00, 0.00, 0.00, 6000.00, 5.00, 0.00, 300.00, 0.00, 0.00, 0.00, 31.50, 30.00),
('07', 'R0003', 'I004', '', NULL, 'S', 50, 0, '', 15.00, 25.00, 750.00, 0.00, 0.00, 0.00, 0.00, 750.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 15.00, 15.00);
INSERT INTO fatr0405 VALUES
('S01', 'T0001', '2022-04-02', 'P-101', '2022-04-25', 'CHEQ', 'CHQ 500111', 'STATE BANK', 0.00, 5000.00);

INSERT INTO fatr1501 VALUES
('C0001', '2022-05-20', 'CUST', 'C01', 'T000001', '2022-04-05', 'T', 'Goods', 1, 'S', 112.00),
('D0001', '2022-05-25', 'SUPP', 'S02', 'MH-55', '2022-04-18', 'T', 'Goods', 0, 'C', 315.00),
('D0002', '2022-06-10', 'CUST', 'C02', 'T000002', '2022-04-10', 'T', 'Goods', 2, 'C', 112.00),
('C0002', '2022-06-12', 'SUPP', 'S01', 'P-101', '2022-04-01', 'T', 'Goods', 0, 'S', 156.80);
INSERT INTO fatr1502 VALUES
('C0001', 'I001', 'B101', '2024-03-31', 'S', 1, 0, '', 100.00, 120.00, 100.00, 0.00, 0.00, 0.00, 0.00, 6.00, 6.00, 6.00, 6.00, 0.00, 0.00, 78.40, 'Y', 'DAMAGED'),
('D0001', 'I002', 'B201', '2023-12-31', 'S', 10, 0, '', 30.00, 60.00, 300.00, 0.00, 0.00, 0.00, 0.00, 5.00, 0.00, 15.00, 0.00, 0.00, 0.00, 31.50, 'Y', 'SHORT EXPIRY'),
('D0002', 'I001', 'B101', '2024-03-31', 'S', 1, 0, '', 100.00, 120.00, 100.00, 0.00, 0.00, 0.00, 0.00, 12.00, 0.00, 12.00, 0.00, 0.00, 0.00, 78.40, 'N', 'RATE DIFFERENCE'),
('C0002', 'I001', 'B101', '2024-03-31', 'S', 2, 0, '', 70.00, 120.00, 140.00, 0.00, 0.00, 0.00, 0.00, 6.00, 6.00, 8.40, 8.40, 0.00, 0.00, 78.40, 'Y', 'RATE DIFFERENCE');
