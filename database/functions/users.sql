-- Sign-in (009's Operator.AuthenticateUser, called by the log-on control Controls/Anonymous/Content/Log_On.ascx).
-- users.password holds the MD5 hash of the password's UTF-8 text in lower case hexadecimal: what the
-- control sends (GALTAVO.Framework.IO.Cryptography.MD5Hash) and what PostgreSQL's md5() gives, e.g.
--   insert into users (username, password, access_level) values ('admin', md5('secret'), 3)
-- access_level holds the bits of the privileges (1 log on, 2 configure); User.HasPrivilege looks
-- for a privilege's bit in any of its three access levels, so it is handed on as the first.

-- get_user_authenticate @username, @password: the user with this name and password hash, active or
-- not (the caller refuses an inactive user), with the columns 009's User reads; those of another
-- kind of staff record (the other access levels, pay, time clock) are constants.
create or replace function get_user_authenticate(p_username varchar, p_password varchar)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select user_id, is_active, password, password_reset_time,
           access_level as access_level_id_pos, 0::bigint as access_level_id_central,
           0::bigint as access_level_id_reporting, 0 as maximum_bonus_percent, false as has_bank_account,
           first_name, last_name, false as is_salary, '' as payroll_id, current_date as hire_date,
           current_date as start_date, null::date as termination_date, 0 as base_location_id,
           false as is_clocked_in, null::timestamptz as last_clock_time, password_lifespan
    from users where username = p_username and password = p_password;
  return next c;
end $$;
