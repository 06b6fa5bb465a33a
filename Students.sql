CREATE TABLE Students (Id INTEGER PRIMARY KEY, Name TEXT, Semester TEXT);
.import --csv Students.csv Students
