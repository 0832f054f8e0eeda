-- The lookup-list database, in MariaDB's dialect: what the SQL Server stand-in runs the
-- libraries' SQL on.
CREATE DATABASE IF NOT EXISTS tudien CHARACTER SET utf8mb4;
USE tudien;

-- The columns frmSelectCode shows for each list (name_source), in their order.
CREATE TABLE sys_grid_config (
    id INT AUTO_INCREMENT PRIMARY KEY,
    name_source VARCHAR(50) NOT NULL,
    col_name VARCHAR(50) NOT NULL,
    title VARCHAR(100) NOT NULL,
    width INT NOT NULL,
    visible BOOLEAN NOT NULL
);

-- The rows of the named table that meet the filter expression; all of them when it is empty.
DELIMITER //
CREATE PROCEDURE sp_Danh_Muc_Selected(IN table_name VARCHAR(64), IN filter TEXT)
BEGIN
    SET @sql = CONCAT('SELECT * FROM `', REPLACE(table_name, '`', '``'), '`',
                      IF(IFNULL(filter, '') = '', '', CONCAT(' WHERE ', filter)));
    PREPARE statement FROM @sql;
    EXECUTE statement;
    DEALLOCATE PREPARE statement;
END//
DELIMITER ;

-- A lookup list: the organisation's units.
CREATE TABLE dm_don_vi (
    ma VARCHAR(10) PRIMARY KEY,
    ten VARCHAR(100) NOT NULL,
    ky_hieu VARCHAR(10) NOT NULL,
    active BOOLEAN NOT NULL
);
INSERT INTO dm_don_vi VALUES
    ('DV01', 'Phòng Hành chính', 'PHC', 0),
    ('DV02', 'Phòng Đào tạo', 'PDT', 1),
    ('DV03', 'Phòng Tài chính', 'PTC', 1),
    ('DV04', 'Khoa Công nghệ', 'KCN', 1);
INSERT INTO sys_grid_config (name_source, col_name, title, width, visible) VALUES
    ('dm_don_vi', 'ma', 'Mã', 70, 1),
    ('dm_don_vi', 'ten', 'Tên đơn vị', 200, 1),
    ('dm_don_vi', 'ky_hieu', 'Ký hiệu', 70, 1),
    ('dm_don_vi', 'active', 'Đang dùng', 50, 0);
