using System;
using Microsoft.Practices.ObjectBuilder;

namespace Vallevan.Practices.CompositeUI.BuilderStrategies
{
	/// <summary>
	/// Implemented by objects that finish their own set-up once injected.
	/// </summary>
	public interface IBuiltUpNotification
	{
		void OnBuiltUp();
	}

	/// <summary>
	/// Tells each object built that implements IBuiltUpNotification that it is built up.
	/// </summary>
	public class OnBuiltUpStrategy : BuilderStrategy
	{
		public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
		{
			object built = base.BuildUp(context, typeToBuild, existing, idToBuild);
			IBuiltUpNotification notification = existing as IBuiltUpNotification;
			if (notification != null)
				notification.OnBuiltUp();
			return built;
		}
	}
}
