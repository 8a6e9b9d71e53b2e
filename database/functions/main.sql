-- The main page's reads (Main.aspx through 009's Operator): the project, its categories and
-- entries, and the configuration's categories and entries. Columns as the callers read them:
-- Project.cs (get_project), Category.cs/Button.cs (get_categories, get_project_categories),
-- Tile.cs/Button.cs (get_tiles, get_project_tiles, get_project_tiles_all), SelectList by position
-- (get_category_list, 008/Global.ascx.cs).
--
-- Derived values:
-- * An entry is a tile of type 1; it is active while its tile and its category are enabled
--   (order_id > 0). Its project status is project_tiles.status_id (10 not applicable, 20 not
--   started, 25 started, 30 in progress, 40 completed).
-- * Structural tiles have no project row; their status is their type: 2 line break (-10),
--   3 topic (-20), 4 rule (-40). In configuration an entry's status is 5 active or 0 inactive.
-- * *_percent_completed is a fraction: completed / (active - not applicable), 0 when none.
-- * A project's status: 40 when every applicable entry is completed, 20 while none is past 20,
--   25 while only some are started, 30 otherwise.
-- * Category 10 is "All Entries": its counts are the whole project's (TileCollection reads its
--   entries with get_project_tiles_all).

-- the project's entries with their state; one row per entry in the project
create or replace function project_entries(p_project_id integer)
returns table (tile_id integer, category_id integer, is_active boolean, status_id integer)
language sql stable as $$
  select t.tile_id, t.category_id, t.order_id > 0 and c.order_id > 0, pt.status_id
  from project_tiles pt
  join tiles t on t.tile_id = pt.tile_id and t.type_id = 1
  join categories c on c.category_id = t.category_id
  where pt.project_id = p_project_id
$$;

create or replace function structural_status(p_type_id integer) returns integer
language sql immutable as $$
  select case p_type_id when 2 then -10 when 3 then -20 when 4 then -40 end
$$;

-- get_project @project_id: the project row with its counts, then the fixed property tiles
create or replace function get_project(p_project_id integer) returns setof refcursor language plpgsql as $$
declare
  c_project refcursor;
  c_values refcursor;
begin
  open c_project for
    with e as (select * from project_entries(p_project_id)),
    tc as (
      select count(*)::int as tile_count_all,
             count(*) filter (where not is_active)::int as tile_count_inactive,
             count(*) filter (where is_active)::int as tile_count_active,
             count(*) filter (where is_active and status_id = 10)::int as tile_count_not_applicable,
             count(*) filter (where is_active and status_id = 25)::int as tile_count_started,
             count(*) filter (where is_active and status_id in (18, 20))::int as tile_count_not_started,
             count(*) filter (where is_active and status_id = 30)::int as tile_count_in_progress,
             count(*) filter (where is_active and status_id = 40)::int as tile_count_completed
      from e),
    cc as (
      select count(*)::int as category_count_all,
             count(*) filter (where c.order_id < 0)::int as category_count_inactive,
             count(*) filter (where c.order_id > 0)::int as category_count_active,
             count(*) filter (where c.order_id > 0 and pc.status_id = 10)::int as category_count_not_applicable,
             count(*) filter (where c.order_id > 0 and pc.status_id = 25)::int as category_count_started,
             count(*) filter (where c.order_id > 0 and pc.status_id in (18, 20))::int as category_count_not_started,
             count(*) filter (where c.order_id > 0 and pc.status_id = 30)::int as category_count_in_progress,
             count(*) filter (where c.order_id > 0 and pc.status_id = 40)::int as category_count_completed
      from project_categories pc join categories c on c.category_id = pc.category_id
      where pc.project_id = p_project_id and pc.category_id <> 10)
    select p.project_id, p.create_date, p.create_user_id, p.modify_date, p.modify_user_id, p.is_readonly,
           case when tc.tile_count_active - tc.tile_count_not_applicable > 0
                 and tc.tile_count_completed = tc.tile_count_active - tc.tile_count_not_applicable then 40
                when tc.tile_count_started + tc.tile_count_in_progress + tc.tile_count_completed = 0 then 20
                when tc.tile_count_in_progress + tc.tile_count_completed = 0 then 25
                else 30 end as status_id,
           tc.*,
           coalesce(tc.tile_count_completed::numeric / nullif(tc.tile_count_active - tc.tile_count_not_applicable, 0), 0) as tile_percent_completed,
           cc.*,
           coalesce(cc.category_count_completed::numeric / nullif(cc.category_count_active - cc.category_count_not_applicable, 0), 0) as category_percent_completed
    from project p, tc, cc
    where p.project_id = p_project_id;
  return next c_project;
  open c_values for
    select t.tile_id, coalesce(pt.status_id, 20) as status_id, pt.text_value as entry_value,
           coalesce(pt.override_description_long, t.description_long, t.description_short) as title_value,
           coalesce(pt.override_description_short, t.description_short) as label_value
    from tiles t
    left join project_tiles pt on pt.project_id = p_project_id and pt.tile_id = t.tile_id
    where t.tile_id < 1000
    order by t.tile_id;
  return next c_values;
end $$;

-- the columns of a category button; p_project_id -1 for the configuration
create or replace function category_rows(p_project_id integer)
returns table (category_id integer, project_id integer, order_id integer, category_status_id integer,
  description_short varchar, description_long varchar, override_description_short varchar,
  override_description_long varchar, tile_count_all integer, tile_count_inactive integer,
  tile_count_active integer, tile_count_not_applicable integer, tile_count_not_started integer,
  tile_count_started integer, tile_count_in_progress integer, tile_count_completed integer,
  tile_percent_completed numeric)
language sql stable as $$
  with e as (
    select t.tile_id, t.category_id, t.order_id > 0 and c.order_id > 0 as is_active,
           case when p_project_id < 0 then 5 else pt.status_id end as status_id
    from tiles t
    join categories c on c.category_id = t.category_id
    left join project_tiles pt on pt.project_id = p_project_id and pt.tile_id = t.tile_id
    where t.type_id = 1 and (p_project_id < 0 or pt.tile_id is not null)),
  n as (
    select c.category_id,
           count(e.tile_id)::int as tile_count_all,
           count(e.tile_id) filter (where not e.is_active)::int as tile_count_inactive,
           count(e.tile_id) filter (where e.is_active)::int as tile_count_active,
           count(e.tile_id) filter (where e.is_active and e.status_id = 10)::int as tile_count_not_applicable,
           count(e.tile_id) filter (where e.is_active and e.status_id in (18, 20))::int as tile_count_not_started,
           count(e.tile_id) filter (where e.is_active and e.status_id = 25)::int as tile_count_started,
           count(e.tile_id) filter (where e.is_active and e.status_id = 30)::int as tile_count_in_progress,
           count(e.tile_id) filter (where e.is_active and e.status_id = 40)::int as tile_count_completed
    from categories c
    left join e on e.category_id = c.category_id or c.category_id = 10
    group by c.category_id)
  select c.category_id, p_project_id, c.order_id,
         case when p_project_id < 0 then case when c.order_id > 0 then 5 else 0 end else pc.status_id end,
         c.description_short, c.description_long,
         coalesce(pc.override_description_short, c.description_short),
         coalesce(pc.override_description_long, c.description_long),
         n.tile_count_all, n.tile_count_inactive, n.tile_count_active, n.tile_count_not_applicable,
         n.tile_count_not_started, n.tile_count_started, n.tile_count_in_progress, n.tile_count_completed,
         coalesce(n.tile_count_completed::numeric / nullif(n.tile_count_active - n.tile_count_not_applicable, 0), 0)
  from categories c
  join n on n.category_id = c.category_id
  left join project_categories pc on pc.project_id = p_project_id and pc.category_id = c.category_id
  where p_project_id < 0 or (pc.category_id is not null and c.order_id > 0)
  order by abs(c.order_id), c.category_id
$$;

-- get_categories: the configuration's categories, hidden ones too
create or replace function get_categories() returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for select * from category_rows(-1);
  return next c;
end $$;

-- get_project_categories @project_id: the project's visible categories
create or replace function get_project_categories(p_project_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for select * from category_rows(p_project_id);
  return next c;
end $$;

-- get_category_list: the tile editor's category list, read by position (label, value)
create or replace function get_category_list() returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select coalesce(description_long, description_short) as description, category_id
    from categories where category_id <> 10 order by abs(order_id), category_id;
  return next c;
end $$;

-- get_tiles @category_id: a configuration category's tiles, hidden ones too
create or replace function get_tiles(p_category_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select t.tile_id, -1 as project_id, t.order_id,
           coalesce(structural_status(t.type_id), case when t.order_id > 0 then 5 else 0 end) as status_id,
           t.description_short, t.description_long,
           t.description_short as override_description_short, t.description_long as override_description_long,
           t.category_id, t.is_single_line, null::text as text_value
    from tiles t where t.category_id = p_category_id
    order by abs(t.order_id), t.tile_id;
  return next c;
end $$;

-- a project's tiles of one category, or of every visible category (p_category_id null): its
-- entries and the structural tiles of those categories
create or replace function project_tile_rows(p_project_id integer, p_category_id integer)
returns table (tile_id integer, project_id integer, order_id integer, status_id integer,
  description_short varchar, description_long varchar, override_description_short varchar,
  override_description_long varchar, category_id integer, is_single_line boolean, text_value text,
  finding_count integer)
language sql stable as $$
  select t.tile_id, p_project_id, t.order_id, coalesce(structural_status(t.type_id), pt.status_id),
         t.description_short, t.description_long,
         coalesce(pt.override_description_short, t.description_short),
         coalesce(pt.override_description_long, t.description_long),
         t.category_id, t.is_single_line, pt.text_value,
         (select count(*)::int from project_finding f where f.project_id = p_project_id and f.tile_id = t.tile_id)
  from tiles t
  join categories c on c.category_id = t.category_id
  join project_categories pc on pc.project_id = p_project_id and pc.category_id = t.category_id
  left join project_tiles pt on pt.project_id = p_project_id and pt.tile_id = t.tile_id
  where (t.category_id = p_category_id or (p_category_id is null and c.order_id > 0))
    and (t.type_id <> 1 or pt.tile_id is not null)
  order by abs(c.order_id), c.category_id, abs(t.order_id), t.tile_id
$$;

-- get_project_tiles @project_id, @category_id
create or replace function get_project_tiles(p_project_id integer, p_category_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for select * from project_tile_rows(p_project_id, p_category_id);
  return next c;
end $$;

-- get_project_tiles_all @project_id: the "All Entries" category (10)
create or replace function get_project_tiles_all(p_project_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for select * from project_tile_rows(p_project_id, null);
  return next c;
end $$;
