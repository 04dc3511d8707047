-- 收入统计的存储过程：参数名和次序与 Tmp_Income_CH_Do 的调用一致，最后一个 OUT pOut 成功时为 ''，否则为错误信息。
-- 每次先清空所填的临时表；写入的 FEE_DATE 一律为当天（读取方按当天取临时表的行）。
-- 日期参数在声明段转换：日期不合法时直接报错，交调用方提示。

-- 住院收入：pOpr_Type 0 记开单医生 DOC_ID，1 记手术医生 OPR_DOC_ID，2 记护士 NUR_ID（1、2 只取写了人员的费用）；
-- pIn_Out '2' 按出院日期，否则按发生日期；pClass_Type '2' 按发票科目，否则按核算科目；
-- pStatAnt 1 时抗生素费用另以科目 '@@@' 再汇总一遍。pDate、pDate_Type 不影响结果。
CREATE OR REPLACE FUNCTION InsertTmp_I_Income_CH(
    pBegin_Date varchar, pEnd_Date varchar, pDiv_Code varchar, pOpr_Type integer,
    pDept_Code varchar, pMt_Group varchar, pDoc varchar, pDate integer, pDate_Type varchar,
    pIn_Out varchar, pClass_Type varchar, pStatAnt integer, OUT pOut varchar)
LANGUAGE plpgsql AS $$
DECLARE
    vBegin date := TO_DATE(pBegin_Date, 'YYYYMMDD');
    vEnd   date := TO_DATE(pEnd_Date, 'YYYYMMDD');
BEGIN
    pOut := '';
    DELETE FROM TMP_INCOME;

    INSERT INTO TMP_INCOME (FEE_DATE, DIV_CODE, DEPT_CODE, MT_GROUP, STAFF_CODE, ACNT_DIV, ACC_CLASS, FEE)
    SELECT CURRENT_DATE, f.DIV_CDE, f.DEPT_CDE, f.MT_GROUP, f.STAFF_CODE, f.ACNT_DIV, c.ACC_CLASS, SUM(f.TOT_AMT)
      FROM (SELECT l.*,
                   CASE pOpr_Type WHEN 1 THEN l.OPR_DOC_ID WHEN 2 THEN l.NUR_ID ELSE l.DOC_ID END AS STAFF_CODE,
                   CASE WHEN pIn_Out = '2' THEN l.OUT_DT ELSE l.FEE_DT END AS STAT_DT,
                   CASE WHEN pClass_Type = '2' THEN l.INV_CLAS_CDE ELSE l.ACC_CLAS_CDE END AS CLASS_CDE
              FROM IPM_FEE_LIST l) f
      CROSS JOIN LATERAL (SELECT f.CLASS_CDE AS ACC_CLASS
                          UNION ALL
                          SELECT '@@@' WHERE pStatAnt = 1 AND f.ANT_FLG = 'Y') c
     WHERE f.STAT_DT BETWEEN vBegin AND vEnd
       AND (COALESCE(pDiv_Code, '') = '' OR f.DIV_CDE = pDiv_Code)
       AND (COALESCE(pDept_Code, '') = '' OR f.DEPT_CDE = pDept_Code)
       AND (COALESCE(pMt_Group, '') = '' OR f.MT_GROUP = pMt_Group)
       AND (COALESCE(pDoc, '') = '' OR f.STAFF_CODE = pDoc)
       AND (pOpr_Type NOT IN (1, 2) OR COALESCE(f.STAFF_CODE, '') <> '')
     GROUP BY f.DIV_CDE, f.DEPT_CDE, f.MT_GROUP, f.STAFF_CODE, f.ACNT_DIV, c.ACC_CLASS;
EXCEPTION
    WHEN OTHERS THEN
        pOut := SQLERRM;
END;
$$;

-- 门诊收入：同上，取 OPM_FEE_LIST 按发生日期，记开单医生，DEPT_CODE 为空；pIn_Out、pClass_Type 为整数。
CREATE OR REPLACE FUNCTION InsertTmp_O_Income_CH(
    pBegin_Date varchar, pEnd_Date varchar, pDiv_Code varchar, pMt_Group varchar, pDoc varchar,
    pDate integer, pDate_Type varchar, pIn_Out integer, pClass_Type integer, pStatAnt integer,
    OUT pOut varchar)
LANGUAGE plpgsql AS $$
DECLARE
    vBegin date := TO_DATE(pBegin_Date, 'YYYYMMDD');
    vEnd   date := TO_DATE(pEnd_Date, 'YYYYMMDD');
BEGIN
    pOut := '';
    DELETE FROM TMP_INCOME;

    INSERT INTO TMP_INCOME (FEE_DATE, DIV_CODE, DEPT_CODE, MT_GROUP, STAFF_CODE, ACNT_DIV, ACC_CLASS, FEE)
    SELECT CURRENT_DATE, f.DIV_CDE, NULL, f.MT_GROUP, f.DOC_ID, f.ACNT_DIV, c.ACC_CLASS, SUM(f.TOT_AMT)
      FROM OPM_FEE_LIST f
      CROSS JOIN LATERAL (SELECT CASE WHEN pClass_Type = 2 THEN f.INV_CLAS_CDE ELSE f.ACC_CLAS_CDE END AS ACC_CLASS
                          UNION ALL
                          SELECT '@@@' WHERE pStatAnt = 1 AND f.ANT_FLG = 'Y') c
     WHERE f.FEE_DT BETWEEN vBegin AND vEnd
       AND (COALESCE(pDiv_Code, '') = '' OR f.DIV_CDE = pDiv_Code)
       AND (COALESCE(pMt_Group, '') = '' OR f.MT_GROUP = pMt_Group)
       AND (COALESCE(pDoc, '') = '' OR f.DOC_ID = pDoc)
     GROUP BY f.DIV_CDE, f.MT_GROUP, f.DOC_ID, f.ACNT_DIV, c.ACC_CLASS;
EXCEPTION
    WHEN OTHERS THEN
        pOut := SQLERRM;
END;
$$;

-- 收入汇总：TMP_INCOME 按科室、病区、组、人员、核算科室汇总到 TMP_INC_SUM。
-- INC_SUM 为 '@@@' 以外的全部，MED_INCOME 为药品科目（INC_TYPE '1'），MTR_INCOME 为材料科目（INC_TYPE '2'），
-- MT_INCOME1 为 '@@@'（抗生素部分）。科目类别取 MST_ACC_CLAS，pClass_Type '2' 时取 MST_INV_CLAS。
CREATE OR REPLACE FUNCTION InsertTmp_Inc_Sum_CH(pClass_Type varchar, OUT pOut varchar)
LANGUAGE plpgsql AS $$
BEGIN
    pOut := '';
    DELETE FROM TMP_INC_SUM;

    INSERT INTO TMP_INC_SUM (FEE_DATE, DIV_CODE, DEPT_CODE, MT_GROUP, STAFF_CODE, ACNT_DIV,
                             INC_SUM, MED_INCOME, MTR_INCOME, MT_INCOME1)
    SELECT CURRENT_DATE, t.DIV_CODE, t.DEPT_CODE, t.MT_GROUP, t.STAFF_CODE, t.ACNT_DIV,
           SUM(CASE WHEN t.ACC_CLASS <> '@@@' THEN t.FEE ELSE 0 END),
           SUM(CASE WHEN t.ACC_CLASS <> '@@@' AND c.INC_TYPE = '1' THEN t.FEE ELSE 0 END),
           SUM(CASE WHEN t.ACC_CLASS <> '@@@' AND c.INC_TYPE = '2' THEN t.FEE ELSE 0 END),
           SUM(CASE WHEN t.ACC_CLASS = '@@@' THEN t.FEE ELSE 0 END)
      FROM TMP_INCOME t
      LEFT JOIN (SELECT ACC_CLAS_CDE AS CLASS_CDE, INC_TYPE FROM MST_ACC_CLAS WHERE COALESCE(pClass_Type, '') <> '2'
                 UNION ALL
                 SELECT INV_CLAS_CDE, INC_TYPE FROM MST_INV_CLAS WHERE pClass_Type = '2') c
        ON c.CLASS_CDE = t.ACC_CLASS
     GROUP BY t.DIV_CODE, t.DEPT_CODE, t.MT_GROUP, t.STAFF_CODE, t.ACNT_DIV;
EXCEPTION
    WHEN OTHERS THEN
        pOut := SQLERRM;
END;
$$;
