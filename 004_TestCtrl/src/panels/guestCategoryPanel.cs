/*
 * Ties the shared entity list panel to guest categories. The base constructor gets a translated
 * title and the "guestcategories" and "guestcategory_id" names. Each override passes listing,
 * creating, loading, saving or deleting to a new DomainDataController.
 */
using System.Data;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>Keeps the guest categories.</summary>
	public class guestCategoryPanel : entityListPanel
	{
		public guestCategoryPanel(Form1 pParent)
			: base(pParent, CTools.getTranslation("title_guestcategories"), "guestcategories", "guestcategory_id")
		{
			// nameTB belongs to entityListPanel; here its typing limit is set to
			// CTools.MAX_GUESTCATEGORY_LENGTH.
			nameTB.MaxLength = CTools.MAX_GUESTCATEGORY_LENGTH;
		}

		protected override DataSet list() { return new DomainDataController().getAllGuestCategoriesDataSet(); }
		protected override CEntity newEntity() { return new DomainDataController().newGuestCategory(); }
		protected override CEntity getEntity(long pId) { return new DomainDataController().getGuestCategory(pId); }
		/// <summary>
		/// save and delete cast to CGuestCategory, so they expect entities made by newEntity or
		/// getEntity; any other CEntity type throws InvalidCastException.
		/// </summary>
		protected override void save(CEntity pEntity) { new DomainDataController().saveGuestCategory((CGuestCategory)pEntity); }
		protected override void delete(CEntity pEntity) { new DomainDataController().deleteGuestCategory((CGuestCategory)pEntity); }
	}
}
