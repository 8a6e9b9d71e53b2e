-- The Settings control's procedures (008 AJAX/Settings/Save, Export): the one settings row and the
-- inspectors. get_settings (get_settings.sql) reads them back. The saves answer one row with
-- message ('' = done, else the text shown); Save.2.aspx.cs runs set_settings and the inspector
-- calls in one transaction. Parameters are in the caller's order (exec binds by position).

-- set_settings: the whole settings row; the logo, its mime type and extension change only when
-- @organization_logo_update is set (an empty logo then means none). Passwords come encrypted.
create or replace function set_settings(
  p_interface_requires_authentication boolean, p_interface_session_timeout integer,
  p_interface_font_size integer, p_interface_category_rows integer,
  p_interface_category_default_visible boolean, p_interface_category_default_paragraph boolean,
  p_interface_tile_columns integer, p_interface_tile_default_visible boolean,
  p_interface_tile_default_applicable boolean, p_interface_tile_default_multi_line boolean,
  p_email_enabled boolean, p_email_server text, p_email_port integer, p_email_use_ssl boolean,
  p_email_username text, p_email_password text, p_email_from_address text,
  p_email_cc_address text, p_email_bcc_address text,
  p_organization_logo_update boolean, p_organization_logo bytea,
  p_organization_logo_mime_type text, p_organization_logo_extension text,
  p_organization_name text, p_organization_slogan text, p_organization_phone_number text,
  p_organization_email_address text, p_organization_web_address text,
  p_organization_mailing_address text,
  p_attachments_import_warning_size_mb integer, p_attachments_import_total_size_mb integer,
  p_attachments_image_default_publish_state_project boolean,
  p_attachments_image_default_publish_state_inline integer,
  p_attachments_image_maximum_long integer, p_attachments_image_maximum_short integer,
  p_publishing_template text, p_publishing_include_cover_page boolean,
  p_publishing_include_title_page boolean, p_publishing_cover_text_logo_placement integer,
  p_publishing_summary_placement integer, p_publishing_category_force_page_breaks boolean,
  p_publishing_category_placement integer, p_publishing_category_table_labels_align_right boolean,
  p_publishing_entry_display_not_started boolean, p_publishing_finding_use_appendix boolean,
  p_publishing_finding_appendix_include_tile_text boolean, p_publishing_finding_inline_links boolean,
  p_publishing_finding_description_a text, p_publishing_finding_description_b text,
  p_publishing_finding_description_c text, p_publishing_report_password text,
  p_support_update_check_interval_multiplier integer,
  p_support_auto_backup_interval_multiplier integer, p_support_auto_backup_path text,
  p_support_project_naming_order text)
returns table (message text) language plpgsql as $$
begin
  insert into settings (settings_id) values (1) on conflict do nothing;
  update settings set
    interface_requires_authentication = p_interface_requires_authentication,
    interface_session_timeout = p_interface_session_timeout,
    interface_font_size = p_interface_font_size,
    interface_category_rows = p_interface_category_rows,
    interface_category_default_visible = p_interface_category_default_visible,
    interface_category_default_paragraph = p_interface_category_default_paragraph,
    interface_tile_columns = p_interface_tile_columns,
    interface_tile_default_visible = p_interface_tile_default_visible,
    interface_tile_default_applicable = p_interface_tile_default_applicable,
    interface_tile_default_multi_line = p_interface_tile_default_multi_line,
    email_enabled = p_email_enabled, email_server = p_email_server, email_port = p_email_port,
    email_use_ssl = p_email_use_ssl, email_username = p_email_username,
    email_password = p_email_password, email_from_address = p_email_from_address,
    email_cc_address = p_email_cc_address, email_bcc_address = p_email_bcc_address,
    organization_logo = case when p_organization_logo_update then nullif(p_organization_logo, ''::bytea) else organization_logo end,
    organization_logo_mime_type = case when p_organization_logo_update then p_organization_logo_mime_type else organization_logo_mime_type end,
    organization_logo_extension = case when p_organization_logo_update then p_organization_logo_extension else organization_logo_extension end,
    organization_name = p_organization_name, organization_slogan = p_organization_slogan,
    organization_phone_number = p_organization_phone_number,
    organization_email_address = p_organization_email_address,
    organization_web_address = p_organization_web_address,
    organization_mailing_address = p_organization_mailing_address,
    attachments_import_warning_size_mb = p_attachments_import_warning_size_mb,
    attachments_import_total_size_mb = p_attachments_import_total_size_mb,
    attachments_image_default_publish_state_project = p_attachments_image_default_publish_state_project,
    attachments_image_default_publish_state_inline = p_attachments_image_default_publish_state_inline,
    attachments_image_maximum_long = p_attachments_image_maximum_long,
    attachments_image_maximum_short = p_attachments_image_maximum_short,
    publishing_template = p_publishing_template,
    publishing_include_cover_page = p_publishing_include_cover_page,
    publishing_include_title_page = p_publishing_include_title_page,
    publishing_cover_text_logo_placement = p_publishing_cover_text_logo_placement,
    publishing_summary_placement = p_publishing_summary_placement,
    publishing_category_force_page_breaks = p_publishing_category_force_page_breaks,
    publishing_category_placement = p_publishing_category_placement,
    publishing_category_table_labels_align_right = p_publishing_category_table_labels_align_right,
    publishing_entry_display_not_started = p_publishing_entry_display_not_started,
    publishing_finding_use_appendix = p_publishing_finding_use_appendix,
    publishing_finding_appendix_include_tile_text = p_publishing_finding_appendix_include_tile_text,
    publishing_finding_inline_links = p_publishing_finding_inline_links,
    publishing_finding_description_a = p_publishing_finding_description_a,
    publishing_finding_description_b = p_publishing_finding_description_b,
    publishing_finding_description_c = p_publishing_finding_description_c,
    publishing_report_password = p_publishing_report_password,
    support_update_check_interval_multiplier = p_support_update_check_interval_multiplier,
    support_auto_backup_interval_multiplier = p_support_auto_backup_interval_multiplier,
    support_auto_backup_path = p_support_auto_backup_path,
    support_project_naming_order = p_support_project_naming_order
  where settings_id = 1;
  return query select ''::text;
end $$;

-- set_inspector @inspector_id (-1 new), @name, @title, @data, @mime_type, @extension, @update: the
-- signature and its type change only when @update is set (empty data then means none). Names are
-- unique without regard to case (get_settings keys the inspectors by the lower-cased name).
create or replace function set_inspector(p_inspector_id integer, p_name text, p_title text, p_data bytea,
  p_mime_type text, p_extension text, p_update boolean)
returns table (message text) language plpgsql as $$
begin
  if exists (select 1 from inspectors where lower(description) = lower(p_name) and inspector_id <> p_inspector_id) then
    return query select 'There is already an inspector named ' || p_name || '.';
    return;
  end if;
  if p_inspector_id < 0 then
    insert into inspectors (description, title, data, mime_type, extension)
    values (p_name, p_title,
            case when p_update then nullif(p_data, ''::bytea) end,
            case when p_update then p_mime_type end,
            case when p_update then p_extension end);
  else
    update inspectors set description = p_name, title = p_title,
      data = case when p_update then nullif(p_data, ''::bytea) else data end,
      mime_type = case when p_update then p_mime_type else mime_type end,
      extension = case when p_update then p_extension else extension end
    where inspector_id = p_inspector_id;
    if not found then
      return query select 'The inspector ' || p_name || ' does not exist.';
      return;
    end if;
  end if;
  return query select ''::text;
end $$;

-- set_inspector_delete @inspector_id
create or replace function set_inspector_delete(p_inspector_id integer)
returns table (message text) language sql as $$
  delete from inspectors where inspector_id = p_inspector_id;
  select ''::text;
$$;

-- get_settings_export: the settings and inspectors tables as they are, every column by its own
-- name, for AJAX/Settings/Import to insert back (IO.ImportData)
create or replace function get_settings_export() returns setof refcursor language plpgsql as $$
declare
  c_settings refcursor;
  c_inspectors refcursor;
begin
  open c_settings for select * from settings;
  return next c_settings;
  open c_inspectors for select * from inspectors order by inspector_id;
  return next c_inspectors;
end $$;
