/* A terminal's track database: its points (DATA, the time in UTC, the coordinates as magnitudes with their signs
   in STAT0) and one row with the time of its last data (DEVICE), in the column order TerminalDatabase reads. */

CREATE TABLE DATA (
  DATETIME TIMESTAMP NOT NULL,
  LAT FLOAT,
  LON FLOAT,
  SPEED FLOAT,
  COURSE SMALLINT,
  DIO INTEGER,
  ADC0 SMALLINT,
  ADC1 SMALLINT,
  STAT0 SMALLINT,
  STAT1 SMALLINT,
  DATA VARCHAR(4096)
);
CREATE INDEX IX_DATA_DATETIME ON DATA (DATETIME);

CREATE TABLE DEVICE (
  LASTDATETIME TIMESTAMP NOT NULL PRIMARY KEY
);
INSERT INTO DEVICE (LASTDATETIME) VALUES ('2000-01-01 00:00:00');
