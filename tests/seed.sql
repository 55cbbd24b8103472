-- Test network (loaded after db/ by test.sh). Stops lie at least 0.01 degrees apart (outside the update map's radius)
-- but for S12/S13 and S22/S23, each pair the end of one bus route and the start of another.
-- S01..S05: route 10 runs S01-S02-S03-S04 both ways, route 20 S01-S05-S03, route 30 S05-S04; from S01 to S04 the
-- shortest way is 20 then 10 (2200), the one with fewest stops 20 then 30 (3600), the one without a change 10 (3000).
-- S06 stands alone. A route's TIMING is its interval (giãn cách), DELAY_TIME its trip time (thời gian chuyến).
INSERT INTO bus_stop (bs_id, bs_name, coordinate_x, coordinate_y) VALUES
    ('S01', 'Bến Thành', 10.76, 106.66), ('S02', 'Chợ Lớn', 10.77, 106.66), ('S03', 'Nhà Thờ Đức Bà', 10.78, 106.66),
    ('S04', 'Thảo Cầm Viên', 10.79, 106.66), ('S05', 'Công viên Tao Đàn', 10.775, 106.675), ('S06', 'Bến Bạch Đằng', 10.76, 106.7),
    ('S11', 'Gò Vấp', 10.85, 106.75), ('S12', 'Chợ Gò Vấp', 10.86, 106.75),
    ('S13', 'Công viên Gia Định', 10.863, 106.752), ('S14', 'Sân bay Tân Sơn Nhất', 10.873, 106.752),
    ('S21', 'Thủ Đức', 10.9, 106.8), ('S22', 'Chợ Thủ Đức', 10.91, 106.8),
    ('S23', 'Đại học Quốc gia', 10.913, 106.802), ('S24', 'Suối Tiên', 10.923, 106.802);

INSERT INTO line (line_id, bs_started, bs_end, distance) VALUES
    (1, 'S01', 'S02', 1000), (2, 'S02', 'S03', 1000), (3, 'S03', 'S04', 1000),
    (4, 'S04', 'S03', 1000), (5, 'S03', 'S02', 1000), (6, 'S02', 'S01', 1000),
    (7, 'S01', 'S05', 600), (8, 'S05', 'S03', 600), (9, 'S05', 'S04', 3000),
    (10, 'S11', 'S12', 1000), (11, 'S13', 'S14', 1000), (12, 'S21', 'S22', 1000), (13, 'S23', 'S24', 1000);
SELECT setval('line_line_id_seq', 13);

-- one path point a line, half way between its stops
INSERT INTO line_point (line_id, point_coordinate_x, point_coordinate_y, point_order)
SELECT l.line_id, (a.coordinate_x + b.coordinate_x) / 2, (a.coordinate_y + b.coordinate_y) / 2, 1
FROM line l JOIN bus_stop a ON a.bs_id = l.bs_started JOIN bus_stop b ON b.bs_id = l.bs_end;

INSERT INTO bus_route (br_id, route_type_id, route_number, br_name, operation_type, lenghth, quantity, br_status, delay_time,
                       vehicle_type, operation_time, departure_route, return_route, timing, note) VALUES
    (1, 1, 10, 'Bến Thành - Thảo Cầm Viên', 'Phổ thông', '3 km', '120 chuyến/ngày', true, '20 phút', 'Xe 40 chỗ',
        '05:00 - 20:00', 'Bến Thành - Chợ Lớn - Nhà Thờ - Thảo Cầm Viên', 'Thảo Cầm Viên - Nhà Thờ - Chợ Lớn - Bến Thành', '10 phút', 'Công ty A'),
    (2, 1, 20, 'Bến Thành - Nhà Thờ Đức Bà', 'Phổ thông', '1,2 km', '80 chuyến/ngày', true, '10 phút', 'Xe 30 chỗ',
        '06:00 - 19:00', 'Bến Thành - Tao Đàn - Nhà Thờ', '', '15 phút', 'Công ty B'),
    (3, 1, 30, 'Tao Đàn - Thảo Cầm Viên', 'Phổ thông', '3 km', '60 chuyến/ngày', true, '25 phút', 'Xe 30 chỗ',
        '06:00 - 18:00', 'Tao Đàn - Thảo Cầm Viên', '', '20 phút', 'Công ty C'),
    (4, 1, 40, 'Gò Vấp', 'Phổ thông', '1 km', '50 chuyến/ngày', true, '10 phút', 'Xe 30 chỗ', '06:00 - 18:00', '', '', '20 phút', ''),
    (5, 1, 50, 'Gia Định - Tân Sơn Nhất', 'Phổ thông', '1 km', '50 chuyến/ngày', true, '10 phút', 'Xe 30 chỗ', '06:00 - 18:00', '', '', '20 phút', ''),
    (6, 1, 60, 'Thủ Đức', 'Phổ thông', '1 km', '50 chuyến/ngày', true, '10 phút', 'Xe 30 chỗ', '06:00 - 18:00', '', '', '20 phút', ''),
    (7, 1, 70, 'Làng Đại học - Suối Tiên', 'Phổ thông', '1 km', '50 chuyến/ngày', true, '10 phút', 'Xe 30 chỗ', '06:00 - 18:00', '', '', '20 phút', '');
SELECT setval('bus_route_br_id_seq', 7);

INSERT INTO bus_route_detail (br_id, line_id, bs_order, turn) VALUES
    (1, 1, 1, true), (1, 2, 2, true), (1, 3, 3, true), (1, 4, 1, false), (1, 5, 2, false), (1, 6, 3, false),
    (2, 7, 1, true), (2, 8, 2, true), (3, 9, 1, true),
    (4, 10, 1, true), (5, 11, 1, true), (6, 12, 1, true), (7, 13, 1, true);
