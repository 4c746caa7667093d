create table student(studentno TEXT PRIMARY KEY, studentname TEXT, studentsex INTEGER, studentbirth TEXT, studentnative TEXT, studentaddress TEXT);
create table course(courseno TEXT PRIMARY KEY, coursename TEXT, coursetype TEXT, courseopenteam TEXT, coursehours INTEGER, coursecredi REAL);
create table classinfo(classno TEXT PRIMARY KEY, classdepart TEXT, special TEXT, studyyears INTEGER, entertime TEXT);
create table score(studentno TEXT, courseno TEXT, coursescore REAL, PRIMARY KEY (studentno, courseno));
