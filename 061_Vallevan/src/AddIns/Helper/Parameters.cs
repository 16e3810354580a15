/*
 * Builds argument-list text and small array helpers from ParameterInfoString metadata. The results
 * are the call-site counterparts of the declarations made by CSharpParameters. Names are joined
 * with ", ". The enum-aware variants prefix enum parameter names with "int" to match the renamed
 * Int32 declarations. The first-element helpers serve methods whose first parameter is handled
 * separately, such as a DataSet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Vallevan.Metadata;
using Vallevan.Metadata.SerializedInfo;

namespace Vallevan.AddIns.Helper
{

  /// <summary>
  /// Utilities for assembling parameters
  /// </summary>
  public class Parameters
  {
    public Parameters()
    {
    }

    public static string GetParameterNamesArray(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      foreach (ParameterInfoString pi in parms)
      {
        if (s.Length > 0) s.Append(", ");
        // Each name is wrapped in double quotes, so names a and b become "a", "b", ready for a
        // string-array initializer.
        s.Append("\"").Append(pi.Name).Append("\"");
      }
      return s.ToString();
    }

    public static string GetParameterNames(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      foreach (ParameterInfoString pi in parms)
      {
        if (s.Length > 0) s.Append(", ");
        s.Append(pi.Name);
      }
      return s.ToString();
    }

    public static string GetParameterNamesWithNoEnums(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      foreach (ParameterInfoString pi in parms)
      {
        if (s.Length > 0) s.Append(", ");
        if (pi.IsEnum)
        {          
          // An enum parameter status is written as intstatus, which matches the "System.Int32
          // intstatus" declaration from CSharpParameters.GetParametersWithNoEnums.
          s.Append("int").Append(pi.Name);
        }
        else
        {
          s.Append(pi.Name);
        }
      }
      return s.ToString();
    }

    public static string GetAllButFirstParametersNames(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      // Starting at index 1 skips the first parameter; for arrays of length 0 or 1 the result is
      // "".
      for (int i = 1; i < parms.Length; i++)
      {
        if (s.Length > 0) s.Append(", ");
        s.Append(parms[i].Name);
      }
      return s.ToString();
    }

    public static string GetAllButFirstParametersNamesWithEnums(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      for (int i = 1; i < parms.Length; i++)
      {
        if (s.Length > 0) s.Append(", ");
        if (parms[i].IsEnum)
        {
          s.Append("int" + parms[i].Name);
        }
        else
        {
          s.Append(parms[i].Name);
        }
      }
      return s.ToString();
    }

    public static IEnumerable GetEnumParameters(ParameterInfoString[] parms)
    {
      foreach (ParameterInfoString pi in parms)
      {
        // Type.GetType returns null for a type name it cannot resolve, and IsAssignableFrom(null)
        // is false. Such a parameter therefore passes the DataSet exclusion and is yielded
        // whenever IsEnum is set.
        if (!typeof(System.Data.DataSet).IsAssignableFrom(Type.GetType(pi.ParameterType)) && pi.IsEnum)
        {
          yield return pi;
        }
      }
    }

    public static string GetFirstParameterName(ParameterInfoString[] parms)
    {
      // Reads index 0 directly, so an empty array throws IndexOutOfRangeException;
      // IsIDataAdapterMethod checks the length before calling this.
      return parms[0].Name;
    }

    public static string GetFirstParameterType(ParameterInfoString[] parms)
    {
      return parms[0].ParameterType;
    }

    public static ParameterInfoString[] RemoveFirstElement(ParameterInfoString[] source)
    {
      // For a one-element source the result is an empty array. An empty source gives a negative
      // size, which throws OverflowException.
      ParameterInfoString[] dest = new ParameterInfoString[source.Length - 1];
      Array.Copy(source, 1, dest, 0, source.Length - 1);
      return dest;
    }
  }
}
