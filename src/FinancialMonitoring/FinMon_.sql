-- Database FinMon_ of FinancialMonitoring (Microsoft SQL Server).
-- Every report form is a pair: X_Form holds one header per insurer (smo), period and care type,
-- X_FinD its rows (pos = 0-based grid row) with FormId -> X_Form.Id.
-- The fund's own forms (Ambul, Stac, DnSt, Disp, Profp, CZ, Skor) use PodVidPomIng instead of PodVidPom.

CREATE TABLE SrChislPrNas_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE SrChislPrNas_FinD (pos INT NOT NULL, SrChisl INT, FormId INT NOT NULL REFERENCES SrChislPrNas_Form (Id));

CREATE TABLE PodushNorm_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE PodushNorm_FinD (pos INT NOT NULL, PodushNorm DECIMAL(18,2), FormId INT NOT NULL REFERENCES PodushNorm_Form (Id));

CREATE TABLE SumPoSchetu_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE SumPoSchetu_FinD (pos INT NOT NULL, SumPoSchetu DECIMAL(18,2), NaSobstvDeyat DECIMAL(18,2), DlyaDrugih DECIMAL(18,2), IzDrugih DECIMAL(18,2), Itogo DECIMAL(18,2), SrMesChislPrNas INT, PodushNormSkor DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES SumPoSchetu_Form (Id));

CREATE TABLE SumPoSchetuP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE SumPoSchetuP_FinD (pos INT NOT NULL, NData NVARCHAR(255), SumPoSchetuP DECIMAL(18,2), NaSobstvDeyat DECIMAL(18,2), DlyaDrugih DECIMAL(18,2), FormId INT NOT NULL REFERENCES SumPoSchetuP_Form (Id));

CREATE TABLE SumPoSchetuNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE SumPoSchetuNP_FinD (pos INT NOT NULL, SumPoSchetuNP DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES SumPoSchetuNP_Form (Id));

CREATE TABLE Avans_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE Avans_FinD (pos INT NOT NULL, Avans DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES Avans_Form (Id));

CREATE TABLE AvansP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE AvansP_FinD (pos INT NOT NULL, AvansP DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES AvansP_Form (Id));

CREATE TABLE AvansNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE AvansNP_FinD (pos INT NOT NULL, AvansNP DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES AvansNP_Form (Id));

CREATE TABLE PereplProshPer_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE PereplProshPer_FinD (pos INT NOT NULL, PereplProshPer DECIMAL(18,2), PereplProshPerP DECIMAL(18,2), PereplProshPerNP DECIMAL(18,2), FormId INT NOT NULL REFERENCES PereplProshPer_Form (Id));

CREATE TABLE DebitZadolj_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE DebitZadolj_FinD (pos INT NOT NULL, DebitZadolj DECIMAL(18,2), DebitZadoljP DECIMAL(18,2), DebitZadoljNP DECIMAL(18,2), FormId INT NOT NULL REFERENCES DebitZadolj_Form (Id));

CREATE TABLE Uderjaniya_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE Uderjaniya_FinD (pos INT NOT NULL, Uderjaniya DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES Uderjaniya_Form (Id));

CREATE TABLE UderjaniyaP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE UderjaniyaP_FinD (pos INT NOT NULL, UderjaniyaP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES UderjaniyaP_Form (Id));

CREATE TABLE UderjaniyaNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE UderjaniyaNP_FinD (pos INT NOT NULL, UderjaniyaNP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES UderjaniyaNP_Form (Id));

CREATE TABLE Shtrafi_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE Shtrafi_FinD (pos INT NOT NULL, Shtrafi DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES Shtrafi_Form (Id));

CREATE TABLE ShtrafiP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE ShtrafiP_FinD (pos INT NOT NULL, ShtrafiP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES ShtrafiP_Form (Id));

CREATE TABLE ShtrafiNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE ShtrafiNP_FinD (pos INT NOT NULL, ShtrafiNP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES ShtrafiNP_Form (Id));

CREATE TABLE VostUderj_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE VostUderj_FinD (pos INT NOT NULL, VostUderj DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES VostUderj_Form (Id));

CREATE TABLE VostUderjP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE VostUderjP_FinD (pos INT NOT NULL, VostUderjP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES VostUderjP_Form (Id));

CREATE TABLE VostUderjNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE VostUderjNP_FinD (pos INT NOT NULL, VostUderjNP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES VostUderjNP_Form (Id));

CREATE TABLE VostShtraf_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE VostShtraf_FinD (pos INT NOT NULL, VostShtraf DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES VostShtraf_Form (Id));

CREATE TABLE VostShtrafP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE VostShtrafP_FinD (pos INT NOT NULL, VostShtrafP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES VostShtrafP_Form (Id));

CREATE TABLE VostShtrafNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE VostShtrafNP_FinD (pos INT NOT NULL, VostShtrafNP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES VostShtrafNP_Form (Id));

CREATE TABLE Uderj_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE Uderj_FinD (pos INT NOT NULL, Uderj DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES Uderj_Form (Id));

CREATE TABLE UderjP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE UderjP_FinD (pos INT NOT NULL, UderjP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES UderjP_Form (Id));

CREATE TABLE UderjNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE UderjNP_FinD (pos INT NOT NULL, UderjNP DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), FormId INT NOT NULL REFERENCES UderjNP_Form (Id));

CREATE TABLE OkonchRasch_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE OkonchRasch_FinD (pos INT NOT NULL, OkonchRasch DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES OkonchRasch_Form (Id));

CREATE TABLE OkonchRaschP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE OkonchRaschP_FinD (pos INT NOT NULL, OkonchRaschP DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES OkonchRaschP_Form (Id));

CREATE TABLE OkonchRaschNP_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE OkonchRaschNP_FinD (pos INT NOT NULL, OkonchRaschNP DECIMAL(18,2), NData NVARCHAR(255), FormId INT NOT NULL REFERENCES OkonchRaschNP_Form (Id));

CREATE TABLE UderjVostSMOvTF_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE UderjVostSMOvTF_FinD (pos INT NOT NULL, UderjVostSMOvTF DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), VidPom INT, PodVidPom INT, FormId INT NOT NULL REFERENCES UderjVostSMOvTF_Form (Id));

CREATE TABLE ShtrafVostSMOvTF_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE ShtrafVostSMOvTF_FinD (pos INT NOT NULL, ShtrafVostSMOvTF DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), VidPom INT, PodVidPom INT, FormId INT NOT NULL REFERENCES ShtrafVostSMOvTF_Form (Id));

CREATE TABLE VosstanSMOvTF_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, zamok BIT);
CREATE TABLE VosstanSMOvTF_FinD (pos INT NOT NULL, VosstanSMOvTF DECIMAL(18,2), MEK DECIMAL(18,2), MEE DECIMAL(18,2), EKMP DECIMAL(18,2), VidPom INT, PodVidPom INT, FormId INT NOT NULL REFERENCES VosstanSMOvTF_Form (Id));

CREATE TABLE ViplatiStimH_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, dataZa INT, godZa INT, smo NVARCHAR(255), VidPom INT, PodVidPom INT, NDataUch NVARCHAR(255), NDataFf NVARCHAR(255), NDataFs NVARCHAR(255), zamok BIT);
CREATE TABLE ViplatiStimH_FinD (pos INT NOT NULL, Viplati INT, Uchast DECIMAL(18,2), FelFAP DECIMAL(18,2), FelSkor DECIMAL(18,2), FormId INT NOT NULL REFERENCES ViplatiStimH_Form (Id));

CREATE TABLE Ambul_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, smo NVARCHAR(255), NData NVARCHAR(255), VidPom INT, PodVidPomIng INT, zamok BIT);
CREATE TABLE Ambul_FinD (pos INT NOT NULL, Ambul DECIMAL(18,2), FormId INT NOT NULL REFERENCES Ambul_Form (Id));

CREATE TABLE Stac_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, smo NVARCHAR(255), NData NVARCHAR(255), NDataVkP NVARCHAR(255), VidPom INT, PodVidPomIng INT, zamok BIT);
CREATE TABLE Stac_FinD (pos INT NOT NULL, Stac DECIMAL(18,2), VisTehnPom DECIMAL(18,2), FormId INT NOT NULL REFERENCES Stac_Form (Id));

CREATE TABLE DnSt_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, smo NVARCHAR(255), NData NVARCHAR(255), VidPom INT, PodVidPomIng INT, zamok BIT);
CREATE TABLE DnSt_FinD (pos INT NOT NULL, DnSt DECIMAL(18,2), FormId INT NOT NULL REFERENCES DnSt_Form (Id));

CREATE TABLE Disp_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, smo NVARCHAR(255), NData NVARCHAR(255), VidPom INT, PodVidPomIng INT, zamok BIT);
CREATE TABLE Disp_FinD (pos INT NOT NULL, Disp DECIMAL(18,2), FormId INT NOT NULL REFERENCES Disp_Form (Id));

CREATE TABLE Profp_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, smo NVARCHAR(255), NData NVARCHAR(255), VidPom INT, PodVidPomIng INT, zamok BIT);
CREATE TABLE Profp_FinD (pos INT NOT NULL, Profp DECIMAL(18,2), FormId INT NOT NULL REFERENCES Profp_Form (Id));

CREATE TABLE CZ_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, smo NVARCHAR(255), NData NVARCHAR(255), VidPom INT, PodVidPomIng INT, zamok BIT);
CREATE TABLE CZ_FinD (pos INT NOT NULL, CZ DECIMAL(18,2), FormId INT NOT NULL REFERENCES CZ_Form (Id));

CREATE TABLE Skor_Form (Id INT IDENTITY(1,1) PRIMARY KEY, data DATETIME, dataV INT, godV INT, smo NVARCHAR(255), NData NVARCHAR(255), VidPom INT, PodVidPomIng INT, zamok BIT);
CREATE TABLE Skor_FinD (pos INT NOT NULL, Skor DECIMAL(18,2), FormId INT NOT NULL REFERENCES Skor_Form (Id));

-- Care types (PodVidPom of the insurers' forms); row order is the order of the overview grid.
CREATE TABLE PodVidPom (ID INT PRIMARY KEY, Opisanie NVARCHAR(255));
INSERT INTO PodVidPom (ID, Opisanie) VALUES (0, N'Скорая медицинская помощь');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (1, N'Амбулаторно-поликлиническая помощь');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (2, N'Стационарная помощь');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (3, N'Дневные стационары, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (4, N'Дневной стационар при стационаре');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (5, N'Дневной стационар при поликлинике');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (6, N'Стационар на дому');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (7, N'Диспансеризация взрослого населения, I этап');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (8, N'Диспансеризация взрослого населения, II этап');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (9, N'Диспансеризация взрослого населения, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (10, N'Диспансеризация детей-сирот в стационарных учреждениях, 0-4 года');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (11, N'Диспансеризация детей-сирот в стационарных учреждениях, 5-17 лет');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (12, N'Диспансеризация детей-сирот в стационарных учреждениях, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (13, N'Диспансеризация детей-сирот, оставшихся без попечения родителей, 0-4 года');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (14, N'Диспансеризация детей-сирот, оставшихся без попечения родителей, 5-17 лет');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (15, N'Диспансеризация детей-сирот, оставшихся без попечения родителей, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (16, N'Диспансеризация, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (17, N'Профосмотры взрослого населения, мужчины');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (18, N'Профосмотры взрослого населения, женщины');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (19, N'Профосмотры взрослого населения, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (20, N'Профилактические осмотры несовершеннолетних');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (21, N'Предварительные осмотры несовершеннолетних');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (22, N'Периодические осмотры несовершеннолетних');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (23, N'Осмотры несовершеннолетних, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (24, N'Профосмотры, всего');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (25, N'Центры здоровья');
INSERT INTO PodVidPom (ID, Opisanie) VALUES (26, N'Высокотехнологичная медицинская помощь');

-- Care types of the fund's forms (PodVidPomIng; ViplatiStimH_Form.PodVidPom 0 also points here).
CREATE TABLE PodVidPomIng (ID INT PRIMARY KEY, Opisanie NVARCHAR(255));
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (0, N'Скорая медицинская помощь');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (1, N'Амбулаторно-поликлиническая помощь');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (2, N'Стационарная помощь');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (3, N'Дневные стационары');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (4, N'Диспансеризация взрослого населения');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (5, N'Диспансеризация детей-сирот в стационарных учреждениях');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (6, N'Диспансеризация детей-сирот, оставшихся без попечения родителей');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (7, N'Диспансеризация, всего');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (8, N'Профосмотры взрослого населения');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (9, N'Осмотры несовершеннолетних');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (10, N'Профосмотры, всего');
INSERT INTO PodVidPomIng (ID, Opisanie) VALUES (11, N'Центры здоровья');
