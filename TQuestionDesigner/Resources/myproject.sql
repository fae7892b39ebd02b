-- The application's own database: the list of projects. Project 1, the default project, ships with it.
CREATE TABLE myproject (id integer primary key autoincrement, name varchar(255), isCurrent integer default 0);
INSERT INTO myproject (id, name, isCurrent) VALUES (1, 'default', 1);
