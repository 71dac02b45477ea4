namespace torraLia
{
	/// <summary>A location (reception point); Deleted marks it as removed while the record is kept.</summary>
	public class CLocation : CEntity
	{
		private bool aDeleted;
		public CLocation() { }
		public CLocation(long pId, string pName) : base(pId, pName) { }
		public bool Deleted { set { aDeleted = value; } get { return aDeleted; } }
	}

	/// <summary>A resource (item) a guest can be given.</summary>
	public class CResource : CEntity
	{
		private bool aDeleted;
		public CResource() { }
		public CResource(long pId, string pName) : base(pId, pName) { }
		public bool Deleted { set { aDeleted = value; } get { return aDeleted; } }
	}

	/// <summary>A guest category.</summary>
	public class CGuestCategory : CEntity
	{
		private bool aDeleted;
		public CGuestCategory() { }
		public CGuestCategory(long pId, string pName) : base(pId, pName) { }
		public bool Deleted { set { aDeleted = value; } get { return aDeleted; } }
	}

	/// <summary>A company the hosts belong to; DisplayName is shown on its badges.</summary>
	public class CCompany : CEntity
	{
		private bool aDeleted;
		private string aDisplayName = "";
		public CCompany() { }
		public CCompany(long pId, string pName) : base(pId, pName) { }
		public bool Deleted { set { aDeleted = value; } get { return aDeleted; } }
		public string DisplayName { set { aDisplayName = value; } get { return aDisplayName; } }
	}
}
