using System.Collections;
using System.Data;

namespace torraLia
{
	/// <summary>
	/// Process-wide cache of the data the controllers read most; a controller clears an entry when
	/// it changes what the entry holds.
	/// </summary>
	public class Cache
	{
		public static CGuest aGuest;
		public static CHost aHost;
		/// <summary>Active hosts by their boxed long id.</summary>
		public static Hashtable aHostTable;
		public static DataSet aHostDataset;
		public static DataSet aCompanyDataset;
		public static DataSet aLocationDataset;
		public static DataSet aCardTypeDataset;

		/// <summary>
		/// Forgets every host entry, so the next read rebuilds them from the database.
		/// </summary>
		public static void ResetHostData()
		{
			aHost = null;
			aHostTable = null;
			aHostDataset = null;
		}
	}

	/// <summary>A guest's id and "first last (company)" as the pickers list them.</summary>
	public struct GuestNameAndID
	{
		public long aId;
		public string aName;

		public override string ToString()
		{
			return aName;
		}
	}

	/// <summary>A host's id, company and name as the pickers list them.</summary>
	public struct HostNameAndID
	{
		public long aId;
		public int aCompanyID;
		public string aName;

		public override string ToString()
		{
			return aName;
		}
	}

	/// <summary>
	/// A pool of CBadge objects, enumerated with foreach.
	/// </summary>
	public class BadgePool : IEnumerable
	{
		public ArrayList aBadgePool;

		public BadgePool()
		{
			aBadgePool = new ArrayList();
		}

		public void Add(CBadge pBadge)
		{
			aBadgePool.Add(pBadge);
		}

		public void Remove(CBadge pBadge)
		{
			aBadgePool.Remove(pBadge);
		}

		public IEnumerator GetEnumerator()
		{
			return aBadgePool.GetEnumerator();
		}
	}

	/// <summary>
	/// A pool of CHost objects, enumerated with foreach.
	/// </summary>
	public class HostPool : IEnumerable
	{
		public ArrayList aHostPool;

		public HostPool()
		{
			aHostPool = new ArrayList();
		}

		public void Add(CHost pHost)
		{
			aHostPool.Add(pHost);
		}

		public void Remove(CHost pHost)
		{
			aHostPool.Remove(pHost);
		}

		public IEnumerator GetEnumerator()
		{
			return aHostPool.GetEnumerator();
		}
	}
}
