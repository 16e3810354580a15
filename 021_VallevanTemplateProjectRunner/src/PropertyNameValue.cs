/*
 * Holds a name paired with a value of any type, marked serializable.
 */
using System;
namespace Vallevan.TemplateProjectRunner
{
  [Serializable]
  public class PropertyNameValue
  {
    public string Name;
    public object Value;
    public PropertyNameValue(string name, object value)
    {
      Name = name;
      Value = value;
    }
  }
}
