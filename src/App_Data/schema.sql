CREATE TABLE sysMenuBase (MenuID TEXT, SysNo INTEGER, Mod TEXT, PRIMARY KEY (MenuID, SysNo));
CREATE TABLE codPlanCode (pcYear INTEGER, pcCode TEXT, pcName TEXT, PRIMARY KEY (pcYear, pcCode));
CREATE TABLE codDepartName (dptNo TEXT PRIMARY KEY, dptName TEXT);
-- Approved items, filled by the approving modules of the larger system.
CREATE TABLE vw_InspectData (tsbYear INTEGER, tsbApplyNo INTEGER, tsbApplySeq INTEGER, tsbDecideNo INTEGER, tsbDecideSeq INTEGER,
  tsbBgtKind TEXT, tsbBgtYear INTEGER, tsbBgtMonth INTEGER, tsbPayeeNo TEXT, tsbPayeeName TEXT, tsbPlanCode TEXT,
  tsbOutlayYear INTEGER, tsbOutlayCode TEXT, tsbBgtSourceCode TEXT, tsbAccKind TEXT, tsbBizCode TEXT,
  tsbApplyWordNum TEXT, tsbWorkUnitNo TEXT, tsbTrustSubsidyName TEXT, 核定金額 NUMERIC,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq));
CREATE TABLE tsbInspect (tsbYear INTEGER, tsbApplyNo INTEGER, tsbApplySeq INTEGER, tsbDecideNo INTEGER, tsbDecideSeq INTEGER,
  tsbBgtKind TEXT, tsbBgtYear INTEGER, tsbBgtMonth INTEGER, tsbPayeeNo TEXT, tsbPayeeName TEXT, tsbPlanCode TEXT,
  tsbOutlayYear INTEGER, tsbOutlayCode TEXT, tsbBgtSourceCode TEXT, tsbAccKind TEXT, tsbBizCode TEXT,
  tsbMoney NUMERIC, tsbMoney1 NUMERIC, tsbCreateDTime DATETIME, tsbCreateUser TEXT, tsbModifyDTime DATETIME,
  tsbModifyUser TEXT, tsbAuditDate DATETIME, tsbAuditUser TEXT, tsbAuditFlag TEXT,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq));
