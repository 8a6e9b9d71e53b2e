-- The Checklist control's procedures (008 AJAX/Checklist/*): a project's checklist items and the
-- shared library of checklist options the items are picked from. The loads go to the browser's
-- script as they are; the saves answer one row with message ('' = done, else the text shown), the
-- reorders (one call per id, order 10, 20, ...) answer nothing. A user id is -1 without sign-in.

-- get_project_checklist_items @project_id: the project's items in their order
create or replace function get_project_checklist_items(p_project_id integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for
    select item_id, order_id, description, is_checked
    from project_checklist_items where project_id = p_project_id
    order by order_id, item_id;
  return next c;
end $$;

-- the project was changed by the user
create or replace function checklist_project_modified(p_project_id integer, p_user_id integer) returns void
language sql as $$
  update project set modify_date = localtimestamp, modify_user_id = p_user_id where project_id = p_project_id
$$;

-- set_project_checklist_item @project_id, @user_id, @item_id (-1 new, added last), @description
create or replace function set_project_checklist_item(p_project_id integer, p_user_id integer, p_item_id integer, p_description text)
returns table (message text) language plpgsql as $$
begin
  if not exists (select 1 from project where project_id = p_project_id) then
    return query select 'The project does not exist.';
    return;
  end if;
  if p_item_id < 0 then
    insert into project_checklist_items (project_id, order_id, description)
    select p_project_id, coalesce(max(order_id), 0) + 10, p_description
    from project_checklist_items where project_id = p_project_id;
  else
    update project_checklist_items set description = p_description
    where project_id = p_project_id and item_id = p_item_id;
    if not found then
      return query select 'The checklist item does not exist.';
      return;
    end if;
  end if;
  perform checklist_project_modified(p_project_id, p_user_id);
  return query select ''::text;
end $$;

-- set_project_checklist_item_checked @project_id, @user_id, @item_id, @is_checked
create or replace function set_project_checklist_item_checked(p_project_id integer, p_user_id integer, p_item_id integer, p_is_checked boolean)
returns table (message text) language plpgsql as $$
begin
  update project_checklist_items set is_checked = p_is_checked
  where project_id = p_project_id and item_id = p_item_id;
  if not found then
    return query select 'The checklist item does not exist.';
    return;
  end if;
  perform checklist_project_modified(p_project_id, p_user_id);
  return query select ''::text;
end $$;

-- set_project_checklist_item_delete @project_id, @user_id, @item_id
create or replace function set_project_checklist_item_delete(p_project_id integer, p_user_id integer, p_item_id integer)
returns table (message text) language plpgsql as $$
begin
  delete from project_checklist_items where project_id = p_project_id and item_id = p_item_id;
  if not found then
    return query select 'The checklist item does not exist.';
    return;
  end if;
  perform checklist_project_modified(p_project_id, p_user_id);
  return query select ''::text;
end $$;

-- set_project_checklist_items_order @project_id, @user_id, @item_id, @order_id
create or replace function set_project_checklist_items_order(p_project_id integer, p_user_id integer, p_item_id integer, p_order_id integer)
returns void language sql as $$
  update project_checklist_items set order_id = p_order_id where project_id = p_project_id and item_id = p_item_id;
  select checklist_project_modified(p_project_id, p_user_id);
$$;

-- get_checklist_options: the option library in its order
create or replace function get_checklist_options() returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
  open c for select option_id, order_id, description from checklist_options order by order_id, option_id;
  return next c;
end $$;

-- set_checklist_option @option_id (-1 new, added last), @description
create or replace function set_checklist_option(p_option_id integer, p_description text)
returns table (message text) language plpgsql as $$
begin
  if p_option_id < 0 then
    insert into checklist_options (order_id, description)
    select coalesce(max(order_id), 0) + 10, p_description from checklist_options;
  else
    update checklist_options set description = p_description where option_id = p_option_id;
    if not found then
      return query select 'The checklist option does not exist.';
      return;
    end if;
  end if;
  return query select ''::text;
end $$;

-- set_checklist_option_delete @option_id
create or replace function set_checklist_option_delete(p_option_id integer)
returns table (message text) language plpgsql as $$
begin
  delete from checklist_options where option_id = p_option_id;
  if not found then
    return query select 'The checklist option does not exist.';
    return;
  end if;
  return query select ''::text;
end $$;

-- set_checklist_options_order @option_id, @order_id
create or replace function set_checklist_options_order(p_option_id integer, p_order_id integer)
returns void language sql as $$
  update checklist_options set order_id = p_order_id where option_id = p_option_id
$$;

