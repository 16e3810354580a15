/*
 * Implements the ASP.NET role provider contract using generated typed datasets and adapters from
 * the static DataAdapterFactory. Initialize passes the provider configuration to a
 * BusinessFrameworkAdapter. DeleteRole needs that adapter, so Initialize must run first. Query
 * methods fill a dataset and copy one column into a string array sized to the row count. Changing
 * methods add or delete dataset rows and push them with an adapter's Update. Only DeleteRole
 * groups its two updates in a transaction.
 */
using System;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using System.Collections.Specialized;
using  System.Web.Security;
using System.Configuration.Provider;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders
{
  public class VallevanDatabaseRoleProvider : RoleProvider
  {
    public override void Initialize(string name, NameValueCollection config)
    {
      base.Initialize(name, config);
      m_DataAdapterFactoryType = config["dataAdapterFactoryType"];
      // The value under connectionStringName is passed on unchanged as the second argument.
      string connectionString = config["connectionStringName"];
      m_EnterpriseLibraryConfigurationFile = config["enterpriseLibraryConfigurationFile"];
      m_Adapter = new BusinessFrameworkAdapter();
      m_Adapter.Initialize(m_DataAdapterFactoryType, connectionString, m_EnterpriseLibraryConfigurationFile);
    }
    #region RoleProvider Members

    /// <summary>
    /// Builds every pairing of the roles and users found. For example, 2 roles and 3 users give 6
    /// rows. Names that match nothing in the database are dropped without error.
    /// </summary>
    public override void AddUsersToRoles(string[] usernames, string[] roleNames)
    {
      // Null or empty entries are rejected before any database work. A null array itself fails in
      // the foreach.
      CheckArrayValues(usernames);
      CheckArrayValues(roleNames);
      GetRolesByNamesDataSet getRolesDS = new GetRolesByNamesDataSet();
      DataAdapterFactory.GetGetRolesByNamesDataAdapter().Fill(getRolesDS, roleNames);
      GetUsersByNamesDataSet getUsersDS = new GetUsersByNamesDataSet();
      DataAdapterFactory.GetGetUsersByNamesDataAdapter().Fill(getUsersDS, usernames);

      RoleUsersDataSet roleUsers = new RoleUsersDataSet();
      foreach(GetRolesByNamesDataSet.RoleRow role in getRolesDS.Role)
        foreach(GetUsersByNamesDataSet.UserRow user in getUsersDS.User)
            roleUsers.RoleUser.AddRoleUserRow(role.RoleId, user.UserId);

      // Only Vallevan.Exception is turned into a ProviderException, and only its message is kept.
      // Any other exception passes through unchanged.
      try
      {
        DataAdapterFactory.GetRoleUsersDataAdapter().Update(roleUsers);
      }
      catch (Vallevan.Exception ex)
      {
        throw new ProviderException(ex.Message);
      }
    }

    /// <summary>
    /// Also used for user names despite the parameter name.
    /// </summary>
    private static void CheckArrayValues(string[] roleNames)
    {
      foreach(string roleName in roleNames)
      {
        if (roleName == null)
          throw new ArgumentNullException();
        else if (roleName.Equals(string.Empty))
          throw new System.ArgumentException();
      }
    }

    /// <summary>
    /// Only stored and returned; no query here filters by it.
    /// </summary>
    public override string ApplicationName
    {
      get
      {
        return m_ApplicationName;
      }

      set
      {
        m_ApplicationName = value;
      }
    }

    public override void CreateRole(string roleName)
    {
      if (String.IsNullOrEmpty(roleName))
      {
        throw new ArgumentException();
      }

      RoleDataSet ds = new RoleDataSet();
      // roleName supplies both of the first two column values.
      ds.Role.AddRoleRow(roleName, roleName, false);

      DataAdapterFactory.GetRoleDataAdapter().Update(ds);
    }

    /// <summary>
    /// Returns false when no role has that name. Only the first matching row is deleted. With
    /// throwOnPopulatedRole, it throws before changing anything when the role has members;
    /// otherwise those memberships are deleted too.
    /// </summary>
    public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
    {
      RoleDataSet ds = new RoleDataSet();
      IRoleDataAdapter da = DataAdapterFactory.GetRoleDataAdapter();

      da.FillByRoleName(ds, roleName);
      if (ds.Role.Rows.Count > 0)
      {
        RoleUsersDataSet ruDS = new RoleUsersDataSet();
        IRoleUsersDataAdapter ruDA = DataAdapterFactory.GetRoleUsersDataAdapter();
        ruDA.FillByRoleId(ruDS, ds.Role[0].RoleId);

        if (throwOnPopulatedRole && ruDS.RoleUser.Count > 0)
        {
          throw new Vallevan.Exception("There are users in that role");
        }
        ds.Role[0].Delete();
        foreach(RoleUsersDataSet.RoleUserRow ru in ruDS.RoleUser)
        {
          ru.Delete();
        }

        // Membership rows are saved before the role row, both inside one transaction. If either
        // Update throws, Commit is never reached.
        using (Vallevan.Data.IVallevanTransaction transaction = m_Adapter.GetConnectedDataAdapterFactory().GetVallevanTransaction())
        {
          ruDA.Update(ruDS);
          da.Update(ds);
          transaction.Commit();
        }
        return true;
      }
      else
        return false;
    }

    public override string[] FindUsersInRole(string roleName, string usernameToMatch)
    {
      GetUsersInRoleDataSet ds = new GetUsersInRoleDataSet();
      DataAdapterFactory.GetGetUsersInRoleDataAdapter().Fill(ds, roleName, usernameToMatch);
      string[] usernames = new string[ds.RoleUser.Count];
      int n = 0;
      foreach(GetUsersInRoleDataSet.RoleUserRow ru in ds.RoleUser)
      {
        usernames[n++] = ru.UserName;
      }
      return usernames;
    }

    public override string[] GetAllRoles()
    {
      RoleDataSet ds = new RoleDataSet();
      DataAdapterFactory.GetRoleDataAdapter().Fill(ds);
      string[] roles = new string[ds.Role.Count];
      int n = 0;
      foreach(RoleDataSet.RoleRow role in ds.Role)
      {
        roles[n++] = role.RoleName;
      }
      return roles;
    }

    public override string[] GetRolesForUser(string username)
    {
      GetRolesDataSet ds = new GetRolesDataSet();
      DataAdapterFactory.GetGetRolesDataAdapter().Fill(ds, username);
      string[] roles = new string[ds.RoleUser.Count];
      int n = 0;
      foreach(GetRolesDataSet.RoleUserRow ru in ds.RoleUser)
      {
        roles[n++] = ru.RoleName;
      }
      return roles;
    }

    public override string[] GetUsersInRole(string roleName)
    {
      return FindUsersInRole(roleName, "");
    }

    public override bool IsUserInRole(string username, string roleName)
    {
      IsUserInRoleDataSet ds = new IsUserInRoleDataSet();
      // Role comes before user here, the reverse of the method's parameter order.
      DataAdapterFactory.GetIsUserInRoleDataAdapter().Fill(ds, roleName, username);
      return ds.RoleUser.Rows.Count > 0;
    }

    /// <summary>
    /// Loads all role memberships of the named users, then deletes those whose RoleName is in
    /// roleNames. Unheld roles are ignored. Unlike AddUsersToRoles, the arguments are not checked,
    /// and a different adapter saves than the one that filled.
    /// </summary>
    public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
    {
      UserRolesDataSet ds = new UserRolesDataSet();
      IGetUserRolesByUserNamesDataAdapter da = DataAdapterFactory.GetGetUserRolesByUserNamesDataAdapter();

      da.Fill(ds, usernames);

      DataView dv = new DataView(ds.RoleUser);
      // FindRows searches on the sort key, so the sort must be set first.
      dv.Sort = "RoleName ASC";
      foreach(string roleName in roleNames)
      {
        // FindRows returns an array, so deleting rows inside the loop does not disturb the
        // iteration.
        foreach(DataRowView drv in dv.FindRows(roleName))
        {
          drv.Row.Delete();
        }
      }
      DataAdapterFactory.GetUserRolesDataAdapter().Update(ds);
    }

    public override bool RoleExists(string roleName)
    {
      RoleDataSet ds = new RoleDataSet();
      DataAdapterFactory.GetRoleDataAdapter().FillByRoleName(ds, roleName);
      return ds.Role.Rows.Count > 0;
    }

    #endregion

    private string m_ApplicationName;
    private string m_DataAdapterFactoryType;
    private BusinessFrameworkAdapter m_Adapter;
    private string m_EnterpriseLibraryConfigurationFile;
  }
}
