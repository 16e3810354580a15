/*
 * Implements IVsMethodData, the data behind the editor's method tip, for one method name on one
 * Type. MethodInfoName and Type must be set before UpdateInfo, which collects the matching public
 * methods into m_Methods and resets the current overload and parameter to 0. The count and text
 * methods then answer by index into that array, giving 0 or IntPtr.Zero for an index past its end.
 * NextMethod and PrevMethod move within its bounds, while the current parameter and the displayed
 * flag only hold what callers set. Texts are returned as newly allocated BSTRs.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.TextManager.Interop;
using ValleVan.TemplateProject.ToolWindows;

namespace ValleVan.TemplateProject.Editors
{
	/// <summary>
	/// The method tip of a call being typed: the overloads of MethodInfoName on Type, with the
	/// parameter the caret is on.
	/// </summary>
	public class DkMethodInfo : IVsMethodData
	{
		private IVsTextView m_View;
		private BaseManager m_Manager;
		private IVsMethodTipWindow m_TipWindow;
		/// <summary>
		/// Empty until UpdateInfo, so the overload count starts at 0.
		/// </summary>
		private MethodInfo[] m_Methods = new MethodInfo[0];
		/// <summary>
		/// Index of the overload shown, kept between 0 and Length-1 when there is any.
		/// </summary>
		private int m_CurrentMethod;
		/// <summary>
		/// Set from outside and reported the same for every overload.
		/// </summary>
		private int m_CurrentParameter;
		private bool m_Displayed;

		public DkMethodInfo(IVsTextView view, BaseManager manager)
		{
			m_View = view;
			m_Manager = manager;
		}

		public string MethodInfoName { get; set; }

		public Type Type { get; set; }

		public void SetTipWindow(IVsMethodTipWindow tipWindow)
		{
			m_TipWindow = tipWindow;
		}

		/// <summary>
		/// Gathers the overloads of MethodInfoName on Type with those flags.
		/// </summary>
		public void UpdateInfo(BindingFlags flags)
		{
			System.Collections.ArrayList methods = new System.Collections.ArrayList();
			if (Type != null)
			{
				// Public is always added, so non-public methods are never listed. The caller's
				// flags must include Instance or Static, or GetMethods returns nothing.
				foreach (MethodInfo method in Type.GetMethods(flags | BindingFlags.Public))
				{
					// Exact, case-sensitive name match. Each overload becomes one entry.
					if (method.Name == MethodInfoName)
						methods.Add(method);
				}
			}
			m_Methods = (MethodInfo[])methods.ToArray(typeof(MethodInfo));
			// The reset keeps an old index from pointing past a shorter list.
			m_CurrentMethod = 0;
			m_CurrentParameter = 0;
		}

		public bool IsDisplayed()
		{
			return m_Displayed;
		}

		public void SetDisplay(bool displayed)
		{
			m_Displayed = displayed;
		}

		public void SetCurrentParameter(int parameter)
		{
			m_CurrentParameter = parameter;
		}

		public int GetOverloadCount()
		{
			return m_Methods.Length;
		}

		public int GetCurMethod()
		{
			return m_CurrentMethod;
		}

		public int NextMethod()
		{
			// With 3 overloads the index stops at 2. With none, Length-1 is -1 and the index stays
			// 0.
			if (m_CurrentMethod < m_Methods.Length - 1)
				m_CurrentMethod++;
			return m_CurrentMethod;
		}

		public int PrevMethod()
		{
			// The index never goes below 0.
			if (m_CurrentMethod > 0)
				m_CurrentMethod--;
			return m_CurrentMethod;
		}

		public int GetParameterCount(int iMethod)
		{
			// An index past the end counts as no parameters.
			return iMethod < m_Methods.Length ? m_Methods[iMethod].GetParameters().Length : 0;
		}

		public int GetCurrentParameter(int iMethod)
		{
			// iMethod is ignored; the one stored parameter index applies to every overload.
			return m_CurrentParameter;
		}

		/// <summary>
		/// Name and return type, then the brackets and separator around the parameters.
		/// </summary>
		public IntPtr GetMethodText(int iMethod, MethodTextType type)
		{
			// An index past the end gives no text.
			if (iMethod >= m_Methods.Length)
				return IntPtr.Zero;
			string text = null;
			switch (type)
			{
				case MethodTextType.MTT_NAME:
					text = CompletionSet.GetMethodWithoutParms(m_Methods[iMethod]);
					break;
				case MethodTextType.MTT_OPENBRACKET:
					text = "(";
					break;
				case MethodTextType.MTT_CLOSEBRACKET:
					text = ")";
					break;
				case MethodTextType.MTT_DELIMITER:
					text = ", ";
					break;
			}
			// Text types not handled above give IntPtr.Zero. Any other text is copied into a new
			// BSTR.
			return text == null ? IntPtr.Zero : Marshal.StringToBSTR(text);
		}

		public IntPtr GetParameterText(int iMethod, int iParm, ParameterTextType type)
		{
			if (iMethod >= m_Methods.Length)
				return IntPtr.Zero;
			ParameterInfo[] parameters = m_Methods[iMethod].GetParameters();
			// An out-of-range parameter index gives no text, like an out-of-range overload.
			if (iParm >= parameters.Length)
				return IntPtr.Zero;
			string text = null;
			switch (type)
			{
				case ParameterTextType.PTT_NAME:
					text = parameters[iParm].Name;
					break;
				case ParameterTextType.PTT_DECLARATION:
					// The declaration text comes from CompletionSet.GetParameterText, while the
					// name is the bare parameter name.
					text = CompletionSet.GetParameterText(parameters[iParm]);
					break;
			}
			return text == null ? IntPtr.Zero : Marshal.StringToBSTR(text);
		}

		/// <summary>
		/// The tip sits at the caret.
		/// </summary>
		public int GetContextStream(out int piPos, out int piLength)
		{
			int line, column;
			// The caret's line and column are turned into a buffer position.
			m_View.GetCaretPos(out line, out column);
			int position;
			m_View.GetNearestPosition(line, column, out position, out piLength);
			piPos = position;
			// A zero length ties the context to the caret position itself, overriding the length
			// returned above.
			piLength = 0;
			// 0 is S_OK.
			return 0;
		}

		public void OnDismiss()
		{
			// After the tip is dismissed, IsDisplayed reports false until SetDisplay(true).
			m_Displayed = false;
		}

		public void UpdateView()
		{
		}
	}
}
