/*
 * Reads an export file, collects every object it describes and writes their file names as a Files
 * list. GenerateContent unzips a .xpz if needed, builds a GXObject for each GXObject or GXAtt
 * element and stores it in m_list under its FileName. WriteXmlOutput then writes that list to
 * disk. ShowDialog looks names from a caller's XML up in the same m_list, so it only finds entries
 * after GenerateContent has filled it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Polar.Zip;

namespace ImportDialog
{
	public interface IImportDialog
  {
    void GenerateContent(string importFile, string outPutFile);
    bool ShowDialog(string xmlFileNameobjects);

  }

  [Guid("6EFDCA7B-016B-4091-A912-A3405491734E")]
  public class GxImportDialog : IImportDialog
  {
    private Hashtable m_list = new Hashtable();


    public GxImportDialog()
    {
    }

    [STAThread]
		static void Main(string[] args) 
  {
    // With anything other than exactly two arguments the fixed test paths are used.
    GxImportDialog dlg= new GxImportDialog();
    // The export file and the list to write may be given on the command line.
    if (args.Length == 2)
      dlg.GenerateContent(args[0], args[1]);
    else
      dlg.GenerateContent(@"c:\test\test.xpz", @"c:\test\test.out");
    
	}

    public void GenerateContent(string importFile, string outPutFile)
    {
      string xmlFileName;
      if (importFile.EndsWith(".xpz"))
      {
        // Is a zip file we have to unzip it.
        xmlFileName = importFile.Replace(".xpz", "_1.xml");
        string xmlPath = System.IO.Directory.GetParent(xmlFileName).FullName;
        // Only entries matching *.xml are extracted, into the folder that holds the archive.
        ZipArchive.QuickUnZip(importFile, xmlPath, "*.xml");
      }
      else
      {
        xmlFileName = importFile;
      }

            // Load xml file
            XmlTextReader textReader;
            FileStream fs = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read);
            textReader = new XmlTextReader(fs);
            textReader.XmlResolver = null;

      bool skipRead = false;
      // ReadOuterXml and ReadInnerXml already move the reader past the element onto the next node.
      // skipRead lets that node be examined without another Read, which would otherwise skip it.
      while (skipRead || textReader.Read())
      {
        skipRead = false;
        // Get element type.
        XmlNodeType nType = textReader.NodeType;

        // Handle only elements.
        if (nType == XmlNodeType.Element)
        {            
          if (textReader.Name == "GXObject")
          {
            string sGXObject = textReader.ReadOuterXml();
            skipRead = true;
            GXObject GXobj = new GXObject(sGXObject);
            if (GXobj.Name != null)
            {
              // A later object with the same FileName replaces the earlier one, so each file name
              // is listed once.
              m_list[GXobj.FileName] = GXobj;
            }
          }

          else if (textReader.Name == "GXAtt")
          {
            // The inner XML is used here, so the fragment given to GXObject is the element's
            // content without the GXAtt wrapper.
            string sGXAtt = textReader.ReadInnerXml();
            skipRead = true;
            GXObject GXatt = new GXObject(sGXAtt);
            if (GXatt.Name != null)
            {
              m_list[GXatt.FileName] = GXatt;
            }
          }
        }
       }
       textReader.Close();
       WriteXmlOutput(outPutFile);
    }

    private void WriteXmlOutput(string outPutFile)
    {
      if (File.Exists(outPutFile))
        File.Delete(outPutFile);
      XmlTextWriter textWriter = new XmlTextWriter(outPutFile, System.Text.Encoding.UTF8);
      textWriter.WriteStartDocument();
      textWriter.WriteStartElement("Files");

      // Hashtable enumeration order is unspecified, so the File elements need not follow the order
      // of the export file.
      foreach (GXObject o in m_list.Values)
      {
        textWriter.WriteElementString("File", o.FileName);
      }
      textWriter.WriteEndElement();
      textWriter.WriteEndDocument();
      textWriter.Flush();
      textWriter.Close();
    }




    public bool ShowDialog(string xmlobjects)
    {
      Form1 frm = new Form1();

      try
      {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xmlobjects);
        XmlNodeList nodeList = doc.SelectNodes("Objects/Object");

        ArrayList newlist = new ArrayList();
        foreach (XmlNode node in nodeList)
        {
          string objectName = node.SelectSingleNode("Name").InnerText;
          // m_list is keyed by FileName; when no entry matches, the as cast gives null and that
          // null is still added.
          GXObject iobj = m_list[objectName] as GXObject;
          newlist.Add(iobj);
        }

        frm.List = newlist;
      } 
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }  
      
      // Only a Yes result returns true; every other result, Cancel included, returns false.
      if (frm.ShowDialog() ==  DialogResult.Yes)
        return true;
      else
        return false;
    }

  }

}
