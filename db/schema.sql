-- busmap schema (PostgreSQL): the tables behind the site's stored procedures (db/procedures.sql). No seed data.
-- Stops are joined by lines (a line runs from one stop to the next, with path points); a route runs over lines in
-- order per direction (TURN true outward, false return); a stored way (RESULT) runs over lines, each carried by a route.

CREATE TABLE bus_stop (
    bs_id        varchar(10) PRIMARY KEY,
    bs_name      text NOT NULL,
    coordinate_x double precision NOT NULL,
    coordinate_y double precision NOT NULL,
    bs_status    smallint NOT NULL DEFAULT 1           -- 1 open, 2 locked, other (e.g. 3) deleted
);

CREATE TABLE line (
    line_id    serial PRIMARY KEY,
    bs_started varchar(10) NOT NULL REFERENCES bus_stop,
    bs_end     varchar(10) NOT NULL REFERENCES bus_stop,
    distance   double precision
);

CREATE TABLE line_point (
    point_id           serial PRIMARY KEY,
    line_id            int NOT NULL REFERENCES line ON DELETE CASCADE,
    point_coordinate_x double precision NOT NULL,
    point_coordinate_y double precision NOT NULL,
    point_order        int NOT NULL
);
CREATE INDEX ON line_point (line_id, point_order);

-- Columns in the order of the ROUTE ROW that the procedures return.
CREATE TABLE bus_route (
    br_id           serial PRIMARY KEY,
    route_type_id   int NOT NULL DEFAULT 1,             -- 1 bus, 2 walking
    route_number    int NOT NULL DEFAULT 0,
    br_name         text,
    operation_type  text,
    lenghth         text,
    quantity        text,
    br_status       boolean NOT NULL DEFAULT true,      -- true open, false locked
    timing          text,
    vehicle_type    text,
    operation_time  text,
    departure_route text,
    return_route    text,
    delay_time      text,
    note            text
);

CREATE TABLE bus_route_detail (
    br_id    int NOT NULL REFERENCES bus_route ON DELETE CASCADE,
    line_id  int NOT NULL REFERENCES line,
    bs_order int NOT NULL,
    turn     boolean NOT NULL,                          -- true outward, false return
    PRIMARY KEY (br_id, turn, bs_order)
);
CREATE INDEX ON bus_route_detail (line_id);

CREATE TABLE result (
    re_id          serial PRIMARY KEY,
    bs_started     varchar(10) NOT NULL REFERENCES bus_stop,
    bs_end         varchar(10) NOT NULL REFERENCES bus_stop,
    total_distance double precision,
    total_bs       int,
    total_route    int,
    type_result    int NOT NULL                         -- 1 shortest, 2 fewest stops, 3 fewest route changes
);
CREATE INDEX ON result (bs_started, bs_end, type_result);

-- br_id has no foreign key: the map update stores whatever route id its search picked for a line.
CREATE TABLE result_detail (
    re_id    int NOT NULL REFERENCES result ON DELETE CASCADE,
    re_order int NOT NULL,
    line_id  int NOT NULL REFERENCES line,
    br_id    int,
    PRIMARY KEY (re_id, re_order)
);

CREATE TABLE user_log (
    facebook_id varchar(50) PRIMARY KEY,
    datetime    timestamp
);
