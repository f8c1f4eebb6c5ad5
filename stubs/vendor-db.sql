-- Stand-in for the maker's MySQL database that DBBILL_mysql reads (connection string DBBILL in src/App.config):
-- the data-backup service periods per web id. Load as the MariaDB root user: mysql < stubs/vendor-db.sql
CREATE DATABASE IF NOT EXISTS vendor_bill CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'selvalin'@'localhost' IDENTIFIED BY 'selvalin';
CREATE USER IF NOT EXISTS 'selvalin'@'127.0.0.1' IDENTIFIED BY 'selvalin';
GRANT SELECT ON vendor_bill.* TO 'selvalin'@'localhost';
GRANT SELECT ON vendor_bill.* TO 'selvalin'@'127.0.0.1';
USE vendor_bill;
DROP TABLE IF EXISTS backup_service;
CREATE TABLE backup_service (web_id VARCHAR(50) NOT NULL, start_date DATE NOT NULL, end_date DATE NOT NULL);
INSERT INTO backup_service VALUES ('hong01', '2023-03-01', '2024-02-29'), ('hong01', '2024-03-01', '2025-02-28'),
  ('kim02', '2024-07-15', '2025-07-14');
