/*
 * Finds the directories the template engine loads from, reading values under one HKLM registry key
 * and falling back to the directory TemplateParserInfo reports when a value is absent. Directory
 * strings read from the registry are returned with a trailing backslash. PrivateBinDirectories
 * joins the bin directory and the parser paths into the semicolon list that AppDomainLoader uses
 * as the child domain's private bin path.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Jalnora.TemplateEngine {
/// <summary>
/// Summary description for PathUtil.
/// </summary>
public class PathUtil
{
	public PathUtil()
	{
	}

	static ArrayList m_ParserDirectories=new ArrayList();

	

	public static string TemporaryDirectory
	{
		get
		{
			return System.IO.Path.GetTempPath();
		}
	}


	public static string AddInsBinDirectory
	{
		get
		{
			RegistryKey regKey=Registry.LocalMachine.OpenSubKey("Software\\JalnoRa\\Vallevan\\2008");
			if (regKey!=null)
			{
				object o=regKey.GetValue("AddinsBinPath");
				if (o!=null)
				{
					string path=(string)o;
					if (path.EndsWith("\\"))
						return path;
					else
						return path+"\\";
				}
			}
			TemplateParserInfo tpi=new TemplateParserInfo();
			return tpi.GetTemplateParserDirectory();
		}
	}

	public static string AddInsDataDirectory
	{
		get
		{
			RegistryKey regKey=Registry.LocalMachine.OpenSubKey("Software\\JalnoRa\\Vallevan\\2008");
			if (regKey!=null)
			{
				object o=regKey.GetValue("AddinsDataPath");
				if (o!=null)
				{
					string path=(string)o;
					if (path.EndsWith("\\"))
						return path;
					else
						return path+"\\";
				}
			}
			TemplateParserInfo tpi=new TemplateParserInfo();
			// The fallback goes two levels up from the parser directory and then into Addins.
			return tpi.GetTemplateParserDirectory()+"..\\..\\Addins\\";
		}
	}

	public static string ParserCurrentDirectory
	{
		get
		{
			TemplateParserInfo tpi=new TemplateParserInfo();
			return tpi.GetTemplateParserDirectory();
		}
	}

	public static ArrayList ParserDirectories
	{
		get
		{
			// Reads ParserPath1 to ParserPath9 and stops at the first missing value. The result is
			// cached only when something was found, and the shared list itself is returned, so
			// callers that change it change the cache.
			if (m_ParserDirectories.Count==0)
			{ 
				RegistryKey regKey;
				regKey=Registry.LocalMachine.OpenSubKey("Software\\JalnoRa\\Vallevan\\2008");
				if (regKey!=null)
				{
					for(int i=1;i<10;i++)
					{
						object o=regKey.GetValue("ParserPath"+i.ToString());
						if (o==null)
							break;
						m_ParserDirectories.Add((string)o);
					}
				}
			}
			return m_ParserDirectories;
		}
	}

	public static string PrivateBinDirectories()
	{
		// Example: bin "C:\b\" with parser paths "P1" and "P2" gives "C:\b\;P1;P2;", including the
		// trailing separator.
		string result="";
		result=AddInsBinDirectory+";";
		foreach(string path in ParserDirectories)
		{
			result=result+path+";";
		}
		return result;
	}

	public static string GetName(string fileName)
	{
		// Drops the last extension, then every remaining dot: "my.page.tpl" becomes "mypage", and
		// a name without dots is returned unchanged.
		string result=fileName;
		int index=result.LastIndexOf(".");
		if (index!=-1)
		{
			result=result.Substring(0,index);
		}
		result=result.Replace(".","");
		return result;
	}
}

}
