-- The lab database's stored procedures, as PostgreSQL functions (the SQL Server stand-in calls `KO_X @p0, @p1` as
-- `SELECT * FROM ko_x(...)`). Loaded by stubs/SqlServer/start-db before the tables exist (the API creates them at start).
SET check_function_bodies = off;
SET client_min_messages = warning;

-- ===== Login =====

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

-- ===== Customers =====

-- KO_GetCustomerTop20ByName @CustName, @isAdvancedSearch, @ByPhone: up to 20 customers as one display string each
-- (code - name - mobile). By phone: a mobile, WhatsApp or telephone number starting with the text; advanced: every word
-- of the text somewhere in the name; else: the name starts with the text.
DROP FUNCTION IF EXISTS ko_getcustomertop20byname(text, boolean, boolean);
CREATE FUNCTION ko_getcustomertop20byname(custname text, isadvancedsearch boolean, byphone boolean)
RETURNS TABLE (customer text)
LANGUAGE sql STABLE AS $$
    SELECT c.custcode || ' - ' || c.custname || coalesce(' - ' || c.custmob, '')
    FROM customers c
    WHERE CASE
        WHEN byphone THEN c.custmob LIKE ko_getcustomertop20byname.custname || '%'
            OR c.custwhatsapp LIKE ko_getcustomertop20byname.custname || '%'
            OR c.custtel LIKE ko_getcustomertop20byname.custname || '%'
        WHEN isadvancedsearch THEN NOT EXISTS (
            SELECT 1 FROM regexp_split_to_table(trim(ko_getcustomertop20byname.custname), '\s+') AS w(word)
            WHERE c.custname NOT ILIKE '%' || w.word || '%')
        ELSE c.custname ILIKE ko_getcustomertop20byname.custname || '%'
    END
    ORDER BY c.custname
    LIMIT 20
$$;

-- KO_GetCustomerDetailsByCustomerCode @CustomerCode: the customer's display string, as the search gives it.
DROP FUNCTION IF EXISTS ko_getcustomerdetailsbycustomercode(text);
CREATE FUNCTION ko_getcustomerdetailsbycustomercode(customercode text)
RETURNS TABLE (customer text)
LANGUAGE sql STABLE AS $$
    SELECT c.custcode || ' - ' || c.custname || coalesce(' - ' || c.custmob, '')
    FROM customers c
    WHERE c.custcode = ko_getcustomerdetailsbycustomercode.customercode
$$;

-- KO_GetCustSerialByDateAndPid @createdDate, @BranchID: the branch's next customer serial in that date's year.
DROP FUNCTION IF EXISTS ko_getcustserialbydateandpid(timestamp, integer);
CREATE FUNCTION ko_getcustserialbydateandpid(createddate timestamp, branchid integer)
RETURNS TABLE (num integer, status text)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(max(c.serial), 0) + 1, 'new'
    FROM customers c
    WHERE c.pid = branchid AND c.cyear = extract(year FROM createddate)::integer
$$;

-- KO_CalculateAgeFromAgeAndType @age, @type: the birth date of someone that old today; type 1 years, 2 months,
-- 3 days; no row for another type.
DROP FUNCTION IF EXISTS ko_calculateagefromageandtype(integer, integer);
CREATE FUNCTION ko_calculateagefromageandtype(age integer, type integer)
RETURNS TABLE (date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT (CURRENT_DATE - CASE type WHEN 1 THEN make_interval(years => age)
                                     WHEN 2 THEN make_interval(months => age)
                                     ELSE make_interval(days => age) END)::timestamp
    WHERE type IN (1, 2, 3)
$$;

-- KO_GetCustomerVisitsByCustCode @custcode: the customer's visits, newest first.
DROP FUNCTION IF EXISTS ko_getcustomervisitsbycustcode(text);
CREATE FUNCTION ko_getcustomervisitsbycustcode(custcode text)
RETURNS TABLE (docid text, dayserial integer, docdate timestamp, testcount double precision, thetotal double precision,
               paied double precision, later double precision)
LANGUAGE sql STABLE AS $$
    SELECT r.docid, r.dayserial, r.docdate, r.testcount, r.thetotal, r.paied, r.later
    FROM req r
    WHERE r.custcode = ko_getcustomervisitsbycustcode.custcode
    ORDER BY r.docdate DESC, r.created_at DESC
$$;


-- ===== Visits =====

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
        doc.doctorname, doc.telephone, r.doctorid, deel.docname, r.deelid, r.followupresult, r.pid, NULL, NULL::integer, r.a44,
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
        d.testcode, t.testname, p.netvalue::float8, r.thetotal, r.discvalue, r.others, r.paied, r.later, u.username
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



-- ===== Medical tests and price lists =====

-- The main price list is the first one made (lowest docid); prices are prices_det.netvalue per (list, test).

-- AK_GetTestByStartWith @TestCap, @TestPriceList, @BranchIds: active tests whose shortcut name or name starts with
-- TestCap, with their price in the list TestPriceList (null when unpriced), leaving out the test codes in BranchIds
-- (the tests already chosen; the parameter is left out when there are none).
DROP FUNCTION IF EXISTS ak_gettestbystartwith(text, integer, text[]);
CREATE FUNCTION ak_gettestbystartwith(testcap text, testpricelist integer, branchids text[] DEFAULT NULL)
RETURNS TABLE (testcode integer, testname text, testcap text, price numeric)
LANGUAGE sql STABLE AS $$
    SELECT t.testcode, t.testname, t.testcap, p.netvalue
    FROM tests t
    LEFT JOIN prices_det p ON p.testcode = t.testcode AND p.docid = ak_gettestbystartwith.testpricelist
    WHERE t.isactive
      AND (t.testcap ILIKE ak_gettestbystartwith.testcap || '%' OR t.testname ILIKE ak_gettestbystartwith.testcap || '%')
      AND (ak_gettestbystartwith.branchids IS NULL OR t.testcode::text <> ALL (ak_gettestbystartwith.branchids))
    ORDER BY t.testcap, t.testcode
$$;

-- AK_GetPriceForTestsByListOfTestCode @PriceListID, @ListOfTestCode (one-column tables): each test's price in each list.
DROP FUNCTION IF EXISTS ak_getpricefortestsbylistoftestcode(text[], text[]);
CREATE FUNCTION ak_getpricefortestsbylistoftestcode(pricelistid text[], listoftestcode text[])
RETURNS TABLE (pricelistid integer, testcode integer, price numeric)
LANGUAGE sql STABLE AS $$
    SELECT d.docid, d.testcode, d.netvalue
    FROM prices_det d
    WHERE d.docid::text = ANY (ak_getpricefortestsbylistoftestcode.pricelistid)
      AND d.testcode::text = ANY (ak_getpricefortestsbylistoftestcode.listoftestcode)
    ORDER BY d.docid, d.testcode
$$;

-- KO_GetPriceForTestsByListOfTestCode @DealIds, @ListOfTestCode (one-column tables): each test's price for each deal,
-- in the deal's price list.
DROP FUNCTION IF EXISTS ko_getpricefortestsbylistoftestcode(text[], text[]);
CREATE FUNCTION ko_getpricefortestsbylistoftestcode(dealids text[], listoftestcode text[])
RETURNS TABLE (deelid integer, testcode integer, price numeric)
LANGUAGE sql STABLE AS $$
    SELECT dl.docid, d.testcode, d.netvalue
    FROM deels dl
    JOIN prices_det d ON d.docid = dl.priceid
    WHERE dl.docid::text = ANY (ko_getpricefortestsbylistoftestcode.dealids)
      AND d.testcode::text = ANY (ko_getpricefortestsbylistoftestcode.listoftestcode)
    ORDER BY dl.docid, d.testcode
$$;

-- KO_GetListOfPriceLists @isActive: the price lists (all when isActive is null) with the number of tests priced.
DROP FUNCTION IF EXISTS ko_getlistofpricelists(boolean);
CREATE FUNCTION ko_getlistofpricelists(isactive boolean)
RETURNS TABLE (docid integer, docname text, isactive boolean, testscount integer)
LANGUAGE sql STABLE AS $$
    SELECT p.docid, p.docname, p.isactive, (SELECT count(*) FROM prices_det d WHERE d.docid = p.docid)::int
    FROM prices p
    WHERE ko_getlistofpricelists.isactive IS NULL OR p.isactive = ko_getlistofpricelists.isactive
    ORDER BY p.docid
$$;

-- KO_CreatePriceList @name, @addSubt, @value: a new active list priced as the main price list, raised (addSubt 1) or
-- lowered (any other addSubt) by value percent; one row, the new list's docid.
DROP FUNCTION IF EXISTS ko_createpricelist(text, integer, integer);
CREATE FUNCTION ko_createpricelist(name text, addsubt integer, value integer)
RETURNS TABLE (myresut text)
LANGUAGE sql AS $$
    WITH main AS (SELECT min(docid) AS docid FROM prices),
    new_list AS (INSERT INTO prices (docname, isactive) VALUES (ko_createpricelist.name, true) RETURNING docid),
    new_prices AS (
        INSERT INTO prices_det (docid, testcode, realtime, netvalue, discrate, discvalue, testprice)
        SELECT n.docid, d.testcode, d.realtime,
               round(d.netvalue * (100 + CASE WHEN ko_createpricelist.addsubt = 1 THEN ko_createpricelist.value ELSE -ko_createpricelist.value END) / 100.0, 2),
               0, 0, 0
        FROM new_list n CROSS JOIN main m JOIN prices_det d ON d.docid = m.docid)
    SELECT docid::text FROM new_list
$$;

-- KO_UpdatePriceListPrecentageFromMainPriceID @SelectedPriceList, @Precentage: the selected list's price of every test
-- of the main price list becomes the main price changed by Precentage percent; returns the rows written.
DROP FUNCTION IF EXISTS ko_updatepricelistprecentagefrommainpriceid(integer, integer);
CREATE FUNCTION ko_updatepricelistprecentagefrommainpriceid(selectedpricelist integer, precentage integer)
RETURNS TABLE (docid integer, testcode integer, netvalue numeric)
LANGUAGE sql AS $$
    INSERT INTO prices_det AS x (docid, testcode, realtime, netvalue, discrate, discvalue, testprice)
    SELECT ko_updatepricelistprecentagefrommainpriceid.selectedpricelist, d.testcode, d.realtime,
           round(d.netvalue * (100 + ko_updatepricelistprecentagefrommainpriceid.precentage) / 100.0, 2), 0, 0, 0
    FROM prices_det d
    WHERE d.docid = (SELECT min(p.docid) FROM prices p)
    ON CONFLICT (docid, testcode) DO UPDATE SET netvalue = EXCLUDED.netvalue
    RETURNING x.docid, x.testcode, x.netvalue
$$;

-- KO_UpdatePriceListByMainPriceList @SelectedPriceList: the selected list takes the main price list's prices.
DROP FUNCTION IF EXISTS ko_updatepricelistbymainpricelist(integer);
CREATE FUNCTION ko_updatepricelistbymainpricelist(selectedpricelist integer)
RETURNS TABLE (docid integer, testcode integer, netvalue numeric)
LANGUAGE sql AS $$
    SELECT * FROM ko_updatepricelistprecentagefrommainpriceid(ko_updatepricelistbymainpricelist.selectedpricelist, 0)
$$;


-- ===== Monitors, WhatsApp and operation events =====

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
-- IsWhatsapp (sent by WhatsApp), WithDeel (a deal), WithLater (an amount left to pay), WithWhatsAppCustomers (the
-- customer is marked as a WhatsApp customer), IncludeUrgent (Quest4, urgent), WithAllHomeVisits (made from a home
-- visit request).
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
      AND (p.withwhatsappcustomers IS NULL OR coalesce(c.iswhatsappcustomer, false) = p.withwhatsappcustomers)
      AND (p.includeurgent IS NULL OR coalesce(r.quest4, false) = p.includeurgent)
      AND (p.withallhomevisits IS NULL
           OR EXISTS (SELECT 1 FROM customerhomevistrequest h WHERE h.visitid = r.docid) = p.withallhomevisits)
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


-- ===== Doctors and reports =====

-- KO_GetDoctorStartWith @DoctorName, @SearchMode: the doctors whose name starts with the text (search mode 1: has it
-- anywhere), with their number of visits and their rank (Range) by that number among the doctors found.
DROP FUNCTION IF EXISTS ko_getdoctorstartwith(text, integer);
CREATE FUNCTION ko_getdoctorstartwith(doctorname text, searchmode integer)
RETURNS TABLE (doctorid integer, doctorname text, telephone text, visitcount integer, "range" integer)
LANGUAGE sql STABLE AS $$
    SELECT d.doctorid, d.doctorname, d.telephone, v.visitcount, (rank() OVER (ORDER BY v.visitcount DESC))::integer
    FROM doctors d
    CROSS JOIN LATERAL (SELECT count(*)::integer AS visitcount FROM req r WHERE r.doctorid = d.doctorid) AS v
    WHERE CASE WHEN ko_getdoctorstartwith.searchmode = 1
               THEN strpos(d.doctorname, ko_getdoctorstartwith.doctorname) > 0
               ELSE starts_with(d.doctorname, ko_getdoctorstartwith.doctorname) END
    ORDER BY v.visitcount DESC, d.doctorname
$$;

-- KO_GetLastVisitsForDoctor @DoctorId: the doctor's 20 latest visits, newest first, with their tests.
DROP FUNCTION IF EXISTS ko_getlastvisitsfordoctor(integer);
CREATE FUNCTION ko_getlastvisitsfordoctor(doctorid integer)
RETURNS TABLE (docid text, docdate timestamp, custcode text, custname text, tests text, thetotal double precision)
LANGUAGE sql STABLE AS $$
    SELECT r.docid, r.docdate, r.custcode, coalesce(c.custname, r.custname), ak_visittests(r.docid), r.thetotal
    FROM req r LEFT JOIN customers c ON c.custcode = r.custcode
    WHERE r.doctorid = ko_getlastvisitsfordoctor.doctorid
    ORDER BY r.docdate DESC, r.docid DESC
    LIMIT 20
$$;

-- AK_GetDoctorStatistics @DoctorId, @DateFrom, @DateTo: for each day of the range with visits of the doctor (label
-- yyyy-MM-dd), the number of visits (type 100) and their total (type 1).
DROP FUNCTION IF EXISTS ak_getdoctorstatistics(integer, timestamp, timestamp);
CREATE FUNCTION ak_getdoctorstatistics(doctorid integer, datefrom timestamp, dateto timestamp)
RETURNS TABLE (textlabel text, typecode integer, total integer)
LANGUAGE sql STABLE AS $$
    SELECT g.day, x.typecode, x.total
    FROM (SELECT to_char(r.docdate, 'YYYY-MM-DD') AS day, count(*)::integer AS visits,
                 round(coalesce(sum(r.thetotal), 0))::integer AS amount
          FROM req r
          WHERE r.doctorid = ak_getdoctorstatistics.doctorid
            AND r.docdate::date BETWEEN ak_getdoctorstatistics.datefrom::date AND ak_getdoctorstatistics.dateto::date
          GROUP BY 1) AS g
    CROSS JOIN LATERAL (VALUES (100, g.visits), (1, g.amount)) AS x(typecode, total)
    ORDER BY 1, 2 DESC
$$;

-- KHA_GetAllVisitsByDeelIDInRange @DeelId, @DateFrom, @DateTo: the deal's visits of those days, with the customer,
-- the doctor, the tests and what the deal and the customer pay.
DROP FUNCTION IF EXISTS kha_getallvisitsbydeelidinrange(integer, timestamp, timestamp);
CREATE FUNCTION kha_getallvisitsbydeelidinrange(deelid integer, datefrom timestamp, dateto timestamp)
RETURNS TABLE (docid text, dayserial integer, docdate timestamp, custcode text, custname text, doctorname text,
               tests text, thetotal double precision, deelamount double precision, custamount double precision)
LANGUAGE sql STABLE AS $$
    SELECT r.docid, r.dayserial, r.docdate, r.custcode, coalesce(c.custname, r.custname), d.doctorname,
           ak_visittests(r.docid), r.thetotal, r.deelamount, r.custamount
    FROM req r
    LEFT JOIN customers c ON c.custcode = r.custcode
    LEFT JOIN doctors d ON d.doctorid = r.doctorid
    WHERE r.deelid = kha_getallvisitsbydeelidinrange.deelid
      AND r.docdate::date BETWEEN kha_getallvisitsbydeelidinrange.datefrom::date
                              AND kha_getallvisitsbydeelidinrange.dateto::date
    ORDER BY r.docdate, r.dayserial
$$;

-- KO_GetPatientResultByDocidAndTestCode @docid, @testcode: the visit's result of that test (slots R1 to R30 and the
-- comments), with the test's name.
DROP FUNCTION IF EXISTS ko_getpatientresultbydocidandtestcode(text, integer);
CREATE FUNCTION ko_getpatientresultbydocidandtestcode(docid text, testcode integer)
RETURNS TABLE (docid text, testcode integer, testname text, r1 text, r2 text, r3 text, r4 text, r5 text, r6 text, r7 text, r8 text, r9 text, r10 text, r11 text, r12 text, r13 text, r14 text, r15 text,
               r16 text, r17 text, r18 text, r19 text, r20 text, r21 text, r22 text, r23 text, r24 text, r25 text, r26 text, r27 text, r28 text, r29 text, r30 text, comment1 text, comment2 text, comment3 text)
LANGUAGE sql STABLE AS $$
    SELECT p.docid, p.testcode, t.testname, p.r1, p.r2, p.r3, p.r4, p.r5, p.r6, p.r7, p.r8, p.r9, p.r10, p.r11, p.r12, p.r13, p.r14, p.r15,
           p.r16, p.r17, p.r18, p.r19, p.r20, p.r21, p.r22, p.r23, p.r24, p.r25, p.r26, p.r27, p.r28, p.r29, p.r30, p.comment1, p.comment2, p.comment3
    FROM patientresult p LEFT JOIN tests t ON t.testcode = p.testcode
    WHERE p.docid = ko_getpatientresultbydocidandtestcode.docid
      AND p.testcode = ko_getpatientresultbydocidandtestcode.testcode
$$;


-- ===== Users, permissions, profile and chat users =====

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



-- ===== Search =====

-- KO_GetRequestData @dateFrom, @dateTo, @Dayserial: the visit of that day serial registered in the range (a quick code
-- names a visit by its day serial and day): its code, customer name and customer code.
DROP FUNCTION IF EXISTS ko_getrequestdata(timestamp, timestamp, integer);
CREATE FUNCTION ko_getrequestdata(datefrom timestamp, dateto timestamp, dayserial integer)
RETURNS TABLE (docid text, custname text, custcode text)
LANGUAGE sql STABLE AS $$
    SELECT r.docid, r.custname, r.custcode
    FROM req r
    WHERE r.docdate BETWEEN ko_getrequestdata.datefrom AND ko_getrequestdata.dateto
      AND r.dayserial = ko_getrequestdata.dayserial
    ORDER BY r.docdate DESC
$$;

-- AK_GetLastSearchsForUser @UserID: the user's last 20 searches (the operation logs of the quick code page's QuickCode
-- entries, whose details are the request), newest first, each code and search type once.
DROP FUNCTION IF EXISTS ak_getlastsearchsforuser(integer);
CREATE FUNCTION ak_getlastsearchsforuser(userid integer)
RETURNS TABLE (quiccodestring text, searchtype integer, createdat timestamp)
LANGUAGE sql STABLE AS $$
    SELECT s.quiccodestring, s.searchtype, s.createdat
    FROM (SELECT DISTINCT ON (1, 2) o.objectdetails::jsonb ->> 'QuicCodeString' AS quiccodestring,
              (o.objectdetails::jsonb ->> 'SearchType')::integer AS searchtype, o.createdat
          FROM operationlog o
          WHERE o.createdby = ak_getlastsearchsforuser.userid
            AND (o.fulldesctiption::jsonb ->> 'PageId')::integer = 14 AND (o.fulldesctiption::jsonb ->> 'DataType')::integer = 47
          ORDER BY 1, 2, o.createdat DESC) AS s
    ORDER BY s.createdat DESC
    LIMIT 20
$$;

-- AK_GetTestByName @testname: the active tests with the text in their name or shortcut name.
DROP FUNCTION IF EXISTS ak_gettestbyname(text);
CREATE FUNCTION ak_gettestbyname(testname text)
RETURNS TABLE (testcode integer, testname text, testcap text)
LANGUAGE sql STABLE AS $$
    SELECT t.testcode, t.testname, t.testcap
    FROM tests t
    WHERE t.isactive
      AND (t.testname ILIKE '%' || ak_gettestbyname.testname || '%' OR t.testcap ILIKE '%' || ak_gettestbyname.testname || '%')
    ORDER BY t.testname, t.testcode
$$;



-- ===== Home visits =====

-- KO_GetAllHomeVisitRequest: the waiting home visit requests (not yet converted into a visit), soonest agreed date
-- first, with their customer, doctor, deel and creating user; Tests holds the test names, TestIDS the stored codes.
DROP FUNCTION IF EXISTS ko_getallhomevisitrequest();
CREATE FUNCTION ko_getallhomevisitrequest()
RETURNS TABLE (homevisitrequestid integer, customercode text, customername text, customeraddress text,
    customermobile text, requestcomment text, doctorname text, doctorid integer, visitdeelname text,
    visitdeelid integer, customertelephone text, usernamearabic text, tests text, testids text, medecinobjec text,
    customer text, total double precision, afterdealdiscount double precision, homevisitfees double precision,
    needtopaied double precision, visitagreeddate timestamp, createddate timestamp)
LANGUAGE sql STABLE AS $$
    SELECT h.customerhomevistrequestid, h.customercode, c.custname, c.custadd, c.custmob, h.requestcomment,
        doc.doctorname, h.doctorid, deel.docname, h.deelid, c.custtel, u.userfname,
        (SELECT string_agg(t.testname, ', ' ORDER BY x.n)
         FROM unnest(string_to_array(h.tests, ',')) WITH ORDINALITY AS x(code, n)
         JOIN tests t ON t.testcode::text = trim(x.code)),
        h.tests, h.medecinobjec,
        (SELECT json_build_object('CustomerCode', c.custcode, 'CustomerName', c.custname, 'CustomerNameEn', c.ename,
            'CustomerMobile', c.custmob, 'CustomerBirthDate', c.custbirth, 'Card', c.card)::text),
        h.total, h.afterdealdiscount, h.homevisitfees, h.needtopaied, h.visitagreeddate, h.createddate
    FROM customerhomevistrequest h
    LEFT JOIN customers c ON c.custcode = h.customercode
    LEFT JOIN doctors doc ON doc.doctorid = h.doctorid
    LEFT JOIN deels deel ON deel.docid = h.deelid
    LEFT JOIN users u ON u.userid = h.createdby
    WHERE h.visitid IS NULL
    ORDER BY h.visitagreeddate, h.customerhomevistrequestid
$$;

-- ===== Hubs and Telegram =====

-- KO_Dashboard @DateFrom, @DateTo: the drawer movements (CASHERS) of the range summed per branch and type
-- (1 cash of new visits, 2 debts collected, 3 refunds).
DROP FUNCTION IF EXISTS ko_dashboard(timestamp, timestamp);
CREATE FUNCTION ko_dashboard(datefrom timestamp, dateto timestamp)
RETURNS TABLE (total integer, mytypename text, doctype integer, pidname text, pid integer)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(c.thevalue), 0)::int,
           CASE c.doctype WHEN 1 THEN 'سداد كاش' WHEN 2 THEN 'تحصيل ديون' WHEN 3 THEN 'استرداد مبلغ' ELSE 'متحصلات اخري' END,
           c.doctype, max(p.pname), c.pid
    FROM cashers c LEFT JOIN pranches p ON p.pid = c.pid
    WHERE c.docdate BETWEEN datefrom AND dateto
    GROUP BY c.pid, c.doctype
$$;

-- KO_Dashboard_Payemnts @DateFrom, @DateTo: the expenses (PAYMENTS of type 8) of the range summed per branch.
DROP FUNCTION IF EXISTS ko_dashboard_payemnts(timestamp, timestamp);
CREATE FUNCTION ko_dashboard_payemnts(datefrom timestamp, dateto timestamp)
RETURNS TABLE (total integer, mytypename text, doctype integer, pidname text, pid integer)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(x.thevalue), 0)::int, 'إجمالي المصروفات', 8, max(p.pname), x.pid
    FROM payments x LEFT JOIN pranches p ON p.pid = x.pid
    WHERE x.doctype = 8 AND x.docdate BETWEEN datefrom AND dateto
    GROUP BY x.pid
$$;

-- KO_Dashboard_Number_Statistics @DateFrom, @DateTo: per branch, the visits of the range and how many of them are
-- printed (Quest7), in revision (result ready, not printed), delivered (Quest6), sent by WhatsApp, reviewed (Quest5),
-- and what their patients still owe.
DROP FUNCTION IF EXISTS ko_dashboard_number_statistics(timestamp, timestamp);
CREATE FUNCTION ko_dashboard_number_statistics(datefrom timestamp, dateto timestamp)
RETURNS TABLE (count integer, printed integer, revision integer, deliverd integer, whatsapp integer, reviewed integer,
               laters double precision, pid integer)
LANGUAGE sql STABLE AS $$
    SELECT count(*)::int, count(*) FILTER (WHERE r.quest7)::int,
           count(*) FILTER (WHERE r.computerin_by IS NOT NULL AND r.quest7 IS NOT TRUE)::int, count(*) FILTER (WHERE r.quest6)::int,
           count(r.whatsapp_by)::int, count(*) FILTER (WHERE r.quest5)::int, coalesce(sum(r.later), 0), r.pid
    FROM req r
    WHERE r.docdate BETWEEN datefrom AND dateto
    GROUP BY r.pid
$$;

-- KO_GetDrawer @BranchID, @DateFrom, @DateTo (the caller passes a drawer id; named branch_id since a result column is
-- branchid): the rows of one drawer (0: all drawers) in the range: MyType 1 cash of new visits, 2 debts collected, 3 refunds
-- (CASHERS), 4 cash paid out, 5 other income (PAYMENTS going out / coming in).
DROP FUNCTION IF EXISTS ko_getdrawer(integer, timestamp, timestamp);
CREATE FUNCTION ko_getdrawer(branch_id integer, datefrom timestamp, dateto timestamp)
RETURNS TABLE (mytype integer, docdate text, docid text, drawerid integer, branchid integer, dayserial integer, custname text,
               trtype integer, doctype text, thevalue double precision, credit double precision, debit numeric, userfname text)
LANGUAGE sql STABLE AS $$
    SELECT CASE c.doctype WHEN 1 THEN 1 WHEN 2 THEN 2 WHEN 3 THEN 3 ELSE 5 END, c.docdate::text, c.docid, c.drawerid, c.pid,
           r.dayserial, r.custname, CASE c.doctype WHEN 3 THEN 2 ELSE 1 END, c.doctype::text, c.thevalue,
           CASE WHEN c.doctype <> 3 THEN c.thevalue END, CASE WHEN c.doctype = 3 THEN c.thevalue::numeric END, u.userfname
    FROM cashers c LEFT JOIN req r ON r.docid = c.visiid LEFT JOIN users u ON u.userid = c.created_by
    WHERE c.docdate BETWEEN datefrom AND dateto AND (branch_id = 0 OR c.drawerid = branch_id)
    UNION ALL
    SELECT CASE x.trtype WHEN 2 THEN 4 ELSE 5 END, x.docdate::text, x.docid, x.drawerid, x.pid, x.serial, x.comment, x.trtype,
           x.doctype::text, x.thevalue::float8, CASE WHEN x.trtype <> 2 THEN x.thevalue::float8 END,
           CASE WHEN x.trtype = 2 THEN x.thevalue END, u.userfname
    FROM payments x LEFT JOIN users u ON u.userid = x.created_by
    WHERE x.docdate BETWEEN datefrom AND dateto AND (branch_id = 0 OR x.drawerid = branch_id)
$$;

-- KO_GetCashers @DateFrom, @DateTo, @BranchID: one row of the drawer's totals (the same rows as KO_GetDrawer).
DROP FUNCTION IF EXISTS ko_getcashers(timestamp, timestamp, integer);
CREATE FUNCTION ko_getcashers(datefrom timestamp, dateto timestamp, branchid integer)
RETURNS TABLE (allincome double precision, allout double precision, allindrawer double precision, allcashnewvisit double precision,
               allcasholdvisit double precision, allpaiedvisit double precision, allpaiedother double precision,
               allcashother double precision)
LANGUAGE sql STABLE AS $$
    SELECT sum(d.thevalue) FILTER (WHERE d.mytype IN (1, 2, 5)), sum(d.thevalue) FILTER (WHERE d.mytype IN (3, 4)),
           coalesce(sum(d.thevalue) FILTER (WHERE d.mytype IN (1, 2, 5)), 0) - coalesce(sum(d.thevalue) FILTER (WHERE d.mytype IN (3, 4)), 0),
           sum(d.thevalue) FILTER (WHERE d.mytype = 1), sum(d.thevalue) FILTER (WHERE d.mytype = 2),
           sum(d.thevalue) FILTER (WHERE d.mytype = 3), sum(d.thevalue) FILTER (WHERE d.mytype = 4),
           sum(d.thevalue) FILTER (WHERE d.mytype = 5)
    FROM ko_getdrawer(ko_getcashers.branchid, datefrom, dateto) d
$$;
