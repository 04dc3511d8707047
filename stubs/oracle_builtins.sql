-- 替身：Oracle 的内置对象。PostgreSQL 代替 Oracle 服务器，给出项目 SQL 用到而 PostgreSQL 没有的三样：
-- DUAL（单行视图，列 SYSDATE 为当前日期时间，精确到秒）、NVL、LAST_DAY。先于 db/ 载入。

CREATE OR REPLACE VIEW DUAL AS
    SELECT LOCALTIMESTAMP(0) AS SYSDATE;

CREATE OR REPLACE FUNCTION NVL(pValue anycompatible, pDefault anycompatible)
    RETURNS anycompatible
    LANGUAGE sql IMMUTABLE
    AS $$ SELECT COALESCE(pValue, pDefault) $$;

CREATE OR REPLACE FUNCTION LAST_DAY(pDate date)
    RETURNS date
    LANGUAGE sql IMMUTABLE
    AS $$ SELECT (date_trunc('month', pDate) + interval '1 month - 1 day')::date $$;
