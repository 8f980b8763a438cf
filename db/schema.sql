-- The project's tables: the columns the code reads and writes. Strings are bpchar (blank-padded,
-- compared without trailing spaces as SQL Server does), numbers numeric, times timestamp.

-- price tables and their factors
create table XLXSTZYZ (
  XLXSTZYZ_JGBID bpchar not null, XLXSTZYZ_YZID bpchar not null, XLXSTZYZ_YZMC bpchar, XLXSTZYZ_MXBH bpchar,
  XLXSTZYZ_TJYS bpchar, XLXSTZYZ_FGQCP bpchar, XLXSTZYZ_JJFS bpchar, XLXSTZYZ_XSXH numeric, XLXSTZYZ_MRTBYZ bpchar,
  XLXSTZYZ_YZZJDKCJSFS bpchar, XLXSTZYZ_TYZZYZID bpchar, primary key (XLXSTZYZ_JGBID, XLXSTZYZ_YZID));
create table XLXSJGBYZ (XLXSJGBYZ_JGBID bpchar not null, XLXSJGBYZ_YZID bpchar not null,
  primary key (XLXSJGBYZ_JGBID, XLXSJGBYZ_YZID));
create table XLXSJGBYZZ (XLXSJGBYZZ_JGBID bpchar not null, XLXSJGBYZZ_YZID bpchar not null, XLXSJGBYZZ_YZZ numeric);
create table XLXSJGBYZZ1 (XLXSJGBYZZ1_JGBID bpchar not null, XLXSJGBYZZ1_YZID bpchar not null, XLXSJGBYZZ1_YZZ numeric,
  XLXSJGBYZZ1_XLXHID bpchar, XLXSJGBYZZ1_XLGGID bpchar, XLXSJGBYZZ1_XLBZID bpchar, XLXSJGBYZZ1_DYDJID bpchar,
  XLXSJGBYZZ1_TJDH bpchar, XLXSJGBYZZ1_XHKCBZ bpchar, XLXSJGBYZZ1_WHR bpchar, XLXSJGBYZZ1_WHRID bpchar, XLXSJGBYZZ1_WHSJ timestamp);
create table XLXSBJXLGGTHB (XLXSBJXLGGTHB_XLGGID bpchar, XLXSBJXLGGTHB_XLGGIDCH bpchar);
create table XLXSJGBYZZ3 (XLXSJGBYZZ3_JGBID bpchar not null, XLXSJGBYZZ3_YZID bpchar not null, XLXSJGBYZZ3_YZZ numeric,
  XLXSJGBYZZ3_XLXHID bpchar, XLXSJGBYZZ3_ZXJM numeric, XLXSJGBYZZ3_DTCLID bpchar, XLXSJGBYZZ3_XSQYID bpchar,
  XLXSJGBYZZ3_WHR bpchar, XLXSJGBYZZ3_WHRID bpchar, XLXSJGBYZZ3_WHSJ timestamp);
create table XLXSJGBYZZ4 (XLXSJGBYZZ4_JGBID bpchar not null, XLXSJGBYZZ4_YZID bpchar not null, XLXSJGBYZZ4_YZZ numeric,
  XLXSJGBYZZ4_XLXHID bpchar, XLXSJGBYZZ4_DYDJID bpchar, XLXSJGBYZZ4_XXJGID bpchar,
  XLXSJGBYZZ4_ZXJMXX numeric, XLXSJGBYZZ4_ZXJMSX numeric,
  XLXSJGBYZZ4_WHR bpchar, XLXSJGBYZZ4_WHRID bpchar, XLXSJGBYZZ4_WHSJ timestamp);
create table XLXSJGBYZZ9 (XLXSJGBYZZ9_JGBID bpchar not null, XLXSJGBYZZ9_YZID bpchar not null, XLXSJGBYZZ9_YZZ numeric,
  XLXSJGBYZZ9_XLXHID bpchar, XLXSJGBYZZ9_XLGGID bpchar, XLXSJGBYZZ9_DYDJID bpchar);
create table XLXSJGBYZZA (XLXSJGBYZZA_JGBID bpchar not null, XLXSJGBYZZA_YZID bpchar not null, XLXSJGBYZZA_YZZ numeric,
  XLXSJGBYZZA_CPMLID bpchar, XLXSJGBYZZA_XLGGID bpchar);
create table XLXSJGBYZZB (XLXSJGBYZZB_JGBID bpchar not null, XLXSJGBYZZB_YZID bpchar not null, XLXSJGBYZZB_YZZ numeric,
  XLXSJGBYZZB_ZXJMS numeric, XLXSJGBYZZB_ZXJMZ numeric);
create table XLXSJGBYZZC (XLXSJGBYZZC_JGBID bpchar not null, XLXSJGBYZZC_YZID bpchar not null, XLXSJGBYZZC_YZZ numeric,
  XLXSJGBYZZC_ZXJM numeric, XLXSJGBYZZC_CPTX bpchar,
  XLXSJGBYZZC_WHR bpchar, XLXSJGBYZZC_WHRID bpchar, XLXSJGBYZZC_WHSJ timestamp);

-- product catalogue
create table XLXHB (
  XLXHB_XLXHID bpchar primary key, XLXHB_DTCLID bpchar, XLXHB_XLGGJDGZ bpchar, XLXHB_TYBZ bpchar,
  XLXHB_XLTXID bpchar, XLXHB_CPYT bpchar, XLXHB_KZCLID bpchar, XLXHB_RDT bpchar);
create table XLGGB (
  XLGGB_XLGGID bpchar not null, XLGGB_XLGGJDGZ bpchar, XLGGB_DTJMZHID bpchar, XLGGB_XXJGID bpchar,
  XLGGB_GGZXS numeric);
create table XLDTJMZHB (XLDTJMZHB_DTJMZHID bpchar primary key, XLDTJMZHB_DTJM1 numeric);
create table XLXSBJXHML (XLXSBJXHML_CPMLID bpchar, XLXSBJXHML_XLXHID bpchar, XLXSBJXHML_DYDJID bpchar);
create table XLXSCPML (XLXSCPML_CPMLID bpchar primary key, XLXSCPML_CPMLIDS bpchar, XLXSCPML_CPMLMC bpchar);
create table XLXSBJCPYS (
  XLXSBJCPYS_XLJBXHID bpchar, XLXSBJCPYS_DYDJID bpchar, XLXSBJCPYS_XXJGID bpchar, XLXSBJCPYS_CPYT numeric,
  XLXSBJCPYS_WHR bpchar, XLXSBJCPYS_WHRID bpchar, XLXSBJCPYS_WHSJ timestamp);

-- freight: weight bands (mode 6: price ranges) and regional rates
create table XLXSBJYFJZQJ (XLXSBJYFJZQJ_YFJZQH bpchar primary key, XLXSBJYFJZQJ_YFJZQJMC bpchar,
  XLXSBJYFJZQJ_YFJZXX numeric, XLXSBJYFJZQJ_YFJZSX numeric, XLXSBJYFJZQJ_YFJSGS bpchar, XLXSBJYFJZQJ_YFJSGS3 bpchar,
  XLXSBJYFJZQJ_WHR bpchar, XLXSBJYFJZQJ_WHRID bpchar, XLXSBJYFJZQJ_WHSJ timestamp);
create table XLXSBJDQYFB (XLXSBJDQYFB_XZQHID bpchar not null, XLXSBJDQYFB_YFJZQH bpchar not null, XLXSBJDQYFB_GCID bpchar,
  XLXSBJDQYFB_YFDJ numeric, XLXSBJDQYFB_YSFL numeric,
  XLXSBJDQYFB_WHR bpchar, XLXSBJDQYFB_WHRID bpchar, XLXSBJDQYFB_WHSJ timestamp);

-- price table catalogue and quotation settings
create table XLXSJGB (XLXSJGB_JGBID bpchar, XLXSJGB_MXBH bpchar, XLXSJGB_JGBMC bpchar, XLXSJGB_TJYS bpchar, XLXSJGB_YXQS timestamp, XLXSJGB_YXQZ timestamp, XLXSJGB_JGCIDS bpchar, XLXSJGB_XSQYIDS bpchar, XLXSJGB_ZZSL numeric, XLXSJGB_WSJGJSLY bpchar, XLXSJGB_JSBLFS bpchar, XLXSJGB_JJLY bpchar, XLXSJGB_BJLY bpchar,
  primary key (XLXSJGB_JGBID, XLXSJGB_MXBH));
create table XLXSBJPZ (
  XLXSBJPZ_ALMXZBJCL bpchar, XLXSBJPZ_APPCJSXFS bpchar, XLXSBJPZ_BAXMKHMCCF bpchar, XLXSBJPZ_BAXMMCCF bpchar, XLXSBJPZ_BAXMMCTXYCF bpchar,
  XLXSBJPZ_BBYSXH bpchar, XLXSBJPZ_BCYZDKH bpchar, XLXSBJPZ_BJCSJYLM bpchar, XLXSBJPZ_BCYZDXM bpchar, XLXSBJPZ_BJDWQFZ bpchar, XLXSBJPZ_BJFLIDS bpchar,
  XLXSBJPZ_BJSFTJFS bpchar, XLXSBJPZ_BJSLMRYZ bpchar, XLXSBJPZ_BJXFTJFS bpchar, XLXSBJPZ_BJY bpchar, XLXSBJPZ_BMYSLIST bpchar,
  XLXSBJPZ_BQKTZBJ bpchar, XLXSBJPZ_BQKTZZDXJ bpchar, XLXSBJPZ_BZDPPDY bpchar, XLXSBJPZ_CFCPBQFBZ bpchar, XLXSBJPZ_CLJGXSWS bpchar,
  XLXSBJPZ_CLYLZJFS bpchar, XLXSBJPZ_CPCF bpchar, XLXSBJPZ_CPCFBL bpchar, XLXSBJPZ_CPCFGS bpchar, XLXSBJPZ_CPCFXLBZ bpchar,
  XLXSBJPZ_CPFDCF bpchar, XLXSBJPZ_CPMLIDS bpchar, XLXSBJPZ_CPSLCF bpchar, XLXSBJPZ_CPSLCFBL bpchar, XLXSBJPZ_CPSLCFGS bpchar,
  XLXSBJPZ_DYFDSCFBL bpchar, XLXSBJPZ_FJSCGS bpchar, XLXSBJPZ_FKSZDSCGCXM bpchar, XLXSBJPZ_FKWLPPTX bpchar, XLXSBJPZ_FZCHYZZ bpchar,
  XLXSBJPZ_FZNRDRLM bpchar, XLXSBJPZ_GGJQSX bpchar, XLXSBJPZ_GXXSBJXDWL bpchar, XLXSBJPZ_HJYROLEID bpchar, XLXSBJPZ_JGBID bpchar,
  XLXSBJPZ_JGBJGFKZD bpchar, XLXSBJPZ_JGBJJFP bpchar, XLXSBJPZ_JGBMRBSX bpchar, XLXSBJPZ_JGFKZD bpchar, XLXSBJPZ_JGPSTZBMIDS bpchar,
  XLXSBJPZ_JGPSTZRGHS bpchar, XLXSBJPZ_JLBJWCSJ bpchar, XLXSBJPZ_JLDWS bpchar, XLXSBJPZ_JLTZHCP bpchar, XLXSBJPZ_JLXJXXHZFS bpchar,
  XLXSBJPZ_KHBT bpchar, XLXSBJPZ_KHJFKZD bpchar, XLXSBJPZ_KHJSLY bpchar, XLXSBJPZ_KHLXRCF bpchar, XLXSBJPZ_KHMCCF bpchar,
  XLXSBJPZ_KHMCXMMCCF bpchar, XLXSBJPZ_KHMCXSBL bpchar, XLXSBJPZ_KHTXYXZ bpchar, XLXSBJPZ_KSDREJCD bpchar, XLXSBJPZ_KSDYZID bpchar,
  XLXSBJPZ_KSDYZZLX bpchar, XLXSBJPZ_LBJCLID bpchar, XLXSBJPZ_LCPBSYS bpchar, XLXSBJPZ_LDTGSCLID bpchar, XLXSBJPZ_LHJBJCLID bpchar,
  XLXSBJPZ_LXDHCF bpchar, XLXSBJPZ_MDID numeric primary key, XLXSBJPZ_MRCPYT bpchar, XLXSBJPZ_MRDYDJ bpchar, XLXSBJPZ_MRGXLR bpchar,
  XLXSBJPZ_MRJSFS bpchar, XLXSBJPZ_MRXLBZID bpchar, XLXSBJPZ_MRZDR bpchar, XLXSBJPZ_MXFDS bpchar, XLXSBJPZ_MXTMCBL bpchar,
  XLXSBJPZ_PFBJRBJ bpchar, XLXSBJPZ_PJZLSFJRYZ bpchar, XLXSBJPZ_PLTJKXX bpchar, XLXSBJPZ_QYBJCPFZJS bpchar, XLXSBJPZ_QYBJDXTH bpchar,
  XLXSBJPZ_SJJLYBJCP bpchar, XLXSBJPZ_SJYROLEID bpchar, XLXSBJPZ_SQXMBAGL bpchar, XLXSBJPZ_TBFKZ3BB bpchar, XLXSBJPZ_TBJCLID bpchar,
  XLXSBJPZ_TCPBSYS bpchar, XLXSBJPZ_TDTGSCLID bpchar, XLXSBJPZ_THSFTGKBXH bpchar, XLXSBJPZ_TJBXYGHJGML bpchar, XLXSBJPZ_TJGBFZBLBJ bpchar,
  XLXSBJPZ_TZBLYZID bpchar, XLXSBJPZ_TZBLYZZLX bpchar, XLXSBJPZ_WBBJDDRYZ bpchar, XLXSBJPZ_WBBJDJXYS bpchar, XLXSBJPZ_WBPPZXSX bpchar,
  XLXSBJPZ_WHR bpchar, XLXSBJPZ_WHRID bpchar, XLXSBJPZ_WHSJ bpchar, XLXSBJPZ_WLQSTZBMIDS bpchar, XLXSBJPZ_WLQSTZRGHS bpchar,
  XLXSBJPZ_WXHYJGBID bpchar, XLXSBJPZ_XHGGCF bpchar, XLXSBJPZ_XHGGCFBL bpchar, XLXSBJPZ_XHJQSX bpchar, XLXSBJPZ_XHZJSR bpchar,
  XLXSBJPZ_XJYROLEID bpchar, XLXSBJPZ_XMBT bpchar, XLXSBJPZ_XMJSLY bpchar, XLXSBJPZ_XMKHMCXZ bpchar, XLXSBJPZ_XMMCCF bpchar,
  XLXSBJPZ_XMMCCZCF bpchar, XLXSBJPZ_XMMCCZCFGS bpchar, XLXSBJPZ_XMMCTSCZ bpchar, XLXSBJPZ_XSCPML bpchar, XLXSBJPZ_XSGYKH bpchar,
  XLXSBJPZ_XSPWQD bpchar, XLXSBJPZ_XSZBXX bpchar, XLXSBJPZ_XYFDSCFBL bpchar, XLXSBJPZ_XZKHYQ bpchar, XLXSBJPZ_XZMXKXX bpchar,
  XLXSBJPZ_XZXMYQ bpchar, XLXSBJPZ_YCJGXGLM bpchar, XLXSBJPZ_YFJSGS bpchar, XLXSBJPZ_YJTZRYLIST bpchar, XLXSBJPZ_YLZDMXTZ bpchar,
  XLXSBJPZ_YSCPCLCBGS1 bpchar, XLXSBJPZ_YXFCDJLDW bpchar, XLXSBJPZ_YXQCPWL bpchar, XLXSBJPZ_YXTZCZBFZR bpchar, XLXSBJPZ_ZBLRGS bpchar,
  XLXSBJPZ_ZCCF bpchar, XLXSBJPZ_ZDBMIDS bpchar, XLXSBJPZ_ZDQRWPID bpchar, XLXSBJPZ_ZDRGHS bpchar, XLXSBJPZ_ZDYJLDWS bpchar,
  XLXSBJPZ_ZDZD bpchar, XLXSBJPZ_ZDZDLX bpchar, XLXSBJPZ_ZDZDYF bpchar,
  XLXSBJPZ_GGSLCF bpchar, XLXSBJPZ_GGSLCFGS bpchar, XLXSBJPZ_GGSLCFBL bpchar);

-- The pricing utilities: XLBJDUtils and PriceAdjustFactorList
-- price table lines, their factor values (YZZ01..YZZ20 = factors JZ01..JZ20) and the remaining factor rule tables
create table XLXSJGBMX (XLXSJGBMX_JGBID bpchar not null, XLXSJGBMX_XH numeric not null, XLXSJGBMX_JLDW bpchar,
  XLXSJGBMX_XLXHID bpchar, XLXSJGBMX_XLGGID bpchar, XLXSJGBMX_XLBZID bpchar, XLXSJGBMX_DYDJID bpchar, XLXSJGBMX_SYXH numeric,
  XLXSJGBMX_HSJJ numeric, XLXSJGBMX_HSJJM numeric, XLXSJGBMX_HSBJ numeric, XLXSJGBMX_HSBJM numeric,
  XLXSJGBMX_WSJJ numeric, XLXSJGBMX_WSJJM numeric, XLXSJGBMX_WSBJ numeric, XLXSJGBMX_WSBJM numeric, XLXSJGBMX_CJ numeric,
  primary key (XLXSJGBMX_JGBID, XLXSJGBMX_XH));
create table XLXSJGBYZZ0 (XLXSJGBYZZ0_JGBID bpchar not null, XLXSJGBYZZ0_XH numeric not null,
  XLXSJGBYZZ0_YZZ01 numeric, XLXSJGBYZZ0_YZZ02 numeric, XLXSJGBYZZ0_YZZ03 numeric, XLXSJGBYZZ0_YZZ04 numeric, XLXSJGBYZZ0_YZZ05 numeric,
  XLXSJGBYZZ0_YZZ06 numeric, XLXSJGBYZZ0_YZZ07 numeric, XLXSJGBYZZ0_YZZ08 numeric, XLXSJGBYZZ0_YZZ09 numeric, XLXSJGBYZZ0_YZZ10 numeric,
  XLXSJGBYZZ0_YZZ11 numeric, XLXSJGBYZZ0_YZZ12 numeric, XLXSJGBYZZ0_YZZ13 numeric, XLXSJGBYZZ0_YZZ14 numeric, XLXSJGBYZZ0_YZZ15 numeric,
  XLXSJGBYZZ0_YZZ16 numeric, XLXSJGBYZZ0_YZZ17 numeric, XLXSJGBYZZ0_YZZ18 numeric, XLXSJGBYZZ0_YZZ19 numeric, XLXSJGBYZZ0_YZZ20 numeric,
  primary key (XLXSJGBYZZ0_JGBID, XLXSJGBYZZ0_XH));
create table XLXSJGBYZZ5 (XLXSJGBYZZ5_JGBID bpchar not null, XLXSJGBYZZ5_YZID bpchar not null, XLXSJGBYZZ5_YZZ numeric,
  XLXSJGBYZZ5_XLXHID bpchar, XLXSJGBYZZ5_DYDJID bpchar, XLXSJGBYZZ5_ZXJMXX numeric, XLXSJGBYZZ5_ZXJMSX numeric,
  XLXSJGBYZZ5_ZXSXX numeric, XLXSJGBYZZ5_ZXSSX numeric);
create table XLXSJGBYZZ8 (XLXSJGBYZZ8_JGBID bpchar not null, XLXSJGBYZZ8_YZID bpchar not null, XLXSJGBYZZ8_YZZ numeric,
  XLXSJGBYZZ8_XLXHID bpchar, XLXSJGBYZZ8_XLGGID bpchar, XLXSJGBYZZ8_XLBZID bpchar, XLXSJGBYZZ8_DYDJID bpchar);
create table XLXSBJTJXHML (XLXSBJTJXHML_XLXHID bpchar, XLXSBJTJXHML_DYDJID bpchar, XLXSBJTJXHML_CPMLID bpchar);
-- work rows of AddPriceFactors
create table V_XLXSBJTJ (V_XLXSBJTJ_ID numeric, V_XLXSBJTJ_JGBID bpchar, V_XLXSBJTJ_XH numeric, V_XLXSBJTJ_YZZ numeric,
  V_XLXSBJTJ_TIMESTAMP timestamp, V_XLXSBJTJ_WHR bpchar, V_XLXSBJTJ_WHRID bpchar, V_XLXSBJTJ_WHSJ timestamp);
-- the price table's difference formula
create schema if not exists dbo;
create table dbo.JGBCJGS (JGBID bpchar primary key, CJGS bpchar);

-- material lists (columns n = 第n列) and material prices
create table XLJGCZBML (XLJGCZBML_JGCZBID bpchar primary key, XLJGCZBML_CZBLX bpchar);
create table XLJGCZBLM (XLJGCZBLM_JGCZBID bpchar not null, XLJGCZBLM_JGCZBBBID bpchar not null, XLJGCZBLM_CLQDL bpchar not null,
  XLJGCZBLM_BJCLID bpchar, XLJGCZBLM_BJRCLCB bpchar, XLJGCZBLM_XLCLZLID bpchar, XLJGCZBLM_CZBLMMC bpchar,
  primary key (XLJGCZBLM_JGCZBID, XLJGCZBLM_JGCZBBBID, XLJGCZBLM_CLQDL));
create table XLXSCLQD (XLXSCLQD_JGCZBID bpchar not null, XLXSCLQD_JGCZBBBID bpchar not null, XLXSCLQD_JGCZBXH numeric not null,
  XLXSCLQD_DRHH numeric not null, XLXSCLQD_XLXHID bpchar, XLXSCLQD_XLGGID bpchar, XLXSCLQD_XLBZID bpchar, XLXSCLQD_DYDJID bpchar,
  XLXSCLQD_WPID bpchar, XLXSCLQD_CLZL numeric, XLXSCLQD_JGBWSCB numeric, XLXSCLQD_JGBHSCB numeric, XLXSCLQD_XH numeric,
  primary key (XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID, XLXSCLQD_JGCZBXH, XLXSCLQD_DRHH));
create table XLXSCLQDWL (XLXSCLQDWL_JGCZBID bpchar not null, XLXSCLQDWL_JGCZBBBID bpchar not null, XLXSCLQDWL_JGCZBXH numeric not null,
  XLXSCLQDWL_DRHH numeric not null, primary key (XLXSCLQDWL_JGCZBID, XLXSCLQDWL_JGCZBBBID, XLXSCLQDWL_JGCZBXH, XLXSCLQDWL_DRHH));
create table V_XLXSCLQDWLHQ (V_XLXSCLQDWLHQ_ID numeric, V_XLXSCLQDWLHQ_TIMESTAMP timestamp, V_XLXSCLQDWLHQ_JGCZBID bpchar,
  V_XLXSCLQDWLHQ_JGCZBBBID bpchar, V_XLXSCLQDWLHQ_JGCZBXH numeric, V_XLXSCLQDWLHQ_DRHH numeric, V_XLXSCLQDWLHQ_HSBZ bpchar);
do $$ begin for n in 1..40 loop
  execute format('alter table XLXSCLQD add XLXSCLQD_SL%s numeric, add XLXSCLQD_SHL%s numeric, add XLXSCLQD_CLJGBL%s numeric', n, n, n);
  execute format('alter table XLXSCLQDWL add XLXSCLQDWL_WLID%s bpchar', n);
  execute format('alter table V_XLXSCLQDWLHQ add V_XLXSCLQDWLHQ_JG%s numeric', n);
end loop; end $$;
create table XLXSBJCL (
  XLXSBJCL_BJCLID bpchar primary key, XLXSBJCL_BJCLMC bpchar, XLXSBJCL_BJHQ bpchar, XLXSBJCL_JGYBJCLID bpchar);
create table XLXSWLHQ (XLXSWLHQ_WLID bpchar not null, XLXSWLHQ_JGBID bpchar not null, XLXSWLHQ_YXQS timestamp, XLXSWLHQ_YXQZ timestamp,
  XLXSWLHQ_WSJG numeric, XLXSWLHQ_HSJG numeric, XLXSWLHQ_WSJGF numeric, XLXSWLHQ_HSJGF numeric,
  XLXSWLHQ_JGYBJCLID1 bpchar, XLXSWLHQ_JGBL1 numeric);
-- a quotation's own item prices (the material cost trace reads them before the market price)
create table XLXSBJDWLHQ (XLXSBJDWLHQ_BJDID bpchar not null, XLXSBJDWLHQ_WLID bpchar not null, XLXSBJDWLHQ_WSJG numeric,
  XLXSBJDWLHQ_HSJG numeric, primary key (XLXSBJDWLHQ_BJDID, XLXSBJDWLHQ_WLID));
create table XLXSCLHQ (XLXSCLHQ_JGBID bpchar not null, XLXSCLHQ_BJCLID bpchar not null, XLXSCLHQ_WSJG numeric, XLXSCLHQ_HSJG numeric,
  XLXSCLHQ_WSJGF numeric, XLXSCLHQ_HSJGF numeric, XLXSCLHQ_BZ bpchar, XLXSCLHQ_JGYBJCLID1 bpchar, XLXSCLHQ_HSJG1 numeric,
  XLXSCLHQ_WSJG1 numeric, XLXSCLHQ_JGBL1 numeric, XLXSCLHQ_YXQS timestamp, XLXSCLHQ_YXQZ timestamp,
  XLXSCLHQ_WHR bpchar, XLXSCLHQ_WHRID bpchar, XLXSCLHQ_WHSJ timestamp);
-- one user's working copy of a price table's material prices
create table V_XLXSCLHQ (V_XLXSCLHQ_ID numeric, V_XLXSCLHQ_JGBID bpchar, V_XLXSCLHQ_BJCLID bpchar, V_XLXSCLHQ_WSJG numeric,
  V_XLXSCLHQ_HSJG numeric, V_XLXSCLHQ_WSJGF numeric, V_XLXSCLHQ_HSJGF numeric, V_XLXSCLHQ_BZ bpchar, V_XLXSCLHQ_JGYBJCLID1 bpchar,
  V_XLXSCLHQ_HSJG1 numeric, V_XLXSCLHQ_WSJG1 numeric, V_XLXSCLHQ_JGBL1 numeric, V_XLXSCLHQ_YXQS timestamp,
  V_XLXSCLHQ_TZRYID bpchar, V_XLXSCLHQ_TZRYGH bpchar, V_XLXSCLHQ_TZRYMC bpchar,
  V_XLXSCLHQ_WHR bpchar, V_XLXSCLHQ_WHRID bpchar, V_XLXSCLHQ_WHSJ timestamp);

-- RoundFix(x, n): x rounded to n decimals, halves away from zero
create or replace function RoundFix(numeric, integer) returns numeric
  as 'select round($1, $2)' language sql immutable;
-- Quote materials, product material usage, reel unit weights, and the help and query pages of the quotation (UMIDs 100860013, 100860045, 100860132, 100860140, 100860154, 100860156, 100860070)
-- factories, material categories, materials, and the material usage of products by factory
create table GC (GC_GCID bpchar primary key, GC_GCMC bpchar, GC_TYBZ bpchar);
create table PL (PL_PIID bpchar primary key, PL_MC bpchar, PL_TYBZ bpchar);
create table WL (WL_WLID bpchar primary key, WL_MC bpchar, WL_GG bpchar, WL_PIID bpchar);
create table CLYLJSJG (CLYLJSJG_GCID bpchar, CLYLJSJG_CPWLID bpchar, CLYLJSJG_WLID bpchar);
-- quote-material mapping of materials
create table XLXSBJCLWL (XLXSBJCLWL_WLID bpchar primary key, XLXSBJCLWL_BJCLID bpchar, XLXSBJCLWL_JGYWLID bpchar, XLXSBJCLWL_BZ bpchar,
  XLXSBJCLWL_WHRID bpchar, XLXSBJCLWL_WHR bpchar, XLXSBJCLWL_WHSJ timestamp);
-- product material usage summaries and their detail rows
create table XLXSCPWLML (XLXSCPWLML_CPWLMLID bpchar primary key, XLXSCPWLML_CPWLMLMC bpchar, XLXSCPWLML_BZ bpchar,
  XLXSCPWLML_WHR bpchar, XLXSCPWLML_WHRID bpchar, XLXSCPWLML_WHSJ timestamp);
create table XLXSCPWLMX (XLXSCPWLMX_CPWLMLID bpchar not null);
-- reel unit weights by model, voltage grade, spec and standard; voltage grades; standards
create table XLBJPJDWZL (XLBJPJDWZL_XLXHID bpchar not null, XLBJPJDWZL_DYDJID bpchar not null, XLBJPJDWZL_XLGGID bpchar not null,
  XLBJPJDWZL_XLBZID bpchar not null, XLBJPJDWZL_PJDWZL numeric, XLBJPJDWZL_BJCPJLDW bpchar,
  XLBJPJDWZL_WHR bpchar, XLBJPJDWZL_WHRID bpchar, XLBJPJDWZL_WHSJ timestamp,
  primary key (XLBJPJDWZL_XLXHID, XLBJPJDWZL_DYDJID, XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLBZID));
create table XLDYDJB (
  XLDYDJB_DYDJID bpchar primary key, XLDYDJB_TYBZ bpchar, XLDYDJB_XH numeric, XLDYDJB_DYDJFL bpchar);
create table XLBZ (XLBZ_XLBZID bpchar primary key, XLBZ_XLBZLXMC bpchar, XLBZ_PX numeric);
-- quote categories
create table XLXSBJFL (XLXSBJFL_BJFLID bpchar primary key, XLXSBJFL_BJFLMC bpchar, XLXSBJFL_TYBZ bpchar, XLXSBJFL_XSXH numeric,
  XLXSBJFL_JLRBJCP bpchar, XLXSBJFL_CPBJMRXSWS bpchar, XLXSBJFL_BJJCLLX bpchar, XLXSBJFL_LJJCLLX bpchar, XLXSBJFL_ZDXJJCLLX bpchar, XLXSBJFL_JYF bpchar,
  XLXSBJFL_YFWLID bpchar, XLXSBJFL_BJHYF bpchar);
-- read by the stand-in (stubs/Workflow.cs): the workflows of a business object, and the staff
create table WF (WF_DXID bpchar not null, WF_WFID bpchar primary key, WF_WFMC bpchar);
create table RYXX (RYXX_GH bpchar primary key, RYXX_XM bpchar);

-- Freight ratios by copper/aluminium price range, and the freight import
create table XZQH (XZQH_XZQHID bpchar primary key, XZQH_FID bpchar, XZQH_PROVINCE bpchar, XZQH_CITY bpchar, XZQH_COUNTY bpchar);
create table XLXSBJDQYFZB (XLXSBJDQYFZB_XZQHID bpchar not null, XLXSBJDQYFZB_GCID bpchar not null, XLXSBJDQYFZB_YFJSFS bpchar,
  XLXSBJDQYFZB_WHR bpchar, XLXSBJDQYFZB_WHRID bpchar, XLXSBJDQYFZB_WHSJ timestamp,
  primary key (XLXSBJDQYFZB_XZQHID, XLXSBJDQYFZB_GCID));
-- Quote factors by model, spec, voltage grade and quantity range (UMID 100860178), and the other quote-factor pages
-- factor values by model/spec/voltage and quantity range (an upper bound of 0: no upper end)
create table XLXSBJDYZZM (XLXSBJDYZZM_JGBID bpchar not null, XLXSBJDYZZM_XLXHID bpchar not null,
  XLXSBJDYZZM_XLGGID bpchar not null, XLXSBJDYZZM_DYDJID bpchar not null, XLXSBJDYZZM_BJSLSX numeric not null,
  XLXSBJDYZZM_BJSLXX numeric not null, XLXSBJDYZZM_YZID bpchar not null, XLXSBJDYZZM_YZZ numeric,
  XLXSBJDYZZM_WHR bpchar, XLXSBJDYZZM_WHRID bpchar, XLXSBJDYZZM_WHSJ timestamp,
  primary key (XLXSBJDYZZM_JGBID, XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID,
    XLXSBJDYZZM_BJSLSX, XLXSBJDYZZM_BJSLXX, XLXSBJDYZZM_YZID));
-- quotation factor values by model/voltage/core structure/cross-section range (copied from XLXSJGBYZZ4)
create table XLXSBJDYZZ7 (XLXSBJDYZZ7_JGBID bpchar not null, XLXSBJDYZZ7_YZID bpchar not null, XLXSBJDYZZ7_YZZ numeric,
  XLXSBJDYZZ7_XLXHID bpchar, XLXSBJDYZZ7_DYDJID bpchar, XLXSBJDYZZ7_XXJGID bpchar,
  XLXSBJDYZZ7_ZXJMXX numeric, XLXSBJDYZZ7_ZXJMSX numeric,
  XLXSBJDYZZ7_WHR bpchar, XLXSBJDYZZ7_WHRID bpchar, XLXSBJDYZZ7_WHSJ timestamp);
-- factor add-point expansion: a model (voltage) expands to another with the add-point value
create table TJYZJDKCB (TJYZJDKCB_YZID bpchar not null, TJYZJDKCB_KCQXLXHID bpchar not null, TJYZJDKCB_KCHXLXHID bpchar not null,
  TJYZJDKCB_DYDJID bpchar, TJYZJDKCB_KCHDYDJID bpchar, TJYZJDKCB_XXJGID bpchar,
  TJYZJDKCB_ZXJMXX numeric, TJYZJDKCB_ZXJMSX numeric, TJYZJDKCB_JDZ numeric,
  TJYZJDKCB_WHR bpchar, TJYZJDKCB_WHRID bpchar, TJYZJDKCB_WHSJ timestamp);
-- Quotation collision analysis (ZDFXList, UMID 100860068) and the quotation settings
create table XLXSBJD (
  XLXSBJD_BJDID bpchar primary key, XLXSBJD_BJFLID bpchar, XLXSBJD_BJRQ timestamp, XLXSBJD_BZ bpchar,
  XLXSBJD_KH bpchar, XLXSBJD_KHLXR bpchar, XLXSBJD_KQZYZDBS bpchar, XLXSBJD_LXDH bpchar, XLXSBJD_SQR bpchar,
  XLXSBJD_SQRID bpchar, XLXSBJD_TXY bpchar, XLXSBJD_WFID bpchar, XLXSBJD_WFINST bpchar, XLXSBJD_WHR bpchar,
  XLXSBJD_WHRID bpchar, XLXSBJD_WHSJ timestamp, XLXSBJD_WPID bpchar, XLXSBJD_XMID bpchar, XLXSBJD_XMMC bpchar,
  XLXSBJD_YWLX bpchar, XLXSBJD_ZB bpchar, XLXSBJD_ZDQRRGH bpchar, XLXSBJD_ZDQRSJ timestamp, XLXSBJD_ZJE numeric,
  XLXSBJD_JGBID bpchar, XLXSBJD_CLHQJGBID bpchar, XLXSBJD_XZQHID bpchar, XLXSBJD_KHID bpchar, XLXSBJD_XM bpchar,
  XLXSBJD_TJ numeric, XLXSBJD_LJ numeric, XLXSBJD_FKQXNR bpchar, XLXSBJD_SQRGH bpchar, XLXSBJD_SQRQ bpchar);
create table XLXSBJDMX (
  XLXSBJDMX_BJDID bpchar not null, XLXSBJDMX_XH numeric not null, XLXSBJDMX_BJSL numeric, XLXSBJDMX_DYDJID bpchar,
  XLXSBJDMX_JLDW bpchar, XLXSBJDMX_XLBZID bpchar, XLXSBJDMX_XLGGID bpchar, XLXSBJDMX_XLXHID bpchar,
  XLXSBJDMX_YWLX bpchar, XLXSBJDMX_XSSX numeric, XLXSBJDMX_BJCP bpchar, XLXSBJDMX_JGBBJ numeric,
  XLXSBJDMX_TZCPBJ numeric, XLXSBJDMX_CPBJ numeric, XLXSBJDMX_BJJE numeric, XLXSBJDMX_BJTJCZ bpchar,
  XLXSBJDMX_TZZDXJ bpchar, XLXSBJDMX_CLCB numeric, XLXSBJDMX_BJDHQCLCB numeric, XLXSBJDMX_JGBBJTZ bpchar,
  XLXSBJDMX_JGBBJGXSJ timestamp, XLXSBJDMX_BZ bpchar, XLXSBJDMX_BJLY bpchar, XLXSBJDMX_WHR bpchar,
  XLXSBJDMX_WHRID bpchar, XLXSBJDMX_WHSJ timestamp, XLXSBJDMX_ZDXJ numeric, XLXSBJDMX_JSJ numeric,
  primary key (XLXSBJDMX_BJDID, XLXSBJDMX_XH));
-- words of the project names, and the project names exempt from the check (ClassChangeRecord)
create table XLXSBJZDCZ (XLXSBJZDCZ_BJDID bpchar not null, XLXSBJZDCZ_XMCZ bpchar not null);
create table XLXSBJZDBJYXX (XLXSBJZDBJYXX_XXLX bpchar not null, XLXSBJZDBJYXX_XXNR bpchar not null,
  primary key (XLXSBJZDBJYXX_XXLX, XLXSBJZDBJYXX_XXNR));
-- model/spec mapping for the analysis
create table ZDFXXHGGDZB (ZDFXXHGGDZB_XLXHID bpchar, ZDFXXHGGDZB_XLGGID bpchar, ZDFXXHGGDZB_ZDXLXHID bpchar, ZDFXXHGGDZB_ZDXLGGID bpchar);
-- customers, payments, filed projects
create table KH (KH_KHID bpchar primary key, KH_MC bpchar, KH_TXY bpchar);
create table BJD (BJD_BJDID bpchar primary key);
create table YXXM (YXXM_XMID bpchar primary key, YXXM_TXY bpchar, YXXM_BARQS timestamp, YXXM_BARQZ timestamp, YXXM_CRMKHID bpchar,
  YXXM_CRMKHID2 bpchar, YXXM_CRMKHID3 bpchar, YXXM_CRMKHID4 bpchar, YXXM_WPID bpchar);
create table KHXX (KHXX_CRMKHID bpchar primary key, KHXX_MC bpchar);
-- GE(a, b): a >= b, as the collision SQL uses it for a condition
create or replace function GE(numeric, numeric) returns boolean as 'select $1 >= $2' language sql immutable;

-- The quotation pages: the quotation card's save check, set-factor dialog, material cost trace, quotation sheet import and the quotation query pages
create table XLXSBJFLBJRHQCL (XLXSBJFLBJRHQCL_BJFLID bpchar not null, XLXSBJFLBJRHQCL_BJCLID bpchar not null,
  primary key (XLXSBJFLBJRHQCL_BJFLID, XLXSBJFLBJRHQCL_BJCLID));
create table XLXSBJFLJSLM (XLXSBJFLJSLM_BJFLID bpchar not null, XLXSBJFLJSLM_LMID bpchar not null, XLXSBJFLJSLM_YCBZ bpchar,
  primary key (XLXSBJFLJSLM_BJFLID, XLXSBJFLJSLM_LMID));
create table XLXSBJDMXZP (XLXSBJDMXZP_BJDID bpchar not null, XLXSBJDMXZP_BJDXH numeric not null, XLXSBJDMXZP_ZPXH numeric not null,
  XLXSBJDMXZP_DC numeric, XLXSBJDMXZP_DS numeric, XLXSBJDMXZP_PJCZ bpchar, XLXSBJDMXZP_PJWJ numeric, XLXSBJDMXZP_PJNJ numeric,
  XLXSBJDMXZP_PJKD numeric, XLXSBJDMXZP_YSFL bpchar, XLXSBJDMXZP_WHR bpchar, XLXSBJDMXZP_WHSJ timestamp,
  primary key (XLXSBJDMXZP_BJDID, XLXSBJDMXZP_BJDXH, XLXSBJDMXZP_ZPXH));
create table XLXSBJCSYCRZ (XLXSBJCSYCRZ_BJDID bpchar, XLXSBJCSYCRZ_XH numeric, XLXSBJCSYCRZ_YCYY bpchar,
  XLXSBJCSYCRZ_WHR bpchar, XLXSBJCSYCRZ_WHRID bpchar, XLXSBJCSYCRZ_WHSJ timestamp);
-- Price adjustments by product feature, region and cross-section, and the cable model attributes (UMIDs 100860166, 100860026, 1008600xx)
create table XSQY (XSQY_XSQYID bpchar primary key, XSQY_XSQYMC bpchar, XSQY_TYBZ bpchar);
create table XLDTCLB (XLDTCLB_DTCLID bpchar not null, XLDTCLB_WLMC bpchar, XLDTCLB_WLID bpchar);
create table XLXSJGBYZZ2 (XLXSJGBYZZ2_JGBID bpchar not null, XLXSJGBYZZ2_CPYT bpchar not null, XLXSJGBYZZ2_DYDJFL bpchar,
  XLXSJGBYZZ2_DTCLID bpchar, XLXSJGBYZZ2_BJCLID bpchar, XLXSJGBYZZ2_YZID bpchar, XLXSJGBYZZ2_YZZ numeric,
  XLXSJGBYZZ2_WHR bpchar, XLXSJGBYZZ2_WHRID bpchar, XLXSJGBYZZ2_WHSJ bpchar);
-- (WHSJ of XLXSJGBYZZ2 is written as a text literal in a union of selects, which PostgreSQL types as text)
create table XLCPYT (XLCPYT_CPYT bpchar primary key, XLCPYT_CPYTMC bpchar);

-- List prices by model, spec, voltage grade and standard (UMID 100860017)
create table XLXHGGJSJGB (XLXHGGJSJGB_JGCZBID bpchar, XLXHGGJSJGB_JGCZBBBID bpchar, XLXHGGJSJGB_JGCZBXH numeric, XLXHGGJSJGB_DRHH numeric,
  XLXHGGJSJGB_JSXH numeric, XLXHGGJSJGB_BXWJ numeric);
create table XLXSBJYLZD (XLXSBJYLZD_SQDH bpchar primary key, XLXSBJYLZD_BJDID bpchar);
create table XLXSBJYLZDMX (XLXSBJYLZDMX_SQDH bpchar, XLXSBJYLZDMX_XLXHID bpchar, XLXSBJYLZDMX_XLGGID bpchar, XLXSBJYLZDMX_XLBZID bpchar, XLXSBJYLZDMX_DYDJID bpchar);
create table XLXSBJDYZZA (XLXSBJDYZZA_JGBID bpchar not null, XLXSBJDYZZA_YZID bpchar not null, XLXSBJDYZZA_XLXHID bpchar, XLXSBJDYZZA_XLGGID bpchar,
  XLXSBJDYZZA_DYDJID bpchar, XLXSBJDYZZA_XLBZID bpchar, XLXSBJDYZZA_YZZ numeric, XLXSBJDYZZA_WHR bpchar, XLXSBJDYZZA_WHRID bpchar, XLXSBJDYZZA_WHSJ timestamp);
create table BJCPXX (BJCPXX_XLXHID bpchar, BJCPXX_XLGGID bpchar, BJCPXX_XLBZID bpchar, BJCPXX_DYDJID bpchar, BJCPXX_WJ numeric,
  BJCPXX_WHR bpchar, BJCPXX_WHRID bpchar, BJCPXX_WHSJ timestamp);
