namespace Jalnora.ReverseEngineering.Core.Actions
{
	/// <summary>
	/// One step the analysis decided on. ConvertMetadata runs every step to build the knowledge
	/// base objects: first the steps that create tables, data views and groups, then those that
	/// add attributes and indexes to them, last those that build transactions from the tables.
	/// </summary>
	public abstract class Action
	{
		public const int CREATE = 1;
		public const int CREATE_TRANSACTION = 2;
		public const int CREATE_TRANSACTION_STRUCTURE_ONLY = 3;
		public const int SUBLEVEL_CONDITIONALLY = 4;
		public const int ADD_ATTRIBUTE = 5;
		public const int SUBTYPE = 6;
		public const int SUBTYPE_GROUP = 7;
		public const int INDEX = 8;

		private int type;

		protected Action(int actionType)
		{
			type = actionType;
		}

		public int Type
		{
			get { return type; }
		}

		/// <summary>
		/// A new step of the given kind; null for an unknown kind.
		/// </summary>
		public static Action NewAction(int actionType)
		{
			switch (actionType)
			{
				case CREATE:
				case CREATE_TRANSACTION:
				case CREATE_TRANSACTION_STRUCTURE_ONLY:
				case SUBTYPE_GROUP:
					return new CreateAction(actionType);
				case SUBLEVEL_CONDITIONALLY:
					return new AddSublevelAction();
				case ADD_ATTRIBUTE:
					return new AddAttributeAction();
				case SUBTYPE:
					return new AddSubtypeAttributeAction();
				case INDEX:
					return new AddIndexAction();
				default:
					return null;
			}
		}

		/// <summary>
		/// 1 creates objects, 2 fills them, 3 builds transactions.
		/// </summary>
		public abstract int Phase { get; }

		public abstract void Execute();
	}
}
