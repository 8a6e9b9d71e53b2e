-- The Attachment control's procedures (008 AJAX/Attachment/*): files and images attached to a
-- project (tile -1), to an entry (its tile id; 200 the cover photo) or to one of its findings.
-- Images come re-encoded as JPEG with an 80x80 JPEG thumbnail; other files come as they are, with
-- an empty thumbnail, kept as null (the thumbnail list shows a file-type icon for a null one).
-- The saves answer one row with message ('' = done, else the text shown); a change also marks the
-- project modified. A user id is -1 without sign-in.

-- set_project_attachment @project_id, @user_id, @tile_id, @finding_id, @data, @data_thumbnail,
-- @mime_type, @file_extension, @is_inline, @is_appendix: a new attachment, last in its list;
-- answers the finding it belongs to (-1 none)
create or replace function set_project_attachment(p_project_id integer, p_user_id integer, p_tile_id integer,
  p_finding_id integer, p_data bytea, p_data_thumbnail bytea, p_mime_type text, p_file_extension text,
  p_is_inline boolean, p_is_appendix boolean)
returns table (finding_id integer, message text) language plpgsql as $$
begin
  if not exists (select 1 from project where project_id = p_project_id) then
    return query select p_finding_id, 'The project does not exist.'::text;
    return;
  end if;
  insert into project_attachment (project_id, tile_id, finding_id, order_id, data, data_thumbnail,
    mime_type, file_extension, is_published_inline, is_published_appendix, create_user_id)
  select p_project_id, p_tile_id, p_finding_id, coalesce(max(a.order_id), 0) + 10, p_data,
    nullif(p_data_thumbnail, ''::bytea), p_mime_type, p_file_extension, p_is_inline, p_is_appendix, p_user_id
  from project_attachment a
  where a.project_id = p_project_id and a.tile_id = p_tile_id and a.finding_id = p_finding_id;
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id;
  return query select p_finding_id, ''::text;
end $$;

-- get_project_thumbnails @project_id, @tile_id, @finding_id: the list's attachments in their order
create or replace function get_project_thumbnails(p_project_id integer, p_tile_id integer, p_finding_id integer)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select attachment_id, mime_type, file_extension, is_published_inline, is_published_appendix, data_thumbnail
    from project_attachment
    where project_id = p_project_id and tile_id = p_tile_id and finding_id = p_finding_id
    order by order_id, attachment_id;
  return next c;
end $$;

-- get_project_attachment @project_id, @attachment_id: the stored file and the names of the entry
-- and finding it belongs to (blank at project level)
create or replace function get_project_attachment(p_project_id integer, p_attachment_id integer)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select a.mime_type, a.file_extension, a.data,
           coalesce(pc.override_description_long, cg.description_long, cg.description_short, '') as category_name,
           coalesce(pt.override_description_long, t.description_long, t.description_short, '') as tile_name,
           coalesce(f.type_code, '') as finding_code
    from project_attachment a
    left join tiles t on t.tile_id = a.tile_id
    left join project_tiles pt on pt.project_id = a.project_id and pt.tile_id = a.tile_id
    left join categories cg on cg.category_id = t.category_id
    left join project_categories pc on pc.project_id = a.project_id and pc.category_id = t.category_id
    left join project_finding f on f.finding_id = a.finding_id and f.project_id = a.project_id
    where a.project_id = p_project_id and a.attachment_id = p_attachment_id;
  return next c;
end $$;

-- get_project_attachment_data @project_id, @attachment_id: the image and its thumbnail (rotate, invert)
create or replace function get_project_attachment_data(p_project_id integer, p_attachment_id integer)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select data, data_thumbnail from project_attachment
    where project_id = p_project_id and attachment_id = p_attachment_id;
  return next c;
end $$;

-- set_project_attachment_data @project_id, @user_id, @attachment_id, @data, @data_thumbnail
create or replace function set_project_attachment_data(p_project_id integer, p_user_id integer, p_attachment_id integer,
  p_data bytea, p_data_thumbnail bytea)
returns table (message text) language plpgsql as $$
begin
  update project_attachment set data = p_data, data_thumbnail = nullif(p_data_thumbnail, ''::bytea)
  where project_id = p_project_id and attachment_id = p_attachment_id;
  if not found then
    return query select 'The attachment does not exist.'::text;
    return;
  end if;
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id;
  return query select ''::text;
end $$;

-- set_project_attachment_display @project_id, @user_id, @attachment_id, @is_inline, @is_appendix:
-- the publish flags
create or replace function set_project_attachment_display(p_project_id integer, p_user_id integer, p_attachment_id integer,
  p_is_inline boolean, p_is_appendix boolean)
returns table (message text) language plpgsql as $$
begin
  update project_attachment set is_published_inline = p_is_inline, is_published_appendix = p_is_appendix
  where project_id = p_project_id and attachment_id = p_attachment_id;
  if not found then
    return query select 'The attachment does not exist.'::text;
    return;
  end if;
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id;
  return query select ''::text;
end $$;

-- set_attachment_order @button_id, @order_id: one attachment's place (ids are unique over projects)
create or replace function set_attachment_order(p_button_id integer, p_order_id integer) returns void
language sql as $$
  update project_attachment set order_id = p_order_id where attachment_id = p_button_id
$$;

-- set_project_attachment_delete @project_id, @user_id, @attachment_id
create or replace function set_project_attachment_delete(p_project_id integer, p_user_id integer, p_attachment_id integer)
returns table (message text) language plpgsql as $$
begin
  delete from project_attachment where project_id = p_project_id and attachment_id = p_attachment_id;
  if not found then
    return query select 'The attachment does not exist.'::text;
    return;
  end if;
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id;
  return query select ''::text;
end $$;
