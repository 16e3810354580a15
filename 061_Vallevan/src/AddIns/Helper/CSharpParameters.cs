/*
 * Builds C# parameter-declaration text from a ParameterInfoString array, as comma-separated "Type
 * name" pairs, for use in generated code. The variants differ in two ways: some skip the element
 * at index 0, and some declare enum-typed parameters as System.Int32 under an "int"-prefixed name.
 * The Parameters class builds the matching argument lists with the same renaming. The enum
 * enumerator yields the parameters that the Int32 variants would rewrite.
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
  public class CSharpParameters
  {

    public static string GetParameters(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      foreach (ParameterInfoString pi in parms)
      {
        // The separator is added only once text exists, so a single parameter gives "Type name"
        // and an empty array gives "".
        if (s.Length > 0) s.Append(", ");
        s.Append(pi.ParameterType).Append(" ").Append(pi.Name);
      }
      return s.ToString();
    }

    public static string GetParametersWithNoEnums(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      foreach (ParameterInfoString pi in parms)
      {
        if (s.Length > 0) s.Append(", ");
        if (pi.IsEnum)
        {
          // An enum parameter named status becomes "System.Int32 intstatus";
          // Parameters.GetParameterNamesWithNoEnums emits the same "int"+name form.
          s.Append("System.Int32").Append(" int").Append(pi.Name);
        }
        else
        {
          s.Append(pi.ParameterType).Append(" ").Append(pi.Name);
        }
      }
      return s.ToString();
    }

    public static string GetAllButFirstParameters(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      // Starting at 1 drops the first parameter; arrays of length 0 or 1 yield "".
      for (int i = 1; i < parms.Length; i++)
      {
        if (s.Length > 0) s.Append(", ");
        s.Append(parms[i].ParameterType).Append(" ").Append(parms[i].Name);
      }
      return s.ToString();
    }

    public static string GetAllButFirstParametersWithEnums(ParameterInfoString[] parms)
    {
      StringBuilder s = new StringBuilder();
      for (int i = 1; i < parms.Length; i++)
      {
        if (s.Length > 0) s.Append(", ");
        if (parms[i].IsEnum)
        {
          s.Append("System.Int32").Append(" int").Append(parms[i].Name);
        }
        else
        {
          s.Append(parms[i].ParameterType).Append(" ").Append(parms[i].Name);
        }
      }
      return s.ToString();
    }

    public static IEnumerable GetEnumParameters(ParameterInfoString[] parms)
    {
      // Index 0 is never examined, so an enum in the first position is not yielded.
      for (int i = 1; i < parms.Length; i++)
      {
        if (parms[i].IsEnum)
        {
          yield return parms[i];
        }
      }
    }
  }
}
