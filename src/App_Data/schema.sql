CREATE TABLE Answers (Id integer PRIMARY KEY, Ans nvarchar, QID integer);
CREATE TABLE Articles (Id integer PRIMARY KEY, Art nvarchar, UID integer, TID integer, title nvarchar, Usession nvarchar);
CREATE TABLE Questions (Id integer PRIMARY KEY, Ques nvarchar, UID integer, TID integer);
CREATE TABLE Tags (Id integer PRIMARY KEY, Name nvarchar);
CREATE TABLE Users (Id integer PRIMARY KEY, email nvarchar, pass nvarchar, name nvarchar, image nvarchar);
