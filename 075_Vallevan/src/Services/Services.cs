using System;
using System.Runtime.InteropServices;
using Objects;
namespace Services
{
	///<summary>
	/// Interface of the navigation window service
	///</summary>
	[System.Runtime.InteropServices.Guid("0eae3eb4-c645-487d-ab73-20ac233759e2")]
	public interface INavigationWindowService : IDKLService
	{
		///<summary>
		/// Connection string to the database
		///</summary>
		string ConnectionString { get; set; }
		///<summary>
		///Updates the navigation window
		///</summary>
		void SetStatus(int iStatus);
		///<summary>
		///Updates the model identifiers in the window
		///</summary>
		void SetModels(int from,int to);

		///<summary>
		///GET/SET Indicates whether the window is in rebuild state
		///</summary>
		bool Rebuild { get; set; }
	}

	///<summary>
	/// Interface of the addin property window service
	///</summary>
	[System.Runtime.InteropServices.Guid("0eae3eb5-c645-487d-ab73-20ac233759e2")]
	public interface IAddinPropertyWindowService : Services.IDKLService 
	{
		///<summary>
		/// Changed the selected object in the Addin property window
		///</summary>
		void Select(object obj);
	}

	///<summary>
	/// General interface of the Vallevan Services
	///</summary>
	public interface IDKLService 
	{
		///<summary>
		/// GET/SET the Knowledge base accesor
		///</summary>
		object KBAccesor {get;set;}

		///<summary>
		///Displays the service tool window
		///</summary>
		void ShowToolWindow();
	}
}
