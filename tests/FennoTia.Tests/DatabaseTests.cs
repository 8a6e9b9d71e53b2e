/*
 * Checks the data-access helpers directly against the test database, without the site. The
 * constructor runs before every test and creates a scratch table if it is missing and four
 * database functions by replacing them. Each test then builds a call to one of these functions
 * with DataBase.GetQuery, from its name and a dictionary of named parameters, and reads the result
 * through DataBase. The tests cover value types in both directions, several result sets from one
 * reader, transaction rollback and a failing function.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// DataBase and SqlServer against the database that scripts/test.sh starts.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// The environment variable overrides the connection string; otherwise a local server on
        /// port 1433 is used.
        /// </summary>
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("FENNOTIA_DATABASE")
            ?? "Data Source=127.0.0.1,1433;Initial Catalog=fennotia;User ID=fennotia;Password=fennotia";

        public DatabaseTests()
        {
            using (DbConnection oConnection = SqlServer.OpenConnection(ConnectionString))
            {
                // Every statement succeeds when it has run before, because xUnit runs this
                // constructor once per test.
                DataBase.Execute(oConnection, @"create table if not exists test_rows (name text);
create or replace function test_echo(p_int integer, p_long bigint, p_bit boolean, p_text text, p_date timestamp,
  p_offset timestamptz, p_float double precision, p_decimal numeric, p_bytes bytea, p_null text) returns setof refcursor as $$
declare a refcursor := 'a'; b refcursor := 'b';
begin
  open a for select p_int as i, p_long as l, p_bit as b, p_text as t, p_date as d, p_offset as o;
  return next a;
  open b for select p_float as f, p_decimal as m, p_bytes as y, p_null as n;
  return next b;
end $$ language plpgsql;
create or replace function test_insert(p_name text) returns void as $$ insert into test_rows values (p_name) $$ language sql;
create or replace function test_count(p_name text) returns table (n bigint) as $$ select count(*) from test_rows where name = p_name $$ language sql;
create or replace function test_fail() returns void as $$ begin raise exception 'test failure'; end $$ language plpgsql;");
            }
        }

        [Fact]
        public void ParametersOfEachTypeComeBackAsTwoResultSets()
        {
            Dictionary<string, object> oParameters = new Dictionary<string, object>();
            oParameters.Add("@int", 7);
            // 2 to the 40th, 1099511627776, is beyond int range, so it has to travel as a 64-bit
            // value.
            oParameters.Add("@long", 1L << 40);
            oParameters.Add("@bit", true);
            // 5000 non-ASCII characters check that long text comes back unchanged.
            oParameters.Add("@text", new string('é', 5000));
            oParameters.Add("@date", new DateTime(2019, 3, 4, 5, 6, 7));
            oParameters.Add("@offset", new DateTimeOffset(2019, 3, 4, 5, 6, 7, TimeSpan.Zero));
            oParameters.Add("@float", 1.5);
            oParameters.Add("@decimal", 13.75m);
            oParameters.Add("@bytes", new byte[] { 0, 1, 2, 255 });
            oParameters.Add("@null", DBNull.Value);

            using (DbConnection oConnection = SqlServer.OpenConnection(ConnectionString))
            {
                // test_echo returns two cursors, so the reader holds two result sets. Each
                // GetDataTable call takes the next one, and the names "first" and "second" only
                // label the tables.
                DbDataReader oReader = DataBase.OpenDataReader(oConnection, DataBase.GetQuery("test_echo", oParameters), oParameters);
                DataTable oFirst = DataBase.GetDataTable("first", oReader);
                DataTable oSecond = DataBase.GetDataTable("second", oReader);
                DataBase.CloseDataReader(oReader);

                DataRow oRow = oFirst.Rows[0];
                Assert.Equal(7, (int)oRow["i"]);
                Assert.Equal(1L << 40, (long)oRow["l"]);
                Assert.True((bool)oRow["b"]);
                Assert.Equal(new string('é', 5000), (string)oRow["t"]);
                Assert.Equal(new DateTime(2019, 3, 4, 5, 6, 7), (DateTime)oRow["d"]);
                Assert.Equal(new DateTimeOffset(2019, 3, 4, 5, 6, 7, TimeSpan.Zero), (DateTimeOffset)oRow["o"]);
                oRow = oSecond.Rows[0];
                Assert.Equal(1.5, (double)oRow["f"]);
                Assert.Equal(13.75m, (decimal)oRow["m"]);
                Assert.Equal(new byte[] { 0, 1, 2, 255 }, (byte[])oRow["y"]);
                // A null parameter comes back as DBNull.Value, not as null.
                Assert.Equal(DBNull.Value, oRow["n"]);
            }
        }

        [Fact]
        public void RolledBackWorkLeavesNoRow()
        {
            // A fresh GUID as the name keeps rows left by other runs out of the count.
            string sName = Guid.NewGuid().ToString();
            Dictionary<string, object> oParameters = new Dictionary<string, object> { { "@name", sName } };
            using (DbConnection oConnection = SqlServer.OpenConnection(ConnectionString))
            {
                DbTransaction oTransaction = oConnection.BeginTransaction();
                DataBase.Execute(oTransaction, DataBase.GetQuery("test_insert", oParameters), oParameters);
                // Inside the transaction the insert is visible; count(*) is 64-bit, hence 1L.
                Assert.Equal(1L, DataBase.GetDataTable(oTransaction, DataBase.GetQuery("test_count", oParameters), oParameters).Rows[0]["n"]);
                oTransaction.Rollback();
                // After the rollback, the same count on the bare connection finds nothing.
                Assert.Equal(0L, DataBase.GetDataTable(oConnection, DataBase.GetQuery("test_count", oParameters), oParameters).Rows[0]["n"]);
            }
        }

        [Fact]
        public void FailingProcedureThrows()
        {
            using (DbConnection oConnection = SqlServer.OpenConnection(ConnectionString))
            {
                // An exception raised inside the function reaches the caller as a SqlException
                // carrying the raised message.
                SqlException oError = Assert.Throws<SqlException>(() => DataBase.Execute(oConnection, DataBase.GetQuery("test_fail")));
                Assert.Contains("test failure", oError.Message);
            }
        }
    }
}
