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


-- ===== Visits (#6) =====



-- ===== Medical tests and price lists (#7) =====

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
-- a deal being priced by the price list of its docid.
DROP FUNCTION IF EXISTS ko_getpricefortestsbylistoftestcode(text[], text[]);
CREATE FUNCTION ko_getpricefortestsbylistoftestcode(dealids text[], listoftestcode text[])
RETURNS TABLE (deelid integer, testcode integer, price numeric)
LANGUAGE sql STABLE AS $$
    SELECT d.docid, d.testcode, d.netvalue
    FROM prices_det d
    WHERE d.docid::text = ANY (ko_getpricefortestsbylistoftestcode.dealids)
      AND d.testcode::text = ANY (ko_getpricefortestsbylistoftestcode.listoftestcode)
    ORDER BY d.docid, d.testcode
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


