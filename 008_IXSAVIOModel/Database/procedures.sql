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

-- AK_GetAllPermissionsAndUserGranted @userID, @CurrentUserId: every active permission, with whether the user holds it.
DROP FUNCTION IF EXISTS ak_getallpermissionsandusergranted(integer, integer);
CREATE FUNCTION ak_getallpermissionsandusergranted(userid integer, currentuserid integer)
RETURNS TABLE (permissionid integer, permissioncode text, permissionname text, permissiondetails text, isgranted boolean)
LANGUAGE sql STABLE AS $$
    SELECT p.permissionid, p.permissioncode, p.permissionname, p.permissiondetails,
           EXISTS (SELECT 1 FROM userpermissions up WHERE up.permissionid = p.permissionid AND up.userid = ak_getallpermissionsandusergranted.userid)
    FROM permission p
    WHERE p.isacive
    ORDER BY p.permissionname
$$;

-- KHA_GetAllUsersForPermissionGranted @PermissionId: every active user, with whether the user holds the permission.
DROP FUNCTION IF EXISTS kha_getallusersforpermissiongranted(integer);
CREATE FUNCTION kha_getallusersforpermissiongranted(permissionid integer)
RETURNS TABLE (userid integer, userfname text, isgranted boolean)
LANGUAGE sql STABLE AS $$
    SELECT u.userid, u.userfname,
           EXISTS (SELECT 1 FROM userpermissions up WHERE up.userid = u.userid AND up.permissionid = kha_getallusersforpermissiongranted.permissionid)
    FROM users u
    WHERE u.active
    ORDER BY u.userfname
$$;

-- AK_GetLastOperationForUser @userId: the user's latest operation log row.
DROP FUNCTION IF EXISTS ak_getlastoperationforuser(integer);
CREATE FUNCTION ak_getlastoperationforuser(userid integer)
RETURNS TABLE (actiontype text, "time" text, fulldesctiption text, objectdetails text)
LANGUAGE sql STABLE AS $$
    SELECT o.actiontype::text, to_char(o.createdat, 'YYYY-MM-DD HH24:MI:SS'), o.fulldesctiption, o.objectdetails
    FROM operationlog o
    WHERE o.createdby = ak_getlastoperationforuser.userid
    ORDER BY o.createdat DESC, o.operationlogid DESC
    LIMIT 1
$$;

-- KHA_GetAllUsersForChat @OnlineUsers (ids of the users connected to the hubs): every active user, online ones first.
DROP FUNCTION IF EXISTS kha_getallusersforchat(text[]);
CREATE FUNCTION kha_getallusersforchat(onlineusers text[])
RETURNS TABLE (userid integer, userfname text, isonline boolean)
LANGUAGE sql STABLE AS $$
    SELECT u.userid, u.userfname, u.userid::text = ANY (kha_getallusersforchat.onlineusers)
    FROM users u
    WHERE u.active
    ORDER BY 3 DESC, u.userfname
$$;



-- ===== Search (#11) =====



-- ===== Home visits (#12) =====



-- ===== Hubs and Telegram (#13) =====



-- ===== Desktop (#14) =====


