/*
 * Exercises the Cache behind the adapters through a cache manager with null backing storage, using
 * a Role DataSet marked HardlyEver. Each test adds a fill result under a method name, fill kind,
 * parameter names and values. It then asks Retrieve to refill a fresh empty dataset from
 * NewRoleDataSet. The tests show keyed, filtered and paged requests cut from a cached fill, Update
 * dropping or merging the cached Role results, and nothing cached when the dataset says its data
 * change PrettyOften.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.Caching;
using Xunit;

namespace EnterpriseLibrary.Tests
{
	static class CacheSetup
	{
		/// <summary>
		/// The cache the adapters reach through EnterpriseLibrary.Instance.GetCache(), over the
		/// cache manager named in a file written here.
		/// </summary>
		public static Cache NewCache()
		{
			// The file is deleted on leaving the block, so GetCache must take what it needs from
			// it before returning.
			using (ConfigFile config = new ConfigFile(
				"<section name=\"cachingConfiguration\" type=\"Microsoft.Practices.EnterpriseLibrary.Caching.Configuration.CacheManagerSettings, Microsoft.Practices.EnterpriseLibrary.Caching\"/>",
				"<cachingConfiguration defaultCacheManager=\"VallevanSecurityCacheManager\"><cacheManagers>" +
				"<add name=\"VallevanSecurityCacheManager\" expirationPollFrequencyInSeconds=\"60\" backingStoreName=\"Null Storage\"/>" +
				"</cacheManagers></cachingConfiguration>"))
			{
				Vallevan.EnterpriseLibrary.EnterpriseLibrary library = new Vallevan.EnterpriseLibrary.EnterpriseLibrary();
				// Set before GetCache so the cache manager comes from this file.
				library.ConfigurationContext = new FileConfigurationSource(config.Path);
				return library.GetCache();
			}
		}

		/// <summary>
		/// A dataset shaped like the security DataSets: a Role table keyed by RoleId.
		/// </summary>
		public static DataSet NewRoleDataSet(params object[][] rows)
		{
			DataSet dataSet = new DataSet("RoleDataSet");
			dataSet.ExtendedProperties["ObjectName"] = "Role";
			dataSet.ExtendedProperties["DataChangeFrequency"] = "HardlyEver";
			DataTable table = dataSet.Tables.Add("Role");
			table.Columns.Add("RoleId", typeof(int));
			table.Columns.Add("RoleName", typeof(string));
			// The primary key lets Rows.Find look up roles by id, as the merge test does.
			table.PrimaryKey = new DataColumn[] { table.Columns["RoleId"] };
			foreach (object[] row in rows)
			{
				table.Rows.Add(row);
			}
			// Leaves the given rows Unchanged, so the merged save with no edits really carries no
			// changes.
			dataSet.AcceptChanges();
			return dataSet;
		}
	}

	public class CacheTests
	{
		[Fact]
		public void FullFillAnswersByKeyFillAndUpdateInvalidatesIt()
		{
			Cache cache = CacheSetup.NewCache();
			DataSet full = CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" }, new object[] { 2, "Guest" });
			cache.Add(full, "Fill", FillMethod.Full, new string[0], new object[0], 10);

			DataSet all = CacheSetup.NewRoleDataSet();
			// A full fill with no parameters gets back both cached rows.
			Assert.True(cache.Retrieve(all, "Fill", FillMethod.Full, new string[0], new object[0]));
			Assert.Equal(2, all.Tables["Role"].Rows.Count);

			// 039's RoleDataAdapter.FillByRoleId asks with its own name for a primary key fill.
			DataSet one = CacheSetup.NewRoleDataSet();
			Assert.True(cache.Retrieve(one, "FillByRoleId", FillMethod.Unique, new string[] { "RoleId" }, new object[] { 2 }));
			Assert.Single(one.Tables["Role"].Rows);
			Assert.Equal("Guest", one.Tables["Role"].Rows[0]["RoleName"]);

			// Saving without the VallevanUpdateCache property drops every cached Role result.
			DataSet saved = CacheSetup.NewRoleDataSet();
			saved.Tables["Role"].Rows.Add(3, "Editor");
			cache.Update(saved, 10);
			Assert.False(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Full, new string[0], new object[0]));
			Assert.False(cache.Retrieve(CacheSetup.NewRoleDataSet(), "FillByRoleId", FillMethod.Unique, new string[] { "RoleId" }, new object[] { 2 }));

			// The next full fill is cached again, and Flush empties the cache.
			cache.Add(full, "Fill", FillMethod.Full, new string[0], new object[0], 10);
			Assert.True(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Full, new string[0], new object[0]));
			cache.Flush();
			Assert.False(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Full, new string[0], new object[0]));
		}

		[Fact]
		public void FilteredAndPagedFillsAreCutFromTheFullFill()
		{
			Cache cache = CacheSetup.NewCache();
			// Three rows, two named Guest, are cached as a Fill-kind fill. Like Full in the first
			// test, it is the source the narrower requests are cut from.
			cache.Add(CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" }, new object[] { 2, "Guest" }, new object[] { 3, "Guest" }),
				"Fill", FillMethod.Fill, new string[0], new object[0], 10);

			DataSet byName = CacheSetup.NewRoleDataSet();
			// NonUnique by RoleName Guest keeps rows 2 and 3.
			Assert.True(cache.Retrieve(byName, "FillByRoleName", FillMethod.NonUnique, new string[] { "RoleName" }, new object[] { "Guest" }));
			Assert.Equal(2, byName.Tables["Role"].Rows.Count);

			DataSet page = CacheSetup.NewRoleDataSet();
			// The first number is the start row and the second is the count. Over the two Guest
			// rows, ids 2 and 3, start 1 skips id 2, and count 5 leaves just id 3.
			Assert.True(cache.Retrieve(page, "FillPageByRoleName", FillMethod.NonUniquePage, new string[] { "RoleName" }, new object[] { "Guest" }, 1, 5));
			Assert.Single(page.Tables["Role"].Rows);
			Assert.Equal(3, page.Tables["Role"].Rows[0]["RoleId"]);

			// "Page" is what several adapters pass for a plain page as well as for a page by key.
			DataSet plainPage = CacheSetup.NewRoleDataSet();
			// Start 0 and count 2 over the three cached rows give the first two.
			Assert.True(cache.Retrieve(plainPage, "FillPage", FillMethod.Page, new string[0], new object[0], 0, 2));
			Assert.Equal(2, plainPage.Tables["Role"].Rows.Count);
		}

		[Fact]
		public void MergedUpdateChangesTheCachedFullFill()
		{
			Cache cache = CacheSetup.NewCache();
			DataSet full = CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" });
			cache.Add(full, "Fill", FillMethod.Fill, new string[0], new object[0], 10);

			DataSet saved = CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" });
			// With VallevanUpdateCache set, Update merges into the cached fill. Row 1 is renamed
			// and row 2 is added, so the cache then holds two rows.
			saved.ExtendedProperties["VallevanUpdateCache"] = "true";
			saved.Tables["Role"].Rows[0]["RoleName"] = "Administrator";
			saved.Tables["Role"].Rows.Add(2, "Guest");
			cache.Update(saved, 10);

			DataSet all = CacheSetup.NewRoleDataSet();
			Assert.True(cache.Retrieve(all, "Fill", FillMethod.Fill, new string[0], new object[0]));
			Assert.Equal(2, all.Tables["Role"].Rows.Count);
			Assert.Equal("Administrator", all.Tables["Role"].Rows.Find(1)["RoleName"]);

			// A later save that does not merge still drops the merged entry.
			cache.Update(CacheSetup.NewRoleDataSet(new object[] { 3, "Editor" }), 10);
			Assert.False(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Fill, new string[0], new object[0]));
		}

		[Fact]
		public void RoleListsThatPrintAlikeAreCachedApart()
		{
			Cache cache = CacheSetup.NewCache();
			string[] names = new string[] { "ApplicationId", "RoleName" };
			// Values may hold arrays. Here the key is App plus the one-element list Sales-EU.
			cache.Add(CacheSetup.NewRoleDataSet(new object[] { 1, "Sales-EU" }), "Fill", FillMethod.Cache1CacheKey, names,
				new object[] { "App", new string[] { "Sales-EU" } }, 10);

			// 040's GetRolePermissionByRolesDataAdapter asks with the user's role names.
			Assert.False(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Cache1CacheKey, names,
				new object[] { "App", new string[] { "Sales", "EU" } }));
			Assert.False(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Cache1CacheKey, names,
				new object[] { null, new string[] { "Sales-EU" } }));
			Assert.True(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Cache1CacheKey, names,
				new object[] { "App", new string[] { "Sales-EU" } }));
		}

		[Fact]
		public void MergedSaveWithoutChangesKeepsTheCachedFill()
		{
			Cache cache = CacheSetup.NewCache();
			cache.Add(CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" }), "Fill", FillMethod.Fill, new string[0], new object[0], 10);

			DataSet saved = CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" });
			saved.ExtendedProperties["VallevanUpdateCache"] = "true";
			// The dataset is marked for merging but has no changed rows, so the cached Fill stays.
			cache.Update(saved, 10);

			Assert.True(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Fill, new string[0], new object[0]));
		}

		[Fact]
		public void PageBeyondTheLastRowIsEmpty()
		{
			Cache cache = CacheSetup.NewCache();
			cache.Add(CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" }, new object[] { 2, "Guest" }), "Fill", FillMethod.Fill, new string[0], new object[0], 10);

			DataSet page = CacheSetup.NewRoleDataSet();
			// Start 4 lies past the two cached rows, so the request still counts as answered but
			// yields no rows.
			Assert.True(cache.Retrieve(page, "FillPage", FillMethod.FillPage, new string[0], new object[0], 4, 2));
			Assert.Empty(page.Tables["Role"].Rows);
		}

		[Fact]
		public void PrettyOftenDataIsNeverCached()
		{
			Cache cache = CacheSetup.NewCache();
			DataSet full = CacheSetup.NewRoleDataSet(new object[] { 1, "Admin" });
			full.ExtendedProperties["DataChangeFrequency"] = "PrettyOften";
			// With PrettyOften, Add keeps nothing, so the next Retrieve misses.
			cache.Add(full, "Fill", FillMethod.Fill, new string[0], new object[0], 10);
			Assert.False(cache.Retrieve(CacheSetup.NewRoleDataSet(), "Fill", FillMethod.Fill, new string[0], new object[0]));
		}
	}
}
