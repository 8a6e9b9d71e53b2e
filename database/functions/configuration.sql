-- Configuration mode: the categories and entries every project gets, their order, the project's
-- overrides of them, the generic list sort, and the configuration export. Callers (008):
-- Category/Load, Save, Delete (Load.3, Save.5, Delete.6), Tile/Load_Configuration, Save_Configuration,
-- Delete, New_Break (LoadConfiguration, Save_Configuration, Delete.4, NewBreak),
-- Configuration/Set_Order_Category, Set_Order_Tile (009 Button.SetOrderBase), Actions/Sort_List,
-- Configuration/Export. Saves answer IO.SetDatabase's contract: a row with "message" (empty = done).
--
-- * order_id's sign is the enabled state (Button.IsEnabled); @multiplier is +1 or -1, and the
--   order procedures keep the sign.
-- * A short description sent as null (the pages send null when it equals the long one) is stored
--   as the long one: the buttons show the short one.
-- * Tile type_id: 1 entry, 2 line break, 3 topic (see functions/main.sql).

-- get_category @category_id: the category for the configuration editor
create or replace function get_category(p_category_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select category_id, order_id, order_id > 0 as is_enabled,
           description_short, description_long, is_paragraph, is_page_break
    from categories where category_id = p_category_id;
  return next c;
end $$;

-- get_project_category @project_id, @category_id: the configuration's values and the project's own
create or replace function get_project_category(p_project_id integer, p_category_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select c.category_id, pc.project_id, c.order_id > 0 as is_enabled,
           c.description_short, c.description_long,
           coalesce(pc.override_description_short, c.description_short) as override_description_short,
           coalesce(pc.override_description_long, c.description_long) as override_description_long,
           c.is_paragraph, coalesce(pc.is_page_break, c.is_page_break) as is_page_break
    from project_categories pc join categories c on c.category_id = pc.category_id
    where pc.project_id = p_project_id and pc.category_id = p_category_id;
  return next c;
end $$;

-- set_category @category_id (< 0 adds one at the end), @multiplier, @is_paragraph, @is_page_break,
-- @description_short, @description_long
create or replace function set_category(p_category_id integer, p_multiplier integer, p_is_paragraph boolean,
  p_is_page_break boolean, p_description_short text, p_description_long text)
returns table (message text) language plpgsql as $$
begin
  if p_category_id < 0 then
    insert into categories (order_id, description_short, description_long, is_paragraph, is_page_break)
    select (coalesce(max(abs(order_id)), 0) + 10) * case when p_multiplier < 0 then -1 else 1 end,
           coalesce(p_description_short, p_description_long), p_description_long,
           p_is_paragraph, p_is_page_break
    from categories;
  else
    update categories set order_id = abs(order_id) * case when p_multiplier < 0 then -1 else 1 end,
           description_short = coalesce(p_description_short, p_description_long),
           description_long = p_description_long, is_paragraph = p_is_paragraph, is_page_break = p_is_page_break
    where category_id = p_category_id;
    if not found then return query select 'The category no longer exists.'::text; end if;
  end if;
end $$;

-- set_project_category @project_id, @user_id, @category_id, @is_page_break, @description_short,
-- @description_long: the project's override of the category
create or replace function set_project_category(p_project_id integer, p_user_id integer, p_category_id integer,
  p_is_page_break boolean, p_description_short text, p_description_long text)
returns table (message text) language plpgsql as $$
begin
  update project_categories set override_description_short = p_description_short,
         override_description_long = p_description_long, is_page_break = p_is_page_break
  where project_id = p_project_id and category_id = p_category_id;
  if not found then return query select 'The category is not part of the project.'::text; return; end if;
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id;
end $$;

-- set_category_delete @category_id: the category, its tiles and their option lists
create or replace function set_category_delete(p_category_id integer)
returns table (message text) language plpgsql as $$
begin
  delete from tile_options where tile_id in (select tile_id from tiles where category_id = p_category_id);
  delete from tile_reminders where tile_id in (select tile_id from tiles where category_id = p_category_id);
  delete from tile_options_description where tile_id in (select tile_id from tiles where category_id = p_category_id);
  delete from tile_options_recommendation where tile_id in (select tile_id from tiles where category_id = p_category_id);
  delete from tiles where category_id = p_category_id;
  delete from categories where category_id = p_category_id;
  if not found then return query select 'The category no longer exists.'::text; end if;
end $$;

-- set_category_order / set_tile_order @button_id, @order_id (10, 20, ...), keeping the sign
create or replace function set_category_order(p_button_id integer, p_order_id integer) returns void language sql as $$
  update categories set order_id = case when order_id < 0 then -p_order_id else p_order_id end
  where category_id = p_button_id
$$;

create or replace function set_tile_order(p_button_id integer, p_order_id integer) returns void language sql as $$
  update tiles set order_id = case when order_id < 0 then -p_order_id else p_order_id end
  where tile_id = p_button_id
$$;

-- get_tile @tile_id: the tile for the configuration editor
create or replace function get_tile(p_tile_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select tile_id, category_id, type_id, order_id, order_id > 0 as is_enabled,
           description_short, description_long, is_applicable, is_single_line, is_page_break
    from tiles where tile_id = p_tile_id;
  return next c;
end $$;

-- get_project_tile_override @project_id, @tile_id: the configuration's values and the project's own
create or replace function get_project_tile_override(p_project_id integer, p_tile_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select t.tile_id, p.project_id, t.category_id, t.type_id, t.order_id > 0 as is_enabled,
           t.description_short, t.description_long,
           coalesce(pt.override_description_short, t.description_short) as override_description_short,
           coalesce(pt.override_description_long, t.description_long) as override_description_long,
           t.is_applicable, t.is_single_line, coalesce(pt.is_page_break, t.is_page_break) as is_page_break
    from tiles t join project p on p.project_id = p_project_id
    left join project_tiles pt on pt.project_id = p.project_id and pt.tile_id = t.tile_id
    where t.tile_id = p_tile_id;
  return next c;
end $$;

-- set_tile @tile_id (< 0 adds one at the end of the category), @category_id, @multiplier, @type_id,
-- @is_applicable, @is_single_line, @is_page_break, @description_short, @description_long; a tile
-- moved to another category goes to its end
create or replace function set_tile(p_tile_id integer, p_category_id integer, p_multiplier integer, p_type_id integer,
  p_is_applicable boolean, p_is_single_line boolean, p_is_page_break boolean, p_description_short text,
  p_description_long text)
returns table (message text) language plpgsql as $$
declare
  v_next integer := (select coalesce(max(abs(order_id)), 0) + 10 from tiles where category_id = p_category_id);
begin
  if not exists (select from categories where category_id = p_category_id) then
    return query select 'The category no longer exists.'::text; return;
  end if;
  if p_tile_id < 0 then
    insert into tiles (category_id, order_id, type_id, description_short, description_long, is_applicable,
                       is_single_line, is_page_break)
    values (p_category_id, v_next * case when p_multiplier < 0 then -1 else 1 end, p_type_id,
            coalesce(p_description_short, p_description_long), p_description_long,
            p_is_applicable, p_is_single_line, p_is_page_break);
  else
    update tiles set order_id = case when category_id = p_category_id then abs(order_id) else v_next end * case when p_multiplier < 0 then -1 else 1 end,
           category_id = p_category_id, type_id = p_type_id, description_short = coalesce(p_description_short, p_description_long),
           description_long = p_description_long, is_applicable = p_is_applicable,
           is_single_line = p_is_single_line, is_page_break = p_is_page_break
    where tile_id = p_tile_id;
    if not found then return query select 'The entry no longer exists.'::text; end if;
  end if;
end $$;

-- set_project_tile_override @project_id, @user_id, @tile_id, @is_page_break, @description_short,
-- @description_long: the project's override of an entry or topic of its categories
create or replace function set_project_tile_override(p_project_id integer, p_user_id integer, p_tile_id integer,
  p_is_page_break boolean, p_description_short text, p_description_long text)
returns table (message text) language plpgsql as $$
begin
  insert into project_tiles (project_id, tile_id, override_description_short, override_description_long, is_page_break)
  select pc.project_id, t.tile_id, p_description_short, p_description_long, p_is_page_break
  from tiles t join project_categories pc on pc.category_id = t.category_id and pc.project_id = p_project_id
  where t.tile_id = p_tile_id
  on conflict (project_id, tile_id) do update set override_description_short = excluded.override_description_short,
     override_description_long = excluded.override_description_long, is_page_break = excluded.is_page_break;
  if not found then return query select 'The entry is not part of the project.'::text; return; end if;
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id;
end $$;

-- set_tile_delete @tile_id: the tile and its option lists
create or replace function set_tile_delete(p_tile_id integer)
returns table (message text) language plpgsql as $$
begin
  delete from tile_options where tile_id = p_tile_id;
  delete from tile_reminders where tile_id = p_tile_id;
  delete from tile_options_description where tile_id = p_tile_id;
  delete from tile_options_recommendation where tile_id = p_tile_id;
  delete from tiles where tile_id = p_tile_id;
  if not found then return query select 'The entry no longer exists.'::text; end if;
end $$;

-- set_tile_new_break @category_id: a line break at the end of the category
create or replace function set_tile_new_break(p_category_id integer)
returns table (message text) language plpgsql as $$
begin
  if not exists (select from categories where category_id = p_category_id) then
    return query select 'The category no longer exists.'::text; return;
  end if;
  insert into tiles (category_id, order_id, type_id, is_applicable, is_single_line)
  select p_category_id, coalesce(max(abs(order_id)), 0) + 10, 2, true, true from tiles where category_id = p_category_id;
end $$;

-- set_list_sorted @table_name, @key_column, @ascending, @filter_column, @filter_value, @order_by:
-- renumbers order_id 10, 20, ... of a list (the rows whose filter column holds the filter value),
-- sorted by @order_by (default description). The names come from the browser: only the lists'
-- tables and their own columns are taken.
create or replace function set_list_sorted(p_table_name text, p_key_column text, p_ascending boolean,
  p_filter_column text, p_filter_value integer, p_order_by text)
returns table (message text) language plpgsql as $$
declare
  v_order text := coalesce(p_order_by, 'description');
begin
  if p_table_name not in ('tile_options', 'tile_reminders', 'tile_options_description', 'tile_options_recommendation',
                          'checklist_options', 'project_checklist_items')
     or exists (select from unnest(array[p_key_column, v_order, coalesce(p_filter_column, p_key_column), 'order_id']) as n(name)
                where not exists (select from information_schema.columns col
                                  where col.table_schema = current_schema() and col.table_name = p_table_name
                                    and col.column_name = n.name)) then
    return query select 'The list can''t be sorted.'::text; return;
  end if;
  execute format('update %1$I t set order_id = s.n * 10 from (select %2$I as k, row_number() over (order by %3$I %4$s, %2$I) as n'
                 ' from %1$I where %5$s) s where t.%2$I = s.k',
                 p_table_name, p_key_column, v_order, case when p_ascending then 'asc' else 'desc' end,
                 case when p_filter_column is null then 'true' else format('%I = $1', p_filter_column) end)
    using p_filter_value;
end $$;

-- get_configuration_export: the configuration's tables, whole, in the order Configuration/Export
-- names them; Configuration/Import writes each back into the table of its name
create or replace function get_configuration_export() returns setof refcursor language plpgsql as $$
declare
  c_checklist_options refcursor;
  c_categories refcursor;
  c_tiles refcursor;
  c_tile_options refcursor;
  c_tile_reminders refcursor;
  c_tile_options_description refcursor;
  c_tile_options_recommendation refcursor;
begin
  open c_checklist_options for select * from checklist_options order by option_id;
  return next c_checklist_options;
  open c_categories for select * from categories order by category_id;
  return next c_categories;
  open c_tiles for select * from tiles order by tile_id;
  return next c_tiles;
  open c_tile_options for select * from tile_options order by item_id;
  return next c_tile_options;
  open c_tile_reminders for select * from tile_reminders order by item_id;
  return next c_tile_reminders;
  open c_tile_options_description for select * from tile_options_description order by item_id;
  return next c_tile_options_description;
  open c_tile_options_recommendation for select * from tile_options_recommendation order by item_id;
  return next c_tile_options_recommendation;
end $$;
