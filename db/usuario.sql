-- O usuário com que o programa e os testes entram no MariaDB (appsettings.json):
--   mysql -u root < db/usuario.sql
CREATE USER IF NOT EXISTS 'zalvono'@'localhost' IDENTIFIED BY 'zalvono';
CREATE USER IF NOT EXISTS 'zalvono'@'127.0.0.1' IDENTIFIED BY 'zalvono';
GRANT ALL PRIVILEGES ON *.* TO 'zalvono'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'zalvono'@'127.0.0.1';
