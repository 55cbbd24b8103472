-- busmap stored procedures (PostgreSQL): one function per SQL Server stored procedure that the site calls, named as the
-- procedure and its parameters in lower case. The TDS stand-in calls them with named arguments as untyped literals and
-- hands their result columns back in order (callers read them by index). Writes return void.
-- Bodies use positional $n for the arguments, so no argument can be confused with a column of the same name.
-- STOP ROW: bs_id, bs_name, coordinate_x, coordinate_y, bs_status.  ROUTE ROW: the columns of bus_route, in order.
SET client_encoding = 'UTF8';

------------------------------------------------------------------------------------------------------------ bus stops
CREATE OR REPLACE FUNCTION sp_viewlistbusstop()
RETURNS TABLE (id text, name text, x float8, y float8, status int) LANGUAGE sql AS $$
    SELECT s.bs_id, s.bs_name, s.coordinate_x, s.coordinate_y, s.bs_status FROM bus_stop s
    WHERE s.bs_status = 1 ORDER BY s.bs_id $$;

CREATE OR REPLACE FUNCTION sp_viewlistbusstopall()
RETURNS TABLE (id text, name text, x float8, y float8, status int) LANGUAGE sql AS $$
    SELECT s.bs_id, s.bs_name, s.coordinate_x, s.coordinate_y, s.bs_status FROM bus_stop s ORDER BY s.bs_id $$;

CREATE OR REPLACE FUNCTION sp_viewbusstopdetailbyidall(bs_id varchar)
RETURNS TABLE (id text, name text, x float8, y float8, status int) LANGUAGE sql AS $$
    SELECT s.bs_id, s.bs_name, s.coordinate_x, s.coordinate_y, s.bs_status FROM bus_stop s WHERE s.bs_id = $1 $$;

CREATE OR REPLACE FUNCTION sp_viewbusstopdetailbyid(bs_id varchar)
RETURNS TABLE (id text, name text, x float8, y float8, status int) LANGUAGE sql AS $$
    SELECT s.bs_id, s.bs_name, s.coordinate_x, s.coordinate_y, s.bs_status FROM bus_stop s
    WHERE s.bs_id = $1 AND s.bs_status = 1 $$;

CREATE OR REPLACE FUNCTION sp_viewbusstopdetailbynameall(bs_name text)
RETURNS TABLE (id text, name text, x float8, y float8, status int) LANGUAGE sql AS $$
    SELECT s.bs_id, s.bs_name, s.coordinate_x, s.coordinate_y, s.bs_status FROM bus_stop s
    WHERE s.bs_name ILIKE '%' || $1 || '%' ORDER BY s.bs_id $$;

CREATE OR REPLACE FUNCTION sp_viewbusstopdetailbyname(bs_name text)
RETURNS TABLE (id text, name text, x float8, y float8, status int) LANGUAGE sql AS $$
    SELECT s.bs_id, s.bs_name, s.coordinate_x, s.coordinate_y, s.bs_status FROM bus_stop s
    WHERE s.bs_status = 1 AND s.bs_name ILIKE '%' || $1 || '%' ORDER BY s.bs_id $$;

CREATE OR REPLACE FUNCTION sp_viewbusstopcoordinatebyid(bs_id varchar)
RETURNS TABLE (x float8, y float8) LANGUAGE sql AS $$
    SELECT s.coordinate_x, s.coordinate_y FROM bus_stop s WHERE s.bs_id = $1 $$;

-- Open stops within RADIUS degrees (Euclidean) of the point.
CREATE OR REPLACE FUNCTION sp_viewbusstopinboundary(coordinate_x float8, coordinate_y float8, radius float8)
RETURNS TABLE (id text, name text, x float8, y float8, status int) LANGUAGE sql AS $$
    SELECT s.bs_id, s.bs_name, s.coordinate_x, s.coordinate_y, s.bs_status FROM bus_stop s
    WHERE s.bs_status = 1 AND sqrt((s.coordinate_x - $1) ^ 2 + (s.coordinate_y - $2) ^ 2) <= $3
    ORDER BY s.bs_id $$;

-- The numbers of the open bus routes with a line starting or ending at the stop.
CREATE OR REPLACE FUNCTION sp_viewlistbusstop_by_busstop(bs_id varchar)
RETURNS TABLE (number int) LANGUAGE sql AS $$
    SELECT DISTINCT r.route_number FROM bus_route r
    JOIN bus_route_detail d ON d.br_id = r.br_id JOIN line l ON l.line_id = d.line_id
    WHERE r.route_type_id = 1 AND r.br_status AND $1 IN (l.bs_started, l.bs_end) ORDER BY 1 $$;

CREATE OR REPLACE FUNCTION sp_insertbusstop(bs_id varchar, bs_name text, coordinate_x float8, coordinate_y float8)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO bus_stop (bs_id, bs_name, coordinate_x, coordinate_y, bs_status) VALUES ($1, $2, $3, $4, 1) $$;

CREATE OR REPLACE FUNCTION sp_updatebusstopall(bs_id varchar, bs_name text, coordinate_x float8, coordinate_y float8,
                                               bs_status smallint)
RETURNS void LANGUAGE sql AS $$
    UPDATE bus_stop SET bs_name = $2, coordinate_x = $3, coordinate_y = $4, bs_status = $5 WHERE bus_stop.bs_id = $1 $$;

CREATE OR REPLACE FUNCTION sp_updatebusstopstatus(bs_id varchar, bs_status smallint)
RETURNS void LANGUAGE sql AS $$
    UPDATE bus_stop SET bs_status = $2 WHERE bus_stop.bs_id = $1 $$;

---------------------------------------------------------------------------------------------- lines and path points
CREATE OR REPLACE FUNCTION sp_viewallline()
RETURNS TABLE (line_id int, bs_started text, bs_end text, distance float8) LANGUAGE sql AS $$
    SELECT l.line_id, l.bs_started, l.bs_end, l.distance FROM line l ORDER BY l.line_id $$;

CREATE OR REPLACE FUNCTION sp_viewdetailline(line_id int)
RETURNS TABLE (point_id int, line int, x float8, y float8, ord int)
LANGUAGE sql AS $$
    SELECT p.point_id, p.line_id, p.point_coordinate_x, p.point_coordinate_y, p.point_order FROM line_point p
    WHERE p.line_id = $1 ORDER BY p.point_order, p.point_id $$;

CREATE OR REPLACE FUNCTION sp_insertline(bs_started varchar, bs_end varchar, distance float8)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO line (bs_started, bs_end, distance) VALUES ($1, $2, $3) $$;

CREATE OR REPLACE FUNCTION sp_updateline(line_id int, bs_started varchar, bs_end varchar, distance float8)
RETURNS void LANGUAGE sql AS $$
    UPDATE line SET bs_started = $2, bs_end = $3, distance = $4 WHERE line.line_id = $1 $$;

-- The code sends LINE_ID and POINT_COORDINATE_X as text and ORDER_POINT as a float; untyped literals fit these types.
CREATE OR REPLACE FUNCTION sp_insertpoint(line_id int, point_coordinate_x float8, point_coordinate_y float8,
                                          order_point float8)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO line_point (line_id, point_coordinate_x, point_coordinate_y, point_order)
    VALUES ($1, $2, $3, round($4)) $$;

CREATE OR REPLACE FUNCTION sp_deletepoint(line_id int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM line_point WHERE line_point.line_id = $1 $$;

------------------------------------------------------------------------------------------------------------- routes
CREATE OR REPLACE FUNCTION sp_viewlistbusrouteall()
RETURNS SETOF bus_route LANGUAGE sql AS $$
    SELECT * FROM bus_route ORDER BY br_id $$;

CREATE OR REPLACE FUNCTION sp_viewlistopenbusroute()
RETURNS SETOF bus_route LANGUAGE sql AS $$
    SELECT * FROM bus_route WHERE br_status ORDER BY route_number, br_id $$;

CREATE OR REPLACE FUNCTION sp_viewbusroutedetailbyidall(br_id int)
RETURNS SETOF bus_route LANGUAGE sql AS $$
    SELECT * FROM bus_route r WHERE r.br_id = $1 $$;

-- The route by id whatever its status (the public page shows the routes it listed).
CREATE OR REPLACE FUNCTION sp_viewbusroutedetailbyid(br_id int)
RETURNS SETOF bus_route LANGUAGE sql AS $$
    SELECT * FROM bus_route r WHERE r.br_id = $1 $$;

CREATE OR REPLACE FUNCTION sp_viewbusroutedetailbynameall(br_name text)
RETURNS SETOF bus_route LANGUAGE sql AS $$
    SELECT * FROM bus_route r WHERE r.br_name ILIKE '%' || $1 || '%' ORDER BY r.br_id $$;

CREATE OR REPLACE FUNCTION sp_viewlistbusroutedetailall(turn boolean)
RETURNS TABLE (route int, line int, ord int) LANGUAGE sql AS $$
    SELECT d.br_id, d.line_id, d.bs_order FROM bus_route_detail d WHERE d.turn = $1 ORDER BY d.br_id, d.bs_order $$;

CREATE OR REPLACE FUNCTION sp_viewbusroutedetailbyidinlines(br_id int, turn boolean)
RETURNS TABLE (route int, line int, ord int) LANGUAGE sql AS $$
    SELECT d.br_id, d.line_id, d.bs_order FROM bus_route_detail d WHERE d.br_id = $1 AND d.turn = $2
    ORDER BY d.bs_order $$;

-- The route's stops in one direction: the first line's start, then each line's end (order 1, 2, ...).
CREATE OR REPLACE FUNCTION sp_viewbusstopontheroutebyid(br_id int, turn boolean)
RETURNS TABLE (id text, name text, ord int, x float8, y float8) LANGUAGE sql AS $$
    WITH d AS (SELECT l.bs_started, l.bs_end, row_number() OVER (ORDER BY rd.bs_order)::int AS n
               FROM bus_route_detail rd JOIN line l ON l.line_id = rd.line_id WHERE rd.br_id = $1 AND rd.turn = $2),
         x AS (SELECT bs_started AS bs, 1 AS n FROM d WHERE n = 1 UNION ALL SELECT bs_end, n + 1 FROM d)
    SELECT s.bs_id, s.bs_name, x.n, s.coordinate_x, s.coordinate_y FROM x JOIN bus_stop s ON s.bs_id = x.bs
    ORDER BY x.n $$;

-- Two rows: the outward first stop, then the outward last stop.
CREATE OR REPLACE FUNCTION sp_viewbusstopbeginendbyrouteid(br_id int)
RETURNS TABLE (id text, name text, x float8, y float8) LANGUAGE sql AS $$
    (SELECT s.id, s.name, s.x, s.y FROM sp_viewbusstopontheroutebyid($1, true) s ORDER BY s.ord LIMIT 1)
    UNION ALL
    (SELECT s.id, s.name, s.x, s.y FROM sp_viewbusstopontheroutebyid($1, true) s ORDER BY s.ord DESC LIMIT 1) $$;

-- The outward lines' path points, lines in order, then points in order.
CREATE OR REPLACE FUNCTION sp_viewpointinroute(br_id int)
RETURNS TABLE (point_id int, line int, x float8, y float8) LANGUAGE sql AS $$
    SELECT p.point_id, p.line_id, p.point_coordinate_x, p.point_coordinate_y
    FROM bus_route_detail d JOIN line_point p ON p.line_id = d.line_id
    WHERE d.br_id = $1 AND d.turn ORDER BY d.bs_order, p.point_order, p.point_id $$;

-- A row for each route (any type or status) with both stops among its lines' stops.
CREATE OR REPLACE FUNCTION sp_viewlistbusroutebyidinline(bs_started_id varchar, bs_end_id varchar)
RETURNS TABLE (route int) LANGUAGE sql AS $$
    SELECT d.br_id FROM bus_route_detail d JOIN line l ON l.line_id = d.line_id
    GROUP BY d.br_id HAVING bool_or($1 IN (l.bs_started, l.bs_end)) AND bool_or($2 IN (l.bs_started, l.bs_end))
    ORDER BY d.br_id $$;

CREATE OR REPLACE FUNCTION sp_insertroutewithbustype(route_type_id int, route_number int, br_status boolean,
    br_name text, lenghth text, operation_type text, quantity text, timing text, vehicle_type text, operation_time text,
    departure_route text, return_route text, delay_time text, note text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO bus_route (route_type_id, route_number, br_status, br_name, lenghth, operation_type, quantity, timing,
                           vehicle_type, operation_time, departure_route, return_route, delay_time, note)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14) $$;

CREATE OR REPLACE FUNCTION sp_updatebusroutebyid(br_id int, route_number int, br_status boolean,
    br_name text, lenghth text, operation_type text, quantity text, timing text, vehicle_type text, operation_time text,
    departure_route text, return_route text, delay_time text, note text)
RETURNS void LANGUAGE sql AS $$
    UPDATE bus_route SET route_number = $2, br_status = $3, br_name = $4, lenghth = $5, operation_type = $6,
           quantity = $7, timing = $8, vehicle_type = $9, operation_time = $10, departure_route = $11,
           return_route = $12, delay_time = $13, note = $14
    WHERE bus_route.br_id = $1 $$;

CREATE OR REPLACE FUNCTION sp_updatebusroutestatusbyid(br_id int, br_status boolean)
RETURNS void LANGUAGE sql AS $$
    UPDATE bus_route SET br_status = $2 WHERE bus_route.br_id = $1 $$;

-- Adds a line to the route added last.
CREATE OR REPLACE FUNCTION sp_insertroutedetail(line_id int, bs_order int, turn boolean)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO bus_route_detail (br_id, line_id, bs_order, turn) SELECT max(r.br_id), $1, $2, $3 FROM bus_route r $$;

CREATE OR REPLACE FUNCTION sp_updateroutedetailbyid_s(br_id int, line_id int, bs_order int, turn boolean)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO bus_route_detail (br_id, line_id, bs_order, turn) VALUES ($1, $2, $3, $4) $$;

CREATE OR REPLACE FUNCTION sp_deleteroutedetail(br_id int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM bus_route_detail WHERE bus_route_detail.br_id = $1 $$;

-- A walking connection: a line between the two stops (its path points: the two stops), carried outward by a new walking route.
CREATE OR REPLACE FUNCTION sp_insertvitualroute(bs_started_id varchar, bs_end_id varchar, distance float8)
RETURNS void LANGUAGE sql AS $$
    WITH l AS (INSERT INTO line (bs_started, bs_end, distance) VALUES ($1, $2, $3) RETURNING line_id),
         p AS (INSERT INTO line_point (line_id, point_coordinate_x, point_coordinate_y, point_order)  -- drawn stop to stop
               SELECT l.line_id, s.coordinate_x, s.coordinate_y, CASE WHEN s.bs_id = $1 THEN 1 ELSE 2 END
               FROM l, bus_stop s WHERE s.bs_id IN ($1, $2)),
         r AS (INSERT INTO bus_route (route_type_id, route_number, br_name, br_status)
               VALUES (2, 0, 'Đi bộ', true) RETURNING br_id)
    INSERT INTO bus_route_detail (br_id, line_id, bs_order, turn) SELECT r.br_id, l.line_id, 1, true FROM l, r $$;

-------------------------------------------------------------------------------------------------------- stored ways
CREATE OR REPLACE FUNCTION sp_viewshortestpath(bs_started_id varchar, bs_end_id varchar)
RETURNS TABLE (id int) LANGUAGE sql AS $$
    SELECT r.re_id FROM result r WHERE r.bs_started = $1 AND r.bs_end = $2 AND r.type_result = 1
    ORDER BY r.re_id DESC LIMIT 1 $$;

CREATE OR REPLACE FUNCTION sp_viewatleastbs(bs_started_id varchar, bs_end_id varchar)
RETURNS TABLE (id int) LANGUAGE sql AS $$
    SELECT r.re_id FROM result r WHERE r.bs_started = $1 AND r.bs_end = $2 AND r.type_result = 2
    ORDER BY r.re_id DESC LIMIT 1 $$;

CREATE OR REPLACE FUNCTION sp_viewatleastroute(bs_started_id varchar, bs_end_id varchar)
RETURNS TABLE (id int) LANGUAGE sql AS $$
    SELECT r.re_id FROM result r WHERE r.bs_started = $1 AND r.bs_end = $2 AND r.type_result = 3
    ORDER BY r.re_id DESC LIMIT 1 $$;

-- The stops along the latest stored way of a type between the two stops: the first line's start, then each line's end,
-- with the route stored with the line that leaves the stop (for the last stop, the last line's route).
-- type_result is not sent by the code (1, shortest); the two procedures below pass 2 and 3.
CREATE OR REPLACE FUNCTION sp_viewdetailshortestpath(bs_started_id varchar, bs_end_id varchar, type_result int DEFAULT 1)
RETURNS TABLE (id text, name text, ord int, x float8, y float8, line int, route_type int,
               route_number int) LANGUAGE sql AS $$
    WITH d AS (SELECT rd.re_order, rd.line_id, rd.br_id, l.bs_started, l.bs_end
               FROM result_detail rd JOIN line l ON l.line_id = rd.line_id
               WHERE rd.re_id = (SELECT r.re_id FROM result r WHERE r.bs_started = $1 AND r.bs_end = $2
                                 AND r.type_result = $3 ORDER BY r.re_id DESC LIMIT 1)),
         x AS (SELECT bs_started AS bs, 0 AS n, line_id, br_id FROM d WHERE re_order = (SELECT min(re_order) FROM d)
               UNION ALL
               SELECT bs_end, row_number() OVER w, coalesce(lead(line_id) OVER w, line_id),
                      coalesce(lead(br_id) OVER w, br_id)
               FROM d WINDOW w AS (ORDER BY re_order))
    SELECT s.bs_id, s.bs_name, x.n::int, s.coordinate_x, s.coordinate_y, x.line_id, r.route_type_id, r.route_number
    FROM x JOIN bus_stop s ON s.bs_id = x.bs LEFT JOIN bus_route r ON r.br_id = x.br_id ORDER BY x.n $$;

CREATE OR REPLACE FUNCTION sp_viewdetailatleastbs(bs_started_id varchar, bs_end_id varchar)
RETURNS TABLE (id text, name text, ord int, x float8, y float8, line int, route_type int,
               route_number int) LANGUAGE sql AS $$
    SELECT * FROM sp_viewdetailshortestpath($1, $2, 2) $$;

CREATE OR REPLACE FUNCTION sp_viewdetailatleastroute(bs_started_id varchar, bs_end_id varchar)
RETURNS TABLE (id text, name text, ord int, x float8, y float8, line int, route_type int,
               route_number int) LANGUAGE sql AS $$
    SELECT * FROM sp_viewdetailshortestpath($1, $2, 3) $$;

-- The way's path points: lines in way order, then points in order, with the type of the route stored with the line.
CREATE OR REPLACE FUNCTION sp_viewpointinresult(re_id int)
RETURNS TABLE (point_id int, line int, x float8, y float8, route_type int)
LANGUAGE sql AS $$
    SELECT p.point_id, p.line_id, p.point_coordinate_x, p.point_coordinate_y, r.route_type_id
    FROM result_detail rd JOIN line_point p ON p.line_id = rd.line_id LEFT JOIN bus_route r ON r.br_id = rd.br_id
    WHERE rd.re_id = $1 ORDER BY rd.re_order, p.point_order, p.point_id $$;

CREATE OR REPLACE FUNCTION sp_insertresult(bs_started varchar, bs_end varchar, total_distance float8, total_bs int,
                                           total_route int, type_result int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO result (bs_started, bs_end, total_distance, total_bs, total_route, type_result)
    VALUES ($1, $2, $3, $4, $5, $6) $$;

-- Without RE_ID: a line of the way added last.
CREATE OR REPLACE FUNCTION sp_insertdetailresult(line_id int, br_id int, re_order int, re_id int DEFAULT NULL)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO result_detail (re_id, re_order, line_id, br_id)
    VALUES (coalesce($4, (SELECT max(r.re_id) FROM result r)), $3, $1, $2) $$;

CREATE OR REPLACE FUNCTION sp_tran_deletetoupdatemap()
RETURNS void LANGUAGE sql AS $$
    DELETE FROM result_detail;
    DELETE FROM result $$;

----------------------------------------------------------------------------------------------------------- user log
CREATE OR REPLACE FUNCTION sp_checkfacebookid(facebook_id varchar)
RETURNS TABLE (id text, logged timestamp) LANGUAGE sql AS $$
    SELECT u.facebook_id, u.datetime FROM user_log u WHERE u.facebook_id = $1 $$;

CREATE OR REPLACE FUNCTION sp_insertuserlog(facebook_id varchar, datetime timestamp)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO user_log (facebook_id, datetime) VALUES ($1, $2) $$;

CREATE OR REPLACE FUNCTION sp_updateuserlog(facebook_id varchar, datetime timestamp)
RETURNS void LANGUAGE sql AS $$
    UPDATE user_log SET datetime = $2 WHERE user_log.facebook_id = $1 $$;
