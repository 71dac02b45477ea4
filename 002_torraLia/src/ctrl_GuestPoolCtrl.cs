using System;
using System.Collections;


namespace torraLia
{
	/// <summary>
	///<c>GuestPool</c> is a pool ArrayList to CGuest collections.
	/// The class provides the basic structure, but makes sure that it is "CGuest" that is 
	/// being added to the ArrayList.
	/// Also overrides the GetEnumerator function to return the GuestPoolEnumerator we have written
	/// specifically for this class.
	/// </summary>
	public class GuestPool : IEnumerable
	{
		/// <summary>
		/// Must hold only CGuest items, because GuestComparer casts every item to CGuest.
		/// </summary>
		public ArrayList aGuestPool;
		
		public GuestPool()
		{
			aGuestPool = new ArrayList();
		}

		/// <summary>
		/// This method adds CGuests to the ArrayList.
		/// </summary>
		/// <param name="pGuest">CGuest to be added.</param>
		public void Add(CGuest pGuest)
		{
			aGuestPool.Add(pGuest);
		}

		/// <summary>
		/// This method enables us to delete CGuests from the ArrayList.
		/// </summary>
		/// <param name="pGuest">CGuest to be deleted.</param>
		public void Remove(CGuest pGuest)
		{
			aGuestPool.Remove(pGuest);
		}

		/// <summary>
		/// This method overrides the GetEnumerator to return the GuestPoolEnumerator we have written
		/// for this class.
		/// </summary>
		/// <returns>GuestPoolEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return new GuestPoolEnumerator(this);
		}

		/// <summary>
		/// This method sorts the Guests by name
		/// </summary>
		public void SortByName()
		{
			// Sorts in place. ArrayList.Sort is not stable, so guests with equal names may swap
			// places.
			GuestComparer gc = new GuestComparer();
			aGuestPool.Sort(gc);
		}

	}

	/// <summary>
	/// This is the 'sort guests by name' comparer class
	/// </summary>
	class GuestComparer : IComparer
	{
		// Description here http://msdn.microsoft.com/en-us/library/system.collections.icomparer.compare(v=vs.80).aspx
		public int Compare(Object pX, Object pY)
		{
			CGuest lGuestX = (CGuest)pX;
			CGuest lGuestY = (CGuest)pY;

			// Compares first name then last name, ignoring case, so "anna Berg" and "Anna berg"
			// are equal.
			return String.Compare(lGuestX.Firstname  + " " + lGuestX.Lastname, lGuestY.Firstname  + " " + lGuestY.Lastname, true);
		}
	}


	/// <summary>
	/// <c>GuestPoolEnumerator</c> is an Enumerator class which enables us to iterate through
	/// the GuestPool using the foreach function in Csharp. It implements the IEnumerator
	/// methods which allows us to do it.
	/// </summary>
	class GuestPoolEnumerator : IEnumerator
	{
		/// <summary>
		/// -1 means before the first item. Current is valid only after MoveNext has returned true.
		/// </summary>
		private int position = -1;

		private GuestPool aGuestPool;

		public GuestPoolEnumerator( GuestPool pGuestPool )
		{	aGuestPool = pGuestPool;			}

		public bool MoveNext()
		{
			// Count is read on every call, so items added during enumeration are also visited.
			if (position < aGuestPool.aGuestPool.Count-1)
			{   position++;
				return true;
			}
			else
			{   return false;		}

		}

		public void Reset()
		{ position = -1; 	}

		public Object Current
		{ get { return aGuestPool.aGuestPool[position]; 	}			}
	}
}
