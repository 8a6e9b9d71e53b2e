-- Entries and categories of a project: the entry editor (AJAX/Tile/Load, Save), the category
-- progress (AJAX/Category/Set_Completed, Set_Incomplete, Set_Not_Applicable), the canned entry
-- texts (AJAX/Tile/Load_Options, Load_Reminders, Save_Item, Delete_Item, Set_Item_Order) and the
-- finding counts of an entry (AJAX/Tile/Load_Finding_Counts). Parameters in the callers' order.
--
-- The set_* procedures answer as IO.SetDatabase reads them: one row with "message", empty when
-- done; a change to a project that is read-only or missing is refused with a message. The
-- *_order procedures return nothing (the pages run them without reading a result).
-- Statuses: an entry is saved as 10 not applicable, 30 incomplete or 40 completed (the editor's
-- buttons), 20 is not started and 25 started; a category is set to 40 completed, 18 incomplete
-- or 10 not applicable, and goes from 20 not started to 30 in progress when one of its entries
-- is saved. get_project (main.sql) counts both for the header.

-- why a project can't be changed, or null
create or replace function project_change_refusal(p_project_id integer) returns text
language sql stable as $$
  select case when not exists (select from project where project_id = p_project_id) then 'The project does not exist.'
              when exists (select from project where project_id = p_project_id and is_readonly) then 'The project is read-only.' end
$$;

-- the project's last change
create or replace function project_touch(p_project_id integer, p_user_id integer) returns void
language sql as $$
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id
$$;

-- get_project_tile @project_id, @tile_id: the entry for the editor, then its canned texts
create or replace function get_project_tile(p_project_id integer, p_tile_id integer) returns setof refcursor
language plpgsql as $$
declare
  c_entry refcursor;
  c_options refcursor;
begin
  open c_entry for
    select pt.project_id, t.tile_id, t.category_id,
           coalesce(pc.override_description_long, c.description_long, c.description_short) as category,
           coalesce(pt.override_description_short, t.description_short) as description_short,
           coalesce(pt.override_description_long, t.description_long) as description_long,
           pt.status_id, t.is_single_line, pt.text_value,
           (select count(*)::int from project_finding f where f.project_id = pt.project_id and f.tile_id = t.tile_id) as finding_count,
           (select count(*)::int from project_attachment a where a.project_id = pt.project_id and a.tile_id = t.tile_id) as attachment_count
    from project_tiles pt
    join tiles t on t.tile_id = pt.tile_id
    join categories c on c.category_id = t.category_id
    left join project_categories pc on pc.project_id = pt.project_id and pc.category_id = t.category_id
    where pt.project_id = p_project_id and pt.tile_id = p_tile_id;
  return next c_entry;
  open c_options for
    select item_id, tile_id, order_id, description from tile_options where tile_id = p_tile_id order by order_id, item_id;
  return next c_options;
end $$;

-- set_project_tile @project_id, @user_id, @tile_id, @status_id, @text_value
create or replace function set_project_tile(p_project_id integer, p_user_id integer, p_tile_id integer,
  p_status_id integer, p_text_value text) returns table (message text)
language plpgsql as $$
declare
  v_refusal text := project_change_refusal(p_project_id);
begin
  if v_refusal is not null then return query select v_refusal; return; end if;
  if p_status_id not in (10, 20, 25, 30, 40) then return query select 'The entry status is not valid.'; return; end if;
  update project_tiles set status_id = p_status_id, text_value = p_text_value, modify_date = localtimestamp, modify_user_id = p_user_id
  where project_id = p_project_id and tile_id = p_tile_id;
  if not found then return query select 'The entry is not part of the project.'; return; end if;
  update project_categories set status_id = 30
  where project_id = p_project_id and status_id = 20 and category_id = (select category_id from tiles where tile_id = p_tile_id);
  perform project_touch(p_project_id, p_user_id);
  return query select ''::text;
end $$;

-- a category's project status (set_project_category_completed, _incomplete, _not_applicable)
create or replace function set_project_category_status(p_project_id integer, p_user_id integer, p_category_id integer,
  p_status_id integer) returns table (message text)
language plpgsql as $$
declare
  v_refusal text := project_change_refusal(p_project_id);
begin
  if v_refusal is not null then return query select v_refusal; return; end if;
  update project_categories set status_id = p_status_id where project_id = p_project_id and category_id = p_category_id;
  if not found then return query select 'The category is not part of the project.'; return; end if;
  perform project_touch(p_project_id, p_user_id);
  return query select ''::text;
end $$;

create or replace function set_project_category_completed(p_project_id integer, p_user_id integer, p_category_id integer)
returns table (message text) language sql as $$ select * from set_project_category_status(p_project_id, p_user_id, p_category_id, 40) $$;
create or replace function set_project_category_incomplete(p_project_id integer, p_user_id integer, p_category_id integer)
returns table (message text) language sql as $$ select * from set_project_category_status(p_project_id, p_user_id, p_category_id, 18) $$;
create or replace function set_project_category_not_applicable(p_project_id integer, p_user_id integer, p_category_id integer)
returns table (message text) language sql as $$ select * from set_project_category_status(p_project_id, p_user_id, p_category_id, 10) $$;

-- get_project_tile_finding_counts @project_id, @tile_id: the entry's findings, all and by code
create or replace function get_project_tile_finding_counts(p_project_id integer, p_tile_id integer) returns setof refcursor
language plpgsql as $$
declare c refcursor;
begin
  open c for
    select p_tile_id as tile_id, count(*)::int as finding_count,
           count(*) filter (where type_code = 'A')::int as finding_count_a,
           count(*) filter (where type_code = 'B')::int as finding_count_b,
           count(*) filter (where type_code = 'C')::int as finding_count_c
    from project_finding where project_id = p_project_id and tile_id = p_tile_id;
  return next c;
end $$;

-- Canned texts of an entry, four lists of one shape (item_id, tile_id, order_id, description):
-- tile_options and tile_reminders here, tile_options_description and tile_options_recommendation
-- for findings (findings.sql). p_table is one of those four names, given by the procedures below.

create or replace function tile_items(p_table text, p_tile_id integer) returns setof refcursor
language plpgsql as $$
declare c refcursor;
begin
  open c for execute format('select item_id, tile_id, order_id, description from %I where tile_id = $1 order by order_id, item_id', p_table)
    using p_tile_id;
  return next c;
end $$;

-- a new item (p_item_id < 0) goes to the end of the list
create or replace function tile_item_save(p_table text, p_tile_id integer, p_item_id integer, p_description text)
returns table (message text) language plpgsql as $$
declare n integer;
begin
  if not exists (select from tiles where tile_id = p_tile_id) then return query select 'The entry does not exist.'; return; end if;
  if p_item_id < 0 then
    execute format('insert into %I (tile_id, order_id, description) select $1, coalesce(max(order_id), 0) + 10, $2 from %I where tile_id = $1', p_table, p_table)
      using p_tile_id, p_description;
  else
    execute format('update %I set description = $3 where tile_id = $1 and item_id = $2', p_table) using p_tile_id, p_item_id, p_description;
    get diagnostics n = row_count;
    if n = 0 then return query select 'The item does not exist.'; return; end if;
  end if;
  return query select ''::text;
end $$;

create or replace function tile_item_delete(p_table text, p_tile_id integer, p_item_id integer)
returns table (message text) language plpgsql as $$
declare n integer;
begin
  execute format('delete from %I where tile_id = $1 and item_id = $2', p_table) using p_tile_id, p_item_id;
  get diagnostics n = row_count;
  return query select case when n = 0 then 'The item does not exist.' else '' end;
end $$;

create or replace function tile_item_order(p_table text, p_tile_id integer, p_item_id integer, p_order_id integer)
returns void language plpgsql as $$
begin
  execute format('update %I set order_id = $3 where tile_id = $1 and item_id = $2', p_table) using p_tile_id, p_item_id, p_order_id;
end $$;

create or replace function get_tile_options(p_tile_id integer) returns setof refcursor
language sql as $$ select tile_items('tile_options', p_tile_id) $$;
create or replace function get_tile_reminders(p_tile_id integer) returns setof refcursor
language sql as $$ select tile_items('tile_reminders', p_tile_id) $$;

create or replace function set_tile_option(p_tile_id integer, p_item_id integer, p_description text)
returns table (message text) language sql as $$ select * from tile_item_save('tile_options', p_tile_id, p_item_id, p_description) $$;
create or replace function set_tile_reminder(p_tile_id integer, p_item_id integer, p_description text)
returns table (message text) language sql as $$ select * from tile_item_save('tile_reminders', p_tile_id, p_item_id, p_description) $$;

create or replace function set_tile_option_delete(p_tile_id integer, p_item_id integer)
returns table (message text) language sql as $$ select * from tile_item_delete('tile_options', p_tile_id, p_item_id) $$;
create or replace function set_tile_reminder_delete(p_tile_id integer, p_item_id integer)
returns table (message text) language sql as $$ select * from tile_item_delete('tile_reminders', p_tile_id, p_item_id) $$;

create or replace function set_tile_option_order(p_tile_id integer, p_item_id integer, p_order_id integer)
returns void language sql as $$ select tile_item_order('tile_options', p_tile_id, p_item_id, p_order_id) $$;
create or replace function set_tile_reminder_order(p_tile_id integer, p_item_id integer, p_order_id integer)
returns void language sql as $$ select tile_item_order('tile_reminders', p_tile_id, p_item_id, p_order_id) $$;
