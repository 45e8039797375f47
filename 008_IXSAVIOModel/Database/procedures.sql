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

-- The tests of a visit as one text (test caps in entry order); the monitors show it.
DROP FUNCTION IF EXISTS ak_visittests(text);
CREATE FUNCTION ak_visittests(docid text)
RETURNS text
LANGUAGE sql STABLE AS $$
    SELECT string_agg(coalesce(t.testcap, d.testcode::text), ', ' ORDER BY d.reqdetid)
    FROM reqdet d LEFT JOIN tests t ON t.testcode = d.testcode
    WHERE d.docid = ak_visittests.docid
$$;

-- AK_SamplingData @DateFrom, @DateTo, @BranchID: the branch's visits of the range whose sampling is not over: not
-- pulled yet (neither pulled nor pulled under), or pulled with a second pull due (PULLSECOND = 1) and not pulled again.
DROP FUNCTION IF EXISTS ak_samplingdata(timestamp, timestamp, integer);
CREATE FUNCTION ak_samplingdata(datefrom timestamp, dateto timestamp, branchid integer)
RETURNS TABLE (dayserial integer, visitid text, visitdate timestamp, customercode text, customername text, tests text,
               pullby integer, pullat timestamp, needpullsecond boolean, pullsecondby integer, pullsecondat timestamp,
               pullunderby integer, pullunderat timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.dayserial, r.docid, r.docdate, r.custcode, coalesce(c.custname, r.custname), ak_visittests(r.docid),
           r.pull, r.pull_at, r.pullsecond = 1, r.pullsecond_by, r.pullsecond_at, r.pullunder_by, r.pullunder_at
    FROM req r LEFT JOIN customers c ON c.custcode = r.custcode
    WHERE r.pid = ak_samplingdata.branchid AND r.docdate BETWEEN ak_samplingdata.datefrom AND ak_samplingdata.dateto
      AND ((r.pull IS NULL AND r.pullunder_by IS NULL) OR (r.pullsecond = 1 AND r.pullsecond_by IS NULL))
    ORDER BY r.docdate, r.dayserial
$$;

-- AK_Review @BranchIds (BranchID rows), @DateRange (one DateFrom, DateTo row): the visits of those branches and that
-- range whose results are printed (Quest7) and not reviewed yet (Quest5).
DROP FUNCTION IF EXISTS ak_review(text[], jsonb);
CREATE FUNCTION ak_review(branchids text[], daterange jsonb)
RETURNS TABLE (dayserial integer, visitid text, visitdate timestamp, branchid integer, customercode text,
               customername text, tests text, printedby integer, printedat timestamp, revisionreason text,
               visitlater double precision)
LANGUAGE sql STABLE AS $$
    SELECT r.dayserial, r.docid, r.docdate, r.pid, r.custcode, coalesce(c.custname, r.custname), ak_visittests(r.docid),
           r.printed_by, r.printed_at, r.a44, r.later
    FROM req r
    CROSS JOIN jsonb_to_recordset(ak_review.daterange) AS p(datefrom timestamp, dateto timestamp)
    LEFT JOIN customers c ON c.custcode = r.custcode
    WHERE r.pid = ANY (ak_review.branchids::integer[]) AND r.docdate BETWEEN p.datefrom AND p.dateto
      AND r.quest7 AND NOT r.quest5
    ORDER BY r.docdate, r.dayserial
$$;

-- AK_Revision @BranchIds, @DateRange: the visits of those branches and that range whose results are ready
-- (computerin_by) and not printed yet, with the revision reason (a44) that UpdateReason writes.
DROP FUNCTION IF EXISTS ak_revision(text[], jsonb);
CREATE FUNCTION ak_revision(branchids text[], daterange jsonb)
RETURNS TABLE (dayserial integer, visitid text, visitdate timestamp, branchid integer, customercode text,
               customername text, tests text, resultreadyby integer, resultreadyat timestamp, revisionreason text)
LANGUAGE sql STABLE AS $$
    SELECT r.dayserial, r.docid, r.docdate, r.pid, r.custcode, coalesce(c.custname, r.custname), ak_visittests(r.docid),
           r.computerin_by, r.computerin_at, r.a44
    FROM req r
    CROSS JOIN jsonb_to_recordset(ak_revision.daterange) AS p(datefrom timestamp, dateto timestamp)
    LEFT JOIN customers c ON c.custcode = r.custcode
    WHERE r.pid = ANY (ak_revision.branchids::integer[]) AND r.docdate BETWEEN p.datefrom AND p.dateto
      AND r.computerin_by IS NOT NULL AND r.quest7 IS NOT TRUE
    ORDER BY r.docdate, r.dayserial
$$;

-- AK_Whatsapp @BranchIds, @Params (one row of filters): the visits of those branches and that range; each filter
-- left NULL applies no condition, TRUE keeps the visits that have it and FALSE those that don't: IsPrinted (Quest7),
-- IsWhatsapp (sent by WhatsApp), WithDeel (a deal), WithLater (an amount left to pay). WithAllHomeVisits,
-- WithWhatsAppCustomers and IncludeUrgent have no column in the lab's tables and apply no condition.
DROP FUNCTION IF EXISTS ak_whatsapp(text[], jsonb);
CREATE FUNCTION ak_whatsapp(branchids text[], params jsonb)
RETURNS TABLE (dayserial integer, customername text, filecode text, comment text, visitid text, customerid text,
               telephone text, mobile text, tests text, visitrevisionreason text, printed boolean, whatsapp integer,
               visitlater double precision, isasafra boolean, isculture boolean)
LANGUAGE sql STABLE AS $$
    SELECT r.dayserial, coalesce(c.custname, r.custname), c.ename, r.comment, r.docid, r.custcode, c.custtel, c.custmob,
           ak_visittests(r.docid), r.a44, coalesce(r.quest7, false), r.whatsapp_by, r.later, NULL::boolean, NULL::boolean
    FROM req r
    CROSS JOIN jsonb_to_recordset(ak_whatsapp.params) AS p(datefrom timestamp, dateto timestamp, isprinted boolean,
               iswhatsapp boolean, withallhomevisits boolean, withdeel boolean, withwhatsappcustomers boolean,
               includeurgent boolean, withlater boolean)
    LEFT JOIN customers c ON c.custcode = r.custcode
    WHERE r.pid = ANY (ak_whatsapp.branchids::integer[]) AND r.docdate BETWEEN p.datefrom AND p.dateto
      AND (p.isprinted IS NULL OR coalesce(r.quest7, false) = p.isprinted)
      AND (p.iswhatsapp IS NULL OR (r.whatsapp_by IS NOT NULL) = p.iswhatsapp)
      AND (p.withdeel IS NULL OR (coalesce(r.deelid, 0) <> 0) = p.withdeel)
      AND (p.withlater IS NULL OR (coalesce(r.later, 0) > 0) = p.withlater)
    ORDER BY r.docdate, r.dayserial
$$;

-- KHA_LoadPageEvent @PageID: what was done on a page, newest first: the operation log rows whose description
-- (LogFullDescription JSON) names the page, without the page visits (DataType Bool, written by AuthHub.logRouting).
DROP FUNCTION IF EXISTS kha_loadpageevent(integer);
CREATE FUNCTION kha_loadpageevent(pageid integer)
RETURNS TABLE (operationlogid integer, userid integer, username text, createdat timestamp, datatype integer, data text)
LANGUAGE sql STABLE AS $$
    SELECT l.operationlogid, l.createdby, u.username, l.createdat, (l.fulldesctiption::jsonb ->> 'DataType')::integer,
           l.fulldesctiption::jsonb ->> 'Data'
    FROM operationlog l LEFT JOIN users u ON u.userid = l.createdby
    WHERE (l.fulldesctiption::jsonb ->> 'PageId')::integer = kha_loadpageevent.pageid
      AND (l.fulldesctiption::jsonb ->> 'DataType')::integer <> 5
    ORDER BY l.createdat DESC, l.operationlogid DESC
$$;

-- KHA_LoadMost5PageVisit @UserId: the five pages the user visited most (page visit rows: DataType Bool), with the
-- number of visits and the last one.
DROP FUNCTION IF EXISTS kha_loadmost5pagevisit(integer);
CREATE FUNCTION kha_loadmost5pagevisit(userid integer)
RETURNS TABLE (pageid integer, visitcount integer, lastvisit timestamp)
LANGUAGE sql STABLE AS $$
    SELECT (l.fulldesctiption::jsonb ->> 'PageId')::integer, count(*)::integer, max(l.createdat)
    FROM operationlog l
    WHERE l.createdby = kha_loadmost5pagevisit.userid AND (l.fulldesctiption::jsonb ->> 'DataType')::integer = 5
    GROUP BY 1
    ORDER BY 2 DESC, 3 DESC
    LIMIT 5
$$;


-- ===== Doctors and reports (#9) =====



-- ===== Users, permissions, profile and chat users (#10) =====



-- ===== Search (#11) =====



-- ===== Home visits (#12) =====



-- ===== Hubs and Telegram (#13) =====



-- ===== Desktop (#14) =====


