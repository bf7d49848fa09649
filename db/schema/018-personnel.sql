-- Personnel pages of issue 35 (HumanManage, ReserveManage, HrPay; HumanSystem.Report, PAItem).
set client_min_messages = warning;

-- K3's notes (print templates of the employee's résumé: HumanSystem Report.GetNoteInfo lists the names of one type,
-- GetNoteBlobString reads a template's data; the first column is the name, as HumanManage/INoteSetting.aspx shows it).
create table if not exists t_Note (FName varchar(255) primary key, FType varchar(80), FData bytea);
