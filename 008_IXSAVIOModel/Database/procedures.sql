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

-- KO_GetDocSerialByYear @BranchID: the branch's next visit serial in the current year.
DROP FUNCTION IF EXISTS ko_getdocserialbyyear(integer);
CREATE FUNCTION ko_getdocserialbyyear(branchid integer)
RETURNS TABLE (num integer, status text)
LANGUAGE sql STABLE AS $$
    SELECT COALESCE(MAX(r.docserial), 0) + 1, 'success'
    FROM req r
    WHERE r.pid = ko_getdocserialbyyear.branchid AND r.cyear = EXTRACT(YEAR FROM LOCALTIMESTAMP)
$$;

-- KO_GetDaySerialByPidAndDay @BranchID, @date ('yyyy-MM-dd'): the branch's next day serial on that day.
DROP FUNCTION IF EXISTS ko_getdayserialbypidandday(integer, text);
CREATE FUNCTION ko_getdayserialbypidandday(branchid integer, date text)
RETURNS TABLE (num integer, status text)
LANGUAGE sql STABLE AS $$
    SELECT COALESCE(MAX(r.dayserial), 0) + 1, 'success'
    FROM req r
    WHERE r.pid = ko_getdayserialbypidandday.branchid AND r.docdate::date = ko_getdayserialbypidandday.date::date
$$;

-- AK_GetVisitDetailsWithTests @VisitId: one row with the visit, its customer, tests, payments, discounts, the
-- customer's last visits (JSON texts) and who did each step when.
DROP FUNCTION IF EXISTS ak_getvisitdetailswithtests(text);
CREATE FUNCTION ak_getvisitdetailswithtests(visitid text)
RETURNS TABLE (visitid text, dayserial integer, visittotal double precision, visitpaied double precision,
    visitothers double precision, visitdiscountvalue double precision, visitdiscountratio double precision,
    visitlater double precision, customer text, visitcasherdata text, webindecator text, tests text,
    visitdiscountdetails text, lastvisits text, visitcomment text, checksugar boolean, checkthyroid boolean,
    checkproth boolean, prothcomment text, testcount double precision, visitdoctorname text,
    visitdoctortelephone text, visitdoctorid integer, visitdeel text, visitdeelid integer, followupresult integer,
    branchid integer, relationshipname text, relationshipid integer, revisionreason text, usercreatedby text,
    followcomment text, userfirstsampling text, usersecondsampling text, userundersampling text,
    usercomputerby text, usercomputerin text, userreviewby text, userdeliverby text, userwhatsappdeliverby text,
    userprintedby text, userfollowupby text, usercreatedbyar text, userfirstsamplingar text,
    usersecondsamplingar text, userundersamplingar text, usercomputerbyar text, usercomputerinar text,
    userreviewbyar text, userdeliverbyar text, userwhatsappdeliverbyar text, userprintedbyar text,
    userfollowupar text, useridcreatedby integer, useridfirstsampling integer, useridsecondsampling integer,
    useridundersampling integer, useridcomputerby integer, useridcomputerin integer, useridreviewby integer,
    useriddeliverby integer, useridwhatsappdeliverby integer, useridprintedby integer, useridfollowupby integer,
    datevisitclientcreatedat text, datefirstsamplingcreatedat text, datesecondsamplingcreatedat text,
    datesamplingundercreatedat text, datereviewcreatedat text, datedeliveredcreatedat text,
    datevisitservercreatedat text, datevisitresultexecpectfinishat text, dateprintcreatedat text,
    datefollowupcreatedat text, datewhatsappcreatedat text, datecomputerincreatedat text,
    datecomputerreadycreatedat text, requestaudit text)
LANGUAGE sql STABLE AS $$
    SELECT r.docid, r.dayserial, r.thetotal, r.paied, r.others, r.discvalue, r.discrate, r.later,
        (SELECT json_build_object('CustomerCode', c.custcode, 'CustomerName', c.custname, 'CustomerNameEn', c.ename,
            'CustomerMobile', c.custmob, 'CustomerBirthDate', c.custbirth, 'Card', c.card)::text
         FROM customers c WHERE c.custcode = r.custcode),
        (SELECT json_agg(json_build_object('CasherId', k.docid, 'Value', k.thevalue, 'Later', k.thelater,
            'DrawerId', k.drawerid, 'BranchId', k.pid, 'Date', k.docdate) ORDER BY k.docserial)::text
         FROM cashers k WHERE k.visiid = r.docid),
        NULL,
        (SELECT json_agg(json_build_object('VisitDetailsId', d.reqdetid, 'TestCode', d.testcode, 'TestCap', t.testcap,
            'TestName', t.testname, 'IsLabToLab', CASE WHEN COALESCE(d.labtolabid, 0) <> 0 THEN 1 ELSE 0 END,
            'LabToLabId', d.labtolabid, 'Reviewed', p.reviewed, 'Delivered', p.delivered) ORDER BY d.reqdetid)::text
         FROM reqdet d
         LEFT JOIN tests t ON t.testcode = d.testcode
         LEFT JOIN patientresult p ON p.docid = d.docid AND p.testcode = d.testcode
         WHERE d.docid = r.docid),
        (SELECT json_agg(json_build_object('DiscountType', s.discounttype, 'DiscountValue', s.discountvalue,
            'DiscountRatio', s.discountratio, 'AmountOfPoints', s.amountofpoints, 'DeelId', s.deelid,
            'DiscountCardId', s.discountcardid, 'DiscountComment', s.discountcomment) ORDER BY s.id)::text
         FROM reqdiscdet s WHERE s.visitid = r.docid),
        (SELECT json_agg(json_build_object('VisitId', l.docid, 'DaySerial', l.dayserial, 'VisitDate', l.docdate)
            ORDER BY l.docdate DESC)::text
         FROM (SELECT o.docid, o.dayserial, o.docdate FROM req o
               WHERE o.custcode = r.custcode AND o.docid <> r.docid ORDER BY o.docdate DESC LIMIT 3) l),
        r.comment, r.quest1, r.quest2, r.quest3, r.prothcomment, r.testcount,
        doc.doctorname, NULL, r.doctorid, deel.docname, r.deelid, r.followupresult, r.pid, NULL, NULL::integer, NULL,
        u1.username, r.followcomment, u2.username, u3.username, u4.username, u5.username, u6.username, u7.username,
        u8.username, u9.username, u10.username, u11.username,
        u1.userfname, u2.userfname, u3.userfname, u4.userfname, u5.userfname, u6.userfname, u7.userfname,
        u8.userfname, u9.userfname, u10.userfname, u11.userfname,
        r.created_by, r.pull, r.pullsecond_by, r.pullunder_by, r.computer_by, r.computerin_by, r.tzrf, r.delv,
        r.whatsapp_by, r.printed_by, r.followup_by,
        to_char(r.created_at, 'YYYY-MM-DD HH24:MI:SS'), to_char(r.pull_at, 'YYYY-MM-DD HH24:MI:SS'),
        to_char(r.pullsecond_at, 'YYYY-MM-DD HH24:MI:SS'), to_char(r.pullunder_at, 'YYYY-MM-DD HH24:MI:SS'),
        to_char(r.tzrf_at, 'YYYY-MM-DD HH24:MI:SS'), to_char(r.delv_at, 'YYYY-MM-DD HH24:MI:SS'),
        to_char(r.mdoify_at, 'YYYY-MM-DD HH24:MI:SS'), to_char(r.delvdate, 'YYYY-MM-DD HH24:MI:SS'),
        to_char(r.printed_at, 'YYYY-MM-DD HH24:MI:SS'), to_char(r.followup_at, 'YYYY-MM-DD HH24:MI:SS'),
        to_char(r.whatsapp_at, 'YYYY-MM-DD HH24:MI:SS'), to_char(r.computerin_at, 'YYYY-MM-DD HH24:MI:SS'),
        to_char(r.computer_at, 'YYYY-MM-DD HH24:MI:SS'), NULL
    FROM req r
    LEFT JOIN doctors doc ON doc.doctorid = r.doctorid
    LEFT JOIN deels deel ON deel.docid = r.deelid
    LEFT JOIN users u1 ON u1.userid = r.created_by
    LEFT JOIN users u2 ON u2.userid = r.pull
    LEFT JOIN users u3 ON u3.userid = r.pullsecond_by
    LEFT JOIN users u4 ON u4.userid = r.pullunder_by
    LEFT JOIN users u5 ON u5.userid = r.computer_by
    LEFT JOIN users u6 ON u6.userid = r.computerin_by
    LEFT JOIN users u7 ON u7.userid = r.tzrf
    LEFT JOIN users u8 ON u8.userid = r.delv
    LEFT JOIN users u9 ON u9.userid = r.whatsapp_by
    LEFT JOIN users u10 ON u10.userid = r.printed_by
    LEFT JOIN users u11 ON u11.userid = r.followup_by
    WHERE r.docid = ak_getvisitdetailswithtests.visitid
$$;

-- KO_GetDeletedVisitsByUserId @UserId: the visits a user deleted (all users' when null), newest first.
DROP FUNCTION IF EXISTS ko_getdeletedvisitsbyuserid(integer);
CREATE FUNCTION ko_getdeletedvisitsbyuserid(userid integer)
RETURNS TABLE (id integer, visitid text, customer text, deletereason text, visitobject text, usernameenglish text,
    usernamearabic text, datevisitclientcreatedat text, dayserial text)
LANGUAGE sql STABLE AS $$
    SELECT v.userdeletedvisitsid, v.visitid, v.customer, v.deletereason, v.visitobject, u.username, u.userfname,
        to_char(v.visitcreatedat, 'YYYY-MM-DD HH24:MI:SS'), v.dayserial::text
    FROM userdeletedvisits v
    LEFT JOIN users u ON u.userid = v.userid
    WHERE ko_getdeletedvisitsbyuserid.userid IS NULL OR v.userid = ko_getdeletedvisitsbyuserid.userid
    ORDER BY v.userdeletedvisitsid DESC
$$;

-- KO_GetReceiptByVisitId @VisitId: one row per test of the visit with its price in the visit's price list,
-- and the visit's amounts.
DROP FUNCTION IF EXISTS ko_getreceiptbyvisitid(text);
CREATE FUNCTION ko_getreceiptbyvisitid(visitid text)
RETURNS TABLE (visitid text, dayserial integer, customercode text, customername text, visitdate text,
    testcode integer, testname text, testprice double precision, visittotal double precision,
    visitdiscountvalue double precision, visitothers double precision, visitpaied double precision,
    visitlater double precision, usercreatedby text)
LANGUAGE sql STABLE AS $$
    SELECT r.docid, r.dayserial, r.custcode, r.custname, to_char(r.docdate, 'YYYY-MM-DD HH24:MI:SS'),
        d.testcode, t.testname, p.testprice, r.thetotal, r.discvalue, r.others, r.paied, r.later, u.username
    FROM req r
    JOIN reqdet d ON d.docid = r.docid
    LEFT JOIN tests t ON t.testcode = d.testcode
    LEFT JOIN prices_det p ON p.docid = r.priceid AND p.testcode = d.testcode
    LEFT JOIN users u ON u.userid = r.created_by
    WHERE r.docid = ko_getreceiptbyvisitid.visitid
    ORDER BY d.reqdetid
$$;

-- KO_GetVisitBarcodes @VisitId: one barcode per tube (vacutainer) of the visit with the tests it holds.
DROP FUNCTION IF EXISTS ko_getvisitbarcodes(text);
CREATE FUNCTION ko_getvisitbarcodes(visitid text)
RETURNS TABLE (visitid text, dayserial integer, customername text, sampleno bigint, vacid integer, tests text,
    visitdate text)
LANGUAGE sql STABLE AS $$
    SELECT r.docid, r.dayserial, r.custname, r.sampleno, s.vacid, string_agg(t.testcap, ', ' ORDER BY s.testorder),
        to_char(r.docdate, 'YYYY-MM-DD HH24:MI:SS')
    FROM req r
    JOIN result s ON s.docid = r.docid
    LEFT JOIN tests t ON t.testcode = s.testcode
    WHERE r.docid = ko_getvisitbarcodes.visitid
    GROUP BY r.docid, r.dayserial, r.custname, r.sampleno, s.vacid, r.docdate
    ORDER BY s.vacid
$$;

-- KO_GetCommentsLogsForVisit @VisitId: the operation logs of the visit's comment, follow-up comment and proth
-- comment changes (log data types 59, 73, 78), oldest first.
DROP FUNCTION IF EXISTS ko_getcommentslogsforvisit(text);
CREATE FUNCTION ko_getcommentslogsforvisit(visitid text)
RETURNS TABLE (id integer, visitid text, commenttype text, comment text, usernameenglish text, usernamearabic text,
    createdat text)
LANGUAGE sql STABLE AS $$
    SELECT l.operationlogid, ko_getcommentslogsforvisit.visitid,
        CASE (l.fulldesctiption::jsonb ->> 'DataType')::int WHEN 59 THEN 'Comment' WHEN 73 THEN 'FollowComment'
            ELSE 'ProthComment' END,
        COALESCE(l.objectdetails::jsonb ->> 'Comment', l.objectdetails::jsonb ->> 'FollowComment',
            l.objectdetails::jsonb ->> 'ProthComment'),
        u.username, u.userfname, to_char(l.createdat, 'YYYY-MM-DD HH24:MI:SS')
    FROM operationlog l
    LEFT JOIN users u ON u.userid = l.createdby
    WHERE (l.fulldesctiption::jsonb ->> 'DataType')::int IN (59, 73, 78)
        AND (l.objectdetails::jsonb ? 'Comment' OR l.objectdetails::jsonb ? 'FollowComment'
            OR l.objectdetails::jsonb ? 'ProthComment')
        AND (l.objectdetails::jsonb ->> 'VisitId' = ko_getcommentslogsforvisit.visitid
            OR l.objectdetails::jsonb -> 'VisitsId' ? ko_getcommentslogsforvisit.visitid)
    ORDER BY l.operationlogid
$$;



-- ===== Medical tests and price lists (#7) =====



-- ===== Monitors, WhatsApp and operation events (#8) =====



-- ===== Doctors and reports (#9) =====



-- ===== Users, permissions, profile and chat users (#10) =====



-- ===== Search (#11) =====



-- ===== Home visits (#12) =====



-- ===== Hubs and Telegram (#13) =====



-- ===== Desktop (#14) =====


