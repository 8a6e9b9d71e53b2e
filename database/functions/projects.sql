-- Projects: the list (AJAX/Project/Filter.aspx through 009's Project.Filter), create, copy, delete,
-- lock (AJAX/Project/*.aspx through 009's IO.SetDatabase: a row with message, '' = done, and
-- target_id for create and copy), and the .iXproj export and import (007's ProjectExport, 009's
-- IO.SetImportDataTable). Parameters in the callers' order; statuses and percentages as in main.sql.
-- A project's property values are its entries on the fixed tiles: 100 year, 101 make, 102 model,
-- 103 designation, 104 style, 106 client, 109 inspected by, 110 inspection date.

-- the list's row of every project: its properties, progress (main.sql's rules) and state
create or replace function project_list()
returns table (project_id integer, client_name text, year text, style text, make text, model text,
  designation text, inspection_date text, inspected_by text, percent_completed numeric,
  status_id integer, is_readonly boolean, create_date timestamp, modify_date timestamp)
language sql stable as $$
  select p.project_id,
         max(v.text_value) filter (where v.tile_id = 106), max(v.text_value) filter (where v.tile_id = 100),
         max(v.text_value) filter (where v.tile_id = 104), max(v.text_value) filter (where v.tile_id = 101),
         max(v.text_value) filter (where v.tile_id = 102), max(v.text_value) filter (where v.tile_id = 103),
         max(v.text_value) filter (where v.tile_id = 110), max(v.text_value) filter (where v.tile_id = 109),
         coalesce(n.completed::numeric / nullif(n.active - n.na, 0), 0),
         case when n.active - n.na > 0 and n.completed = n.active - n.na then 40
              when n.started + n.in_progress + n.completed = 0 then 20
              when n.in_progress + n.completed = 0 then 25 else 30 end,
         p.is_readonly, p.create_date, p.modify_date
  from project p
  cross join lateral (
    select count(*) filter (where e.is_active) as active,
           count(*) filter (where e.is_active and e.status_id = 10) as na,
           count(*) filter (where e.is_active and e.status_id = 25) as started,
           count(*) filter (where e.is_active and e.status_id = 30) as in_progress,
           count(*) filter (where e.is_active and e.status_id = 40) as completed
    from project_entries(p.project_id) e) n
  left join project_tiles v on v.project_id = p.project_id and v.tile_id in (100, 101, 102, 103, 104, 106, 109, 110)
  group by p.project_id, n.active, n.na, n.started, n.in_progress, n.completed
$$;

-- get_projects: one page of the list, each row with the count of all matches (record_count).
-- @search_by 0 contains, 1 starts with, 2 ends with, 3 matches (case-insensitive); @status_id -1 any;
-- search and sort columns are the grid's (others fall back to designation / modify_date).
create or replace function get_projects(p_search_column text, p_search_by integer, p_search_for text,
  p_status_id integer, p_sort_column text, p_sort_ascending boolean, p_page_number integer,
  p_records_per_page bigint) returns setof refcursor language plpgsql as $$
declare
  c refcursor;
  v_columns text[] := array['client_name', 'year', 'style', 'make', 'model', 'designation', 'inspection_date',
    'inspected_by', 'percent_completed', 'is_readonly', 'create_date', 'modify_date'];
  v_search text := case when lower(p_search_column) = any (v_columns[1:8]) then lower(p_search_column) else 'designation' end;
  v_sort text := case when lower(p_sort_column) = any (v_columns) then lower(p_sort_column) else 'modify_date' end;
  v_text text := replace(replace(replace(coalesce(p_search_for, ''), '\', '\\'), '%', '\%'), '_', '\_');
  v_pattern text := case p_search_by when 1 then v_text || '%' when 2 then '%' || v_text when 3 then v_text
                    else '%' || v_text || '%' end;
begin
  open c for execute format(
    'select project_id, count(*) over ()::int as record_count, client_name, year, style, make, model,
            designation, inspection_date, inspected_by, percent_completed, is_readonly, create_date, modify_date
     from project_list()
     where coalesce(%I, '''') ilike $1 and ($2 = -1 or status_id = $2)
     order by %I %s, project_id %s
     limit $3 offset $4',
    v_search, v_sort, case when p_sort_ascending then 'asc nulls first' else 'desc nulls last' end,
    case when p_sort_ascending then 'asc' else 'desc' end)
    using v_pattern, p_status_id, p_records_per_page, greatest(p_page_number - 1, 0) * p_records_per_page;
  return next c;
end $$;

-- set_project_new @user_id, @product_designation, @client_name: a project with every enabled
-- category and entry of the configuration (an entry not applicable by default starts as 10)
create or replace function set_project_new(p_user_id integer, p_product_designation text, p_client_name text)
returns table (message text, target_id integer) language plpgsql as $$
declare v_id integer;
begin
  insert into project (create_user_id, modify_date, modify_user_id) values (p_user_id, localtimestamp, p_user_id)
    returning project.project_id into v_id;
  insert into project_categories (project_id, category_id)
    select v_id, category_id from categories where order_id > 0;
  insert into project_tiles (project_id, tile_id, status_id)
    select v_id, tile_id, case when is_applicable then 20 else 10 end from tiles where type_id = 1 and order_id > 0;
  perform project_set_names(v_id, p_product_designation, p_client_name);
  return query select ''::text, v_id;
end $$;

-- the designation (103) and client (106) a new or copied project is given; a copy keeps its own
-- where none is given
create or replace function project_set_names(p_project_id integer, p_designation text, p_client text)
returns void language sql as $$
  update project_tiles set text_value = coalesce(nullif(case tile_id when 103 then p_designation else p_client end, ''), text_value)
  where project_id = p_project_id and tile_id in (103, 106)
$$;

-- a copy of the project row and its categories and entries (overrides kept; values and statuses
-- only with p_include_values, else a not-applicable state stays and the rest starts anew)
create or replace function project_copy(p_project_id integer, p_user_id integer, p_include_values boolean)
returns integer language plpgsql as $$
declare v_id integer;
begin
  insert into project (create_user_id, modify_date, modify_user_id) values (p_user_id, localtimestamp, p_user_id)
    returning project.project_id into v_id;
  insert into project_categories (project_id, category_id, status_id, override_description_short, override_description_long, is_page_break)
    select v_id, category_id, case when p_include_values or status_id = 10 then status_id else 20 end,
           override_description_short, override_description_long, is_page_break
    from project_categories where project_id = p_project_id;
  insert into project_tiles (project_id, tile_id, status_id, text_value, override_description_short, override_description_long,
      is_page_break, modify_date, modify_user_id)
    select v_id, tile_id, case when p_include_values or status_id = 10 then status_id else 20 end,
           case when p_include_values then text_value end, override_description_short, override_description_long,
           is_page_break, case when p_include_values then modify_date end, case when p_include_values then modify_user_id end
    from project_tiles where project_id = p_project_id;
  return v_id;
end $$;

-- set_project_copy_deep @project_id, @user_id, @product_designation, @client_name: the values,
-- checklist, findings and attachments too (attachments keep their finding)
create or replace function set_project_copy_deep(p_project_id integer, p_user_id integer,
  p_product_designation text, p_client_name text) returns table (message text, target_id integer)
language plpgsql as $$
declare v_id integer;
begin
  if not exists (select from project where project_id = p_project_id) then
    return query select 'The project could not be found.'::text, -1;
    return;
  end if;
  v_id := project_copy(p_project_id, p_user_id, true);
  insert into project_checklist_items (project_id, order_id, description, is_checked)
    select v_id, order_id, description, is_checked from project_checklist_items where project_id = p_project_id order by item_id;
  with f as (select *, nextval(pg_get_serial_sequence('project_finding', 'finding_id'))::int as new_id
             from project_finding where project_id = p_project_id),
  i as (insert into project_finding (finding_id, project_id, tile_id, type_code, description, recommendation, order_id, create_user_id)
        select new_id, v_id, tile_id, type_code, description, recommendation, order_id, p_user_id from f)
  insert into project_attachment (project_id, tile_id, finding_id, order_id, data, data_thumbnail, mime_type, file_extension,
      is_published_inline, is_published_appendix, create_user_id)
    select v_id, a.tile_id, coalesce(f.new_id, a.finding_id), a.order_id, a.data, a.data_thumbnail, a.mime_type,
           a.file_extension, a.is_published_inline, a.is_published_appendix, p_user_id
    from project_attachment a left join f on f.finding_id = a.finding_id
    where a.project_id = p_project_id order by a.attachment_id;
  perform project_set_names(v_id, p_product_designation, p_client_name);
  return query select ''::text, v_id;
end $$;

-- set_project_copy_shallow @project_id, @user_id, @product_designation, @client_name,
-- @include_values: the categories and entries only (Copy_Shallow with values, Copy_Shell without)
create or replace function set_project_copy_shallow(p_project_id integer, p_user_id integer,
  p_product_designation text, p_client_name text, p_include_values boolean)
returns table (message text, target_id integer) language plpgsql as $$
declare v_id integer;
begin
  if not exists (select from project where project_id = p_project_id) then
    return query select 'The project could not be found.'::text, -1;
    return;
  end if;
  v_id := project_copy(p_project_id, p_user_id, p_include_values);
  perform project_set_names(v_id, p_product_designation, p_client_name);
  return query select ''::text, v_id;
end $$;

-- set_project_delete @project_id: the project and (cascading) everything in it
create or replace function set_project_delete(p_project_id integer) returns table (message text)
language sql as $$
  with d as (delete from project where project_id = p_project_id returning 1)
  select case when exists (select from d) then '' else 'The project could not be found.' end
$$;

-- set_project_read_only / set_project_editable @project_id: the lock
create or replace function project_set_readonly(p_project_id integer, p_is_readonly boolean) returns table (message text)
language sql as $$
  with u as (update project set is_readonly = p_is_readonly where project_id = p_project_id returning 1)
  select case when exists (select from u) then '' else 'The project could not be found.' end
$$;
create or replace function set_project_read_only(p_project_id integer) returns table (message text)
language sql as $$ select * from project_set_readonly(p_project_id, true) $$;
create or replace function set_project_editable(p_project_id integer) returns table (message text)
language sql as $$ select * from project_set_readonly(p_project_id, false) $$;

-- get_project_export @project_id: the result sets ProjectExport reads, in order: error (message),
-- file_name (tile_id, text_value of the property tiles), then the file's tables: project,
-- project_categories, project_tiles, project_checklist_items, project_finding, project_attachment
-- (ProjectExport drops project_id from each, and item_id from the checklist; the columns of
-- project_finding and project_attachment are the parameters of set_import_project_finding and
-- set_import_project_attachment after @project_id). An unknown project gives the error set only.
create or replace function get_project_export(p_project_id integer) returns setof refcursor language plpgsql as $$
declare
  c_error refcursor; c_name refcursor; c_project refcursor; c_categories refcursor; c_tiles refcursor;
  c_items refcursor; c_findings refcursor; c_attachments refcursor;
begin
  open c_error for select case when exists (select from project where project_id = p_project_id) then ''
                               else 'The project could not be found.' end as message;
  return next c_error;
  if not exists (select from project where project_id = p_project_id) then return; end if;
  open c_name for select tile_id, text_value from project_tiles where project_id = p_project_id and tile_id < 1000 order by tile_id;
  return next c_name;
  open c_project for select project_id, create_date, create_user_id, modify_date, modify_user_id, is_readonly
    from project where project_id = p_project_id;
  return next c_project;
  open c_categories for select project_id, category_id, status_id, override_description_short, override_description_long, is_page_break
    from project_categories where project_id = p_project_id order by category_id;
  return next c_categories;
  open c_tiles for select project_id, tile_id, status_id, text_value, override_description_short, override_description_long,
      is_page_break, modify_date, modify_user_id
    from project_tiles where project_id = p_project_id order by tile_id;
  return next c_tiles;
  open c_items for select item_id, project_id, order_id, description, is_checked
    from project_checklist_items where project_id = p_project_id order by item_id;
  return next c_items;
  open c_findings for select project_id, finding_id, tile_id, type_code, description, recommendation, order_id, create_date, create_user_id
    from project_finding where project_id = p_project_id order by finding_id;
  return next c_findings;
  open c_attachments for select project_id, tile_id, finding_id, order_id, data, data_thumbnail, mime_type, file_extension,
      is_published_inline, is_published_appendix, create_date, create_user_id
    from project_attachment where project_id = p_project_id order by attachment_id;
  return next c_attachments;
end $$;

-- set_import_project @is_readonly, @user_id: the imported project's row; its id for the rest
create or replace function set_import_project(p_is_readonly boolean, p_user_id integer) returns table (project_id integer)
language sql as $$
  insert into project (create_user_id, modify_date, modify_user_id, is_readonly)
  values (p_user_id, localtimestamp, p_user_id, coalesce(p_is_readonly, false))
  returning project.project_id
$$;

-- set_import_project_finding @project_id, then the columns of the export's project_finding: the
-- finding under its new id, noted in the importer's #import_findings_map (source -> target)
create or replace function set_import_project_finding(p_project_id integer, p_finding_id integer, p_tile_id integer,
  p_type_code text, p_description text, p_recommendation text, p_order_id integer, p_create_date timestamp,
  p_create_user_id integer) returns void language plpgsql as $$
declare v_id integer;
begin
  insert into project_finding (project_id, tile_id, type_code, description, recommendation, order_id, create_date, create_user_id)
  values (p_project_id, p_tile_id, p_type_code, p_description, p_recommendation, p_order_id,
          coalesce(p_create_date, localtimestamp), p_create_user_id)
  returning finding_id into v_id;
  insert into import_findings_map (source_id, target_id) values (p_finding_id, v_id);
end $$;

-- set_import_project_attachment @project_id, then the columns of the export's project_attachment:
-- the attachment, its finding taken through #import_findings_map (-1, none, stays)
create or replace function set_import_project_attachment(p_project_id integer, p_tile_id integer, p_finding_id integer,
  p_order_id integer, p_data bytea, p_data_thumbnail bytea, p_mime_type text, p_file_extension text,
  p_is_published_inline boolean, p_is_published_appendix boolean, p_create_date timestamp, p_create_user_id integer)
returns void language plpgsql as $$
begin
  insert into project_attachment (project_id, tile_id, finding_id, order_id, data, data_thumbnail, mime_type, file_extension,
      is_published_inline, is_published_appendix, create_date, create_user_id)
  values (p_project_id, p_tile_id, coalesce((select target_id from import_findings_map where source_id = p_finding_id), -1),
          p_order_id, p_data, p_data_thumbnail, p_mime_type, p_file_extension, p_is_published_inline,
          p_is_published_appendix, coalesce(p_create_date, localtimestamp), p_create_user_id);
end $$;
