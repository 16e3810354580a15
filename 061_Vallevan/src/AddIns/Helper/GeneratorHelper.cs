/*
 * Maps metadata attributes to the .NET type names and UI control class names that generated code
 * uses. Data types are mapped by a switch on VallevanType. Control choice checks the attribute's
 * flags in a fixed priority order, and that order decides the result when several flags hold at
 * once. The overloads that take a FrameworkObject ask PromptHelper whether the attribute is a
 * foreign-key prompt and whether the related table has low cardinality, then derive a drop-down or
 * combo box name from the relation. The prefix methods follow the same decision order as their
 * type counterparts so that control names line up with control types.
 */
using System;
using Vallevan.Metadata;
using Vallevan.WinHelper;

namespace Vallevan.AddIns.Helper
{
  /// <summary>
  /// GeneratorHelper class.
  /// </summary>
  public class GeneratorHelper
  {
    public static string GetDataType(VallevanType dataType)
    {
      // Any VallevanType not listed here, including text types, falls to the default and becomes
      // System.String.
      switch (dataType)
      {
        case VallevanType.Int16:
          return "System.Int16";
        // Money maps to System.Double while Currency maps to System.Decimal, so the two monetary
        // kinds produce different property types.
        case VallevanType.Money:
          return "System.Double";
        case VallevanType.DateTime:
          return "System.DateTime";
        case VallevanType.Date:
          return "System.DateTime";
        case VallevanType.Int01:
          return "System.Int32";
        case VallevanType.Currency:
          return "System.Decimal";
        case VallevanType.Int64:
          return "System.Int64";
        case VallevanType.Boolean:
          return "System.Boolean";
        case VallevanType.Guid:
          return "System.Guid";
        case VallevanType.Image:
          return "System.Byte[]";
        default:
          return "System.String";
      }
    }

    public static string GetDataTypeParameter(AttributeItem att)
    {
      // An enumeration attribute returns its declared enum type name before DataType is looked at,
      // so its underlying storage type is ignored.
      if (att.IsEnumeration)
      {
        return att.EnumerationType;
      }

      switch (att.DataType)
      {
        case VallevanType.Int16:
          return "System.Int16";
        case VallevanType.Money:
          return "System.Double";
        case VallevanType.DateTime:
          return "System.DateTime";
        case VallevanType.Date:
          return "System.DateTime";
        case VallevanType.Int01:
          return "System.Int32";
        case VallevanType.Currency:
          return "System.Decimal";
        case VallevanType.Int64:
          return "System.Int64";
        case VallevanType.Boolean:
          return "System.Boolean";
        case VallevanType.Guid:
          return "System.Guid";
        case VallevanType.Image:
          return "System.Byte[]";
        default:
          return "System.String";
      }
    }

    public static string GetDataTypeParameterVB(AttributeItem att)
    {
      // The Image check runs before the call, so an Image attribute gets VB array syntax,
      // "System.Byte()", instead of the C# "System.Byte[]" that GetDataTypeParameter would give.
      // All other attributes get the C# result.
      if (att.DataType == VallevanType.Image)
        return "System.Byte()";
      return GetDataTypeParameter(att);
    }

    public static string GetControlWebType(AttributeItem att)
    {
      string controlType;

      // Read-only wins over every other flag; for example, a read-only Boolean still gets a Label
      // rather than a CheckBox.
      if (att.IsReadOnly || att.DataType == VallevanType.Image)
      {
        controlType = "System.Web.UI.WebControls.Label";
      }
      else if (att.DataType == VallevanType.Boolean)
      {
        controlType = "System.Web.UI.WebControls.CheckBox";
      }
      else if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
      {
        controlType = "Vallevan.Web.DateBox";
      }
      else
      {
        controlType = "Vallevan.Web.VallevanTextBox";
      }

      return controlType;
    }

    public static string GetControlWebType(AttributeItem att, FrameworkObject framework)
    {
      string controlType = "";

      // Image and read-only attributes are display-only by default. The inner test turns a
      // writable password Image back into a text box.
      if (att.IsReadOnly || att.DataType == VallevanType.Image)
      {
        controlType = "System.Web.UI.WebControls.Label";
        if (att.DataType == VallevanType.Image && att.IsPassword && !att.IsReadOnly)
        {
          controlType = "Vallevan.Web.VallevanTextBox";
        }
      }
      else if (att.DataType == VallevanType.Boolean)
      {
        controlType = "System.Web.UI.WebControls.CheckBox";
      }
      else if (att.IsEnumeration)
      {
        // The drop-down class name is the enum type name with "DropDownList" appended, so the
        // generated code must define a control with that name.
        controlType = att.EnumerationType + "DropDownList";
      }
      else
      {
        // The prompt relation is looked up before the low-cardinality test because it supplies the
        // name of the drop-down class.
        ManyToOne relOneToMany = PromptHelper.FindIfIsPrompt(att, framework);

        // IsLowCardinalityPrompt builds a FrameworkObject for the relation's DataSet and checks
        // its LowCardinality flag.
        if (PromptHelper.IsLowCardinalityPrompt(att, framework))
        {
          // If no relation is found here, controlType stays "", and the caller receives an empty
          // string.
          if (relOneToMany != null)
          {
            // The three sources for the drop-down name are tried in order: the lookup's data
            // provider, the component's foreign-key data provider, then the business component
            // itself.
            if (att.IsLowCardinalityForeignKeyWithDataProvider)
              controlType = relOneToMany.RelatedLookupInfo.DataProvider + "DropDownList";
            else if (att.HasDataProviderForForeignKeys)
              controlType = relOneToMany.BusinessComponentObject.DataProviderForForeignKeysName + "DropDownList";
            else
              controlType = relOneToMany.BusinessComponent + "DropDownList";
          }
        }
        else
        {
          // A date column that acts as a prompt for a relation gets a plain text box rather than a
          // DateBox.
          if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
          {
            //If we found PromptAttr, we don't need DateBox Control!!!
            if (relOneToMany == null)
              controlType = "Vallevan.Web.DateBox";
            else
              controlType = "Vallevan.Web.VallevanTextBox";
          }
          else
            controlType = "Vallevan.Web.VallevanTextBox";
        }
      }

      return controlType;
    }

    public static string GetControlInfragisticsWebType(AttributeItem att, FrameworkObject framework)
    {
      string controlType = "";

      // HTML MIME type is checked first, so even a read-only HTML attribute gets the HTML editor
      // rather than a Label.
      if (att.IsHtmlMimeType)
      {
        controlType = "Infragistics.WebUI.WebHtmlEditor.WebHtmlEditor";
      }
      else if (att.IsReadOnly || att.DataType == VallevanType.Image)
      {
        controlType = "System.Web.UI.WebControls.Label";
        if (att.DataType == VallevanType.Image && att.IsPassword && !att.IsReadOnly)
        {
          controlType = "Vallevan.Web.VallevanTextBox";
        }
      }
      else if (att.DataType == VallevanType.Boolean)
      {
        controlType = "System.Web.UI.WebControls.CheckBox";
      }
      else if (att.IsEnumeration)
      {
        controlType = att.EnumerationType + "DropDownList";
      }
      else
      {
        ManyToOne relOneToMany = PromptHelper.FindIfIsPrompt(att, framework);

        // Provider-suggest foreign keys get a WebCombo before cardinality is considered, so they
        // never become drop-down lists.
        if (att.IsForeignKeyWithProviderSuggest)
        {
          controlType = "Infragistics.WebUI.WebCombo.WebCombo";
        }
        else if (PromptHelper.IsLowCardinalityPrompt(att, framework))
        {
          // Within low-cardinality prompts, a tree-view provider takes a WebCombo ahead of the
          // relation-derived drop-down.
          if (att.IsForeignKeyWithProviderViewAsTree)
          {
            controlType = "Infragistics.WebUI.WebCombo.WebCombo";
          }
          else if (relOneToMany != null)
          {
            if (att.IsLowCardinalityForeignKeyWithDataProvider)
              controlType = relOneToMany.RelatedLookupInfo.DataProvider + "DropDownList";
            else if (att.HasDataProviderForForeignKeys)
              controlType = relOneToMany.BusinessComponentObject.DataProviderForForeignKeysName + "DropDownList";
            else
              controlType = relOneToMany.BusinessComponent + "DropDownList";
          }
        }
        else
        {
          //If we found PromptAttr, we don't need DateBox Control!!!
          if ((att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime) && relOneToMany == null)
          {
            // A date that is also a prompt skips this branch and falls through to the mask,
            // numeric or text-box checks.
            controlType = "Infragistics.WebUI.WebDataInput.WebDateTimeEdit";
          }
          else if (att.GetCustomPropertyNotNull("Vallevan.WebInputMask").Length > 0 && !att.IsNumeric)  
          {
            //uso un mask
            controlType = "Infragistics.WebUI.WebDataInput.WebMaskEdit";
          }
          else if (TemplateHelper.IsInteger(att) || TemplateHelper.IsNumeric(att))
          {
            // Integer or numeric attributes without a mask get the numeric editor; everything left
            // over becomes a VallevanTextBox.
            controlType = "Infragistics.WebUI.WebDataInput.WebNumericEdit";
          }
          else
            controlType = "Vallevan.Web.VallevanTextBox";
        }
      }

      return controlType;
    }

    public static string GetControlWebPrefix(AttributeItem att, FrameworkObject framework)
    {
      string controlPrefix = "";

      // The checks mirror GetControlWebType(att, framework) branch for branch, so the prefix
      // matches the chosen control: lbl, txt, chk, drp or dtb. No prefix covers the
      // Infragistics-only controls.
      if (att.IsReadOnly || att.DataType == VallevanType.Image)
      {
        controlPrefix = "lbl";
        if (att.DataType == VallevanType.Image && att.IsPassword && !att.IsReadOnly)
        {
          controlPrefix = "txt";
        }
      }
      else if (att.DataType == VallevanType.Boolean)
      {
        controlPrefix = "chk";
      }
      else if (att.IsEnumeration)
      {
        controlPrefix = "drp";
      }
      else if (PromptHelper.IsLowCardinalityPrompt(att, framework))
      {
        // A low-cardinality attribute with no prompt relation leaves the prefix as "".
        ManyToOne relOneToMany = PromptHelper.FindIfIsPrompt(att, framework);

        if (relOneToMany != null)
        {
          controlPrefix = "drp";
        }
      }
      else
      {
        if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
        {
          controlPrefix = "dtb";
        }
        else
          controlPrefix = "txt";
      }

      return controlPrefix;
    }

    public static string GetControlWinType(AttributeItem att)
    {
      string controlType;

      // This single-argument overload tests dates before Boolean and has no read-only, enum or
      // prompt handling.
      if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
      {
        controlType = "Vallevan.Win.DBDateTimePicker";
      }
      else if (att.DataType == VallevanType.Boolean)
      {
        controlType = "System.Windows.Forms.CheckBox";
      }
      else
      {
        controlType = "Vallevan.Win.VallevanTextBox";
      }

      return controlType;
    }

    public static string GetControlWinType(AttributeItem att, FrameworkObject framework)
    {
      string controlType = "";

      // Unlike the web version, read-only and Image attributes get no special control here; they
      // fall through to the later branches.
      if (att.DataType == VallevanType.Boolean)
      {
        controlType = "System.Windows.Forms.CheckBox";
      }
      else if (att.IsEnumeration)
      {
        controlType = att.EnumerationType + "ComboBox";
      }
      else if (PromptHelper.IsLowCardinalityPrompt(att, framework))
      {
        ManyToOne relOneToMany = PromptHelper.FindIfIsPrompt(att, framework);

        if (relOneToMany != null)
        {
          // The Windows overload always names the combo after BusinessComponent and ignores the
          // data-provider settings that the web overloads use.
          controlType = relOneToMany.BusinessComponent + "ComboBox";
        }
      }
      else
      {
        if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
        {
          controlType = "Vallevan.Win.DBDateTimePicker";
        }
        else
          controlType = "Vallevan.Win.VallevanTextBox";
      }

      return controlType;
    }

    public static string GetControlWinPrefix(AttributeItem att, FrameworkObject framework)
    {
      string controlPrefix = "";

      // Uses the same branch order as GetControlWinType(att, framework), so the cbo, chk, dtp and
      // txt prefixes match those control types.
      if (att.DataType == VallevanType.Boolean)
      {
        controlPrefix = "chk";
      }
      else if (att.IsEnumeration)
      {
        controlPrefix = "cbo";
      }
      else if (PromptHelper.IsLowCardinalityPrompt(att, framework))
      {
        ManyToOne relOneToMany = PromptHelper.FindIfIsPrompt(att, framework);

        if (relOneToMany != null)
        {
          controlPrefix = "cbo";
        }
      }
      else
      {
        if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
        {
          controlPrefix = "dtp";
        }
        else
          controlPrefix = "txt";
      }

      return controlPrefix;
    }

    public static string GetControlSmartDevicePrefix(AttributeItem att, FrameworkObject framework)
    {
      string controlPrefix = "";

      if (att.DataType == VallevanType.Boolean)
      {
        controlPrefix = "chk";
      }
      else if (att.IsEnumeration)
      {
        controlPrefix = "cbo";
      }
      else if (PromptHelper.IsLowCardinalityPrompt(att, framework))
      {
        ManyToOne relOneToMany = PromptHelper.FindIfIsPrompt(att, framework);

        if (relOneToMany != null)
        {
          controlPrefix = "cbo";
        }
      }
      else
      {
        // Only Date gets "dtp" here; DateTime falls to "txt", unlike in the Windows prefix method.
        if (att.DataType == VallevanType.Date)
        {
          controlPrefix = "dtp";
        }
        else
          controlPrefix = "txt";
      }

      return controlPrefix;
    }
  }
}
