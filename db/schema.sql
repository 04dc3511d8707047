-- 收入统计模块用到的表（代码所读的列，写法与代码一致）。在 stubs/oracle_builtins.sql 之后载入；可重复执行。

-- 人员
CREATE TABLE IF NOT EXISTS MST_STAF (
    USR_ID      varchar(20) PRIMARY KEY,
    STAFF_NAME  varchar(50)
);

-- 核算单元（科室）
CREATE TABLE IF NOT EXISTS MST_DIV (
    DIV_CODE    varchar(20) PRIMARY KEY,
    DIV_NAME    varchar(100),
    UP_DIV_CDE  varchar(20),
    LOWEST_FLAG varchar(1),
    PAY_FLAG    varchar(1),
    SPELL_CODE  varchar(20),
    FV_CODE     varchar(20)
);

-- 病区
CREATE TABLE IF NOT EXISTS IPM_DEPT (
    DEPT_CDE    varchar(20) PRIMARY KEY,
    DEPT_NM     varchar(100),
    SEQ         integer NOT NULL,
    FLAG        varchar(1),
    SPEL_CDE    varchar(20),
    FV_CDE      varchar(20)
);

-- 核算科目；INC_TYPE：'1' 药品，'2' 材料，其他为医疗收入
CREATE TABLE IF NOT EXISTS MST_ACC_CLAS (
    ACC_CLAS_CDE varchar(20) PRIMARY KEY,
    ACC_CLAS_NM  varchar(100),
    STA_CLAS_CDE varchar(20),
    O_FLG        varchar(1),
    I_FLG        varchar(1),
    C_FLG        varchar(1),
    INC_TYPE     varchar(1)
);

-- 发票科目
CREATE TABLE IF NOT EXISTS MST_INV_CLAS (
    INV_CLAS_CDE varchar(20) PRIMARY KEY,
    INV_CLAS_NM  varchar(100),
    INC_TYPE     varchar(1)
);

-- 月末在院病人费用；PAY_END_DATE 为 'YYYY-MM'
CREATE TABLE IF NOT EXISTS IPM_FEE_LIST_TEMP (
    REG_SEQ      varchar(20),
    IN_NO        varchar(20),
    ACC_CLAS_CDE varchar(20),
    TOT_AMT      numeric(12,2),
    PAY_END_DATE varchar(7)
);

-- 月末金额；TYPE '1' 为预缴款
CREATE TABLE IF NOT EXISTS IPM_INPAT_MONTHFEE (
    DATESEQ      varchar(20),
    IN_NO        varchar(20),
    TYPE         varchar(1),
    AMT          numeric(12,2),
    PAY_END_DATE varchar(7)
);

-- 每日床位记录
CREATE TABLE IF NOT EXISTS IPM_BED_HISTORY (
    DATESEQ   varchar(20),
    IN_NO     varchar(20),
    CHT_ID    varchar(20),
    CHT_NM    varchar(50),
    DEPT_CDE  varchar(20),
    DIV_CDE   varchar(20),
    BED_CDE   varchar(20),
    INSU_TYPE varchar(20),
    REC_DT    date,
    BED_STAT  varchar(1),
    USE_STAT  varchar(1)
);

-- 统计临时表：由存储过程填充
CREATE TABLE IF NOT EXISTS TMP_INCOME (
    FEE_DATE   date,
    DIV_CODE   varchar(20),
    DEPT_CODE  varchar(20),
    MT_GROUP   varchar(20),
    STAFF_CODE varchar(20),
    ACNT_DIV   varchar(20),
    ACC_CLASS  varchar(20),
    FEE        numeric(12,2)
);

CREATE TABLE IF NOT EXISTS TMP_INC_SUM (
    FEE_DATE   date,
    DIV_CODE   varchar(20),
    DEPT_CODE  varchar(20),
    MT_GROUP   varchar(20),
    STAFF_CODE varchar(20),
    ACNT_DIV   varchar(20),
    INC_SUM    numeric(12,2),
    MED_INCOME numeric(12,2),
    MTR_INCOME numeric(12,2),
    MT_INCOME1 numeric(12,2)
);

-- 系统参数与字典
CREATE TABLE IF NOT EXISTS SYS_PARM (
    PARM_NM  varchar(50) PRIMARY KEY,
    PARM_VAL varchar(200)
);

CREATE TABLE IF NOT EXISTS SYS_DICT (
    DICT_ID varchar(20) PRIMARY KEY,
    DICT_NM varchar(50)
);

CREATE TABLE IF NOT EXISTS SYS_DICT_ITEM (
    DICT_ID  varchar(20),
    ITEM_CDE varchar(20),
    ITEM_NM  varchar(100),
    PRIMARY KEY (DICT_ID, ITEM_CDE)
);

-- 住院费用明细：一行一笔；OUT_DT 为出院日期（在院时为空），OPR_DOC_ID 为手术医生，NUR_ID 为护士，ANT_FLG 'Y' 为抗生素
CREATE TABLE IF NOT EXISTS IPM_FEE_LIST (
    IN_NO        varchar(20),
    FEE_DT       date,
    OUT_DT       date,
    DIV_CDE      varchar(20),
    DEPT_CDE     varchar(20),
    MT_GROUP     varchar(20),
    DOC_ID       varchar(20),
    OPR_DOC_ID   varchar(20),
    NUR_ID       varchar(20),
    ACNT_DIV     varchar(20),
    ACC_CLAS_CDE varchar(20),
    INV_CLAS_CDE varchar(20),
    ANT_FLG      varchar(1),
    TOT_AMT      numeric(12,2)
);

-- 门诊费用明细
CREATE TABLE IF NOT EXISTS OPM_FEE_LIST (
    FEE_DT       date,
    DIV_CDE      varchar(20),
    MT_GROUP     varchar(20),
    DOC_ID       varchar(20),
    ACNT_DIV     varchar(20),
    ACC_CLAS_CDE varchar(20),
    INV_CLAS_CDE varchar(20),
    ANT_FLG      varchar(1),
    TOT_AMT      numeric(12,2)
);
