-- Findings of a project's entries (AJAX/Finding/Load, Save, Delete, Set_Order, Load_Summary) and
-- their canned texts (AJAX/Finding/Load_Description, Load_Recommendation, Save_Item, Delete_Item,
-- Set_Item_Order). Parameters in the callers' order; set_* answer with "message" as in entries.sql,
-- which also holds project_change_refusal, project_touch and the tile_item* list functions.
--
-- A finding is saved with @type_code, @description and @recommendation (008/Save.aspx.cs) and read
-- back everywhere as finding_code, finding_description and finding_recommendation (publishing,
-- attachments), so the reads here give those names too.

-- the findings of a project, of one entry or (p_tile_id < 0) of all, in report order
create or replace function project_finding_rows(p_project_id integer, p_tile_id integer)
returns table (finding_id integer, tile_id integer, category_id integer, category varchar, tile varchar,
  finding_code varchar, finding_description text, finding_recommendation text, order_id integer)
language sql stable as $$
  select f.finding_id, f.tile_id, t.category_id,
         coalesce(pc.override_description_long, c.description_long, c.description_short),
         coalesce(pt.override_description_long, t.description_long, t.description_short),
         f.type_code, f.description, f.recommendation, f.order_id
  from project_finding f
  join tiles t on t.tile_id = f.tile_id
  join categories c on c.category_id = t.category_id
  left join project_categories pc on pc.project_id = f.project_id and pc.category_id = t.category_id
  left join project_tiles pt on pt.project_id = f.project_id and pt.tile_id = f.tile_id
  where f.project_id = p_project_id and (p_tile_id < 0 or f.tile_id = p_tile_id)
  order by abs(c.order_id), c.category_id, abs(t.order_id), t.tile_id, f.order_id, f.finding_id
$$;

-- get_project_finding @project_id, @tile_id, @finding_id: one finding (none for a new one)
create or replace function get_project_finding(p_project_id integer, p_tile_id integer, p_finding_id integer) returns setof refcursor
language plpgsql as $$
declare c refcursor;
begin
  open c for select * from project_finding_rows(p_project_id, p_tile_id) r where r.finding_id = p_finding_id;
  return next c;
end $$;

-- get_project_findings @project_id, @tile_id: the observations, then the recommendations
create or replace function get_project_findings(p_project_id integer, p_tile_id integer) returns setof refcursor
language plpgsql as $$
declare
  c_observations refcursor;
  c_recommendations refcursor;
begin
  open c_observations for
    select r.finding_id, r.tile_id, r.category_id, r.category, r.tile, r.finding_code, r.finding_description, r.order_id
    from project_finding_rows(p_project_id, p_tile_id) r;
  return next c_observations;
  open c_recommendations for
    select r.finding_id, r.tile_id, r.category_id, r.category, r.tile, r.finding_code, r.finding_recommendation, r.order_id
    from project_finding_rows(p_project_id, p_tile_id) r where coalesce(r.finding_recommendation, '') <> '';
  return next c_recommendations;
end $$;

-- set_project_finding @project_id, @user_id, @tile_id, @finding_id (< 0 new, at the end of the
-- entry's findings), @type_code, @description, @recommendation
create or replace function set_project_finding(p_project_id integer, p_user_id integer, p_tile_id integer, p_finding_id integer,
  p_type_code text, p_description text, p_recommendation text) returns table (message text)
language plpgsql as $$
declare
  v_refusal text := project_change_refusal(p_project_id);
begin
  if v_refusal is not null then return query select v_refusal; return; end if;
  if p_type_code is null or p_type_code not in ('A', 'B', 'C') then return query select 'The finding code must be A, B or C.'; return; end if;
  if not exists (select from project_tiles where project_id = p_project_id and tile_id = p_tile_id) then
    return query select 'The entry is not part of the project.'; return;
  end if;
  if p_finding_id < 0 then
    insert into project_finding (project_id, tile_id, type_code, description, recommendation, order_id, create_user_id)
    select p_project_id, p_tile_id, p_type_code, p_description, p_recommendation, coalesce(max(order_id), 0) + 10, p_user_id
    from project_finding where project_id = p_project_id and tile_id = p_tile_id;
  else
    update project_finding set type_code = p_type_code, description = p_description, recommendation = p_recommendation
    where project_id = p_project_id and tile_id = p_tile_id and finding_id = p_finding_id;
    if not found then return query select 'The finding does not exist.'; return; end if;
  end if;
  perform project_touch(p_project_id, p_user_id);
  return query select ''::text;
end $$;

-- set_project_finding_delete @project_id, @user_id, @tile_id, @finding_id: its photos stay with the entry
create or replace function set_project_finding_delete(p_project_id integer, p_user_id integer, p_tile_id integer, p_finding_id integer)
returns table (message text) language plpgsql as $$
declare
  v_refusal text := project_change_refusal(p_project_id);
begin
  if v_refusal is not null then return query select v_refusal; return; end if;
  delete from project_finding where project_id = p_project_id and tile_id = p_tile_id and finding_id = p_finding_id;
  if not found then return query select 'The finding does not exist.'; return; end if;
  update project_attachment set finding_id = -1 where project_id = p_project_id and finding_id = p_finding_id;
  perform project_touch(p_project_id, p_user_id);
  return query select ''::text;
end $$;

-- set_project_finding_order @project_id, @finding_id, @order_id (no result is read: a refusal is an error)
create or replace function set_project_finding_order(p_project_id integer, p_finding_id integer, p_order_id integer)
returns void language plpgsql as $$
declare
  v_refusal text := project_change_refusal(p_project_id);
begin
  if v_refusal is not null then raise exception '%', v_refusal; end if;
  update project_finding set order_id = p_order_id where project_id = p_project_id and finding_id = p_finding_id;
end $$;

-- canned finding texts: "set_tile_option_" + the posted suffix (description or recommendation)
create or replace function get_tile_options_description(p_tile_id integer) returns setof refcursor
language sql as $$ select tile_items('tile_options_description', p_tile_id) $$;
create or replace function get_tile_options_recommendation(p_tile_id integer) returns setof refcursor
language sql as $$ select tile_items('tile_options_recommendation', p_tile_id) $$;

create or replace function set_tile_option_description(p_tile_id integer, p_item_id integer, p_description text)
returns table (message text) language sql as $$ select * from tile_item_save('tile_options_description', p_tile_id, p_item_id, p_description) $$;
create or replace function set_tile_option_recommendation(p_tile_id integer, p_item_id integer, p_description text)
returns table (message text) language sql as $$ select * from tile_item_save('tile_options_recommendation', p_tile_id, p_item_id, p_description) $$;

create or replace function set_tile_option_description_delete(p_tile_id integer, p_item_id integer)
returns table (message text) language sql as $$ select * from tile_item_delete('tile_options_description', p_tile_id, p_item_id) $$;
create or replace function set_tile_option_recommendation_delete(p_tile_id integer, p_item_id integer)
returns table (message text) language sql as $$ select * from tile_item_delete('tile_options_recommendation', p_tile_id, p_item_id) $$;

create or replace function set_tile_option_description_order(p_tile_id integer, p_item_id integer, p_order_id integer)
returns void language sql as $$ select tile_item_order('tile_options_description', p_tile_id, p_item_id, p_order_id) $$;
create or replace function set_tile_option_recommendation_order(p_tile_id integer, p_item_id integer, p_order_id integer)
returns void language sql as $$ select tile_item_order('tile_options_recommendation', p_tile_id, p_item_id, p_order_id) $$;
