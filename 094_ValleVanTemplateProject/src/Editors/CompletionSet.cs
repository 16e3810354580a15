using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Collections;
using System.Windows.Forms;
using Jalnora.Common.Intellitips;
using System.Reflection;

namespace ValleVan.TemplateProject.Editors
{



    /// <summary>
    /// Wraps a bare name so a namespace can sit among the reflection members in completion; only
    /// Name, ReturnType and MemberType answer, every other member throws.
    /// </summary>
    public class NamespaceInfo : MethodInfo
    {
        string name;

        public NamespaceInfo(string name)
        {
            this.name = name;
        }

        public override Type ReturnType
        {
            get { return null; }
        }

        public override MemberTypes MemberType
        {
            // Custom sets it apart from properties, fields and events when choosing glyphs.
            get { return MemberTypes.Custom; }
        }

        #region SobreEscribiendo metodos de MethodInfo

        public override MethodInfo GetBaseDefinition()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override ICustomAttributeProvider ReturnTypeCustomAttributes
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override MethodAttributes Attributes
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override MethodImplAttributes GetMethodImplementationFlags()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override ParameterInfo[] GetParameters()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override object Invoke(object obj, BindingFlags invokeAttr, Binder binder, object[] parameters, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override RuntimeMethodHandle MethodHandle
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region Sobreescribiendo metodos de MemberInfo

        public override Type DeclaringType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            throw new Exception("The method or operation is not implemented.");        
        }

        public override string Name
        {
            get { return this.name; }
        }

        public override Type ReflectedType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }

    /// <summary>
    /// Handles initialization of, and operations with, completion sets for a text view.
    /// </summary>
    /// <date>10/28/2007</date>
    /// <remarks>
    /// Adapted fromm VisualStudio SDK package G
    /// </remarks>
    public class CompletionSet : IVsCompletionSet
    {
        // Indexes of the glyphs in the image list
        const int GlyphProperty = 0;
        const int GlyphMethod = 1;
        const int GlyphClass = 2;
        const int GlyphNamespace = 3;
        const int GlyphEnum = 4;
        const int GlyphEnumItem = 5;
        const int GlyphField = 6;
        const int GlyphEvent = 7;

        /// <summary>
        /// showStatics and m_Flags are static, so JustStatic and JustInstance change every
        /// CompletionSet, including ones already built.
        /// </summary>
        static bool showStatics = false;

        static BindingFlags m_Flags = BindingFlags.Public | BindingFlags.Instance;

        bool m_ShowEnumsItems = false;


        IVsTextView m_View;
        ImageList m_ImageList;

        /// <summary>
        /// Dictionary of names and members (MemberInfo | NamespaceInfo)
        /// </summary>
        Hashtable m_Entries = new Hashtable();
        
        /// <summary>
        /// List of names in current context
        /// </summary>
        ArrayList m_Names = new ArrayList();

        /// <summary>
        /// Creates an instance of the CompletionSet class for the given view.
        /// </summary>
        /// <param name="view">The view to perform completion on.</param>
        public CompletionSet(IVsTextView view)
        {
            m_View = view;
        }

        public static BindingFlags MethodsFlags
        {
            get
            {
                return m_Flags;
            }
            set
            {
                m_Flags = value;
            }
        }

        /// <summary>
        /// Change the flag to a solo static flag
        /// </summary>
        public static void JustStatic()
        {
            // FlattenHierarchy adds public static members inherited from base types to the list.
            m_Flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

            //Especifica que se mostraran las propiedades estaticas
            showStatics = true;
        }

        /// <summary>
        /// Change the flag to a solo instance flag
        /// </summary>
        public static void JustInstance()
        {
            m_Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

            //Especifica que no se mostraran las propiedades estaticas
            showStatics = false;
        }

        public void UpdateContext(DKLAssembly ass, IDKLNamespace ns)
        {
            // Child namespaces are keyed by their name relative to ns, so "A.B.C" under "A.B" is
            // listed as "C".
            foreach (IDKLNamespace innerNs in ass.GetNamespacesBy(ns.Name))
            {
                m_Entries[innerNs.Name.Replace(ns.Name+".","")] = innerNs;
            }            

            for (int i = 0; i < ns.Types.Count; i++)
            {
                IDKLType miembro = ns.Types.GetAt(i) as IDKLType;
                // A type with the same name as a child namespace overwrites it, since both share
                // one key space.
                m_Entries[miembro.Name] = miembro;                
            }

            UpdateNames();
        }        

        public void UpdateContext(IDKLType typ)
        {
            // For enums every entry is drawn with the enum item glyph, whatever its member kind.
            m_ShowEnumsItems = typ.IsEnum;
            
            //Esto se hace para arreglar el problema entre tipos normales y tipos enum
            //ya que con el método true - true no se veian ni los members de tipo normal ni los valores del enum
            for (int i = 0; i < typ.GetStaticMethods().Count; i++)
            {
                DKLMemberInfo memberInfo = typ.GetStaticMethods().GetAt(i) as DKLMemberInfo;
                // Together these two tests let a member through only when showStatics is set;
                // IsStatic alone is not enough.
                if (!memberInfo.IsStatic || showStatics)
                {
                    if (memberInfo.IsStatic || showStatics)
                    {
                        m_Entries[memberInfo.Name] = memberInfo.Data;
                    }
                }
            }

            UpdateNames();
        }

        public void UpdateContext(Type typ)
        {
            // The flags are read before JustStatic may change them, so the first enum lookup still
            // uses the previous flags.
            MethodInfo[] infos = typ.GetMethods(MethodsFlags);

            //Esto se hace para arreglar el problema entre tipos normales y tipos enum
            //ya que con el método true - true no se veian ni los members de tipo normal ni los valores del enum
            m_ShowEnumsItems = typ.IsEnum;
            // For an enum the static flags stay in force for all later lookups until JustInstance
            // is called.
            if (m_ShowEnumsItems)
                JustStatic();

            // Enums contribute only their fields, which are their values.
            if (!typ.IsEnum)
            {
                for (int i = 0; i < infos.Length; i++)
                {
                    MethodInfo info = infos[i];
                    if ((!info.IsConstructor) && (!info.IsSpecialName))
                    {
                        // The first member found under a name wins, so one overload stands for all
                        // methods of that name.
                        if (m_Entries[info.Name] == null)
                            m_Entries[info.Name] = info;
                    }
                }

                PropertyInfo[] infoProps = typ.GetProperties(MethodsFlags);
                foreach (PropertyInfo info in infoProps)
                {                    
                    if (m_Entries[info.Name] == null)
                        m_Entries[info.Name] = info;
                }

                EventInfo[] infoEvents = typ.GetEvents(MethodsFlags);
                foreach (EventInfo info in infoEvents)
                {
                    if (m_Entries[info.Name] == null)
                        m_Entries[info.Name] = info;
                }
            }

            //Añadiendo los campos
            FieldInfo[] infoFields = typ.GetFields(MethodsFlags);
            // Fields are also added for non-enum types, after methods, properties and events.
            foreach (FieldInfo info in infoFields)
            {
                if (m_Entries[info.Name] == null)
                    m_Entries[info.Name] = info;
            }

            UpdateNames();
        }

        /// <summary>
        /// Updates the list of names
        /// </summary>
        private void UpdateNames()
        {
            // m_Names is rebuilt from m_Entries on every UpdateContext call.
            m_Names.Clear();
            foreach (string name in m_Entries.Keys)
                m_Names.Add(name);
            // Sorting ignores case, matching the CSF_NOCASEMATCHING flag returned by GetFlags.
            m_Names.Sort(0, m_Names.Count, new CaseInsensitiveComparer());
        }

        #region IVsCompletionSet Members

        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the default location and size of the displayed completion set.
        /// </summary>
        /// <param name="piLine">[out] Pointer to an integer that receives a value indicating the default line on which to display the completion set.</param>
        /// <param name="piStartCol">[out] Pointer to an integer that receives a value indicating the default column at which to display the completion set.</param>
        /// <param name="piEndCol">[out] Pointer to an integer that receives a value indicating the default ending column. 
        /// This value is equal to the starting column (piStartCol) only if the completion set is open at the current position; for example, 
        /// in Visual C++ or C#. In Visual Basic development, which omits language-specific IntelliSense features that result in typed text, 
        /// the default ending column (piEndCol) is typically past the starting column.</param>
        /// <returns></returns>
        #endregion
        public int GetInitialExtent(out int piLine, out int piStartCol, out int piEndCol)
        {
            // The extent is empty: the list opens at the caret and replaces no typed text.
            piEndCol = 0;
            m_View.GetCaretPos(out piLine, out piStartCol);
            piEndCol = piStartCol;
            return VSConstants.S_OK;
        }


        public static string GetParameterText(ParameterInfo parm)
        {
            // Only the last dotted part of the type name is kept; "System.Int32 count" is shown as
            // "Int32 count".
            string fullName = parm.ParameterType.Name;
            
            string[] elems = fullName.Split(new char[]{'.'});
            
            return elems[elems.Length - 1] + " " + parm.Name;
        }

        public static string GetMethodWithoutParms(MethodInfo info)
        {
            StringBuilder builder = new StringBuilder();

            // A null FullName, which can happen for generic parameter types, would make Split
            // throw.
            string fullName = info.ReturnType.FullName;
            string[] elems = fullName.Split(new char[] { '.' });

            builder.AppendFormat("{0} {1}", elems[elems.Length - 1], info.Name);

            return builder.ToString();
        }

        public static string GetMethodText(MethodInfo info)
        {
            ParameterInfo[] parms = info.GetParameters();

                        
            StringBuilder parmBuffer = new StringBuilder();           

            for (int i = 0; i < parms.Length; ++i)
            {
                ParameterInfo parm = parms[i];
                parmBuffer.Append(GetParameterText(parm));
                if (i < parms.Length - 1)
                {                    
                    parmBuffer.Append(", ");
                }
            }


            StringBuilder methBuf = new StringBuilder();
            // Unlike the parameters, the return type is written with its full name.
            methBuf.AppendFormat("{0} {1}({2})",info.ReturnType.FullName, info.Name, parmBuffer.ToString());
                        
            return methBuf.ToString();
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Caches the description of the completion entry as provided to the completion set; 
        /// called by the environment before each drop-down display of the completion set.
        /// </summary>
        /// <param name="iIndex">iIndex [in] Index of the entry into the completion set of completions, 
        /// as returned from an IVsCompletionSet::GetCount (integer).</param>
        /// <param name="pbstrDescription">[out] Pointer to a BSTR containing the complete string about the completion 
        /// set (for example, to the description text to show in a tooltip). Cannot be NULL.</param>
        /// <returns>The following table shows the standard return values. All implementations should return E_INVALIDARG 
        /// if iIndex is greater than or equal to the number of completion entries in the completion set, 
        /// and follow normal COM semantics regarding error return codes. In addition to the standard return values, 
        /// the following are allowed.</returns>
        #endregion        
        public int GetDescriptionText(int iIndex, out string pbstrDescription)
        {
            pbstrDescription = "";

            // An index past the names gives an empty description with S_OK rather than an error.
            if (iIndex >= m_Names.Count)
                return VSConstants.S_OK;

            MemberInfo mInfo = m_Entries[m_Names[iIndex]] as MemberInfo;

            // Fields and events are MemberInfo too but fall through with an empty description.
            if (mInfo != null)
            {
                MethodInfo mInfoMethod = mInfo as MethodInfo;
                if (mInfoMethod != null)
                {
                    pbstrDescription = GetMethodText(mInfoMethod);
                }
                else
                {
                    PropertyInfo mInfoProperty = mInfo as PropertyInfo;
                    if (mInfoProperty != null)
                    {
                        pbstrDescription = mInfoProperty.PropertyType.FullName + " " + mInfoProperty.Name;
                    }                    
                }
            }
            else
            {
                IDKLNamespace namespaceItem = m_Entries[m_Names[iIndex]] as IDKLNamespace;                                
                if (namespaceItem != null)
                {
                    pbstrDescription = namespaceItem.Name;
                }
                else
                {
                    IDKLType typeItem = m_Entries[m_Names[iIndex]] as IDKLType;
                    if (typeItem != null)                        
                        pbstrDescription = typeItem.FullName;                    
                }                
            }
            return VSConstants.S_OK;
        }
                        
        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the best match from the completion set for the supplied string.
        /// </summary>
        /// <param name="pszSoFar">[in] Pointer to a buffer containing the text the user has typed so far. For languages that block completions,
        /// this buffer contains the fragment to the left of the cursor to the start of the line (as with begin_line to the end of text).</param>
        /// <param name="iLength">[in] Character length of the buffer pointed to by pszText, exclusive of any terminating null character. 
        /// Because this is a pointer length as opposed to a buffer length, use iLength carefully.</param>
        /// <param name="piIndex">[out] Pointer to an integer that receives the index of the first-matching structure entry, or "Not Found."</param>
        /// <param name="pdwFlags">[out] Pointer to an unsigned long integer that is reserved for future use.</param>
        /// <returns>E_NOTIMPL; best match is not provided by this completion set.</returns>
        #endregion        
        public int GetBestMatch(string pszSoFar, int iLength, out int piIndex, out uint pdwFlags)
        {
            piIndex = 0;
            pdwFlags = 0;
            return VSConstants.E_NOTIMPL;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Requests completion sets to abandon their current completion state. 
        /// For completion sets that allow completions during a user edit of text, called when a user does not 
        /// accept a completion, such as when he or she presses the SPACEBAR key and, for hierarchical completion sets, 
        /// when instructed by IVsCompletionSet.ClearCaches.
        /// </summary>
        #endregion
        public void Dismiss()
        {
        }
        #region IVsCompletionSet Docs
        /// <summary>
        /// Returns internal flags associated with determining whether a completion entry was successfully committed by the user.
        /// </summary>
        /// <returns>
        /// CSF_INITIALEXTENTKNOWN : The initial extent is given by GetInitialExtent.
        /// CSF_NOCASEMATCHING     : Matching is not case sensitive.
        /// </returns>
        #endregion
        public uint GetFlags()
        {
            return (uint)UpdateCompletionFlags.CSF_INITIALEXTENTKNOWN | (uint)UpdateCompletionFlags.CSF_NOCASEMATCHING;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the text for a given entry in the completion set.
        /// </summary>
        /// <param name="iIndex">[in] Index of the test to be returned. This index is into the array of all text returned from 
        /// a IVsCompletionSetEx::GetCount method call.</param>
        /// <param name="ppszText">[out] Pointer to the text to be displayed in the drop-down at the location specified by iIndex.</param>
        /// <param name="piGlyph">[in, out] Pointer to an integer that receives an index of the glyph in the array that is to be 
        /// displayed for this entry.</param>
        /// <returns>
        /// S_OK in all cases. If the parameter iIndex is greater than or equal to the number of completion entries in the completion set, 
        /// the entry is returned as NULL, or an empty string.
        /// </returns>
        #endregion
        public int GetDisplayText(int iIndex, out string ppszText, int[] piGlyph)
        {            
            // No range check here; an index outside m_Names throws.
            ppszText = (string)m_Names[iIndex];

            if (piGlyph != null)
            {
                // In enum mode the kind of each entry is not looked at.
                if (m_ShowEnumsItems)
                {
                    piGlyph[0] = GlyphEnumItem;
                }
                else
                {
                    MemberInfo memberInfo = m_Entries[ppszText] as MemberInfo;
                    if (memberInfo != null)
                    {
                        // Constructors and Custom members, which includes NamespaceInfo, fall to
                        // the method glyph.
                        if (memberInfo.MemberType == MemberTypes.Property)
                            piGlyph[0] = GlyphProperty;
                        else if (memberInfo.MemberType == MemberTypes.Field)
                            piGlyph[0] = GlyphField;
                        else if (memberInfo.MemberType == MemberTypes.Event)
                            piGlyph[0] = GlyphEvent;
                        else
                            piGlyph[0] = GlyphMethod;
                    }
                    else
                    {
                        IDKLNamespace nSpace = m_Entries[ppszText] as IDKLNamespace;
                        if (nSpace != null)
                            piGlyph[0] = GlyphNamespace;
                        else
                        {
                            // An entry that is neither member, namespace nor enum type, or is
                            // missing, is drawn as a class.
                            IDKLType typeItem = m_Entries[ppszText] as IDKLType;
                            if (typeItem != null && typeItem.IsEnum)                            
                                piGlyph[0] = GlyphEnum;                            
                            else
                                piGlyph[0] = GlyphClass;                                
                        }
                    }                    
                }
            }            
            return VSConstants.S_OK;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the image list for the glyphs for display in the drop-down.
        /// </summary>
        /// <param name="phImages">[out] Glyph or other image iterator for display in the specified drop-down.</param>
        /// <returns>S_OK to indicate successfully opening the project in memory; otherwise, an error code.</returns>
        #endregion
        public int GetImageList(out IntPtr phImages)
        {
            // The images are added in the order of the Glyph constants, which index into this
            // list; the two must change together.
            if (m_ImageList == null)
            {
                m_ImageList = new ImageList();
                m_ImageList.Images.Add(GeneralResources.Property);
                m_ImageList.Images.Add(GeneralResources.Method);
                m_ImageList.Images.Add(GeneralResources.Class);
                m_ImageList.Images.Add(GeneralResources.Namespace);
                m_ImageList.Images.Add(GeneralResources.Enum);
                m_ImageList.Images.Add(GeneralResources.EnumItem);
                m_ImageList.Images.Add(GeneralResources.Field);
                m_ImageList.Images.Add(GeneralResources.Event);
            }
            phImages = m_ImageList.Handle;            

            return VSConstants.S_OK;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Call back from Visual Studio to commit a chosen EntityCompletionSetEx; because all methods provide the index, 
        /// overloading is permissible. Languages responsible for tracking their own text ranges and browse information, and for third-party 
        /// package languages without extended libraries. Completion Sets provide index values to VSTEXT for the initial index and value and subsequent commits.
        /// </summary>
        /// <param name="pszSoFar">[in] Pointer to the source buffer containing the truncated text of the typed symbol to be committed. 
        /// Truncation points are defined in the object's GetInitialExtent method. This buffer is a pointer-length buffer and as such should not be null-terminated.</param>
        /// <param name="iIndex">[out] Index of the successfully committed symbol.</param>
        /// <param name="fSelected">[in] If set to 1, indicates whether the specific index was explicitly selected by the user. Some chars provoke commit 
        /// using an existing completion and the fSelected flag can be used to indicate whether the char typed would also need to be processed.</param>
        /// <param name="cCommit">[out] If the Commit was successful, this is the character that occurred after the committed symbol. If the string is trimmed of trailing whitespace, 
        /// VSTEXT issues a CompleteWordCmd (wrapped by an IVsSatelliteCommander.OnConnection call for Gemini language services, 
        /// if one is available). Default is null character (VSCompilationSet is null). 
        /// When returned othewise, the completedWord (wordPrefix + wordSuffix) is normally inserted in the buffer and made a current range. 
        /// VSTEXT calls FilterChar, CancelCompletion, OnAutoComplete, or OverloadChar instead of OnCommit to run modes.</param>
        /// <param name="pbstrCompleteWord">[out] Pointer to a BSTR containing the completed word and any trailing whitespace. Cannot be null.</param>
        /// <returns>S_OK to indicate success and so initiate (replaced or decorated) completion resulting from the commit.
        /// A non-zero value, such as S_FALSE, not only fails, but indicates that the commit function did not handle this commit. 
        /// In this case, continue to initiate completion. This is used both whenever VSTEXT cancels completion, and occasionally, 
        /// by aspx file handlers when they transition between languages partway through statement list.</returns>
        #endregion
        public int OnCommit(string pszSoFar, int iIndex, int fSelected, ushort cCommit, out string pbstrCompleteWord)
        {
            char commitChar = (char)cCommit;
            pbstrCompleteWord = null;

            // A letter, digit or underscore continues the word, so a nonzero result refuses the
            // commit and typing goes on.
            if (Char.IsLetterOrDigit(commitChar) || commitChar == '_')
                return 1;

            string memberName = (string)m_Names[iIndex];

            MemberInfo infoMember = m_Entries[memberName] as MemberInfo;

            //Si el miembro que entro es a los metodos y es un método sin parámetros se completan los paréntesis
            if (infoMember != null && infoMember.MemberType != MemberTypes.Property)
            {
                MethodInfo infoMethod = infoMember as MethodInfo;

                if (infoMethod != null && infoMethod.GetParameters().Length == 0)                   
                    memberName += "()";
            }

            // A name ending in '>' has every "<>" removed before insertion.
            if (memberName.EndsWith(">"))
                pbstrCompleteWord = memberName.Replace("<>", "");
            else
                pbstrCompleteWord = memberName;

            return VSConstants.S_OK;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Returns the number of completion entries in the completion set.
        /// </summary>
        /// <returns>
        /// The total number of completion entries in the completion set.
        /// </returns>
        #endregion
        public int GetCount()
        {
            // This counts m_Entries while display reads m_Names; both hold the same names.
            return m_Entries.Count;
        }

        #endregion

    }
}
