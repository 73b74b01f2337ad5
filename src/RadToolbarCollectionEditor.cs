namespace Telerik.WebControls
{
	#region Using directives

	using System;
	using System.ComponentModel.Design;

	#endregion

	/// <summary>
	/// Enables the manipulation of objects of various RadToolbarItem types in a collection.
	/// </summary>
	internal class RadToolbarCollectionEditor : CollectionEditor
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RadToolbarCollectionEditor"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		public RadToolbarCollectionEditor(Type type) : base(type)
		{ }

		/// <summary>
		/// Creates a new instance of the specified item type.
		/// </summary>
		/// <param name="itemType">The type of items the collection contains.</param>
		/// <returns>An instance of the newly created RadToolbarItem.</returns>
        protected override object CreateInstance(System.Type itemType)
		{
			// Returns null for any other type.
			if(itemType == typeof(RadToolbarButton))
				return new  RadToolbarButton();
			else if(itemType == typeof(RadToolbarToggleButton))
				return new RadToolbarToggleButton();
			else if(itemType == typeof(RadToolbarSeparator))
				return new RadToolbarSeparator();
			else
				return null;

		}

		/// <summary>
		/// Retrieves the types of the RadToolbarItem objects the collection can contain.
		/// </summary>
		/// <returns></returns>
		protected override Type[] CreateNewItemTypes()
		{
			// The item kinds offered by the designer's add menu.
			return new Type[]
				{
					typeof(RadToolbarButton),
					typeof(RadToolbarToggleButton),
					typeof(RadToolbarSeparator)
				};
		}
	}
}
