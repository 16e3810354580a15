/*
 * Turns a business framework's objects into a flat array of permission definitions with numeric
 * IDs. GetPermissions starts with a fixed Manage Security entry. It then walks each object,
 * computing a 20-ID block from its Vallevan.PermissionBaseId and adding the object's operation
 * permissions. It passes the running ID to LoadAttributes, which adds a view and a modify
 * permission for each authorized attribute. When duplicates are not ignored, it also rejects two
 * objects with the same base ID and any block that runs past 20 IDs.
 */
using System;
using Vallevan.Metadata;
using Vallevan.EnterpriseLibrary.Security;
using System.Collections;

namespace Vallevan.EnterpriseLibrary.Security
{
  public class BusinessFrameworkPermissionLoader
  {
    /// <summary>
    /// Loads the framework from the file and delegates to the overload below.
    /// </summary>
    public static PermissionDefinition[] GetPermissions(string businessFrameworkFileName, bool ignoreDuplicatedPermissions)
    {
      return GetPermissions(new BusinessFramework(businessFrameworkFileName), ignoreDuplicatedPermissions);
    }

    public static PermissionDefinition[] GetPermissions(BusinessFramework businessFramework, bool ignoreDuplicatedPermissions)
    {
      // Keyed by block start and read only by the duplicate check, so its entries never reach the
      // returned array.
      Hashtable allPermissions = new Hashtable();
      ArrayList permissionList = new ArrayList();
      // Attribute names that already have permissions, shared by every object, so an attribute
      // name seen on an earlier object adds nothing for later ones.
      Hashtable attributeList = new Hashtable();

      //Add the root permission to manage security
      permissionList.Add(new PermissionDefinition("Manage Security", 1, "Manage Security", "", PermissionHelper.MANAGE_PERMISSIONS, PermissionType.ClassAndItemSecurity));

      foreach (FrameworkObject frameworkObject in businessFramework.ObjectCollection)
      {
        //Each object has a 20 permissions slot
        int operationBase = 0;
        if (frameworkObject.CustomProperties["Vallevan.PermissionBaseId"] == null)
          throw new ArgumentException("Vallevan.PermissionBaseId not set");

        // Example: a base ID of 3 gives the block 60 to 79; a non-numeric value makes
        // Convert.ToInt32 throw.
        operationBase = Convert.ToInt32(frameworkObject.CustomProperties["Vallevan.PermissionBaseId"].ToString()) * 20;
        int blockStart = operationBase;

        if (!ignoreDuplicatedPermissions)
        {
          //Verify that no duplicated permissions exist
          if (allPermissions.ContainsKey(operationBase))
          {
            PermissionDefinition duplicated = (PermissionDefinition)allPermissions[operationBase];
            throw new ArgumentException(string.Format("Permission for {0} with ID {1} is duplicated in {2}.", frameworkObject.ObjectName, operationBase, duplicated.VallevanObjectName));
          }
          else
            allPermissions.Add(operationBase, new PermissionDefinition(frameworkObject.ObjectName, operationBase, frameworkObject.ObjectDescription, frameworkObject.ObjectName, PermissionHelper.OBJECT_SECURITY, PermissionType.ClassSecurity));
        }

        // Business components use four numbers, base to base+3; any other object type uses only base.
        // Attribute rights follow right after.
        if (frameworkObject.ObjectType == ObjectType.BusinessComponent)
        {
          // With block 60, Insert gets 60, Update 61, Delete 62 and Select 63, and attribute IDs
          // continue from 64.
          permissionList.Add(new PermissionDefinition(frameworkObject.ObjectName + ".Insert", operationBase++, "Insert " + frameworkObject.ObjectDescription, frameworkObject.ObjectName, PermissionHelper.DATA_INSERTION, PermissionType.ClassSecurity));
          permissionList.Add(new PermissionDefinition(frameworkObject.ObjectName + ".Update", operationBase++, "Update " + frameworkObject.ObjectDescription, frameworkObject.ObjectName, PermissionHelper.DATA_MODIFICATION, PermissionType.ClassSecurity));
          permissionList.Add(new PermissionDefinition(frameworkObject.ObjectName + ".Delete", operationBase++, "Delete " + frameworkObject.ObjectDescription, frameworkObject.ObjectName, PermissionHelper.DATA_DELETION, PermissionType.ClassSecurity));
          permissionList.Add(new PermissionDefinition(frameworkObject.ObjectName + ".Select", operationBase++, "Select " + frameworkObject.ObjectDescription, frameworkObject.ObjectName, PermissionHelper.DATA_RETRIEVAL, PermissionType.ClassSecurity));
        }
        else
          permissionList.Add(new PermissionDefinition(frameworkObject.ObjectName + ".Select", operationBase++, "Select " + frameworkObject.ObjectDescription, frameworkObject.ObjectName, PermissionHelper.ASSOCIATION_DATA_RETRIEVAL, PermissionType.ItemSecurity));

        // The block size is checked with the duplicates. An object with eight or more authorized attributes (four
        // operations plus two numbers each) would run past 20 into the next object's block.
        LoadAttributes(permissionList, attributeList, frameworkObject.ObjectName, frameworkObject.RootLevel, ref operationBase);
        // operationBase now points one past the last ID used: a business component with eight
        // attributes uses 4 + 16 = 20 IDs and passes, while nine use 22 and throw.
        if (!ignoreDuplicatedPermissions && operationBase > blockStart + 20)
          throw new ArgumentException(string.Format("Permissions for {0} exceed the 20 permissions slot starting at ID {1}.", frameworkObject.ObjectName, blockStart));
      }
      // The output holds the Manage Security entry first, then each object's permissions in
      // collection order.
      PermissionDefinition[] permissionsArray = new PermissionDefinition[permissionList.Count];
      permissionList.CopyTo(permissionsArray);
      return permissionsArray;
    }

    /// <summary>
    /// Walks the level tree depth first, taking a level's own attributes before its child levels,
    /// and moves operationBase on by two per new attribute through the ref parameter.
    /// </summary>
    private static void LoadAttributes(ArrayList permissionList, Hashtable attributeList, string objectName, Level level, ref int operationBase)
    {
      foreach (AttributeItem att in level.AttributeItems)
      {
        // Only the exact lowercase string "true" enables authorization; a missing property
        // compares unequal and is skipped.
        if ((string)att.CustomProperties["Vallevan.EnableAuthorization"] == "true")
          if (!attributeList.Contains(att.Name))
          {
            attributeList.Add(att.Name, att.Name);
            permissionList.Add(new PermissionDefinition(att.Name + "$Visible", operationBase++, "Can view the " + att.Name + " value", att.Name, PermissionHelper.CAN_SEE_VALUES, PermissionType.AttributeSecurity));
            permissionList.Add(new PermissionDefinition(att.Name + "$Enabled", operationBase++, "Can modify the " + att.Name + " value", att.Name, PermissionHelper.CAN_WRITE_VALUES, PermissionType.AttributeSecurity));
          }
      }
      foreach (Level child in level.LevelItems)
        LoadAttributes(permissionList, attributeList, objectName, child, ref operationBase);
    }
  }
}
