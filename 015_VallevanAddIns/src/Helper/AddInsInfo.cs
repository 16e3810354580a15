/*
 * Holds the state of add-in selections. AddInsInfo carries a project name, path and language, plus
 * a comma-separated running set that chooses FrameworkObjects from a BusinessFramework.
 * AddInsInfoSetting records the chosen category and add-in and a list of per-add-in sub-settings.
 * It saves to and loads from myAddInsInfoSetting.config in a given directory. Its setters mark it
 * changed only when a value differs, and SaveAppSetting writes only after such a change.
 * Sub-settings are keyed by AddInName, and each one wraps an AddInsInfoElement that stores its
 * language as a plain int.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jalnora.Template.Helper;
using Language = Jalnora.Template.Helper.Language;
using Vallevan.Metadata;
using EnvDTE;

namespace Vallevan.AddIns.Helper
{
    [Serializable]
    public class AddInsInfo
    {
        private string selectedProjectName;
        private string selectedPath;
        private Language selectedLanguage;
        /// <summary>
        /// Starts empty so a new instance selects every object. The value must not be null, because
        /// GetSelectedObjects trims it.
        /// </summary>
        private string runningSet = "";

        public AddInsInfo() { }
        public string SelectedProjectName
        {
            get { return selectedProjectName; }
            set { selectedProjectName = value; }
        }

        public string SelectedPath
        {
            get { return selectedPath; }
            set { selectedPath = value; }
        }

        public Language SelectedLanguage
        {
            get { return selectedLanguage; }
            set { selectedLanguage = value; }
        }

        //Set & Get Running Set
        [XmlIgnore]
        public string RunningSet
        {
            set { runningSet = value; }
            get { return runningSet; }
        }


        /// <summary>
        /// An empty or whitespace-only running set returns the framework's ObjectCollection.
        /// Otherwise names are trimmed and looked up in order. Unknown names are dropped, and
        /// repeats are removed by a case-sensitive text compare. For example, "Customer,
        /// Order,Customer,Missing" yields Customer and then Order.
        /// </summary>
        public FrameworkObject[] GetSelectedObjects(BusinessFramework businessFramework)
        {

            if (runningSet.Trim().Length == 0)
            {
                return businessFramework.ObjectCollection;
            }
            string s = runningSet;
            string[] names = s.Split(new char[] { ',' });
            ArrayList temp = new ArrayList();
            ArrayList names2 = new ArrayList();
            foreach (string name in names)
            {
                FrameworkObject f = businessFramework.FindFrameworkObjectByName(name.Trim());
                if (f != null && !names2.Contains(name.Trim()))
                {
                    temp.Add(f);
                    names2.Add(name.Trim());
                }
            }
            // Copies the ArrayList into a typed array, keeping the order in which names appeared
            // in the running set.
            FrameworkObject[] ao = new FrameworkObject[temp.Count];
            {
                int i = 0;
                foreach (FrameworkObject f in temp)
                {
                    ao[i++] = f;
                }
                return ao;
            }
        }

    }

    [Serializable]
    public class AddInsInfoSetting
    {
        /// <summary>
        /// Dirty flag, set by the setters and by AddSubSetting. No shown code resets it, so once
        /// set, every later SaveAppSetting writes the file again. It has no public property, so it
        /// is not part of the saved XML.
        /// </summary>
        [XmlIgnore]
        private bool appSettingChanged;

        [XmlIgnore]
        private string addInSelectedCategory;

        [XmlIgnore]
        private int addInSelectedNumber;

        [XmlIgnore]
        private string addInSelected;

        /// <summary>
        /// Starts as an empty array so Length and CopyTo in AddSubSetting work on a new instance.
        /// </summary>
        private AddInsInfoSubSettingElement[] addInsInfoSubSettings = new AddInsInfoSubSettingElement[] { };

        public AddInsInfoSetting() { }

        public string AddInSelectedCategory
        {
            get { return addInSelectedCategory; }
            set
            {
                if (value != addInSelectedCategory)
                {
                    addInSelectedCategory = value;
                    appSettingChanged = true;
                }
            }
        }

        public int AddInSelectedNumber
        {
            get { return addInSelectedNumber; }
            set
            {
                if (value != addInSelectedNumber)
                {
                    addInSelectedNumber = value;
                    appSettingChanged = true;
                }
            }
        }

        public string AddInSelected
        {
            get { return addInSelected; }
            set
            {
                if (value != addInSelected)
                {
                    addInSelected = value;
                    appSettingChanged = true;
                }
            }
        }


        public AddInsInfoSubSettingElement[] AddInsInfoSubSettings
        {
            get { return addInsInfoSubSettings; }
            set
            {
                // This is a reference comparison. Changing the existing array's contents and
                // assigning the same array does not mark the setting changed; assigning a new
                // array does.
                if (value != addInsInfoSubSettings)
                {
                    addInsInfoSubSettings = value;
                    appSettingChanged = true;
                }
            }
        }

        /// <summary>
        /// name is a directory, and the file is overwritten using Encoding.Default. The return
        /// value reports whether there were changes, not whether the write succeeded: a failure is
        /// shown in a message box and true is still returned.
        /// </summary>
        public bool SaveAppSetting(string name)
        {
            if (appSettingChanged)
            {
                StreamWriter myWriter = null;
                XmlSerializer mySerializer = null;
                try
                {
                    mySerializer = new XmlSerializer(typeof(AddInsInfoSetting));
                    myWriter = new StreamWriter(name + "\\myAddInsInfoSetting.config", false, System.Text.Encoding.Default);
                    mySerializer.Serialize(myWriter, this);
                }
                catch (Exception exc)
                {
                    if (exc.InnerException != null)
                    {
                        MessageBox.Show(exc.Message + " " + exc.InnerException.Message);
                    }
                    else
                    {
                        MessageBox.Show(exc.Message);
                    }
                }
                finally
                {
                    if (myWriter != null)
                    {
                        myWriter.Close();
                    }
                }
            }
            return appSettingChanged;
        }

        /// <summary>
        /// Returns true only when the file exists and deserializes. A missing file gives false with
        /// no message. Fields are copied directly instead of through the setters, so loading does
        /// not mark the setting changed.
        /// </summary>
        public bool LoadAppSetting(string name)
        {
            StreamReader myReader = null;
            XmlSerializer mySerializer = null;
            bool lflag = false;
            try
            {
                mySerializer = new XmlSerializer(typeof(AddInsInfoSetting));

                FileInfo fi = new FileInfo(name + "\\myAddInsInfoSetting.config");
                if (fi.Exists)
                {
                    myReader = new StreamReader(fi.FullName, System.Text.Encoding.Default);
                    AddInsInfoSetting temp;
                    temp = (AddInsInfoSetting)mySerializer.Deserialize(myReader);
                    this.addInSelectedCategory = temp.AddInSelectedCategory;
                    this.addInSelected = temp.AddInSelected;
                    this.addInSelectedNumber = temp.AddInSelectedNumber;
                    this.addInsInfoSubSettings = temp.AddInsInfoSubSettings;
                    lflag = true;
                }
            }
            catch (Exception exc)
            {
                if (exc.InnerException != null)
                {
                    MessageBox.Show(exc.Message + " " + exc.InnerException.Message);
                }
                else
                {
                    MessageBox.Show(exc.Message);
                }
            }
            finally
            {
                if (myReader != null)
                {
                    myReader.Close();
                }
            }
            return lflag;
        }

        /// <summary>
        /// A new AddInName is appended by copying into an array one longer, and the setter sees a
        /// new reference and marks the setting changed. For an existing name, AddInInfo is replaced
        /// in place and the flag is set explicitly, because the array reference stays the same. The
        /// array must be non-null when appending.
        /// </summary>
        public void AddSubSetting(AddInsInfoSubSettingElement elem)
        {
            AddInsInfoSubSettingElement temp = this.GetSubSetting(elem.AddInName);
            //if not found add it to the collection
            if (temp == null)
            {
                AddInsInfoSubSettingElement[]  temp2 = new AddInsInfoSubSettingElement[this.AddInsInfoSubSettings.Length + 1];
                AddInsInfoSubSettings.CopyTo(temp2, 0);
                temp2[this.AddInsInfoSubSettings.Length] = elem;
                AddInsInfoSubSettings = temp2;
            }
            else
            {
                temp.AddInInfo = elem.AddInInfo;
                appSettingChanged = true;
            }
        }

        //GET  Sub Setting
        public AddInsInfoSubSettingElement GetSubSetting( string addInsName)
        {
            
            // Returns the first entry whose AddInName equals the given name by case-sensitive
            // string equality. Null entries are skipped, and a null array or no match gives null.
            if (addInsInfoSubSettings != null)
            {
                foreach (AddInsInfoSubSettingElement existingSubsetting in this.AddInsInfoSubSettings)
                {
                    if (existingSubsetting != null)
                    {
                        if (existingSubsetting.AddInName == addInsName)
                        {
                            return existingSubsetting;
                        }
                        
                    }
                }
            }
            return null;

            

        }
       
    }


    /// <summary>
    /// The setters here only skip equal values. Changing an element directly does not mark its
    /// owning AddInsInfoSetting changed.
    /// </summary>
    [Serializable]
    public class AddInsInfoSubSettingElement
    {
        [XmlIgnore]
        private string addInName;
       
        [XmlIgnore]
        private AddInsInfoElement addInInfo;

        public AddInsInfoSubSettingElement() { }
        public string AddInName
        {
            get { return addInName; }
            set
            {
                if (value != addInName)
                {
                    addInName = value;
                }
            }
        }
        public AddInsInfoElement AddInInfo
        {
            get { return addInInfo; }
            set
            {
                if (value != addInInfo)
                {
                    addInInfo = value;
                }
            }
        }

    }



    [Serializable]
    public class AddInsInfoElement
    {
        [XmlIgnore]
        private string selectedProjectName;
        [XmlIgnore]
        private string selectedPath;
        /// <summary>
        /// Kept as an int, unlike the Language object in AddInsInfo, so it serializes as a plain
        /// number.
        /// </summary>
        [XmlIgnore]
        private int selectedLanguage;
        public AddInsInfoElement() { }
        public string SelectedProjectName
        {
            get { return selectedProjectName; }
            set { selectedProjectName = value; }
        }

        public string SelectedPath
        {
            get { return selectedPath; }
            set { selectedPath = value; }
        }

        public int SelectedLanguage
        {
            get { return selectedLanguage; }
            set { selectedLanguage = value; }
        }

    }
}
