CREATE TABLE Employees (EmployeeId INTEGER PRIMARY KEY, Name text, Designation text, EmployeeCode text,
    JoiningDate datetime NOT NULL, DateOfBirth datetime NOT NULL, Gender int NOT NULL, BloodGroup text,
    NationalId text, MaritalStatus text, ContactNumber text, Email text, EmergencyContact text,
    PresentAddress text, PermanentAddress text, WorkShifting text, EmploymentType text, Department text,
    IsActive bit NOT NULL, Supervisor text, ImagePath text);
CREATE TABLE EmployeeEducations (EmployeeEducationId INTEGER PRIMARY KEY,
    EmployeeId int NOT NULL REFERENCES Employees, Degree text, Institution text, PassingYear int);
CREATE TABLE AccountHeads (AccountHeadId INTEGER PRIMARY KEY, HeadName text, HeadType text);
CREATE TABLE Vouchers (VoucherId INTEGER PRIMARY KEY, VoucherDate datetime NOT NULL);
CREATE TABLE VoucherDetails (VoucherDetailId INTEGER PRIMARY KEY, VoucherId int NOT NULL REFERENCES Vouchers,
    AccountHeadId int NOT NULL REFERENCES AccountHeads, Debit decimal, Credit decimal);
CREATE TABLE FiscalYears (FiscalYearId INTEGER PRIMARY KEY, YearName text, IsClosed bit NOT NULL);
