-- Stand-in for Factory.mdb, the controller's database (host data): the tables and columns that
-- ComboBoxLoader and AlarmLoader read, with a few rows. The build makes Factory.mdb from this
-- script with sqlite3; the stand-in Access ODBC driver in this folder reads it.
CREATE TABLE SubjectTypes (Id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE Subject (ID INTEGER PRIMARY KEY, Name TEXT, TypeId INTEGER);
CREATE TABLE ErroneousUnitType (Id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE AlarmDataPoint (ID INTEGER PRIMARY KEY, ErroneousUnitTypeId INTEGER, ErroneousUnitNumber INTEGER, AlarmId INTEGER);
CREATE TABLE DisplayAlarmStrings (AlarmId INTEGER, StringId INTEGER);
CREATE TABLE Strings (Id INTEGER, LanguageId INTEGER, String TEXT);

INSERT INTO SubjectTypes VALUES (1, 'Float'), (2, 'Enum'), (3, 'String');
INSERT INTO Subject VALUES
(253, 'cpu_software_version_no', 3),
(306, 'operation_mode_pump_1_di', 2),
(307, 'operation_mode_pump_2_di', 2),
(349, 'pit_depth', 1),
(350, 'upper_level', 1),
(351, 'lower_level', 1),
(1012, 'volume_for_flow_measurement', 1),
(4108, 'pit_area', 1);

INSERT INTO ErroneousUnitType VALUES (1, 'System'), (2, 'Pump');
INSERT INTO AlarmDataPoint VALUES
(637, 1, 1, 72),
(638, 1, 1, 6),
(639, 1, 1, 226),
(640, 1, 1, 247),
(1132, 1, 1, 15),
(650, 2, 1, 69),
(652, 2, 1, 225),
(653, 2, 1, 223),
(647, 2, 1, 175),
(992, 2, 1, 174),
(1129, 2, 2, 69),
(944, 2, 2, 225),
(985, 2, 2, 175),
(1003, 2, 2, 174);
INSERT INTO DisplayAlarmStrings VALUES
(72, 1), (6, 2), (226, 3), (247, 4), (15, 5), (69, 6), (225, 7), (223, 8), (175, 9), (174, 10);
INSERT INTO Strings VALUES
(1, 0, 'Hardware fault'), (1, 1, 'Hardwarefejl'),
(2, 0, 'Mains supply fault'), (2, 1, 'Netfejl'),
(3, 0, 'CIU card fault'),
(4, 0, 'SCADA callback error'),
(5, 0, 'SIM card fault'),
(6, 0, 'Overtemperature (PTC, IO 351)'),
(7, 0, 'Communication error, IO 111'),
(8, 0, 'Communication error, IO 351'),
(9, 0, 'PTC sensor error, IO 111'),
(10, 0, 'Overtemperature (Pt, IO 111)');
