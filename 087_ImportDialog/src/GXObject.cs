/*
 * Reads one exported object's XML fragment and records its kind and name, so a matching file name
 * can be built. The constructor scans to the first Attribute, Table, Report or Transaction
 * element, takes that element's kind and the text of the next Name node, and reclassifies names
 * starting with an underscore as domains. FileName then joins the name with an extension chosen by
 * the kind.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;


namespace ImportDialog
{
  public enum ObjectClass { Transaction, Report , DataView, Group, Domain, Attribute, Table, Unasigned}

  public class GXObject
  {
    public string Name
    {
      get { return m_Name; }
    }

    public ObjectClass Class
    {
      get { return m_Class; }
    }

    public string FileName
    {
      // For example, a Transaction named Customer gives "Customer.bc"; when no Name was found the
      // name part is empty.
      get { return m_Name + "." + GetExtension(); }
    }

    public string GetExtension()
    {
      switch (m_Class)
      {
        case ObjectClass.Transaction:
          return "bc";

        case ObjectClass.Report:
          return "dp";

        case ObjectClass.Group:
          return "grp";

        case ObjectClass.Domain:
          return "dom";

        case ObjectClass.Attribute:
          return "att";

        case ObjectClass.Table:
          return "tbl";

        // DataView and Unasigned have no case of their own and land here.
        default:
          return "notDefined";

      }
    }

    
   private string m_Name;
   private ObjectClass m_Class;

   public GXObject(string sXml)
    {
      m_Class = ObjectClass.Unasigned;
      StringReader xomlmem = new StringReader(sXml);
      XmlTextReader textReader;
      textReader = new XmlTextReader(xomlmem);
      textReader.XmlResolver = null;

      // Read until the object's class has been found
      while (textReader.Read())
      {
        // Get element type.
        if (textReader.NodeType == XmlNodeType.Element)
        {
          switch (textReader.Name)
          {
            case "Attribute":
            case "Table":
            case "Report":
            case "Transaction":
                // The parse ignores case, and each of the four matched element names has an enum
                // member of the same spelling.
                m_Class = (ObjectClass) ((Enum.Parse(typeof(ObjectClass), textReader.Name, true)));
                while (textReader.Read() && textReader.Name != "Name") {};
                if (textReader.Name == "Name")
                {
                  m_Name = textReader.ReadString();

                  // An underscore prefix marks a domain: "_Amount" becomes Name "Amount", kind
                  // Domain, FileName "Amount.dom".
                  if (m_Name.StartsWith("_"))
                  {
                    m_Name = m_Name.Substring(1);
                    m_Class = ObjectClass.Domain; 
                  }
                }
                break;
           
          }
       }
       // Only the first recognized element counts; the scan stops here even if no Name was found
       // for it.
       if (m_Class != ObjectClass.Unasigned)
          break;
      }

    }



  }
}
