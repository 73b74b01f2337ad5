namespace Telerik.WebControls
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Collections;

	#endregion

	/// <summary>
	/// A strongly typed collection of RadToolbarItem objects.
	/// </summary>
	public class RadToolbarItemCollection : IList, ICollection, IEnumerable
	{
		internal ArrayList items;
		private RadToolbar _parentToolbar;

		#region Properties
		/// <summary>
		/// Gets the templated buttons.
		/// </summary>
		/// <value>The templated buttons.</value>
		public ArrayList TemplatedButtons
		{
			get
			{
				return GetTemplatedButtons();
			}
		}

		/// <summary>
		/// Gets the buttons.
		/// </summary>
		/// <value>The buttons.</value>
		public ArrayList Buttons
		{
			get
			{
				return GetButtons();
			}
		}

		/// <summary>
		/// Gets the toggle buttons.
		/// </summary>
		/// <value>The toggle buttons.</value>
		public ArrayList ToggleButtons
		{
			get
			{
				return GetToggleButtons();
			}
		}

		/// <summary>
		/// Gets the separators.
		/// </summary>
		/// <value>The separators.</value>
		public ArrayList Separators
		{
			get
			{
				return GetSeparators();
			}
		}

		/// <summary>
		/// Gets all items.
		/// </summary>
		/// <value>All items.</value>
		public ArrayList AllItems
		{
			get
			{
				return items;
			}
		}
		#endregion
	
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="T:RadToolbarItemCollection"></see> class for the given toolbar.
		/// </summary>
		public RadToolbarItemCollection(RadToolbar reference)
		{
			_parentToolbar = reference;
			items = new ArrayList();
		}
		#endregion

		#region IList Members

		object IList.this[int Index]
		{
			get
			{
				return items[Index];
			}
			set
			{
				// Index setters replace items without the duplicate check or the item-added event
				// that Add and Insert perform.
				items[Index] = value;
			}
		}

		/// <summary>
		/// Gets or sets the value at the specified index.
		/// </summary>
		/// <value></value>
		public RadToolbarItem this[int Index]
		{
			get
			{
				return (RadToolbarItem)items[Index];
			}
			set
			{
				items[Index] = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:System.Collections.IList"></see> has a fixed size.
		/// </summary>
		/// <returns>
		/// true if the <see cref="T:System.Collections.IList"></see> has a fixed size; otherwise, false.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public bool IsFixedSize
		{
			get
			{
				return items.IsFixedSize;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:System.Collections.IList"></see> is read-only.
		/// </summary>
		/// <returns>
		/// true if the <see cref="T:System.Collections.IList"></see> is read-only; otherwise, false.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		[Browsable(false)]
        public bool IsReadOnly
		{
			get
			{
                return false;
			}
		}

		/// <summary>
		/// Adds the specified val.
		/// </summary>
		/// <param name="value">The val.</param>
		/// <returns></returns>
		public int Add(object value)
		{
			// Validation runs first, so a rejected item never enters the list and no event is
			// raised.
			AddActions(value);
			int ret = items.Add(value);
			PostAddActions(value);

			return ret;
		}

		/// <summary>
		/// Removes all Item objects from the collection.
		/// </summary>
		public void Clear()
		{
			// Clear, Remove and RemoveAt raise no event to the toolbar.
			items.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="T:RadToolbarItemCollection"></see> contains a specific value.
		/// </summary>
		/// <param name="val">The val.</param>
		/// <returns>
		/// true if the <see cref="T:System.Collections.IList"></see> contains the specified value; otherwise, false.
		/// </returns>
		public bool Contains(object Val)
		{
			return items.Contains(Val);
		}

		/// <summary>
		/// Determines the index of a specific item in the <see cref="T:RadToolbarItemCollection"></see>.
		/// </summary>
		/// <param name="val">The val.</param>
		/// <returns>
		/// The index of value if found in the list; otherwise, -1.
		/// </returns>
		public int IndexOf(object Val)
		{
			return items.IndexOf(Val);
		}

		/// <summary>
		/// Inserts an item to the <see cref="T:RadToolbarItemCollection"></see> at the specified index.
		/// </summary>
		/// <param name="index"/> at which value should be inserted.
		/// <param name="value">The val.</param>
		public void Insert(int Index, object Val)
		{
			AddActions(Val);
			items.Insert(Index, Val);
			PostAddActions(Val);
		}

		/// <summary>
		/// Removes the specific object from the collection.
		/// </summary>
		public void Remove(object Val)
		{
			items.Remove(Val);
		}

        /// <summary>
		/// Removes an object at the given index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException"> The index is less than
		/// zero or is greater than or equal to the Count property of the collection.</exception>
		public void RemoveAt(int index)
		{
			if (index >= 0 && index < this.Count)
			{
				items.RemoveAt(index);
			}
			else
			{                   
				throw new ArgumentOutOfRangeException("index");
			}
		}
        #endregion

        #region Private Methods

        /// <summary>
        /// Rejects anything that is not a RadToolbarItem and lets the item veto itself, e.g. a
        /// duplicate CommandName.
        /// </summary>
        private void AddActions(object value)
		{
			if (!(value is RadToolbarItem))
			{
				throw new Exception("Invalid ToolbarItem type.");
			}
			((RadToolbarItem)value).BeforeAddToCollection(this);
		}

		private void PostAddActions(object value)
		{
			RaiseItemAddedEvent((RadToolbarItem)value);
		}
		#endregion

		#region ICollection Members

		/// <summary>
		/// Gets the number of elements contained in the <see cref="T:System.Collections.ICollection"></see>.
		/// </summary>
		/// <returns>
		/// The number of elements contained in the <see cref="T:System.Collections.ICollection"></see>.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		[Browsable(false)]
        public int Count
		{
			get
			{
				return items.Count;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"></see>.
		/// </summary>
		/// <returns>
		/// An object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"></see>.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		[Browsable(false)]
        public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="T:System.Collections.ICollection"></see> is synchronized (thread safe).
		/// </summary>
		/// <returns>
		/// true if access to the <see cref="T:System.Collections.ICollection"></see> is synchronized (thread safe); otherwise, false.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		[Browsable(false)]
        public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="index">The index.</param>
		public void CopyTo(Array array, int index)
		{
			IEnumerator enumerator = this.GetEnumerator();

			while(enumerator.MoveNext())
			{
				// Copies in list order starting at index; the array must have room for Count
				// elements from there.
				array.SetValue(enumerator.Current, index++);
			}
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		#endregion

		private void RaiseItemAddedEvent(RadToolbarItem item)
		{
			_parentToolbar.RaiseItemAddedEvent(item);
		}

		#region Enumerators
		internal ArrayList GetToggleButtons()
		{
            var array = new ArrayList();
            foreach (RadToolbarItem item in items)
            {
                if (item.ItemType == RadToolbarItemType.ToggleButton)
                {
                    array.Add(item);
                }
            }
            return array;
		}
		
		internal ArrayList GetButtons()
		{
            var array = new ArrayList();
            foreach (RadToolbarItem item in items)
            {
                // Toggle buttons are counted as buttons here, unlike in GetToggleButtons.
                if (item.ItemType == RadToolbarItemType.Button || item.ItemType == RadToolbarItemType.ToggleButton)
                {
                    array.Add(item);
                }
            }
            return array;
		}
		
		internal ArrayList GetSeparators()
		{
            var array = new ArrayList();
            foreach (RadToolbarItem item in items)
            {
                if (item.ItemType == RadToolbarItemType.Separator)
                {
                    array.Add(item);
                }
            }
            return array;
		}

		internal ArrayList GetTemplatedButtons()
		{
            var array = new ArrayList();
            foreach (RadToolbarItem item in items)
            {
                if (item.ItemType == RadToolbarItemType.TemplateButton)
                {
                    array.Add(item);
                }
            }
            return array;
		}
		#endregion

		internal string SerializeToXml()
		{
			return XMLSerializer.SerializeToXML(this);
		}

		/// <summary>
		/// Gets the button by command name.
		/// </summary>
		/// <param name="CommandName">Name of the command.</param>
		/// <returns></returns>
		public RadToolbarButton GetButtonByCommandName(string CommandName)
		{
			// Returns the first match, or null when none; matching is case-sensitive.
			foreach (RadToolbarButton button in GetButtons())
			{
				if (button.CommandName == CommandName)
				{
					return button;
				}
			}

			return null;
		}
	}
}
