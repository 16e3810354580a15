/*
 * Loads a business framework file, builds permission definitions from it and saves them through a
 * permission provider created from configuration. BusinessFrameworkFile must be set before
 * GetPermissions or LoadToStorage, since the builder reads the framework's object collection. The
 * configuration source and provider are created on first use and then kept, so ConfigurationFile
 * only takes effect if set before that.
 */
using System;
using System.IO;

using Vallevan.Metadata;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Permissions;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security.AzMan;


namespace Vallevan.Security.PermissionLoader
{
  public class Loader
  {
    private BusinessFramework m_BusinessFramework;
    private string m_ConfigurationFile;
    private IPermissionProvider m_PermissionStorageProvider;
    private IConfigurationSource m_ConfigurationSource;
    private object m_PermissionStorageProviderLock = new object();

    public Loader()
    {
    }

    public Loader(string businessFrameworkFile, string configurationFile)
    {
      ConfigurationFile = configurationFile;
      BusinessFrameworkFile = businessFrameworkFile;
    }

    public string ConfigurationFile
    {
      set
      {
        m_ConfigurationFile = value;
      }
    }

    public string BusinessFrameworkFile
    {
      set
      {
        m_BusinessFramework = new BusinessFramework(value);
      }
    }

    public PermissionDefinition[] GetPermissions()
    {
      // Defaults to skipping the duplicate and block-size checks.
      return GetPermissions(true);
    }

    public PermissionDefinition[] GetPermissions(bool ignoreDuplicatePermissions)
    {
      return BusinessFrameworkPermissionLoader.GetPermissions(this.m_BusinessFramework, ignoreDuplicatePermissions);
    }

    public void LoadToStorage()
    {
      // Runs the duplicate and block-size checks only when the provider is the AzMan one; any
      // other provider gets the unchecked list.
      LoadToStorage(IsVallevanPermissionProvider);
    }

    public void LoadToStorage(bool ignoreDuplicatePermissions)
    {
      PermissionDefinition[] permissions = GetPermissions(ignoreDuplicatePermissions);
      GetPermissionStorageProvider().SavePermissions(permissions);
    }

    private bool IsVallevanPermissionProvider
    {
      get
      {
        return !(GetPermissionStorageProvider() is AzManPermissionProvider);
      }
    }

    private IConfigurationSource ConfigurationSource
    {
      get
      {
        // Falls back to the default configuration when no file was given or the path does not
        // exist; the choice is made once and kept, without locking.
        if (this.m_ConfigurationSource == null)
          if (String.IsNullOrEmpty(this.m_ConfigurationFile) || !new FileInfo(this.m_ConfigurationFile).Exists)
            this.m_ConfigurationSource = ConfigurationSourceFactory.Create();
          else
            this.m_ConfigurationSource = new FileConfigurationSource(this.m_ConfigurationFile);
        return this.m_ConfigurationSource;
      }
    }

    private IPermissionProvider GetPermissionStorageProvider()
    {
      // The outer test skips the lock once the provider exists; the inner one stops two threads
      // that both saw null from each creating a provider.
      if (this.m_PermissionStorageProvider == null)
        lock (this.m_PermissionStorageProviderLock)
          if (this.m_PermissionStorageProvider == null)
            this.m_PermissionStorageProvider = PermissionFactory.GetPermissionProvider("PermissionProvider", this.ConfigurationSource);
      return this.m_PermissionStorageProvider;
    }
  }
}
