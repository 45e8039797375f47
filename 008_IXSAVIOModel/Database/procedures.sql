-- The lab database's stored procedures, as PostgreSQL functions (the SQL Server stand-in calls `KO_X @p0, @p1` as
-- `SELECT * FROM ko_x(...)`). Loaded by stubs/SqlServer/start-db before the tables exist (the API creates them at start).
SET check_function_bodies = off;
SET client_min_messages = warning;

-- ===== Start the web API (#3) =====

-- KA_Login @UserName, @Password: the user's fields as (Key, Value) rows, then one ('Permission', code) row per
-- permission granted; no row for a wrong user name or password or an inactive user.
DROP FUNCTION IF EXISTS ka_login(text, text);
CREATE FUNCTION ka_login(username text, password text)
RETURNS TABLE (key text, value text)
LANGUAGE sql STABLE AS $$
    SELECT x.k, x.v
    FROM users u
    CROSS JOIN LATERAL (VALUES ('UserId', u.userid::text), ('UserName', u.username), ('UserNameAR', u.userfname)) AS x(k, v)
    WHERE u.username = ka_login.username AND u.userpass = ka_login.password AND u.active
    UNION ALL
    SELECT 'Permission', p.permissioncode
    FROM users u
    JOIN userpermissions up ON up.userid = u.userid
    JOIN permission p ON p.permissionid = up.permissionid AND p.isacive
    WHERE u.username = ka_login.username AND u.userpass = ka_login.password AND u.active
$$;

-- ===== Lookups (#4) =====



-- ===== Customers (#5) =====



-- ===== Visits (#6) =====



-- ===== Medical tests and price lists (#7) =====



-- ===== Monitors, WhatsApp and operation events (#8) =====



-- ===== Doctors and reports (#9) =====



-- ===== Users, permissions, profile and chat users (#10) =====



-- ===== Search (#11) =====



-- ===== Home visits (#12) =====



-- ===== Hubs and Telegram (#13) =====



-- ===== Desktop (#14) =====


