-- Stand-in objects of the K3 database (another program's database, reached through
-- SQLHelper.ClsCNK3): a bill table, its numbering procedures and the period calendar.
-- Every answer is computed from the data.

create table ICStockBill (
  FInterID bigint primary key,
  FBillNo varchar(50) not null default '',
  FTranType varchar(20) not null default ''
);

create table K3_PeriodCalendar (
  FYear int not null,
  FPeriod int not null,
  FStartDate date not null,
  FEndDate date not null,
  primary key (FYear, FPeriod)
);

delimiter //

-- The next bill number of a type: the type followed by six digits, n past the highest number
-- that the type's bills hold.
create procedure HX_GetICBillNo(in pCount int, in pTranType varchar(20))
begin
  select concat(pTranType, lpad(ifnull(max(cast(right(FBillNo, 6) as unsigned)), 0) + pCount, 6, '0')) FBillNo
  from ICStockBill where FTranType = pTranType;
end //

-- The next FInterID of a table.
create procedure GetICMaxNumOld(in pTable varchar(100), out pInterID int)
begin
  set @sMaxNum = concat('select ifnull(max(FInterID), 0) + 1 into @iMaxNum from `', replace(pTable, '`', '``'), '`');
  prepare stMaxNum from @sMaxNum;
  execute stMaxNum;
  deallocate prepare stMaxNum;
  set pInterID = @iMaxNum;
end //

delimiter ;
