-- The rows a first install needs (loaded after schema.sql and the functions; may run again):
-- category 10, "All Entries" (every entry of a project, TileCollection), and the fixed property
-- tiles whose labels the code looks up (FennoTia.Common.Properties: the project's header values,
-- the Settings control's naming-order list 111-116, the report's cover and title entries), in two
-- categories. Type 1 entries; see functions/main.sql for how statuses and counts are derived.

insert into categories (category_id, order_id, description_short, description_long) values
  (10, 10, 'All Entries', 'All Entries'),
  (100, 20, 'Project', 'Project Information'),
  (101, 30, 'Report', 'Report Pages')
on conflict do nothing;
do $$ begin perform setval(pg_get_serial_sequence('categories', 'category_id'), (select greatest(max(category_id), 100) from categories)); end $$;

insert into tiles (tile_id, category_id, order_id, type_id, description_short, description_long, is_single_line) values
  (100, 100, 10, 1, 'Year', 'Year', true),
  (101, 100, 20, 1, 'Make', 'Manufacturer', true),
  (102, 100, 30, 1, 'Model', 'Model', true),
  (103, 100, 40, 1, 'Designation', 'Designation', true),
  (104, 100, 50, 1, 'Style', 'Style', true),
  (106, 100, 60, 1, 'Client', 'Client Name', false),
  (107, 100, 70, 1, 'Phone', 'Client Phone Number', false),
  (108, 100, 80, 1, 'Email', 'Client Email Address', false),
  (109, 100, 90, 1, 'Inspected By', 'Inspected By', false),
  (110, 100, 100, 1, 'Date', 'Inspection Date', true),
  (111, 100, 110, 1, 'Company', 'Company Name', true),
  (112, 100, 120, 1, 'Address', 'Project Address', true),
  (113, 100, 130, 1, 'City', 'Project City', true),
  (114, 100, 140, 1, 'State', 'Project State', true),
  (115, 100, 150, 1, 'Postal Code', 'Project Postal Code', true),
  (116, 100, 160, 1, 'Manager', 'Project Manager', true),
  (120, 100, 170, 1, 'Market Value', 'Fair Market Value', true),
  (121, 100, 180, 1, 'Replacement', 'Replacement Cost', true),
  (122, 100, 190, 1, 'Rating', 'Overall Rating', true),
  (200, 101, 10, 1, 'Cover Page', 'Cover Page', false),
  (210, 101, 20, 1, 'Report Title', 'Report Title', true),
  (211, 101, 30, 1, 'Title Footer', 'Title Footer', false),
  (220, 101, 40, 1, 'Lead-In', 'Findings Lead-In', false),
  (221, 101, 50, 1, 'Findings Note', 'Post-Findings Note', false)
on conflict do nothing;
