-- The report's reads (009/Publisher.cs, rows read by 009/PublishNode.cs): the project's report
-- tree, its findings appendix and the photos of each part. Used by the Publish control (the tree
-- on screen), AJAX/Publish/Draft.aspx and AJAX/Publish/Final/Export.aspx (the PDF).
--
-- * A report row is an entry of a visible, applicable category whose status is at least
--   @status_id (20: everything from not started up; 40: completed only), or a topic of such a
--   category (tile_status_id -20; Publisher drops topics left empty). An entry with findings gives
--   one row per finding, in the findings' order; finding_id is null on a row without one.
-- * The summary is the project's fixed property tiles below 200 (product, client, inspection,
--   values, rating). @include (Publisher's _IncludeNodes): 0 the summary only, 200 the report with
--   the summary in its place, 1000 the report without it. The report-page tiles 200-999 (cover,
--   title, findings lead-in and note) feed the cover and title pages, never the body.

create or replace function publish_rows(p_project_id integer, p_status_id integer)
returns table (category_id integer, tile_id integer, finding_id integer, category varchar,
  category_status_id integer, category_is_paragraph boolean, category_is_page_break boolean,
  tile_label varchar, tile_value text, tile_status_id integer, tile_is_page_break boolean,
  finding_code varchar, finding_description text, finding_recommendation text,
  category_order integer, tile_order integer, finding_order integer)
language sql stable as $$
  select c.category_id, t.tile_id, f.finding_id,
         coalesce(pc.override_description_long, c.description_long, c.description_short),
         pc.status_id, c.is_paragraph, coalesce(pc.is_page_break, c.is_page_break),
         coalesce(pt.override_description_long, t.description_long, t.description_short),
         pt.text_value, coalesce(structural_status(t.type_id), pt.status_id),
         coalesce(pt.is_page_break, t.is_page_break),
         f.type_code, f.description, f.recommendation,
         abs(c.order_id), abs(t.order_id), f.order_id
  from project_categories pc
  join categories c on c.category_id = pc.category_id and c.order_id > 0
  join tiles t on t.category_id = c.category_id and t.order_id > 0
  left join project_tiles pt on pt.project_id = p_project_id and pt.tile_id = t.tile_id
  left join project_finding f on f.project_id = p_project_id and f.tile_id = t.tile_id and t.type_id = 1
  where pc.project_id = p_project_id and pc.status_id <> 10
    and ((t.type_id = 1 and pt.status_id >= p_status_id) or t.type_id = 3)
$$;

-- get_publish_project @project_id, @status_id, @include: the report in category, tile, finding order
create or replace function get_publish_project(p_project_id integer, p_status_id integer, p_include integer)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select r.category_id, r.tile_id, r.finding_id, r.category, r.category_status_id, r.category_is_paragraph,
           r.category_is_page_break, r.tile_label, r.tile_value, r.tile_status_id, r.tile_is_page_break,
           r.finding_code, r.finding_description, r.finding_recommendation
    from publish_rows(p_project_id, p_status_id) r
    where (r.tile_id >= 1000 and p_include > 0) or (r.tile_id < 200 and p_include < 1000)
    order by r.category_order, r.category_id, r.tile_order, r.tile_id, r.finding_order, r.finding_id;
  return next c;
end $$;

-- get_publish_findings @project_id, @status_id: the findings appendix, grouped by code A, B, C
create or replace function get_publish_findings(p_project_id integer, p_status_id integer)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select r.category_id, r.tile_id, r.finding_id, r.category, r.category_status_id, r.category_is_paragraph,
           r.category_is_page_break, r.tile_label, r.tile_value, r.tile_status_id, r.tile_is_page_break,
           r.finding_code, r.finding_description, r.finding_recommendation
    from publish_rows(p_project_id, p_status_id) r
    where r.finding_id is not null
    order by r.finding_code, r.category_order, r.category_id, r.tile_order, r.tile_id, r.finding_order, r.finding_id;
  return next c;
end $$;

-- get_publish_attachments @project_id, @tile_id, @finding_id: the ids of the images Publisher shows
-- as photos, in display order: an entry's (finding -1), a finding's or the cover's (tile 200) when
-- published inline, and with (-1, -1) every one of the project published in the appendix
create or replace function get_publish_attachments(p_project_id integer, p_tile_id integer, p_finding_id integer)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select a.attachment_id
    from project_attachment a
    where a.project_id = p_project_id and a.mime_type like 'image/%'
      and case when p_tile_id = -1 and p_finding_id = -1 then a.is_published_appendix
               else a.tile_id = p_tile_id and a.finding_id = p_finding_id and a.is_published_inline end
    order by a.order_id, a.attachment_id;
  return next c;
end $$;
