-- Test schema for SqlHelper.Tests; the fixture runs it in its own database (sqlhelper_test).
CREATE TABLE item (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(50) NOT NULL, qty INT);
CREATE PROCEDURE add_item(IN ItemName VARCHAR(50), IN ItemQty INT) INSERT INTO item (name, qty) VALUES (ItemName, ItemQty);
CREATE PROCEDURE count_items(IN ItemName VARCHAR(50)) SELECT COUNT(*) FROM item WHERE name = ItemName;
CREATE PROCEDURE list_items() SELECT id, name, qty FROM item ORDER BY id;
