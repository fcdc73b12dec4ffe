-- The approval-flow module's database objects (MariaDB dialect: the engine that runs them here;
-- the program's own SQL is T-SQL and reaches MariaDB through the stand-in of stubs/SqlServer).

create table Xt_CheckItem (
  HItemID bigint auto_increment primary key,
  HNumber varchar(50) not null default '',
  HName varchar(100) not null default '',
  HStopflag tinyint(1) not null default 0,
  HRemark varchar(255) not null default ''
);

create table Xt_BillType (
  HItemID bigint auto_increment primary key,
  HNumber varchar(50) not null default '',
  HName varchar(100) not null default '',
  HTemplate varchar(255) not null default '',
  HHeadTable varchar(100) not null default '',
  HEntryTable varchar(100) not null default ''
);

-- Approval flows: the table holds bill type 8803 alone, which AddBill never writes.
create table Xt_CheckFlowMain (
  HInterID bigint primary key,
  HBillType varchar(20) not null default '8803',
  HBillNo varchar(50) not null default '',
  HName varchar(100) not null default '',
  HBillTypeID varchar(50) not null default '',
  HDeptID bigint not null default 0,
  HStandard tinyint(1) not null default 0,
  HRemark varchar(255) not null default ''
);

create table Xt_CheckFlowSub (
  HInterID bigint not null,
  HEntryID bigint not null,
  HFlowNo int not null default 0,
  HCheckItemID bigint not null default 0,
  HJumpFlag tinyint(1) not null default 0,
  HMakerSelf tinyint(1) not null default 0,
  HCheckMan varchar(50) not null default '',
  HRelationQty decimal(18,4) not null default 0,
  primary key (HInterID, HEntryID)
);

-- The check items of a flow that a user (Gy_Czygl.Czybm) may approve.
create table Xt_CheckUserRight (
  HUserID varchar(50) not null,
  HCheckFlowInterID bigint not null,
  HCheckItemID bigint not null
);

create table Gy_Czygl (
  Czybm varchar(50) primary key,
  Czymc varchar(100) not null default '',
  GroupID bigint not null default 0
);

create table System_UserGroup (
  GroupID bigint primary key,
  GroupName varchar(100) not null default ''
);

-- Column alignment per user and grid (hfiduiqi: 左对齐, 右对齐, 居中).
create table Xt_grdField (
  HUserID varchar(50) not null,
  HBillName varchar(100) not null,
  HRow int not null,
  hfiduiqi varchar(20) not null default ''
);

-- The steps of a flow already checked on a bill.
create table Xt_BillCheckRecord (
  HBillType varchar(50) not null,
  HBillInterID bigint not null,
  HCheckFlowID bigint not null,
  HEntryID bigint not null,
  HFlowNo int not null default 0,
  HCheckItemID bigint not null default 0,
  HChecker varchar(100) not null default '',
  HCheckDate datetime not null,
  HCheckNote varchar(255) not null default '',
  primary key (HBillType, HBillInterID, HCheckFlowID, HEntryID)
);

-- Per bill type: the last internal id (ClsPub.CreateBillID) and bill code number (CreateBillCode).
create table Xt_BillCounter (
  HBillType varchar(50) primary key,
  HMaxInterID bigint not null default 0,
  HMaxBillNo bigint not null default 0
);

-- Accounting and payroll period calendars; HCurFlag marks the current period.
create table Gy_AccPeriod (
  HYear int not null,
  HPeriod int not null,
  HBeginDate date not null,
  HEndDate date not null,
  HCurFlag tinyint(1) not null default 0,
  primary key (HYear, HPeriod)
);

create table Gy_PayPeriod (
  HYear int not null,
  HPeriod int not null,
  HBeginDate date not null,
  HEndDate date not null,
  HCurFlag tinyint(1) not null default 0,
  primary key (HYear, HPeriod)
);

-- Subsidy items; h_p_Gy_DuSubsidyItemAddField adds columns to it.
create table Gy_DuSubsidyItem (
  HItemID bigint auto_increment primary key,
  HNumber varchar(50) not null default '',
  HName varchar(100) not null default ''
);

-- One row per step; the flow's own columns stand between hmainid and hsubid.
create view h_v_Xt_CheckFlowList as
select m.HInterID hmainid, m.HName 流程名称, ifnull(b.HName, m.HBillTypeID) 单据类型, m.HStandard 系统标准, m.HRemark 备注,
  s.HEntryID hsubid, s.HFlowNo 流程号, i.HNumber 审批项目代码, i.HName 审批项目, s.HJumpFlag 是否允许跳过,
  s.HMakerSelf 制单人自己, s.HCheckMan 审核人
from Xt_CheckFlowMain m
left join Xt_CheckFlowSub s on s.HInterID = m.HInterID
left join Xt_BillType b on b.HNumber = m.HBillTypeID
left join Xt_CheckItem i on i.HItemID = s.HCheckItemID;

create view h_v_Xt_CheckUserRightMain as
select r.HCheckFlowInterID HInterID, u.Czybm, u.Czymc 用户名称, r.HCheckItemID hcheckitemid, i.HName 审批项目
from Xt_CheckUserRight r
join Gy_Czygl u on u.Czybm = r.HUserID
join Xt_CheckItem i on i.HItemID = r.HCheckItemID;

create view h_v_Xt_CheckUserRightSource as
select distinct s.HInterID, u.Czybm, u.Czymc 用户名称, s.HCheckItemID hcheckitemid, i.HName 审批项目
from Xt_CheckFlowSub s
join Xt_CheckItem i on i.HItemID = s.HCheckItemID
cross join Gy_Czygl u
where not exists (select 1 from Xt_CheckUserRight r
  where r.HUserID = u.Czybm and r.HCheckFlowInterID = s.HInterID and r.HCheckItemID = s.HCheckItemID);

create view h_v_Gy_UserList as
select Czymc czymc, Czybm hczybm, GroupID groupid from Gy_Czygl;

delimiter //

-- 1 when a flow's step is the user's: the user is the step's HCheckMan, or the user (found by
-- name in Gy_Czygl) holds the step's check item of that flow in Xt_CheckUserRight.
create function h_f_Xt_IsStepUser(pFlowID bigint, pEntryID bigint, pUserName varchar(100)) returns tinyint(1)
reads sql data
begin
  return exists (select 1 from Xt_CheckFlowSub s where s.HInterID = pFlowID and s.HEntryID = pEntryID
    and (s.HCheckMan = pUserName or exists (select 1 from Xt_CheckUserRight r join Gy_Czygl u on u.Czybm = r.HUserID
      where u.Czymc = pUserName and r.HCheckFlowInterID = pFlowID and r.HCheckItemID = s.HCheckItemID)));
end //

-- Checks the next step of a flow on a bill: -2 the flow has no step, -3 all steps checked,
-- -1 the step is not the user's (sMsg says why), else the step is recorded: 1 when it was the
-- last step, 0 otherwise.
create procedure h_p_Xt_BillCheckFlowStatus(in pFlowID bigint, in pBillType varchar(50), in pBillID bigint,
  in pNote varchar(255), in pUserName varchar(100))
begin
  declare vEntry bigint;
  declare vItem bigint;
  declare vFlowNo int;
  if not exists (select 1 from Xt_CheckFlowSub where HInterID = pFlowID) then
    select -2 sStatus, '没有审核流！' sMsg;
  else
    set vEntry = (select s.HEntryID from Xt_CheckFlowSub s where s.HInterID = pFlowID
      and not exists (select 1 from Xt_BillCheckRecord r where r.HBillType = pBillType and r.HBillInterID = pBillID
        and r.HCheckFlowID = pFlowID and r.HEntryID = s.HEntryID)
      order by s.HFlowNo, s.HEntryID limit 1);
    if vEntry is null then
      select -3 sStatus, '全部审核完毕！' sMsg;
    else
      select HCheckItemID, HFlowNo into vItem, vFlowNo from Xt_CheckFlowSub
        where HInterID = pFlowID and HEntryID = vEntry;
      if not h_f_Xt_IsStepUser(pFlowID, vEntry, pUserName) then
        select -1 sStatus, concat('用户 ', pUserName, ' 没有第 ', vFlowNo, ' 步审批项目“',
          ifnull((select HName from Xt_CheckItem where HItemID = vItem), ''), '”的审核权限！') sMsg;
      else
        insert into Xt_BillCheckRecord (HBillType, HBillInterID, HCheckFlowID, HEntryID, HFlowNo, HCheckItemID, HChecker, HCheckDate, HCheckNote)
          values (pBillType, pBillID, pFlowID, vEntry, vFlowNo, vItem, pUserName, now(), ifnull(pNote, ''));
        if exists (select 1 from Xt_CheckFlowSub s where s.HInterID = pFlowID
            and not exists (select 1 from Xt_BillCheckRecord r where r.HBillType = pBillType and r.HBillInterID = pBillID
              and r.HCheckFlowID = pFlowID and r.HEntryID = s.HEntryID)) then
          select 0 sStatus, '审核成功！' sMsg;
        else
          select 1 sStatus, '审核完毕！' sMsg;
        end if;
      end if;
    end if;
  end if;
end //

-- Undoes the last checked step: -2 no step, -3 nothing checked, -1 the step is not the user's,
-- else the record is removed: 1 when none is left, 0 otherwise.
create procedure h_p_Xt_BillCheckFlowStatusback(in pFlowID bigint, in pBillType varchar(50), in pBillID bigint,
  in pUserName varchar(100))
begin
  declare vEntry bigint;
  declare vItem bigint;
  declare vFlowNo int;
  if not exists (select 1 from Xt_CheckFlowSub where HInterID = pFlowID) then
    select -2 sStatus, '没有审核流！' sMsg;
  else
    set vEntry = (select r.HEntryID from Xt_BillCheckRecord r
      join Xt_CheckFlowSub s on s.HInterID = r.HCheckFlowID and s.HEntryID = r.HEntryID
      where r.HBillType = pBillType and r.HBillInterID = pBillID and r.HCheckFlowID = pFlowID
      order by s.HFlowNo desc, s.HEntryID desc limit 1);
    if vEntry is null then
      select -3 sStatus, '还没有审核！' sMsg;
    else
      select HCheckItemID, HFlowNo into vItem, vFlowNo from Xt_CheckFlowSub
        where HInterID = pFlowID and HEntryID = vEntry;
      if not h_f_Xt_IsStepUser(pFlowID, vEntry, pUserName) then
        select -1 sStatus, concat('用户 ', pUserName, ' 没有第 ', vFlowNo, ' 步审批项目“',
          ifnull((select HName from Xt_CheckItem where HItemID = vItem), ''), '”的反审权限！') sMsg;
      else
        delete from Xt_BillCheckRecord where HBillType = pBillType and HBillInterID = pBillID
          and HCheckFlowID = pFlowID and HEntryID = vEntry;
        if exists (select 1 from Xt_BillCheckRecord where HBillType = pBillType and HBillInterID = pBillID
            and HCheckFlowID = pFlowID) then
          select 0 sStatus, '反审成功！' sMsg;
        else
          select 1 sStatus, '反审完毕！' sMsg;
        end if;
      end if;
    end if;
  end if;
end //

-- Adds a column to Gy_DuSubsidyItem; the type words are those of Xt_BaseBillFun.Sub_GetSelfInsertSQL.
create procedure h_p_Gy_DuSubsidyItemAddField(in pName varchar(100), in pType varchar(20), in pLength varchar(20))
begin
  set @sAddField = concat('alter table Gy_DuSubsidyItem add `', replace(pName, '`', '``'), '` ',
    case pType
      when '字符' then concat('varchar(', cast(pLength as unsigned), ')')
      when '实数' then 'decimal(18,4)'
      when '金额' then 'decimal(18,4)'
      when '逻辑' then 'tinyint(1) not null default 0'
      when '日期' then 'datetime'
      when '整数' then 'bigint'
      else concat('varchar(', cast(pLength as unsigned), ')')
    end);
  prepare stAddField from @sAddField;
  execute stAddField;
  deallocate prepare stAddField;
end //

delimiter ;
