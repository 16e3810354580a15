/*
 * Classifies generated-method metadata by name and parameter shape. These tests tell data-adapter
 * style methods, whose first parameter is a DataSet, apart from others. They also map Fill method
 * names onto a few fixed kinds for data-provider and business-component templates. Name matching
 * is by exact value or by prefix, so the order of the checks decides which kind a name gets.
 */
using System;
using System.Data;
using Vallevan.Metadata;
using Vallevan.Metadata.SerializedInfo;

namespace Vallevan.AddIns.Helper
{
  /// <summary>
  /// Utilities for analyzing methods
  /// </summary>
  public class Methods
  {
    public Methods()
    {
    }


    public static bool IsIDataAdapterMethod(MethodInfoString m)
    {
			// The length test comes first so that GetFirstParameterType, which reads index 0, is
			// never called on an empty array. Paged methods starting with "FillPage" are excluded.
			return m.ParameterInfo.Length > 0 && Parameters.GetFirstParameterType(m.ParameterInfo) == "System.Data.DataSet" && !m.Name.StartsWith("FillPage");
    }

    public static bool IsGetRecordCount(string methodName)
    {
      return methodName.StartsWith("GetRecord");
    }

    public static bool IsUpdate(string methodName)
    {
      return methodName == "Update";
    }

    public static bool IsDataSetFill(string methodName, ParameterInfoString[] parameters)
    {
      // Both conditions are required; for example, Fill(DataSet ds) qualifies but Fill(int id)
      // does not.
      return parameters.Length > 0 && parameters[0].ParameterType == "System.Data.DataSet" && methodName.StartsWith("Fill");
    }


    public static string GetFillMethodDP(string methodName, ParameterInfoString[] parameters)
    {
      if (methodName == "Fill")
      {
        return "Fill";
      }
      // "FillPageByX" does not start with "FillBy", so it is not caught here and reaches the
      // FillPageBy check below.
      if (methodName.StartsWith("FillBy"))
      {
        return "FillBy";
      }
      if (methodName == "FillPage")
      {
        return "FillPage";
      }
      if (methodName.StartsWith("FillPageBy"))
      {
        return "FillPageBy";
      }
      // Any other name, such as "Load", yields "Unrecognized".
      return "Unrecognized";
    }

    public static string GetFillMethodBC(string methodName, ParameterInfoString[] parameters)
    {
      if (methodName == "Fill")
      {
        // Fill with a parameter count other than one, such as Fill(DataSet ds, int id) or Fill(),
        // is classified as "FillByPrimaryKey". Fill(DataSet ds) alone stays "Fill".
        if (parameters.Length != 1)
          return "FillByPrimaryKey";

        return "Fill";
      }
      if (methodName.StartsWith("FillBy"))
      {
        return "FillBy";
      }
      if (methodName == "FillPage")
      {
        return "FillPage";
      }
      if (methodName.StartsWith("FillPageBy"))
      {
        return "FillPageBy";
      }
      return "Unrecognized";
    }
  }
}
