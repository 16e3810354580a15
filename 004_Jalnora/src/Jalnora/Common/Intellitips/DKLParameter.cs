using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Provides information for a method parameter
	/// </summary>
	[GuidAttribute("2F7C4DE1-AD95-4569-99D9-20B90267FA5C")]
	public class DKLParameter: IDKLParameter
	{
		public DKLParameter()
		{
		}

		/// <summary>
		/// Initializes the class with the given parmeter information in parInfo.
		/// </summary>
		public DKLParameter(ParameterInfo parInfo)
		{
			_name	= parInfo.Name;
			_type	= parInfo.ParameterType.ToString();			
		}

    public string Name
		{
			get 
			{ 
				return _name;
			}
		}


    public string Type
		{
			get 
			{ 
				return _type;
			}
		}

		#region private Members
		private string	_name;
		private string	_type;		
		#endregion

	}
}
