-- get_projects_support: one row per project for the backup service (010 Program.cs, _BackupProjects):
-- the time of the project's last change, which it compares with the backup file's, and the property
-- values (Properties: 100 year, 101 make, 102 model, 103 designation, 104 style, 106 client name,
-- 110 inspection date) that name the file.
create or replace function get_projects_support()
returns table (project_id integer, project_date timestamp, year text, make text, model text, style text,
  designation text, client_name text, inspection_date text)
language sql stable as $$
  select p.project_id,
    greatest(p.create_date, p.modify_date, max(t.modify_date))::timestamp,
    max(t.text_value) filter (where t.tile_id = 100),
    max(t.text_value) filter (where t.tile_id = 101),
    max(t.text_value) filter (where t.tile_id = 102),
    max(t.text_value) filter (where t.tile_id = 104),
    max(t.text_value) filter (where t.tile_id = 103),
    max(t.text_value) filter (where t.tile_id = 106),
    max(t.text_value) filter (where t.tile_id = 110)
  from project p
  left join project_tiles t on t.project_id = p.project_id
  group by p.project_id
  order by p.project_id
$$;
