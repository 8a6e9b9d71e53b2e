-- get_settings: three result sets, read in this order by Settings.Load (009/Settings.cs):
-- the settings row, the inspectors, and the labels of the fixed property tiles (ids below 1000).
create or replace function get_settings() returns setof refcursor language plpgsql as $$
declare
  c_settings refcursor;
  c_inspectors refcursor;
  c_entries refcursor;
begin
  open c_settings for select * from settings;
  return next c_settings;
  open c_inspectors for select * from inspectors order by inspector_id;
  return next c_inspectors;
  open c_entries for
    select tile_id, coalesce(description_long, description_short) as entry_label
    from tiles where tile_id < 1000 order by tile_id;
  return next c_entries;
end $$;
