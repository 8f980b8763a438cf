-- The project's tables: the columns the code reads and writes. Strings are bpchar (blank-padded,
-- compared without trailing spaces as SQL Server does), numbers numeric, times timestamp.

-- price tables and their factors
create table XLXSTZYZ (
  XLXSTZYZ_JGBID bpchar not null, XLXSTZYZ_YZID bpchar not null, XLXSTZYZ_YZMC bpchar, XLXSTZYZ_MXBH bpchar,
  primary key (XLXSTZYZ_JGBID, XLXSTZYZ_YZID));
create table XLXSJGBYZ (XLXSJGBYZ_JGBID bpchar not null, XLXSJGBYZ_YZID bpchar not null,
  primary key (XLXSJGBYZ_JGBID, XLXSJGBYZ_YZID));
create table XLXSJGBYZZ (XLXSJGBYZZ_JGBID bpchar not null, XLXSJGBYZZ_YZID bpchar not null, XLXSJGBYZZ_YZZ numeric);
create table XLXSJGBYZZ1 (XLXSJGBYZZ1_JGBID bpchar not null, XLXSJGBYZZ1_YZID bpchar not null, XLXSJGBYZZ1_YZZ numeric,
  XLXSJGBYZZ1_XLXHID bpchar, XLXSJGBYZZ1_XLGGID bpchar, XLXSJGBYZZ1_XLBZID bpchar, XLXSJGBYZZ1_DYDJID bpchar);
create table XLXSBJXLGGTHB (XLXSBJXLGGTHB_XLGGID bpchar, XLXSBJXLGGTHB_XLGGIDCH bpchar);
create table XLXSJGBYZZ3 (XLXSJGBYZZ3_JGBID bpchar not null, XLXSJGBYZZ3_YZID bpchar not null, XLXSJGBYZZ3_YZZ numeric,
  XLXSJGBYZZ3_XLXHID bpchar, XLXSJGBYZZ3_ZXJM numeric, XLXSJGBYZZ3_DTCLID bpchar, XLXSJGBYZZ3_XSQYID bpchar);
create table XLXSJGBYZZ4 (XLXSJGBYZZ4_JGBID bpchar not null, XLXSJGBYZZ4_YZID bpchar not null, XLXSJGBYZZ4_YZZ numeric,
  XLXSJGBYZZ4_XLXHID bpchar, XLXSJGBYZZ4_DYDJID bpchar, XLXSJGBYZZ4_XXJGID bpchar,
  XLXSJGBYZZ4_ZXJMXX numeric, XLXSJGBYZZ4_ZXJMSX numeric);
create table XLXSJGBYZZ9 (XLXSJGBYZZ9_JGBID bpchar not null, XLXSJGBYZZ9_YZID bpchar not null, XLXSJGBYZZ9_YZZ numeric,
  XLXSJGBYZZ9_XLXHID bpchar, XLXSJGBYZZ9_XLGGID bpchar, XLXSJGBYZZ9_DYDJID bpchar);
create table XLXSJGBYZZA (XLXSJGBYZZA_JGBID bpchar not null, XLXSJGBYZZA_YZID bpchar not null, XLXSJGBYZZA_YZZ numeric,
  XLXSJGBYZZA_CPMLID bpchar, XLXSJGBYZZA_XLGGID bpchar);
create table XLXSJGBYZZB (XLXSJGBYZZB_JGBID bpchar not null, XLXSJGBYZZB_YZID bpchar not null, XLXSJGBYZZB_YZZ numeric,
  XLXSJGBYZZB_ZXJMS numeric, XLXSJGBYZZB_ZXJMZ numeric);
create table XLXSJGBYZZC (XLXSJGBYZZC_JGBID bpchar not null, XLXSJGBYZZC_YZID bpchar not null, XLXSJGBYZZC_YZZ numeric,
  XLXSJGBYZZC_ZXJM numeric, XLXSJGBYZZC_CPTX bpchar);

-- product catalogue
create table XLXHB (XLXHB_XLXHID bpchar primary key, XLXHB_DTCLID bpchar, XLXHB_XLGGJDGZ bpchar);
create table XLGGB (XLGGB_XLGGID bpchar not null, XLGGB_XLGGJDGZ bpchar, XLGGB_DTJMZHID bpchar, XLGGB_XXJGID bpchar);
create table XLDTJMZHB (XLDTJMZHB_DTJMZHID bpchar primary key, XLDTJMZHB_DTJM1 numeric);
create table XLXSBJXHML (XLXSBJXHML_CPMLID bpchar, XLXSBJXHML_XLXHID bpchar, XLXSBJXHML_DYDJID bpchar);
create table XLXSCPML (XLXSCPML_CPMLID bpchar primary key, XLXSCPML_CPMLIDS bpchar);
create table XLXSBJCPYS (XLXSBJCPYS_XLJBXHID bpchar, XLXSBJCPYS_DYDJID bpchar, XLXSBJCPYS_XXJGID bpchar);

-- freight: weight bands (mode 6: price ranges) and regional rates
create table XLXSBJYFJZQJ (XLXSBJYFJZQJ_YFJZQH bpchar primary key, XLXSBJYFJZQJ_YFJZQJMC bpchar,
  XLXSBJYFJZQJ_YFJZXX numeric, XLXSBJYFJZQJ_YFJZSX numeric, XLXSBJYFJZQJ_YFJSGS bpchar, XLXSBJYFJZQJ_YFJSGS3 bpchar,
  XLXSBJYFJZQJ_WHR bpchar, XLXSBJYFJZQJ_WHRID bpchar, XLXSBJYFJZQJ_WHSJ timestamp);
create table XLXSBJDQYFB (XLXSBJDQYFB_XZQHID bpchar not null, XLXSBJDQYFB_YFJZQH bpchar not null, XLXSBJDQYFB_GCID bpchar,
  XLXSBJDQYFB_YFDJ numeric, XLXSBJDQYFB_YSFL numeric,
  XLXSBJDQYFB_WHR bpchar, XLXSBJDQYFB_WHRID bpchar, XLXSBJDQYFB_WHSJ timestamp);
